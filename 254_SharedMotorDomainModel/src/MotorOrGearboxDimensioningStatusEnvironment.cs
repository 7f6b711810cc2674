using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainModel
{
	/// <summary>
	/// Holds the altitude and ambient temperature checks. Both default to Ok.
	/// </summary>
	[Serializable]
	public class MotorOrGearboxDimensioningStatusEnvironment : EqualityComparerBase<MotorOrGearboxDimensioningStatusEnvironment>, ISerializable
	{
		public MotorOrGearboxDimensioningStatusEnvironment()
		{
			Ok_Altitude = ValidationResult.Ok;
			Ok_AmbientTemperature = ValidationResult.Ok;
		}

		/// <summary>Initializes a new instance of the <see cref="MotorOrGearboxDimensioningStatusEnvironment"/> class.</summary>
		/// <param name="okAltitude">Validation result informing if the altitude value is valid (positive value with max decimal places)</param>
		/// <param name="okAmbientTemperature">Validation result informing if the ambient temperature value is valid (min 50 degrees Celsius lower than the max ambient temperature, and in D95, min ambient temperature of 0 degrees Celsius)</param>
		public MotorOrGearboxDimensioningStatusEnvironment(ValidationResult okAltitude, ValidationResult okAmbientTemperature)
		{
			Ok_Altitude = okAltitude;
			Ok_AmbientTemperature = okAmbientTemperature;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MotorOrGearboxDimensioningStatusEnvironment"/> class for binary deserialization.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The reference to the serialization context from which we deserialize.</param>
		public MotorOrGearboxDimensioningStatusEnvironment(SerializationInfo info, StreamingContext context) : base()
		{
			// Reads only the keys it knows and ignores all others. That allows this constructor to
			// share one SerializationInfo with the other areas. A key that is absent leaves its
			// property at the default value of its type, not Ok.
			SerializationInfoEnumerator en = info.GetEnumerator();

			while (en.MoveNext())
			{
				SerializationEntry entry = en.Current;

				switch (entry.Name)
				{
					case nameof(MotorOrGearboxDimensioningStatusEnvironment.Ok_Altitude):
						// GetType on the current value needs ValidationResult to be a value type.
						// If it were a reference type, the null field would throw here.
						Ok_Altitude = (ValidationResult)info.GetValue(entry.Name, Ok_Altitude.GetType());
						break;

					case nameof(MotorOrGearboxDimensioningStatusEnvironment.Ok_AmbientTemperature):
						Ok_AmbientTemperature = (ValidationResult)info.GetValue(entry.Name, Ok_AmbientTemperature.GetType());
						break;
				}
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MotorOrGearboxDimensioningStatusEnvironment"/> class.
		/// </summary>
		/// <param name="validationResult">The global validation result that overrides all state values</param>
		public MotorOrGearboxDimensioningStatusEnvironment(ValidationResult validationResult)
		{
			Ok_Altitude = validationResult;
			Ok_AmbientTemperature = validationResult;
		}

		#region Properties

		public ValidationResult Ok_Altitude { get; init; }

		public ValidationResult Ok_AmbientTemperature { get; init; }

		/// <summary>
		/// Sum state of all the statuses
		/// </summary>
		public ValidationResult SumState
		{
			get
			{
				var validationStates = new List<ValidationResult>()
				{
					Ok_Altitude,
					Ok_AmbientTemperature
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
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new ArgumentNullException(nameof(info), "serialization info is null");
			}

			info.AddValue(nameof(MotorOrGearboxDimensioningStatusEnvironment.Ok_Altitude), Ok_Altitude, Ok_Altitude.GetType());
			info.AddValue(nameof(MotorOrGearboxDimensioningStatusEnvironment.Ok_AmbientTemperature), Ok_AmbientTemperature, Ok_AmbientTemperature.GetType());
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

			if (!(obj is MotorOrGearboxDimensioningStatusEnvironment other))
			{
				return false;
			}

			// Each field is compared with the != operator, so equality follows ValidationResult's
			// own operator.
			bool isfalse = Ok_Altitude != other.Ok_Altitude ||
						   Ok_AmbientTemperature != other.Ok_AmbientTemperature;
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
			unchecked // Overflow is fine, just wrap
			{
				int result = Ok_Altitude.GetHashCode();

				// The weight of 10 separates the two fields. Altitude A with temperature B then
				// usually hashes differently from altitude B with temperature A.
				result += 10 * Ok_AmbientTemperature.GetHashCode();

				return result;
			}
		}

		#endregion IEquatable
	}
}
