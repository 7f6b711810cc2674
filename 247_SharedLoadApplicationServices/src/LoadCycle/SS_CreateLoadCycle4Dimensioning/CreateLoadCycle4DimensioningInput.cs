/*
 * Bundles the two calculators that the dimensioning load-cycle creation receives: one for the load
 * cycle and one for the electrical braking ramp. Both are fixed at construction, so using a
 * different calculator means building a new input. Clone rebuilds the input from CloneSafe copies
 * of each, and Equals and GetHashCode use the same two calculators so equal inputs hash alike.
 */
using Shared.Common.DomainModel;
using Shared.Load.DomainServices.Interfaces;

namespace Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning
{
    public sealed class CreateLoadCycle4DimensioningInput :
        ICloneable<CreateLoadCycle4DimensioningInput>,
        IEquatable<CreateLoadCycle4DimensioningInput>
    {
        public ILoadCycle4DimensioningCalculator LoadCycle4DimensioningCalculator
        {
            get;
        }

        public IElectricalBrakingRampCalculator ElectricalBrakingRampCalculator
        {
            get;
        }

        public CreateLoadCycle4DimensioningInput(
            ILoadCycle4DimensioningCalculator loadCycle4DimensioningCalculator,
            IElectricalBrakingRampCalculator electricalBrakingRampCalculator)
        {
            LoadCycle4DimensioningCalculator = loadCycle4DimensioningCalculator;
            ElectricalBrakingRampCalculator = electricalBrakingRampCalculator;
        }

        public CreateLoadCycle4DimensioningInput Clone()
        {
            // Named arguments keep each copy bound to the right parameter of the two-calculator
            // constructor.
            return new CreateLoadCycle4DimensioningInput(
                loadCycle4DimensioningCalculator: LoadCycle4DimensioningCalculator.CloneSafe(),
                electricalBrakingRampCalculator: ElectricalBrakingRampCalculator.CloneSafe());
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as CreateLoadCycle4DimensioningInput);
        }

        public bool Equals(CreateLoadCycle4DimensioningInput? other)
        {
            // Both calculators must match through their default comparers, which use each
            // implementing class's Equals. A single differing calculator makes the inputs unequal.
            return other != null &&
               EqualityComparer<ILoadCycle4DimensioningCalculator>.Default.Equals(LoadCycle4DimensioningCalculator, other.LoadCycle4DimensioningCalculator) &&
               EqualityComparer<IElectricalBrakingRampCalculator>.Default.Equals(ElectricalBrakingRampCalculator, other.ElectricalBrakingRampCalculator);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(LoadCycle4DimensioningCalculator, ElectricalBrakingRampCalculator);
        }
    }
}
