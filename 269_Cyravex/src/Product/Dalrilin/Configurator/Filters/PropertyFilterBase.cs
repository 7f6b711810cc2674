// Shared reading of one article property for the Dalrilin property filters (missing from the first commit).
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator
{
    /// <summary>
    /// The article's value is its property <see cref="PropertyKey"/>; an article without it offers no value (and a
    /// "no data" value, which matches exactly the articles without the property).
    /// </summary>
    internal abstract class PropertyFilterBase : FilterImplementation
    {
        protected PropertyFilterBase(FilterDefinition definition, string propertyKey) : base(definition)
        {
            PropertyKey = propertyKey;
        }

        protected string PropertyKey { get; }

        public override FilterValue GetFilterValue(IProductData data, string mlfb)
        {
            var property = GetProperty(data, mlfb);
            return property == null ? null : new SingleFilterValue(this, property);
        }

        public override bool MatchesFilter(IProductData data, string mlfb, FilterValue value)
        {
            var property = GetProperty(data, mlfb);
            if (value is NoDataFilterValue)
            {
                return property == null;
            }

            return property != null && Matches(value, property);
        }

        /// <summary>
        /// Whether the article's property fits the chosen value.
        /// </summary>
        protected abstract bool Matches(FilterValue value, ValueWithUnit property);

        private ValueWithUnit GetProperty(IProductData data, string mlfb)
        {
            if (!data.HasProperty(mlfb, PropertyKey))
            {
                return null;
            }

            var property = data.GetProperty(mlfb, PropertyKey);
            return property == null || property.IsNull ? null : property;
        }
    }
}
