using Shared.Common.DomainModel.Commons;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels
{
    /// <summary>
    /// Represents the non-JSON pinable value from <see cref="PinableDouble"/>
    /// </summary>
    public sealed record PersistedPinableDouble
    {
        /// <summary>
        /// The default values are the same as the base recalculation class
        /// </summary>
        public PersistedPinableDouble()
        {
            // NaN marks "no value yet". Comparisons with NaN are always false, so callers must
            // test it with double.IsNaN rather than with equality.
            Value = double.NaN;
            IsValid = true;
            // The property initializer declares the same value. This constructor runs after the
            // initializers, so its value is the one that takes effect, and the two should be kept
            // the same.
            Significance = 3;
            ValidationProperty = new PersistedCalculationValidationProperty();
        }
        /// <summary>
        /// Clone constructor
        /// </summary>
        private PersistedPinableDouble(PersistedPinableDouble original)
        {
            // A 'with' expression goes through this constructor. A property added later but not
            // copied here would not carry over from the original.
            Value = original.Value;
            AttainedValue = original.AttainedValue;
            IsAttainedValueAccepted = original.IsAttainedValueAccepted;
            IsEditable = original.IsEditable;
            IsValid = original.IsValid;
            IsEdited = original.IsEdited;
            IsPinVisible = original.IsPinVisible;
            Significance = original.Significance;
            ValidationProperty = original.ValidationProperty;
        }

        /// <summary>
        /// The double value NaN value by default
        /// </summary>
        public double Value { get; init; }

        public double AttainedValue { get; init; }

        public bool IsAttainedValueAccepted { get; init; }

        public bool IsEditable { get; init; } = true;

        public bool IsValid { get; init; } = true;

        public bool IsEdited { get; init; }

        public bool IsPinVisible { get; init; }

        public byte Significance { get; init; } = 3;

        /// <summary>
        /// Represents non-JSON validation properties <see cref="CalculationValidationProperty"/>
        /// </summary>
        public PersistedCalculationValidationProperty ValidationProperty { get; init; }
    }
}
