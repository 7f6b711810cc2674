/*
 * Bundles the load characteristic calculator that the validation service receives. The calculator
 * is fixed at construction and never reassigned. Clone builds a new input around a CloneSafe copy
 * of it, and Equals and GetHashCode both depend only on that calculator.
 */
using Shared.Common.DomainModel;
using Shared.Load.DomainServices.Interfaces;

namespace Shared.Load.ApplicationServices.LoadCharacteristic.VS_ValidateLoadCharacteristic
{
    public class ValidateLoadCharacteristicInput :
        ICloneable<ValidateLoadCharacteristicInput>,
        IEquatable<ValidateLoadCharacteristicInput>
    {
        public ILoadCharacteristicCalculator LoadCharacteristicCalculator
        {
            get;
        }

        public ValidateLoadCharacteristicInput(
            ILoadCharacteristicCalculator loadCharacteristicCalculator)
        {
            LoadCharacteristicCalculator = loadCharacteristicCalculator;
        }

        public ValidateLoadCharacteristicInput Clone()
        {
            return new ValidateLoadCharacteristicInput(
                loadCharacteristicCalculator: LoadCharacteristicCalculator.CloneSafe());
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as ValidateLoadCharacteristicInput);
        }

        public bool Equals(ValidateLoadCharacteristicInput? other)
        {
            // Uses the calculator type's own Equals, which is reference equality unless the
            // implementing class overrides it.
            return other != null &&
                   EqualityComparer<ILoadCharacteristicCalculator>.Default.Equals(LoadCharacteristicCalculator, other.LoadCharacteristicCalculator);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(LoadCharacteristicCalculator);
        }
    }
}
