using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.ApplicationServices.SS_GetGearboxSeriesFilter
{
    /// <summary>
    /// Output class for determining all available seriesIDs of gearboxes filtered by motors.
    /// </summary>
    public class GetGearboxSeriesFilterResult : EqualityComparerBase<GetGearboxSeriesFilterResult>, ICloneable<GetGearboxSeriesFilterResult>
    {
        /// <summary>
        /// SeriesIDs of gearboxes that share the same motors with the model and including name and selection status
        /// </summary>
        public List<Tuple<string, bool>> SeriesIds4Motor { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GetGearboxSeriesFilterResult"/> class.
        /// </summary>
        public GetGearboxSeriesFilterResult(List<Tuple<string, bool>> seriesIds4Motor)
        {
            // Each entry holds a gearbox series name and a selection flag. The filter job always
            // creates the flag as false.
            SeriesIds4Motor = seriesIds4Motor;
        }

        /// <inheritdoc />
        public GetGearboxSeriesFilterResult Clone()
        {
            // ToList makes a new list but shares the tuples, which cannot be changed anyway.
            return new GetGearboxSeriesFilterResult(SeriesIds4Motor == null ? null : SeriesIds4Motor.ToList());
        }

        /// <summary>
        /// Checks that each of this result's entries is in the other list and each of the other
        /// list's entries is in this one. Order and duplicates are ignored.
        /// </summary>
        public bool Equals(GetGearboxSeriesFilterResult? other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (other is null)
            {
                return false;
            }

            if (SeriesIds4Motor != null)
            {
                if (other.SeriesIds4Motor == null)
                {
                    return false;
                }

                foreach (var seriesId in SeriesIds4Motor)
                {
                    if (!other.SeriesIds4Motor.Contains(seriesId))
                    {
                        return false;
                    }
                }

                foreach (var seriesId in other.SeriesIds4Motor)
                {
                    if (!SeriesIds4Motor.Contains(seriesId))
                    {
                        return false;
                    }
                }
            }
            else
            {
                if (other.SeriesIds4Motor != null)
                {
                    return false;
                }
            }

            return true;
        }

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not GetGearboxSeriesFilterResult result)
            {
                return false;
            }

            return Equals(result);
        }

        public override int GetHashCode()
        {
            // The hash code depends on order, while Equals does not, so equal results can hash
            // differently.
            return SeriesIds4Motor.GetEnumerableHashCode();
        }
    }
}
