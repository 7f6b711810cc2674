using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainModel
{
	/// <summary>
	/// Holds the drive system check. It is the only constraint in this area.
	/// </summary>
	[Serializable]
	public class MotorDimensioningStatusConstraints : EqualityComparerBase<MotorDimensioningStatusConstraints>, ISerializable
	{
		public MotorDimensioningStatusConstraints()
		{
			Ok_DriveSystem = ValidationResult.Ok;
		}

		/// <summary>Initializes a new instance of the <see cref="MotorDimensioningStatusConstraints"/> class.</summary>
		public MotorDimensioningStatusConstraints(ValidationResult okDriveSystem)
		{
			Ok_DriveSystem = okDriveSystem;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MotorDimensioningStatusConstraints"/> class for binary deserialization.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The reference to the serialization context from which we deserialize.</param>
		public MotorDimensioningStatusConstraints(SerializationInfo info, StreamingContext context) : base()
		{
			// Scans the shared SerializationInfo for its single key. If Ok_DriveSystem is missing,
			// the field keeps its type's default value instead of Ok.
			SerializationInfoEnumerator en = info.GetEnumerator();

			while (en.MoveNext())
			{
				SerializationEntry entry = en.Current;

				switch (entry.Name)
				{
					case nameof(MotorDimensioningStatusConstraints.Ok_DriveSystem):
						Ok_DriveSystem = (ValidationResult)info.GetValue(entry.Name, Ok_DriveSystem.GetType());
						break;
				}
			}
		}

		#region Properties

		/// <summary>
		/// This property has a getter only, with no init, so it can be set only in the
		/// constructors.
		/// </summary>
		public ValidationResult Ok_DriveSystem { get; }

		/// <summary>
		/// Sum state of all the statuses
		/// </summary>
		public ValidationResult SumState
		{
			get
			{
				// The single-item list keeps SumState built the same way as in the other areas, so
				// adding a constraint only means adding an entry here.
				var validationStates = new List<ValidationResult>()
				{
					Ok_DriveSystem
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

			info.AddValue(nameof(MotorDimensioningStatusConstraints.Ok_DriveSystem), Ok_DriveSystem, Ok_DriveSystem.GetType());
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

			if (!(obj is MotorDimensioningStatusConstraints other))
			{
				return false;
			}

			bool isfalse = Ok_DriveSystem != other.Ok_DriveSystem;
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
				int hash = 0;

				// Weight 300 differs from the other areas' weights, which lowers the chance of
				// hash collisions when the parent sums them.
				hash += Ok_DriveSystem.GetHashCode() * 300;

				return hash;
			}
#pragma warning restore 675
		}

		#endregion IEquatable
	}
}
