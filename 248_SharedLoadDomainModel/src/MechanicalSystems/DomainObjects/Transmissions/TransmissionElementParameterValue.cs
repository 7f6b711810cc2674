/*
 * Holds one named parameter of a transmission element: an optional number, a SigDigit byte and a
 * validity flag, with member-wise copying and equality.
 */
using System;
using Shared.Common.DomainModel;

namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions
{
    public class TransmissionElementParameterValue : ICloneable<TransmissionElementParameterValue>, IEquatable<TransmissionElementParameterValue>
    {
        public string Name { get; set; }
        public double? Value { get; set; }
        public byte SigDigit { get; set; }
        public bool IsValid { get; set; }

        /// <summary>
        /// Every member is a value type or an immutable string, so copying each member gives an
        /// independent instance.
        /// </summary>
        public TransmissionElementParameterValue Clone()
        {
            return new TransmissionElementParameterValue
            {
                Name = Name,
                Value = Value,   
                SigDigit = SigDigit,
                IsValid = IsValid
            };
        }
        
        public override bool Equals(object obj)
        {
            return Equals(obj as TransmissionElementParameterValue);
        }

        public bool Equals(TransmissionElementParameterValue other)
        {
            // Name.Equals is called on this instance's Name, which must not be null. Value uses
            // Nullable<double>.Equals, so two nulls are equal and numbers are compared exactly,
            // with no tolerance.
            return other != null 
                   && Name.Equals(other.Name)
                   && Value.Equals(other.Value)
                   && SigDigit.Equals(other.SigDigit)
                   && IsValid == other.IsValid;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Name, Value, SigDigit, IsValid);
        }
    }
}
