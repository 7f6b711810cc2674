using Siemens.Sizer.Significance;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects
{
    /// <summary>
    /// Version of Parameter with validation properties for persistence.
    /// </summary>
    public sealed record PersistedPinableDouble
    {
        /// <summary>
        /// Gets the value. "Expected value" of this parameter is <see cref="Siemens.Sizer.Significance.Significance"/>.
        /// </summary>
        public double Value { get; init; } = double.NaN;

        /// <summary>
        /// Gets the AttainedValue.
        /// </summary>
        public double AttainedValue { get; init; }

        /// <summary>
        /// Gets a value indicating whether the attained value is accepted.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the attained value is accepted; otherwise, <c>false</c>.
        /// </returns>
        public bool IsAttainedValueAccepted { get; init; }

        /// <summary>
        /// Gets a value indicating whether this instance is editable.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance is editable; otherwise, <c>false</c>.
        /// </returns>
        public bool IsEditable { get; init; } = true;

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </returns>
        public bool IsValid { get; init; } = true;

        /// <summary>
        /// Gets a value indicating whether this instance is edited.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance is edited; otherwise, <c>false</c>.
        /// </returns>
        public bool IsEdited { get; init; }

        /// <summary>
        /// Gets a value indicating whether <c>true</c> if the pin (lock value) is visible, otherwise <c>false</c>.
        /// </summary>        
        /// <value>
        /// Determines whether the pin (which opens the edit mode) shall be visible.
        /// </value>
        public bool IsPinVisible { get; init; }

        /// <summary>
        /// Gets the significance.
        /// </summary>
        /// <value>The significance.</value>
        public byte Significance { get; init; } = 3;

        /// <summary>
        /// Gets the validation property.
        /// </summary>
        /// <value>
        /// The validation property.
        /// </value>
        public PersistedCalculationValidationProperty ValidationProperty { get; init; } = new();
    }
}
