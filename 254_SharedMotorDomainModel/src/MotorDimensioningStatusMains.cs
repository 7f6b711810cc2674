using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainModel
{
	/// <summary>
	/// Holds the mains voltage checks: minimum, maximum and DC link. All of them default to Ok.
	/// </summary>
	[Serializable]
	public class MotorDimensioningStatusMains : EqualityComparerBase<MotorDimensioningStatusMains>, ISerializable
	{
		public MotorDimensioningStatusMains()
		{
			Ok_Voltage_Min = ValidationResult.Ok;
			Ok_Voltage_Max = ValidationResult.Ok;
			Ok_Voltage_DC_Link = ValidationResult.Ok;
		}

		/// <summary>Initializes a new instance of the <see cref="MotorDimensioningStatusMains"/> class.</summary>
		/// <param name="okVoltageMin">Validation result informing if the mains minimum voltage value is valid (voltage min should be inferior to voltage max than 2V, and in Direct on Line, there can only be one voltage)</param>
		/// <param name="okVoltageMax">Validation result informing if the mains maximum voltage value is valid (voltage max should be superior to voltage min by 2V)</param>
		/// <param name="okVoltageDcLink">Validation result informing if the DC bus voltage value is valid (should be superior to 25V)</param>
		public MotorDimensioningStatusMains(ValidationResult okVoltageMin, ValidationResult okVoltageMax, ValidationResult okVoltageDcLink)
		{
			Ok_Voltage_Min = okVoltageMin;
			Ok_Voltage_Max = okVoltageMax;
			Ok_Voltage_DC_Link = okVoltageDcLink;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MotorDimensioningStatusMains"/> class for binary deserialization.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The reference to the serialization context from which we deserialize.</param>
		public MotorDimensioningStatusMains(SerializationInfo info, StreamingContext context) : base()
		{
			// Picks only its own three keys out of the shared SerializationInfo. Keys it does not
			// recognise are skipped. Missing keys leave the field at its type's default value.
			SerializationInfoEnumerator en = info.GetEnumerator();

			while (en.MoveNext())
			{
				SerializationEntry entry = en.Current;

				switch (entry.Name)
				{
					case nameof(MotorDimensioningStatusMains.Ok_Voltage_Min):
						Ok_Voltage_Min = (ValidationResult)info.GetValue(entry.Name, Ok_Voltage_Min.GetType());
						break;

					case nameof(MotorDimensioningStatusMains.Ok_Voltage_Max):
						Ok_Voltage_Max = (ValidationResult)info.GetValue(entry.Name, Ok_Voltage_Max.GetType());
						break;

					case nameof(MotorDimensioningStatusMains.Ok_Voltage_DC_Link):
						Ok_Voltage_DC_Link = (ValidationResult)info.GetValue(entry.Name, Ok_Voltage_DC_Link.GetType());
						break;
				}
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MotorDimensioningStatusMains"/> class.
		/// </summary>
		/// <param name="validationResult">The global validation result that overrides all state values</param>
		public MotorDimensioningStatusMains(ValidationResult validationResult)
		{
			Ok_Voltage_Min = validationResult;
			Ok_Voltage_Max = validationResult;
			Ok_Voltage_DC_Link = validationResult;
		}

		#region Properties

		public ValidationResult Ok_Voltage_Min { get; init; }

		public ValidationResult Ok_Voltage_Max { get; init; }

		public ValidationResult Ok_Voltage_DC_Link { get; init; }

		/// <summary>
		/// Sum state of all the statuses in the Mains page.
		/// </summary>
		public ValidationResult SumState
		{
			get
			{
				// The list order differs from the declaration order. This does not matter as long
				// as GetSumState does not depend on order.
				var validationStates = new List<ValidationResult>()
				{
					Ok_Voltage_Max,
					Ok_Voltage_DC_Link,
					Ok_Voltage_Min
				};
				return validationStates.GetSumState();
			}
		}

		#endregion Properties

		#region ISerializable

		/// <summary>
		/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new ArgumentNullException(nameof(info), "serialization info is null");
			}

			info.AddValue(nameof(MotorDimensioningStatusMains.Ok_Voltage_Min), Ok_Voltage_Min, Ok_Voltage_Min.GetType());
			info.AddValue(nameof(MotorDimensioningStatusMains.Ok_Voltage_Max), Ok_Voltage_Max, Ok_Voltage_Max.GetType());
			info.AddValue(nameof(MotorDimensioningStatusMains.Ok_Voltage_DC_Link), Ok_Voltage_DC_Link, Ok_Voltage_DC_Link.GetType());
		}

		#endregion ISerializable

		#region IEquatable

		/// <summary>
		/// Optimized implementation of Equals
		/// </summary>
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			if (obj is null)
			{
				return false;
			}

			if (!(obj is MotorDimensioningStatusMains other))
			{
				return false;
			}

			bool isfalse = Ok_Voltage_Min != other.Ok_Voltage_Min ||
						   Ok_Voltage_Max != other.Ok_Voltage_Max ||
						   Ok_Voltage_DC_Link != other.Ok_Voltage_DC_Link;
			if (isfalse)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Optimized implementation of GetHashCode
		/// </summary>
		public override int GetHashCode()
		{
#pragma warning disable 675 // Works fine for this type.
			unchecked // Overflow is fine, just wrap
			{
				// Distinct weights of 2, 20 and 200 keep the same result in different fields from
				// producing the same hash. For example, only Min failing gives 2*h, while only Max
				// failing gives 20*h.
				int result = Ok_Voltage_Min.GetHashCode() * 2; // To be a different value than Ok_Voltage_Max with the same value

				result += Ok_Voltage_Max.GetHashCode() * 20;

				result += Ok_Voltage_DC_Link.GetHashCode() * 200;

				return result;
			}
#pragma warning restore 675
		}

		#endregion IEquatable
	}
}
