/*
 * Carries a double value together with an attained value, an acceptance flag, editability, pin
 * visibility, validity and edited flags, a significance byte and a validation property. It
 * supports deep copying and ISerializable round-tripping, where GetObjectData writes keys that the
 * serialization constructor reads back by the same names. Equals and GetHashCode compare all nine
 * fields exactly. ValueEquals is a looser check over a subset with tolerance. A NaN Value stands
 * for "no value" in GetValueOrDefault and in the conversion to NullablePinnableDouble.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Runtime.Serialization;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Common.DomainModel.Commons
{
    [Serializable]
    public class PinableDouble : ICloneable<PinableDouble>, ISerializable
    {
        /// <summary>
        /// Defaults to valid and not edited, then chains to the five-argument constructor.
        /// </summary>
        public PinableDouble(double value, bool isEditable, bool isPinVisible)
            : this(value, isEditable, isPinVisible, true, false) { }

        /// <summary>
        /// Chains with significance 3, an empty validation property, attained value 0 and the
        /// attained value not accepted.
        /// </summary>
        public PinableDouble(double value, bool isEditable, bool isPinVisible, bool isValid, bool isEdited) :
            this(value, isEditable, isPinVisible, isValid, isEdited, 3, CalculationValidationProperty.Empty, 0,
                false)
        { }

        /// <summary>
        /// Assigns every field; the validation property is stored as passed, whereas Clone calls
        /// its Clone.
        /// </summary>
        public PinableDouble(
            double value,
            bool isEditable,
            bool isPinVisible,
            bool isValid,
            bool isEdited,
            byte significance,
            CalculationValidationProperty validationProperty,
            double attainedValue,
            bool isAttainedValueAccepted
        )
        {
            Value = value;
            AttainedValue = attainedValue;
            IsAttainedValueAccepted = isAttainedValueAccepted;
            IsEditable = isEditable;
            IsPinVisible = isPinVisible;
            IsValid = isValid;
            IsEdited = isEdited;
            Significance = significance;
            ValidationProperty = validationProperty;
        }

        /// <summary>
        /// Constructor to deserialize <seealso cref="PinableDouble"/> after deserialization
        /// </summary>
        /// <param name="info">Collection of serialized properties of the <seealso cref="PinableDouble"/> class.</param>
        /// <param name="context">Context during deserialization</param>
        public PinableDouble(SerializationInfo info, StreamingContext context)
        {
            // Gets the type element from the serialization data
            Value = (double)info.GetValue("Value", typeof(double));
            // Each key must match a name written by GetObjectData; a missing key makes GetValue
            // throw a SerializationException.
            AttainedValue = (double)info.GetValue("AttainedValue", typeof(double));
            IsAttainedValueAccepted = (bool)info.GetValue("IsAttainedValueAccepted", typeof(bool));
            IsEditable = (bool)info.GetValue("IsEditable", typeof(bool));
            IsPinVisible = (bool)info.GetValue("IsPinVisible", typeof(bool));
            IsValid = (bool)info.GetValue("IsValid", typeof(bool));
            IsEdited = (bool)info.GetValue("IsEdited", typeof(bool));
            Significance = (byte)info.GetValue("Significance", typeof(byte));
            ValidationProperty = (CalculationValidationProperty)info.GetValue(
                "ValidationProperty", typeof(CalculationValidationProperty));
        }

        /// <summary>
        /// Sets ValidationProperty so Clone and Equals, which dereference it, work on a default
        /// instance; Value and AttainedValue are 0, all flags false and Significance 0, unlike the
        /// 3 set by the chained constructors.
        /// </summary>
        public PinableDouble()
        {
            ValidationProperty = CalculationValidationProperty.Empty;
        }

        public double Value { get; set; }
        public double AttainedValue { get; set; }
        public bool IsAttainedValueAccepted { get; set; }
        public bool IsEditable { get; set; }
        public bool IsValid { get; set; }
        public bool IsEdited { get; set; }
        public bool IsPinVisible { get; set; }

        /// <summary>
        /// ValueEquals passes the larger of the two instances' significances to
        /// Compare.Double.IsEqual when comparing Value.
        /// </summary>
        public byte Significance { get; set; }

        public CalculationValidationProperty ValidationProperty { get; set; }

        /// <summary>
        /// Clones ValidationProperty too, so the copy does not share it with the original.
        /// </summary>
        public PinableDouble Clone()
        {
            return new PinableDouble
            {
                Value = this.Value,
                AttainedValue = this.AttainedValue,
                IsAttainedValueAccepted = this.IsAttainedValueAccepted,
                IsEditable = this.IsEditable,
                IsPinVisible = this.IsPinVisible,
                IsValid = this.IsValid,
                IsEdited = this.IsEdited,
                Significance = this.Significance,
                ValidationProperty = this.ValidationProperty.Clone()
            };
        }


        /// <summary>
        /// Exact comparison: double.Equals treats NaN as equal to NaN, so two NaN values match
        /// here; callers must pass a non-null instance, as the object override ensures.
        /// </summary>
        protected bool Equals(PinableDouble other)
        {
            return Value.Equals(other.Value)
                   && AttainedValue.Equals(other.AttainedValue)
                   && IsAttainedValueAccepted.Equals(other.IsAttainedValueAccepted)
                   && IsEditable.Equals(other.IsEditable)
                   && IsValid.Equals(other.IsValid)
                   && IsEdited.Equals(other.IsEdited)
                   && IsPinVisible.Equals(other.IsPinVisible)
                   && Significance == other.Significance
                   && ValidationProperty.Equals(other.ValidationProperty);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must match, so a derived instance never equals a base
            // instance.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((PinableDouble)obj);
        }

        /// <summary>
        /// Ignores IsValid, IsEdited, IsPinVisible and ValidationProperty, and compares the values
        /// with a tolerance; for example, significances 2 and 3 make Math.Max pass 3.
        /// </summary>
        public bool ValueEquals(object obj)
        {

            if(obj is null)
                return false;

            if(obj is not PinableDouble pinableDouble)
                return false;

            // When both values are NaN, only editability decides; if just one is NaN, the
            // tolerance comparison below handles it.
            if (double.IsNaN(this.Value) && double.IsNaN(pinableDouble.Value))
                return this.IsEditable.Equals(pinableDouble.IsEditable);

            return this.IsAttainedValueAccepted == pinableDouble.IsAttainedValueAccepted
                   && Compare.Double.IsEqual(this.AttainedValue, pinableDouble.AttainedValue)
                   && Compare.Double.IsEqual(this.Value, pinableDouble.Value, Math.Max(this.Significance, pinableDouble.Significance))
                   && this.IsEditable.Equals(pinableDouble.IsEditable);

        }


        /// <summary>
        /// Hashes the same nine fields that Equals compares, keeping the two consistent; instances
        /// equal only under ValueEquals may still hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            // Lets the multiplications by 397 wrap on overflow instead of throwing in a checked
            // build.
            unchecked
            {
                var hashCode = Value.GetHashCode();
                hashCode = (hashCode * 397) ^ AttainedValue.GetHashCode();
                hashCode = (hashCode * 397) ^ IsAttainedValueAccepted.GetHashCode();
                hashCode = (hashCode * 397) ^ IsEditable.GetHashCode();
                hashCode = (hashCode * 397) ^ IsValid.GetHashCode();
                hashCode = (hashCode * 397) ^ IsEdited.GetHashCode();
                hashCode = (hashCode * 397) ^ IsPinVisible.GetHashCode();
                hashCode = (hashCode * 397) ^ Significance.GetHashCode();
                hashCode = (hashCode * 397) ^ (ValidationProperty != null! ? ValidationProperty.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// A NaN Value becomes null; every other field is passed through in the nine-argument
        /// constructor order, with ValidationProperty passed by reference.
        /// </summary>
        public static explicit operator NullablePinnableDouble(PinableDouble pinableDouble)
            => new(double.IsNaN(pinableDouble.Value) ? null : pinableDouble.Value, pinableDouble.IsEditable,
                    pinableDouble.IsPinVisible, pinableDouble.IsValid, pinableDouble.IsEdited, pinableDouble.Significance,
                    pinableDouble.ValidationProperty, pinableDouble.AttainedValue, pinableDouble.IsAttainedValueAccepted);

        /// <summary>
        /// NaN counts as missing, so a NaN value with defVal 5 returns 5; infinities are returned
        /// unchanged.
        /// </summary>
        public double GetValueOrDefault(double defVal = 0)
        {
            if (double.IsNaN(this.Value))
                return defVal;
            return this.Value;
        }

        /// <summary>
        /// Writes nine entries keyed by property name; these keys must stay in step with the string
        /// keys read by the serialization constructor.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            info.AddValue(nameof(Value), this.Value, typeof(double));
            info.AddValue(nameof(AttainedValue), this.AttainedValue, typeof(double));
            info.AddValue(nameof(IsAttainedValueAccepted), this.IsAttainedValueAccepted, typeof(bool));
            info.AddValue(nameof(IsEditable), this.IsEditable, typeof(bool));
            info.AddValue(nameof(IsPinVisible), this.IsPinVisible, typeof(bool));
            info.AddValue(nameof(IsValid), this.IsValid, typeof(bool));
            info.AddValue(nameof(IsEdited), this.IsEdited, typeof(bool));
            info.AddValue(nameof(Significance), this.Significance, typeof(byte));
            info.AddValue(nameof(ValidationProperty), this.ValidationProperty, typeof(CalculationValidationProperty));
        }
    }
}
