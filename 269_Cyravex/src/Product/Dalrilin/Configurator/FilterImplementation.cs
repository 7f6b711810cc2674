// How one filter of the Dalrilin configurator reads and matches article values (missing from the first commit).
using System.Collections.Generic;
using System.Linq;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator
{
    /// <summary>
    /// Base of the filter implementations that the device-type filter factories hand out for a definition.
    /// </summary>
    public abstract class FilterImplementation
    {
        protected FilterImplementation(FilterDefinition definition)
        {
            Definition = definition;
        }

        /// <summary>
        /// Whether an article without a value for this filter is offered as a "no data" value.
        /// </summary>
        public virtual bool CanHaveNoData => true;

        public FilterDefinition Definition { get; }

        /// <summary>
        /// The article's value for this filter, or null when it has none.
        /// </summary>
        public abstract FilterValue GetFilterValue(IProductData data, string mlfb);

        public abstract bool MatchesFilter(IProductData data, string mlfb, FilterValue value);

        /// <summary>
        /// Slider range over the single values of the given articles; a persisted minimum or maximum (not null)
        /// takes the place of the computed one. The step is one unit of the minimum's unit.
        /// </summary>
        public virtual IRangeDefinition GetRangeDefinition(IProductData data, IEnumerable<string> articles,
                                                           ValueWithUnit minValue, ValueWithUnit maxValue)
        {
            var values = articles.Select(mlfb => GetFilterValue(data, mlfb))
                                 .OfType<SingleFilterValue>()
                                 .Select(v => v.Value)
                                 .Where(v => v != null && !v.IsNull)
                                 .ToList();

            var min = minValue ?? values.DefaultIfEmpty().Min();
            var max = maxValue ?? values.DefaultIfEmpty().Max();
            var unit = min?.Unit ?? max?.Unit ?? Unit.Number;

            return new RangeDefinition(this, min, max, 1.0.As(unit));
        }
    }
}
