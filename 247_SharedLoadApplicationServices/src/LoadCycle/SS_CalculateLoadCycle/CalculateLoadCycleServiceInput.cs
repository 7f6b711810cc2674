/*
 * Wraps the load cycle that the load-cycle calculation receives, with a deep copy and value
 * equality on that one property.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainServices.Interfaces;

namespace Shared.Load.ApplicationServices.LoadCycle.SS_CalculateLoadCycle
{
    public sealed class CalculateLoadCycleServiceInput :
        EqualityComparerBase<CalculateLoadCycleServiceInput>,
        ICloneable<CalculateLoadCycleServiceInput>,
        IEquatable<CalculateLoadCycleServiceInput>
    {
        public LoadCycleData? LoadCycle { get; set; }

        public CalculateLoadCycleServiceInput Clone()
        {
            // A null load cycle stays null in the copy; otherwise the load cycle's own Clone
            // produces it.
            return new CalculateLoadCycleServiceInput
            {
                LoadCycle = LoadCycle?.Clone(),
            };
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as CalculateLoadCycleServiceInput);
        }

        public bool Equals(CalculateLoadCycleServiceInput? other)
        {
            // object.Equals treats two null load cycles as equal and otherwise defers to the load
            // cycle's Equals.
            return (other is not null)
                && object.Equals(LoadCycle, other.LoadCycle);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(LoadCycle);
        }
    }
}
