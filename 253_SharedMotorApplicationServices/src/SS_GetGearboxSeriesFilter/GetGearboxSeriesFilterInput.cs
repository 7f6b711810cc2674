using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.ApplicationServices.SS_GetGearboxSeriesFilter
{
    /// <summary>
    /// Input class for determining all available seriesIDs of gearboxes filtered by motors.
    /// </summary>
    public class GetGearboxSeriesFilterInput : EqualityComparerBase<GetGearboxSeriesFilterInput>, ICloneable<GetGearboxSeriesFilterInput>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetGearboxSeriesFilterInput"/> class.
        /// </summary>
        public GetGearboxSeriesFilterInput(IReadOnlyList<int> allowedMotorSeriesIDs)
        {
            // The list is stored by reference. Clone makes a copy of it.
            AllowedMotorSeriesIDs = allowedMotorSeriesIDs;
        }

        /// <summary>
        /// SeriesIDs of motors that are allowed for reducing all possible gearboxes.
        /// </summary>
        public IReadOnlyList<int> AllowedMotorSeriesIDs { get; }

        /// <inheritdoc />
        public GetGearboxSeriesFilterInput Clone()
        {
            // Copies the id list into a new list so that a clone does not share it with the
            // original.
            return new GetGearboxSeriesFilterInput(AllowedMotorSeriesIDs == null ? null : new List<int>(AllowedMotorSeriesIDs));
        }

        /// <inheritdoc />
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not GetGearboxSeriesFilterInput input)
            {
                return false;
            }

            // Equality depends on order: the same ids in a different order compare as unequal.
            if (!AllowedMotorSeriesIDs.SequenceEqualSafe(input.AllowedMotorSeriesIDs))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // The hash code is built from the same sequence that Equals compares.
            return AllowedMotorSeriesIDs.GetEnumerableHashCode();
        }
    }
}
