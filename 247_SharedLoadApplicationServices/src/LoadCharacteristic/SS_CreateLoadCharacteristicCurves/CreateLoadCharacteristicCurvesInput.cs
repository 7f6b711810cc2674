/*
 * Carries the optional load characteristic handed to the curve-creation service, with value
 * equality and a deep copy on that single property. Two inputs are equal when their
 * characteristics are equal by the characteristic's own Equals, or when both are null. The hash
 * code is built from the same property, so Equals and GetHashCode stay consistent.
 */
using Shared.Common.DomainModel;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;

namespace Shared.Load.ApplicationServices.LoadCharacteristic.SS_CreateLoadCharacteristicCurves
{
    public class CreateLoadCharacteristicCurvesInput :
        ICloneable<CreateLoadCharacteristicCurvesInput>,
        IEquatable<CreateLoadCharacteristicCurvesInput>
    {
        public LoadCharacteristicData? LoadCharacteristic
        {
            get;
            set;
        }

        public CreateLoadCharacteristicCurvesInput(LoadCharacteristicData data)
        {
            LoadCharacteristic = data;
        }

        /// <summary>
        /// Leaves the characteristic null until the property is set.
        /// </summary>
        public CreateLoadCharacteristicCurvesInput()
        {
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as CreateLoadCharacteristicCurvesInput);
        }

        public bool Equals(CreateLoadCharacteristicCurvesInput? other)
        {
            return other != null &&
                object.Equals(LoadCharacteristic, other.LoadCharacteristic);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(LoadCharacteristic);
        }

        public CreateLoadCharacteristicCurvesInput Clone()
        {
            CreateLoadCharacteristicCurvesInput item = new CreateLoadCharacteristicCurvesInput();
            // A missing characteristic stays null in the copy instead of being cloned.
            if (LoadCharacteristic is not null)
            {
                item.LoadCharacteristic = LoadCharacteristic.Clone();
            }

            return item;
        }
    }
}
