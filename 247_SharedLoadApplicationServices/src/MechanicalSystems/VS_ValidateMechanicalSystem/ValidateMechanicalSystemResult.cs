using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Load.ApplicationServices.MechanicalSystems.VS_ValidateMechanicalSystem
{
    /// <summary>
    /// ValidateMechanicalSystemResult - result type of the application service ValidateMechanicalSystem
    /// </summary>
    [Serializable]
    public class ValidateMechanicalSystemResult :
        ICloneable<ValidateMechanicalSystemResult>, ISerializable, IEquatable<ValidateMechanicalSystemResult>
    {
        /// <summary>
        /// Represents the consistency of the mechanical system parameters: item and load parameters.
        /// </summary>
        public ValidationResult ParameterConsistencyResult { get; }

        /// <summary>
        /// represents the consistency of the transmission parameters: transmission type and efficiency.
        /// </summary>
        public ValidationResult TransmissionConsistencyResult { get; }

        /// <summary>
        /// Constructor with arguments of the class ValidateMechanicalSystemResult.
        /// </summary>
        /// <param name="parameterConsistencyResult">Item and load parameters consistency of a mechanical system.</param>
        /// <param name="transmissionConsistencyResult">Transmission parameters consistency of a mechanical system</param>
        [JsonConstructor]
        public ValidateMechanicalSystemResult(ValidationResult parameterConsistencyResult, ValidationResult transmissionConsistencyResult)
        {
            // JsonConstructor makes Newtonsoft.Json bind the JSON values to these parameters by
            // name, since both properties are get-only and cannot be set after construction.
            ParameterConsistencyResult = parameterConsistencyResult;
            TransmissionConsistencyResult = transmissionConsistencyResult;
        }

        /// <summary>
        /// ISerializable interface compliance for ValidateMechanicalSystemResult.
        /// </summary>
        /// <param name="info">The SerializationInfo associated with this object.</param>
        /// <param name="context">The StreamingContext associated with this object.</param>
        public ValidateMechanicalSystemResult(SerializationInfo info, StreamingContext context)
        {
            {
                // Walking the entries instead of calling GetValue directly means a missing entry
                // leaves its property at the default value instead of throwing
                // SerializationException.
                var enumerator = info.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    var entry = enumerator.Current;
                    // Entries with any other name fall to the default case and are ignored.
                    switch (entry.Name)
                    {
                        // The keys come from nameof and must match those written in GetObjectData.
                        // Renaming a property changes its key, so data written under the old name
                        // is then skipped.
                        case nameof(ParameterConsistencyResult):
                            ParameterConsistencyResult = (ValidationResult)info.GetValue(nameof(ParameterConsistencyResult), typeof(ValidationResult));
                            break;
                        case nameof(TransmissionConsistencyResult):
                            TransmissionConsistencyResult = (ValidationResult)info.GetValue(nameof(TransmissionConsistencyResult), typeof(ValidationResult));
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Clone method of the class ValidateMechanicalSystemResult.
        /// </summary>
        /// <returns>A new instance of the class ValidateMechanicalSystemResult with the same properties.</returns>
        public ValidateMechanicalSystemResult Clone()
        {
            // Both results are passed through without copying.
            return new ValidateMechanicalSystemResult(ParameterConsistencyResult, TransmissionConsistencyResult);
        }

        /// <summary>
        /// IEquatable interface compliance for ValidateMechanicalSystemResult.
        /// </summary>
        /// <param name="obj">The other object to compare to.</param>
        /// <returns>True, if the two object are the same.</returns>
        public override bool Equals(object obj)
        {
            // The class is not sealed, so 'as' also accepts a derived instance, which then equals
            // a base instance that has the same two results.
            return Equals(obj as ValidateMechanicalSystemResult);
        }

        /// <summary>
        /// IEquatable interface compliance for ValidateMechanicalSystemResult.
        /// </summary>
        /// <param name="other">The other ValidateMechanicalSystemResult object to compare to.</param>
        /// <returns>True, if the two object have the same parameter values.</returns>
        public bool Equals(ValidateMechanicalSystemResult other)
        {
            return other != null &&
                   ParameterConsistencyResult == other.ParameterConsistencyResult &&
                   TransmissionConsistencyResult == other.TransmissionConsistencyResult;
        }

        /// <summary>
        /// Overwritten GetHashCode method of the objects of the ValidateMechanicalSystemResult.
        /// </summary>
        /// <returns>The hash code associated with the ValidateMechanicalSystemResult object.</returns>
        public override int GetHashCode()
        {
            return HashCode.Combine(ParameterConsistencyResult, TransmissionConsistencyResult);
        }

        /// <summary>
        /// GetObjectData implementation from the ISerializable interface.
        /// Provides the information needed to serialize the target object.
        /// </summary>
        /// <param name="info">The SerializationInfo associated with this object.</param>
        /// <param name="context">The StreamingContext associated with this object.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Stops here with an ArgumentNullException when info is null, before any value is
            // written.
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            // The explicit type fixes the declared type of each entry, which matches the type the
            // deserialization constructor asks for with GetValue.
            info.AddValue(nameof(ParameterConsistencyResult), ParameterConsistencyResult, typeof(ValidationResult));
            info.AddValue(nameof(TransmissionConsistencyResult), TransmissionConsistencyResult, typeof(ValidationResult));
        }
    }
}
