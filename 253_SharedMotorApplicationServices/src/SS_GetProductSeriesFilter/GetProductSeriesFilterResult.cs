/*
 * Carries the product-series filter result, a list of string/bool pairs that the service job fills
 * with series names. Clone builds a new list holding the same Tuple objects; since Tuple and its
 * string and bool items cannot be changed, sharing them between the copies is harmless. Equality
 * ignores order: the counts must match and each entry must appear in the other list. A null list
 * equals only another null list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter
{
    public class GetProductSeriesFilterResult : EqualityComparerBase<GetProductSeriesFilterResult>, ICloneable<GetProductSeriesFilterResult>
    {
        public GetProductSeriesFilterResult(List<Tuple<string, bool>> seriesIds4Motor)
        {
            SeriesIds4Motor = seriesIds4Motor;
        }

        public List<Tuple<string, bool>> SeriesIds4Motor { get; }

        public GetProductSeriesFilterResult Clone()
        {
            // ToList copies the list, so adding to or removing from the clone's list leaves this
            // instance's list untouched.
            var seriesIds4Motor = SeriesIds4Motor != null ? SeriesIds4Motor.ToList() : null;

            return new GetProductSeriesFilterResult(seriesIds4Motor);
        }

        public bool Equals(GetProductSeriesFilterResult other)
        {
            if (ReferenceEquals(objA: this, objB: other))
            {
                return true;
            }

            if (ReferenceEquals(objA: other, objB: null))
            {
                return false;
            }

            // Handles the null cases: if this list is null, the result is equal only when the
            // other list is also null.
            if (SeriesIds4Motor != null)
            {
                if (other.SeriesIds4Motor == null)
                {
                    return false;
                }

                // Checks that both lists have the same count and that every entry here is also
                // in the other list.
                if (SeriesIds4Motor.Count != other.SeriesIds4Motor.Count)
                {
                    return false;
                }

                // Contains compares entries by value through Tuple.Equals. For example, a ("A",
                // false) entry here matches a separate ("A", false) instance in the other list.
                foreach (var seriesId4Motor in SeriesIds4Motor)
                {
                    if (!other.SeriesIds4Motor.Contains(seriesId4Motor))
                    {
                        return false;
                    }
                }
            }
            else if (other.SeriesIds4Motor != null)
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(objA: this, objB: obj))
            {
                return true;
            }

            if (!(obj is GetProductSeriesFilterResult other))
            {
                return false;
            }

            // Casting first and then calling the typed overload keeps a single equality rule for
            // both entry points.
            return Equals(other);
        }

        public override int GetHashCode()
        {
            return SeriesIds4Motor.GetEnumerableHashCode();
        }
    }
}
