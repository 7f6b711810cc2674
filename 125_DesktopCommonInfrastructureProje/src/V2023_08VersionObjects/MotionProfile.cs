using System;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_08VersionObjects
{
	/// <summary>
	/// Represents a motion profile of a drive axis.
	/// </summary>
	[Serializable]
	public sealed class MotionProfile :ICloneable<MotionProfile>, ISerializable,IEquatable<MotionProfile>
	{


		#region ConstructorsInDerivedClass


		/// <summary>
		/// Initializes a new instance of the <see cref="MotionProfile"/> class.
		/// </summary>
		public MotionProfile()
		{
			//Version.PreviousVersion: 2023.08.
			//Version.Changes:
			//Version.Added: 2025.02.
			this.Movements = new List<MotionProfileMovement>();
			// A new profile starts valid but not yet validated, with deceleration hidden and the
			// Undefined model.
			this.IsValid = true;
			this.IsValidated = false;
			this.IsDecelerationVisible = false;
			this.ModelType = ModelType.Undefined;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MotionProfile"/> class.
		/// </summary>
		/// <param name="info"><see cref="SerializationInfo"/> object containing the needed information to show the motion profile diagram</param>
		/// <param name="context">Object containing source and destination of serialized stream</param>
		public MotionProfile(SerializationInfo info, StreamingContext context)
		{
			//Version.PreviousVersion: 2023.08.
			//Version.Changes:
			//Version.Added: 2025.02.
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}

			// Keys and types must match those written in GetObjectData. A missing key makes
			// GetValue throw, so data saved without one cannot be read.
			this.Movements = (List<MotionProfileMovement>)info.GetValue("Movements", typeof(List<MotionProfileMovement>));
			this.IsValid = (bool)info.GetValue("IsValid", typeof(bool));
			this.IsValidated = (bool)info.GetValue("IsValidated", typeof(bool));
			this.IsDecelerationVisible = (bool)info.GetValue("IsDecelerationVisible", typeof(bool));
			this.ModelType = (ModelType)info.GetValue("ModelType", typeof(ModelType));
		}

		#endregion ConstructorsInDerivedClasss

		#region Properties
		/// <summary>
		/// List of motion profile movements.
		/// </summary>
		public List<MotionProfileMovement> Movements { get; set; }
		/// <summary>
		/// Determines if a motion profile is valid or not.
		/// </summary>
		public bool IsValid { get; set; }
		/// <summary>
		/// Determines if a motion profile is validated or not.
		/// </summary>
		public bool IsValidated { get; set; }
		/// <summary>
		/// Determines if the Deceleration command is visible or not
		/// </summary>
		public bool IsDecelerationVisible { get; set; }
		/// <summary>
		/// The type of the model.
		/// </summary>
		public ModelType ModelType { get; set; }
		#endregion Properties

		#region Methods

		#region ISerializable Members

		/// <summary>
		/// Used to serialize the current object.
		/// </summary>
		/// <param name="info"><see cref="SerializationInfo"/> into which to serialize the current object.</param>
		/// <param name="context">Context within which the <see cref="SerializationInfo"/> was created.</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			//Version.PreviousVersion: 2023.08.
			//Version.Changes:
			//Version.Added: 2025.02.
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}

			// These key names are what saved projects contain. Renaming one breaks reading them
			// back in the serialization constructor.
			info.AddValue("Movements", this.Movements, typeof(List<MotionProfileMovement>));
			info.AddValue("IsValid", this.IsValid, typeof(bool));
			info.AddValue("IsValidated", this.IsValidated, typeof(bool));
			info.AddValue("IsDecelerationVisible", this.IsDecelerationVisible, typeof(bool));
			info.AddValue("ModelType", this.ModelType, typeof(ModelType));
		}

		#endregion ISerializable Members


		#region Clonable

		/// <summary>
		/// Copies the internal data and creates a new instance from the same class
		/// </summary>
		/// <returns></returns>
		public MotionProfile Clone()
		{
			//Version.PreviousVersion: 2023.08.
			//Version.Changes:
			//Version.Added: 2025.02.
			return new MotionProfile
			{
				Movements = this.Movements.CloneList(),
				IsValid = this.IsValid,
				IsValidated = this.IsValidated,
				IsDecelerationVisible = this.IsDecelerationVisible,
				ModelType = this.ModelType
			};
		}
		#endregion

		#endregion Methods

		#region Overrides of Object

		public override bool Equals(object obj)
		{
			return Equals(obj as MotionProfile);
		}

		public bool Equals(MotionProfile other)
		{
			// Movements are compared element by element and in order through SequenceEqualSafe.
			return other != null &&
				   this.IsValid == other.IsValid &&
				   this.IsValidated == other.IsValidated &&
				   this.IsDecelerationVisible == other.IsDecelerationVisible &&
				   this.Movements.SequenceEqualSafe(other.Movements) &&
				   this.ModelType == other.ModelType;
		}

		public override int GetHashCode()
		{
			// Uses the same fields as Equals, so equal profiles hash alike. All properties are
			// settable, so a profile must not change while it serves as a hash key.
			return HashCode.Combine(this.IsValid,
                this.IsValidated,
                this.IsDecelerationVisible,
				this.Movements.GetEnumerableHashCode(),
                this.ModelType);
		}
		#endregion
	}
}
