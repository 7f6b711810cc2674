using System;
using System.Runtime.Serialization;

namespace Shared.Common.DomainModel.Commons
{
    /// <summary>
    /// Minimum and maximum allowed value of a calculated or entered value (validation range); both 0 means no range.
    /// </summary>
    [Serializable]
    public class CalculationValidationProperty : ISerializable, ICloneable<CalculationValidationProperty>
    {
        public CalculationValidationProperty()
        {
        }

        public CalculationValidationProperty(double minValue, double maxValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        protected CalculationValidationProperty(SerializationInfo info, StreamingContext context)
        {
            MinValue = (double)info.GetValue(nameof(MinValue), typeof(double));
            MaxValue = (double)info.GetValue(nameof(MaxValue), typeof(double));
        }

        /// <summary>
        /// A new range without bounds (each call gives its own instance, as the range is mutable).
        /// </summary>
        public static CalculationValidationProperty Empty => new CalculationValidationProperty();

        public double MinValue { get; set; }

        public double MaxValue { get; set; }

        public bool IsEmpty => MinValue == 0 && MaxValue == 0;

        public void Clear()
        {
            MinValue = 0;
            MaxValue = 0;
        }

        public CalculationValidationProperty Clone() => new CalculationValidationProperty(MinValue, MaxValue);

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(MinValue), MinValue, typeof(double));
            info.AddValue(nameof(MaxValue), MaxValue, typeof(double));
        }

        public override bool Equals(object obj) =>
            obj is CalculationValidationProperty other && MinValue.Equals(other.MinValue) && MaxValue.Equals(other.MaxValue);

        public override int GetHashCode() => HashCode.Combine(MinValue, MaxValue);
    }
}
