/*
 * Holds a nullable double together with its editing and validation state: an optional attained
 * value and whether it is accepted, optional bounds, editable, pin-visible, valid and edited
 * flags, a significance byte and a CalculationValidationProperty. A chain of constructors adds
 * defaults step by step and ends in the eleven-argument constructor, the only one that assigns
 * these values. The ISerializable members store and restore the same eleven values by key, keeping
 * null doubles as null.
 */
using System;
using System.Runtime.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects
{
	[Serializable]
	public class NullablePinnableDouble : ISerializable
	{
		public virtual double? Value { get; set; }

		public virtual double? AttainedValue { get; set; }

		public virtual bool IsAttainedValueAccepted { get; set; }

		public virtual double? MinValue { get; set; }

		public virtual double? MaxValue { get; set; }

		public virtual bool IsEditable { get; set; }

		public virtual bool IsPinVisible { get; set; }

		public virtual bool IsValid { get; set; }

		public virtual bool IsEdited { get; set; }

		public virtual byte Significance { get; set; }

		public virtual string Description { get; set; }

		public CalculationValidationProperty ValidationProperty { get; set; }

		/// <summary>
		/// Unlike the chained constructors, this leaves MinValue and MaxValue null rather than
		/// double.MinValue and double.MaxValue, and Significance at 0 rather than 3; only
		/// ValidationProperty gets a fresh instance.
		/// </summary>
		public NullablePinnableDouble()
		{
			this.ValidationProperty = new CalculationValidationProperty();
		}

		/// <summary>
		/// Traced through the chain, new NullablePinnableDouble(1.5, true, false) ends with IsValid
		/// true, IsEdited false, Significance 3, a new ValidationProperty, MinValue
		/// double.MinValue, MaxValue double.MaxValue, AttainedValue null and
		/// IsAttainedValueAccepted false.
		/// </summary>
		public NullablePinnableDouble(double? value, bool isEditable,
			bool isPinVisible)
			: this(value, isEditable, isPinVisible, true, false)
		{
		}

		public NullablePinnableDouble(double? value, bool isEditable,
			bool isPinVisible, bool isValid, bool isEdited)
			: this(value, isEditable, isPinVisible, isValid, isEdited,
				3, new CalculationValidationProperty())
		{
		}

		public NullablePinnableDouble(double? value, bool isEditable,
			bool isPinVisible, bool isValid, bool isEdited, byte significance,
			CalculationValidationProperty validationProperty)
			: this(value, isEditable,
				isPinVisible, isValid, isEdited, significance,
				validationProperty, double.MinValue, double.MaxValue, null, false)
		{
		}

		/// <summary>
		/// The two nine-argument overloads differ only in their last parameter: a double? selects
		/// this bounds overload and a bool selects the attained-value one, so (..., vp, 0.0, 10.0)
		/// sets the bounds and (..., vp, 5.0, true) sets the attained value.
		/// </summary>
		public NullablePinnableDouble(double? value, bool isEditable,
			bool isPinVisible, bool isValid, bool isEdited, byte significance,
			CalculationValidationProperty validationProperty, double? min, double? max)
			: this(value, isEditable, isPinVisible, isValid, isEdited, significance,
				validationProperty, min, max, null, false)
		{
		}

		/// <summary>
		/// Keeps the widest bounds, double.MinValue and double.MaxValue, while setting the attained
		/// value and its acceptance.
		/// </summary>
		public NullablePinnableDouble(double? value, bool isEditable,
			bool isPinVisible, bool isValid, bool isEdited, byte significance,
			CalculationValidationProperty validationProperty, double? attainedValue, bool isAttainedValueAccepted)
			: this(value, isEditable, isPinVisible, isValid, isEdited, significance,
				validationProperty, double.MinValue, double.MaxValue, attainedValue, isAttainedValueAccepted)
		{
		}

		/// <summary>
		/// validationProperty is stored as given, so passing null leaves ValidationProperty null,
		/// unlike every shorter overload, which supplies a new instance.
		/// </summary>
		public NullablePinnableDouble(double? value, bool isEditable,
			bool isPinVisible, bool isValid, bool isEdited, byte significance,
			CalculationValidationProperty validationProperty, double? min, double? max, double? attainedValue, bool isAttainedValueAccepted)
		{
			this.Value = value;
			this.AttainedValue = attainedValue;
			this.IsAttainedValueAccepted = isAttainedValueAccepted;
			this.MinValue = min;
			this.MaxValue = max;
			this.IsEditable = isEditable;
			this.IsPinVisible = isPinVisible;
			this.IsValid = isValid;
			this.IsEdited = isEdited;
			this.Significance = significance;
			this.ValidationProperty = validationProperty;
		}

		/// <summary>
		/// A null Value, AttainedValue or bound comes back as a null object, and the double? cast
		/// keeps it null.
		/// </summary>
		public NullablePinnableDouble(SerializationInfo info, StreamingContext context)
		{
			this.Value = (double?)info.GetValue("Value", typeof(double?));
			this.AttainedValue = (double?)info.GetValue("AttainedValue", typeof(double?));
			this.IsAttainedValueAccepted = (bool)info.GetValue("IsAttainedValueAccepted", typeof(bool));

			this.MinValue = (double?)info.GetValue("MinValue", typeof(double?));
			this.MaxValue = (double?)info.GetValue("MaxValue", typeof(double?));
			this.IsEditable = (bool)info.GetValue("IsEditable", typeof(bool));
			this.IsPinVisible = (bool)info.GetValue("IsPinVisible", typeof(bool));
			this.IsValid = (bool)info.GetValue("IsValid", typeof(bool));
			this.IsEdited = (bool)info.GetValue("IsEdited", typeof(bool));
			this.Significance = (byte)info.GetValue("Significance", typeof(byte));
			this.ValidationProperty =
				(CalculationValidationProperty)info.GetValue("ValidationProperty",
					typeof(CalculationValidationProperty));
		}

		/// <inheritdoc />
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new ArgumentNullException(@"info");
			}

			// Each nullable double is stored as either a boxed double or null, which the reading
			// constructor turns back into the same double? value.
			info.AddValue("Value", this.Value, typeof(double?));
			info.AddValue("AttainedValue", this.AttainedValue, typeof(double?));
			info.AddValue("IsAttainedValueAccepted", this.IsAttainedValueAccepted, typeof(bool));
			info.AddValue("MinValue", this.MinValue, typeof(double?));
			info.AddValue("MaxValue", this.MaxValue, typeof(double?));
			info.AddValue("IsEditable", this.IsEditable, typeof(bool));
			info.AddValue("IsPinVisible", this.IsPinVisible, typeof(bool));
			info.AddValue("IsValid", this.IsValid, typeof(bool));
			info.AddValue("IsEdited", this.IsEdited, typeof(bool));
			info.AddValue("Significance", this.Significance, typeof(byte));
			info.AddValue("ValidationProperty", this.ValidationProperty,
				typeof(CalculationValidationProperty));
		}
	}
}
