using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.ApplicationServices.VS_AxisFrequencyLimitValidation
{
	/// <summary>
	/// AxisFrequencyLimitValidation details
	/// </summary>
	[Serializable]
	public sealed class AxisFrequencyLimitValidation : ICloneable<AxisFrequencyLimitValidation>, IEquatable<AxisFrequencyLimitValidation>, ISerializable
	{
		/// <summary>
		/// Gets the axis identifier.
		/// </summary>
		/// <value>
		/// The axis identifier.
		/// </value>
		public String AxisId { get; }
		/// <summary>
		/// Gets the controller cycle clock validation.
		/// </summary>
		/// <value>
		/// The controller cycle clock validation.
		/// </value>
		public ValidationResult ControllerCycleClockValidation { get; }
		/// <summary>
		/// Gets the output frequency validation.
		/// </summary>
		/// <value>
		/// The output frequency validation.
		/// </value>
		public ValidationResult OutputFrequencyValidation { get; }
		/// <summary>
		/// Gets the values.
		/// </summary>
		/// <value>
		/// The values.
		/// </value>
		public AxisFrequencyLimitValidationValues Values { get; }
		/// <summary>
		/// Gets the available performances.
		/// </summary>
		/// <value>
		/// The available performances.
		/// </value>
		public IEnumerable<Performance> AvailablePerformances { get; }
		/// <summary>
		/// Gets the combi performance validation.
		/// </summary>
		/// <value>
		/// The combi performance validation.
		/// </value>
		public ValidationResult CombiPerformanceValidation { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="AxisFrequencyLimitValidation"/> class.
		/// </summary>
		/// <param name="info">The information.</param>
		/// <param name="context">The context.</param>
		private AxisFrequencyLimitValidation(SerializationInfo info, StreamingContext context)
		{
			// Keys come from nameof and must match those that GetObjectData writes. Renaming a
			// property prevents reading data that was written before the rename.
			AxisId = (String)info.GetValue(nameof(AxisId), typeof(String));
			ControllerCycleClockValidation = (ValidationResult)info.GetValue(nameof(ControllerCycleClockValidation), typeof(ValidationResult));
			OutputFrequencyValidation = (ValidationResult)info.GetValue(nameof(OutputFrequencyValidation), typeof(ValidationResult));
			Values = (AxisFrequencyLimitValidationValues)info.GetValue(nameof(Values), typeof(AxisFrequencyLimitValidationValues));
			// GetObjectData declares this entry as List<Performance>, so it is read back as that
			// list type.
			AvailablePerformances = (List<Performance>)info.GetValue(nameof(AvailablePerformances), typeof(List<Performance>));
			CombiPerformanceValidation = (ValidationResult)info.GetValue(nameof(CombiPerformanceValidation), typeof(ValidationResult));
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="AxisFrequencyLimitValidation" /> class.
        /// </summary>
        /// <param name="axisId">The axis identifier.</param>
        /// <param name="controllerCycleClockValidation">The controller cycle clock validation.</param>
        /// <param name="outputFrequencyValidation">The output frequency validation.</param>
        /// <param name="values">The values.</param>
        /// <param name="availablePerformances">The available performances.</param>
        /// <param name="combiPerformanceValidation">The combi performance validation.</param>
        public AxisFrequencyLimitValidation(String axisId, ValidationResult controllerCycleClockValidation, ValidationResult outputFrequencyValidation, AxisFrequencyLimitValidationValues values, IEnumerable<Performance> availablePerformances, ValidationResult combiPerformanceValidation)
        {
            AxisId = axisId;
            ControllerCycleClockValidation = controllerCycleClockValidation;
            OutputFrequencyValidation = outputFrequencyValidation;
            Values = values;
            // Copies the sequence into a new list, so later changes to the caller's collection do
            // not show here and a lazy sequence is enumerated only once. A null sequence stays
            // null.
            AvailablePerformances = availablePerformances == null ? null : new List<Performance>(availablePerformances);
            CombiPerformanceValidation = combiPerformanceValidation;
        }

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns>The cloned instance.</returns>
		public AxisFrequencyLimitValidation Clone()
		{
			// Values may be null, hence the null-conditional clone. The copy passes through the
			// public constructor, so the cloned performances are copied into a new list once more.
			return new AxisFrequencyLimitValidation(AxisId, ControllerCycleClockValidation, OutputFrequencyValidation, Values?.Clone(), AvailablePerformances.CloneEnumerable(), CombiPerformanceValidation);
		}

		#region IEquatable
		/// <summary>Determines whether the specified <see cref="System.Object" />, is equal to this instance.</summary>
		/// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.</returns>
		public override Boolean Equals(Object obj)
		{
			// A null or an object of another type becomes null through as and compares unequal.
			return Equals((obj as AxisFrequencyLimitValidation));
		}

		/// <summary>Determines whether the specified <see cref="AxisFrequencyLimitValidation" />, is equal to this instance.</summary>
		/// <param name="other">The <see cref="AxisFrequencyLimitValidation" /> to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="AxisFrequencyLimitValidation" /> is equal to this instance; otherwise, <c>false</c>.</returns>
		public Boolean Equals(AxisFrequencyLimitValidation other)
		{
			// The same reference counts as equal without comparing members.
			if(ReferenceEquals(this, other))
			{
				return true;
			}

			// AxisId uses string equality, which is ordinal and case-sensitive. Values goes
			// through the default equality comparer, which treats two nulls as equal and a single
			// null as unequal.
			return (other != null) &&
				   (AxisId == other.AxisId) &&
				   (ControllerCycleClockValidation == other.ControllerCycleClockValidation) &&
				   (OutputFrequencyValidation == other.OutputFrequencyValidation) &&
				   EqualityComparer<AxisFrequencyLimitValidationValues>.Default.Equals(Values, other.Values) &&
				   AvailablePerformances.SequenceEqualSafe((other.AvailablePerformances)) &&
				   (CombiPerformanceValidation == other.CombiPerformanceValidation);
		}

		/// <summary>Returns a hash code for this instance.</summary>
		/// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
		public override Int32 GetHashCode()
		{
			// Hashes the same six members that Equals compares. The performances contribute
			// through GetEnumerableHashCode rather than the list reference. Every instance holds
			// its own list, so a reference hash would differ between equal instances.
			HashCode hash = new HashCode();
			hash.Add(AxisId);
			hash.Add(ControllerCycleClockValidation);
			hash.Add(OutputFrequencyValidation);
			// HashCode.Add accepts a null Values.
			hash.Add(Values);
			hash.Add(AvailablePerformances.GetEnumerableHashCode());
			hash.Add(CombiPerformanceValidation);
			return hash.ToHashCode();
		}
		#endregion

		#region ISerializable
		/// <summary>Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with the data needed to serialize the target object.</summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> to populate with data.</param>
		/// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext" />) for this serialization.</param>
		/// <exception cref="T:System.ArgumentNullException">The <paramref name="info" /> parameter is null.</exception>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if(info == null)
			{
				throw new ArgumentNullException(nameof(info));
			}

			info.AddValue(nameof(AxisId), AxisId, typeof(String));
			info.AddValue(nameof(ControllerCycleClockValidation), ControllerCycleClockValidation, typeof(ValidationResult));
			info.AddValue(nameof(OutputFrequencyValidation), OutputFrequencyValidation, typeof(ValidationResult));
			info.AddValue(nameof(Values), Values, typeof(AxisFrequencyLimitValidationValues));
			// Declared as List<Performance>, matching the cast in the deserialization constructor.
			// The property only ever holds a List or null, since both constructors produce one.
			info.AddValue(nameof(AvailablePerformances), AvailablePerformances, typeof(List<Performance>));
			info.AddValue(nameof(CombiPerformanceValidation), CombiPerformanceValidation, typeof(ValidationResult));
		}
		#endregion
	}
}
