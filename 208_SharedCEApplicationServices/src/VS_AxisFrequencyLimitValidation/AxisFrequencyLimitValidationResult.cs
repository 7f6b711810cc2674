using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;

namespace Shared.CE.ApplicationServices.VS_AxisFrequencyLimitValidation
{
	/// <summary>
	/// AxisFrequencyLimitValidationResult details
	/// </summary>
	[Serializable]
	public sealed class AxisFrequencyLimitValidationResult : ICloneable<AxisFrequencyLimitValidationResult>, IEquatable<AxisFrequencyLimitValidationResult>, ISerializable
	{
		/// <summary>
		/// Gets the axis validations.
		/// </summary>
		/// <value>
		/// The axis validations.
		/// </value>
		public IEnumerable<AxisFrequencyLimitValidation> AxisValidations { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="AxisFrequencyLimitValidationResult"/> class.
		/// </summary>
		/// <param name="info">The information.</param>
		/// <param name="context">The context.</param>
		private AxisFrequencyLimitValidationResult(SerializationInfo info, StreamingContext context)
		{
			// Read back as the list type that GetObjectData declares.
			AxisValidations = (List<AxisFrequencyLimitValidation>)info.GetValue(nameof(AxisValidations), typeof(List<AxisFrequencyLimitValidation>));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AxisFrequencyLimitValidationResult" /> class.
		/// </summary>
		/// <param name="axisValidations">The axis validations.</param>
		public AxisFrequencyLimitValidationResult(IEnumerable<AxisFrequencyLimitValidation> axisValidations)
		{
			// Stores the caller's sequence as is, without copying. Later changes to that
			// collection show through here, and a lazy sequence is enumerated again on each use.
			AxisValidations = axisValidations;
		}

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns>The cloned instance.</returns>
		public AxisFrequencyLimitValidationResult Clone()
		{
			// A null AxisValidations stays null through the null-conditional call.
			return new AxisFrequencyLimitValidationResult(AxisValidations?.CloneEnumerable());
		}

		#region IEquatable
		/// <summary>Determines whether the specified <see cref="object" />, is equal to this instance.</summary>
		/// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.</returns>
		public override Boolean Equals(Object obj)
		{
			return Equals((obj as AxisFrequencyLimitValidationResult));
		}

		/// <summary>Determines whether the specified <see cref="AxisFrequencyLimitValidationResult" />, is equal to this instance.</summary>
		/// <param name="other">The <see cref="AxisFrequencyLimitValidationResult" /> to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="AxisFrequencyLimitValidationResult" /> is equal to this instance; otherwise, <c>false</c>.</returns>
		public Boolean Equals(AxisFrequencyLimitValidationResult other)
		{
			// The same reference counts as equal without walking the sequences.
			if(ReferenceEquals(this, other))
			{
				return true;
			}

			return (other != null) && AxisValidations.SequenceEqualSafe(other.AxisValidations);
		}

		/// <summary>Returns a hash code for this instance.</summary>
		/// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
		public override Int32 GetHashCode()
		{
			// The hash depends only on the axis validations, the one member that Equals compares.
			return AxisValidations.GetEnumerableHashCode();
		}
		#endregion

		#region ISerializable
		/// <summary>Populates a <see cref="System.Runtime.Serialization.SerializationInfo" /> with the data needed to serialize the target object.</summary>
		/// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo" /> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="System.Runtime.Serialization.StreamingContext" />) for this serialization.</param>
		/// <exception cref="ArgumentNullException">The <paramref name="info" /> parameter is null.</exception>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if(info == null)
			{
				throw new ArgumentNullException(nameof(info));
			}

			// The deserialization constructor casts this entry back to the same list type.
			info.AddValue(nameof(AxisValidations), AxisValidations == null ? null : new List<AxisFrequencyLimitValidation>(AxisValidations), typeof(List<AxisFrequencyLimitValidation>));
		}
		#endregion
	}
}
