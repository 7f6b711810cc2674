/*
 * Holds the outcome of a braking resistor check as three separate validation results, for mean
 * braking power, peak braking power and utilization, plus a tag for the kind of validation. The
 * properties are getter-only, so their values are fixed once a constructor finishes. Value
 * equality, hashing, cloning and custom binary serialization all work over the same four
 * properties, so a property added later must be handled in each of them.
 */
using System;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;


namespace Shared.Converter.DomainModel.FrequencyConverter
{
    [Serializable]
    public class FreqConvDimensioningStatusBrakingResistor : EqualityComparerBase<FreqConvDimensioningStatusBrakingResistor>, ISerializable, ICloneable<FreqConvDimensioningStatusBrakingResistor>
    {
        /// <summary>
        /// No setters: these can only be assigned inside the constructors, including the
        /// deserialization constructor.
        /// </summary>
        public ValidationResult Ok_MeanBrakingPower { get; }
        public ValidationResult Ok_MaxBrakingPower { get; }
        public ValidationResult Ok_Utilization { get; }
        public BrakingResistorValidationType BrakingResistorValidationType { get; }

        #region Ctor
        /// <summary>
        /// The default state is "all checks passed" with no validation type, e.g. a status for a
        /// setup that has no braking resistor to check.
        /// </summary>
        public FreqConvDimensioningStatusBrakingResistor()
        {
            Ok_MaxBrakingPower = ValidationResult.Ok;
            Ok_MeanBrakingPower = ValidationResult.Ok;
            Ok_Utilization = ValidationResult.Ok;
            BrakingResistorValidationType = BrakingResistorValidationType.None;
        }

        /// <summary>
        /// Copies a single verdict into all three checks, for example one failing result marks mean
        /// power, peak power and utilization as failing together.
        /// </summary>
        public FreqConvDimensioningStatusBrakingResistor(ValidationResult validationResult, BrakingResistorValidationType brakingResistorValidationType)
        {
            Ok_MaxBrakingPower = validationResult;
            Ok_MeanBrakingPower = validationResult;
            Ok_Utilization = validationResult;
            BrakingResistorValidationType = brakingResistorValidationType;
        }

        /// <summary>
        /// Parameters arrive in the order max, mean, utilization, which differs from the property
        /// declaration order; Clone relies on this order.
        /// </summary>
        public FreqConvDimensioningStatusBrakingResistor(ValidationResult ok_MaxBrakingPower, ValidationResult ok_MeanBrakingPower, ValidationResult ok_Utilization, BrakingResistorValidationType brakingResistorValidationType)
        {
            Ok_MaxBrakingPower = ok_MaxBrakingPower;
            Ok_MeanBrakingPower = ok_MeanBrakingPower;
            Ok_Utilization = ok_Utilization;
            BrakingResistorValidationType = brakingResistorValidationType;
        }
        #endregion
        
        #region ICloneable
        /// <summary>
        /// Builds a new instance from the four current values, so the clone compares equal to the
        /// original.
        /// </summary>
        public FreqConvDimensioningStatusBrakingResistor Clone()
        {
            return new FreqConvDimensioningStatusBrakingResistor(Ok_MaxBrakingPower, Ok_MeanBrakingPower, Ok_Utilization, BrakingResistorValidationType);
        }
        #endregion

        #region Equality members

        /// <summary>
        /// Compares all four properties, so two statuses that differ only in the validation type
        /// are unequal.
        /// </summary>
        protected bool Equals(FreqConvDimensioningStatusBrakingResistor other)
        {
            if (other is null) {
                return false;
            }

            return BrakingResistorValidationType == other.BrakingResistorValidationType
                && Ok_MeanBrakingPower == other.Ok_MeanBrakingPower
                && Ok_MaxBrakingPower == other.Ok_MaxBrakingPower
                && Ok_Utilization == other.Ok_Utilization;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) {
                return false;
            }
   
            if (ReferenceEquals(this, obj)) {
                return true;
            }

            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a base instance even when all four values match.
            if (obj.GetType() != GetType()) {
                return false;
            }

            return Equals((FreqConvDimensioningStatusBrakingResistor)obj);
        }

        /// <summary>
        /// Combines the same four properties that Equals compares, so objects that are equal also
        /// produce equal hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(BrakingResistorValidationType, Ok_MeanBrakingPower, Ok_MaxBrakingPower, Ok_Utilization);
        }
        #endregion

        #region ISerializable Members
        /// <summary>
        /// Method called when serializing a given object
        /// </summary>
        /// <param name="info">object containing all data</param>
        /// <param name="context">context for Serialization/Deserialization</param>
        /// <exception cref="ArgumentNullException">Thrown when info data is null</exception>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null) {
                throw new ArgumentNullException(nameof(info), "serialization info is null");
            }

            // Serialize normal data
            info.AddValue(nameof(BrakingResistorValidationType), BrakingResistorValidationType, BrakingResistorValidationType.GetType());
            // Each entry is stored under the property name; the deserialization constructor
            // matches entries by these same names.
            info.AddValue(nameof(Ok_MaxBrakingPower), Ok_MaxBrakingPower, Ok_MaxBrakingPower.GetType());
            info.AddValue(nameof(Ok_MeanBrakingPower), Ok_MeanBrakingPower, Ok_MeanBrakingPower.GetType());
            info.AddValue(nameof(Ok_Utilization), Ok_Utilization, Ok_Utilization.GetType());
        }

        /// <summary>
        /// Deserialize, object based on information stored in info
        /// </summary>
        /// <param name="info"> Data used for deserialization</param>
        /// <param name="context"> Context to know the source/destination of deserialization</param>
        public FreqConvDimensioningStatusBrakingResistor(SerializationInfo info, StreamingContext context)
        {

            // Walks the stored entries instead of reading each name directly, so names it does not
            // recognize are ignored and absent names do not cause a lookup failure.
            SerializationInfoEnumerator enumInfo = info.GetEnumerator();
            while (enumInfo.MoveNext()) {
                SerializationEntry entry = enumInfo.Current;
                // A property whose entry is absent keeps its type's default value, not
                // ValidationResult.Ok, because this constructor does not chain to the
                // parameterless one.
                switch (entry.Name) {
                    case nameof(BrakingResistorValidationType):
                        BrakingResistorValidationType = (BrakingResistorValidationType)info.GetValue(nameof(BrakingResistorValidationType), BrakingResistorValidationType.GetType())!;
                        break;
                    case nameof(Ok_MaxBrakingPower):
                        Ok_MaxBrakingPower = (ValidationResult)info.GetValue(nameof(Ok_MaxBrakingPower), Ok_MaxBrakingPower.GetType())!;
                        break;
                    case nameof(Ok_MeanBrakingPower):
                        Ok_MeanBrakingPower = (ValidationResult)info.GetValue(nameof(Ok_MeanBrakingPower), Ok_MeanBrakingPower.GetType())!;
                        break;
                    case nameof(Ok_Utilization):
                        Ok_Utilization = (ValidationResult)info.GetValue(nameof(Ok_Utilization), Ok_Utilization.GetType())!;
                        break;
                }
            }
        }
        #endregion
    }
}
