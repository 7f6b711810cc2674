/*
 * Represents one value a parameter may take: a description id, a nullable value with its unit and
 * significant digits, and the name of a target parameter. It is copied by Clone and compared by
 * value. It is written to a SerializationInfo by GetObjectData and read back by the matching
 * constructor, so both must use the same keys and types.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

// ReSharper disable once CheckNamespace
namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects
{
	public class PossibleParameterValue : EqualityComparerBase<PossibleParameterValue>, ICloneable<PossibleParameterValue>
	{
		#region Properties
		public string DescriptionId { get; set; }
		public double? Value { get; set; }
		public UnitId UnitId { get; set; }
		public byte SigDigit { get; set; }
		public string TargetParameter { get; set; }
		#endregion
		#region ISerializable
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new ArgumentNullException(nameof(info));
			}

			info.AddValue(nameof(DescriptionId), DescriptionId, typeof(string));
			info.AddValue(nameof(Value), Value, typeof(double?));
			// UnitId is written as an int, and the reading constructor requests typeof(int) and
			// casts it back, so both sides must change together.
			info.AddValue(nameof(UnitId), (int)UnitId, typeof(int));
			info.AddValue(nameof(SigDigit), SigDigit, typeof(byte));
			info.AddValue(nameof(TargetParameter), TargetParameter, typeof(string));
		}
		#endregion
		#region Methods
		public PossibleParameterValue Clone()
		{
			return new PossibleParameterValue()
			{
				DescriptionId = DescriptionId,
				Value = Value,
				UnitId = UnitId,
				SigDigit = SigDigit,
				TargetParameter = TargetParameter
			};
		}
		#endregion

		/// <summary>
		/// The parameterless constructor lets object initializers be used, as Clone does.
		/// </summary>
		public PossibleParameterValue()
		{
		}

		/// <summary>
		/// Unlike ParameterDefinition, this reads each key directly, so a key missing from info
		/// makes GetValue throw SerializationException.
		/// </summary>
		public PossibleParameterValue(SerializationInfo info, StreamingContext context)
		{
			DescriptionId = (String)info.GetValue(nameof(DescriptionId), typeof(string));
			Value = (double?)info.GetValue(nameof(Value), typeof(double?));
			UnitId = (UnitId)info.GetValue(nameof(UnitId), typeof(int));
			SigDigit = (byte)info.GetValue(nameof(SigDigit), typeof(byte));
			TargetParameter = (string)info.GetValue(nameof(TargetParameter), typeof(string));
		}

		#region IEquatable

		public override bool Equals(object obj)
		{
			return Equals(obj as PossibleParameterValue);
		}


		public bool Equals(PossibleParameterValue other)
		{
			return other is not null && DescriptionId == other.DescriptionId && Compare.Double.IsEqual(Value, other.Value) && UnitId == other.UnitId && SigDigit == other.SigDigit && TargetParameter == other.TargetParameter;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(DescriptionId, Value, UnitId, SigDigit, TargetParameter);
		}
		#endregion
	}
}
