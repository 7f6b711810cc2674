/*
 * Holds the outcome of validating a load characteristic: the checked characteristic and a validity
 * flag read from it. The object can be built through the serialization constructor, the Json
 * constructor or Clone, and the characteristic is only ever set there. GetObjectData writes the
 * characteristic under its property name, which is the same key the serialization constructor
 * looks for, so the write and read sides must use the same name.
 */
using Newtonsoft.Json;
using Shared.Common.DomainModel;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using System.Runtime.Serialization;

namespace Shared.Load.ApplicationServices.LoadCharacteristic.VS_ValidateLoadCharacteristic
{
    /// <summary>
    /// Class to hold the result of the ValidateLoadCharacteristic service call
    /// </summary>
    [Serializable]
    public class ValidateLoadCharacteristicResult :
        ICloneable<ValidateLoadCharacteristicResult>,
        ISerializable,
        IEquatable<ValidateLoadCharacteristicResult>
    {
        /// <summary>
        /// The validated load characteristic.
        /// </summary>
        public LoadCharacteristicData? LoadCharacteristic
        {
            get;
            // Only the constructors assign this, so a result keeps its characteristic after
            // construction.
            private set;
        }

        /// <summary>
        /// Information if the characteristic assigned to the drive is valid
        /// </summary>
        public bool IsValid => LoadCharacteristic
            ?.IsValid
            ?? true;

        /// <summary>
        /// Constructor for serialization
        /// </summary>
        public ValidateLoadCharacteristicResult()
        {
        }

        public ValidateLoadCharacteristicResult(
            SerializationInfo info,
            StreamingContext context)
        {
            // Scanning the entries first avoids calling GetValue for a missing name, which would
            // throw. Without a matching entry the characteristic stays null.
            foreach (SerializationEntry serializationEntry in info)
            {
                if (serializationEntry.Name.Equals(nameof(LoadCharacteristic)))
                {
                    LoadCharacteristic = (LoadCharacteristicData?)info.GetValue(nameof(LoadCharacteristic), typeof(LoadCharacteristicData));
                    // Stops at the first match, since only this one entry is read.
                    return;
                }
            }
        }

        [JsonConstructor]
        public ValidateLoadCharacteristicResult(
            LoadCharacteristicData? loadCharacteristicData)
        {
            LoadCharacteristic = loadCharacteristicData;
        }

        public ValidateLoadCharacteristicResult Clone()
        {
            LoadCharacteristicData? clonedLoadCharacteristicData = null;

            if (LoadCharacteristic != null)
            {
                clonedLoadCharacteristicData = LoadCharacteristic.Clone();
            }

            return new ValidateLoadCharacteristicResult(clonedLoadCharacteristicData);
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as ValidateLoadCharacteristicResult);
        }

        public bool Equals(ValidateLoadCharacteristicResult? other)
        {
            // IsValid is derived from the characteristic, and a null characteristic counts as
            // valid, so two results with null characteristics compare equal.
            return other != null &&
                 object.Equals(LoadCharacteristic, other.LoadCharacteristic) &&
                 IsValid == other.IsValid;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(LoadCharacteristic, IsValid);
        }

        /// <summary>
        /// custom serialization
        /// </summary>
        public void GetObjectData(
            SerializationInfo info,
            StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            info.AddValue(nameof(LoadCharacteristic), LoadCharacteristic, typeof(LoadCharacteristicData));
        }
    }
}
