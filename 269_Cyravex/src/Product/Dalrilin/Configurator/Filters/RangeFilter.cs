// Dalrilin filter (missing from the first commit): the chosen value lies in the article's range given by a minimum
// and a maximum property, e.g. the setting range of the target current.
using System.Collections.Generic;
using System.Linq;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator
{
    internal class RangeFilter : FilterImplementation
    {
        private readonly string _minKey;
        private readonly string _maxKey;

        public RangeFilter(FilterDefinition definition, string minKey, string maxKey) : base(definition)
        {
            _minKey = minKey;
            _maxKey = maxKey;
        }

        public override FilterValue GetFilterValue(IProductData data, string mlfb)
        {
            var range = GetRange(data, mlfb);
            return range == null ? null : new RangeFilterValue(this, range.Value.Min, range.Value.Max);
        }

        public override bool MatchesFilter(IProductData data, string mlfb, FilterValue value)
        {
            var range = GetRange(data, mlfb);
            if (value is NoDataFilterValue)
            {
                return range == null;
            }

            return range != null && value.IsWithinRange(range.Value);
        }

        /// <summary>
        /// The slider spans from the smallest minimum to the largest maximum of the articles' ranges; a persisted
        /// minimum or maximum (not null) takes the place of the computed one.
        /// </summary>
        public override IRangeDefinition GetRangeDefinition(IProductData data, IEnumerable<string> articles,
                                                            ValueWithUnit minValue, ValueWithUnit maxValue)
        {
            var ranges = articles.Select(mlfb => GetRange(data, mlfb)).Where(r => r != null).Select(r => r.Value).ToList();

            var min = minValue ?? ranges.Select(r => r.Min).DefaultIfEmpty().Min();
            var max = maxValue ?? ranges.Select(r => r.Max).DefaultIfEmpty().Max();
            var unit = min?.Unit ?? max?.Unit ?? Unit.Number;

            return new RangeDefinition(this, min, max, 1.0.As(unit));
        }

        private Range<ValueWithUnit>? GetRange(IProductData data, string mlfb)
        {
            if (!data.HasProperty(mlfb, _minKey) || !data.HasProperty(mlfb, _maxKey))
            {
                return null;
            }

            var min = data.GetProperty(mlfb, _minKey);
            var max = data.GetProperty(mlfb, _maxKey);
            if (min == null || max == null || min.IsNull || max.IsNull)
            {
                return null;
            }

            return new Range<ValueWithUnit>(min, max);
        }
    }
}
