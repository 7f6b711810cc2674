/*
 * Holds a double value plus flags for editing, validity, pin visibility and an accepted attained
 * value, along with a significance byte and a validation property, and serializes all nine members
 * through custom ISerializable handling. The shorter constructors chain into the nine-argument one
 * and fill the remaining members with fixed defaults. GetObjectData and the deserialization
 * constructor use the same key names and types, so both must change together.
 */
using System;
using System.Runtime.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects
{
    [Serializable]
    public class PinableDouble : ISerializable
    {
        #region Public Properties

        public double Value { get; set; }
        public double AttainedValue { get; set; }
        public bool IsAttainedValueAccepted { get; set; }
        public bool IsEditable { get; set; }
        public bool IsValid { get; set; }
        public bool IsEdited { get; set; }
        public bool IsPinVisible { get; set; }
        public byte Significance { get; set; }
        public CalculationValidationProperty ValidationProperty { get; set; }

        #endregion

        #region Constructors and Destructors

        public PinableDouble()
        {
            // ValidationProperty is never null after default construction; the other members keep
            // type defaults, so Significance is 0 here, not the 3 that the chained constructors
            // set.
            ValidationProperty = new CalculationValidationProperty();
        }

        /// <summary>
        /// Example: PinableDouble(2.5, true, false) gives IsValid true, IsEdited false,
        /// Significance 3, AttainedValue 0.0, IsAttainedValueAccepted false and a new
        /// CalculationValidationProperty.
        /// </summary>
        public PinableDouble(double value, bool isEditable, bool isPinVisible)
            : this(value, isEditable, isPinVisible, true, false)
        {
        }

        public PinableDouble(double value, bool isEditable, bool isPinVisible, bool isValid, bool isEdited)
            : this(value, isEditable, isPinVisible, isValid, isEdited, 3, new CalculationValidationProperty(), 0.0, false)
        {
        }

        /// <summary>
        /// The validationProperty reference is stored as given; a null argument is not replaced,
        /// unlike the parameterless constructor.
        /// </summary>
        public PinableDouble(double value, bool isEditable, bool isPinVisible, bool isValid, bool isEdited, byte significance, CalculationValidationProperty validationProperty, double attainedValue, bool isAttainedValueAccepted)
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
        /// Each of the nine keys must be present with a matching type; a stream written without,
        /// for example, "AttainedValue" makes GetValue throw.
        /// </summary>
        public PinableDouble(SerializationInfo info, StreamingContext context)
        {
            Value = (double)info.GetValue("Value", typeof(double));
            AttainedValue = (double)info.GetValue("AttainedValue", typeof(double));
            IsAttainedValueAccepted = (bool)info.GetValue("IsAttainedValueAccepted", typeof(bool));
            IsEditable = (bool)info.GetValue("IsEditable", typeof(bool));
            IsPinVisible = (bool)info.GetValue("IsPinVisible", typeof(bool));
            IsValid = (bool)info.GetValue("IsValid", typeof(bool));
            IsEdited = (bool)info.GetValue("IsEdited", typeof(bool));
            Significance = (byte)info.GetValue("Significance", typeof(byte));
            ValidationProperty = (CalculationValidationProperty)info.GetValue("ValidationProperty", typeof(CalculationValidationProperty));
        }

        #endregion

        #region Public Methods

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            info.AddValue("Value", Value, typeof(double));
            info.AddValue("AttainedValue", AttainedValue, typeof(double));
            info.AddValue("IsAttainedValueAccepted", IsAttainedValueAccepted, typeof(bool));
            info.AddValue("IsEditable", IsEditable, typeof(bool));
            info.AddValue("IsPinVisible", IsPinVisible, typeof(bool));
            info.AddValue("IsValid", IsValid, typeof(bool));
            info.AddValue("IsEdited", IsEdited, typeof(bool));
            info.AddValue("Significance", Significance, typeof(byte));
            // Stored as a CalculationValidationProperty object, so that type must itself be
            // serializable by the formatter in use.
            info.AddValue("ValidationProperty", ValidationProperty, typeof(CalculationValidationProperty));
        }

        #endregion
    }
}
