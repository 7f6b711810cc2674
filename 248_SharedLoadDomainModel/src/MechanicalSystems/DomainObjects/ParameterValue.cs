/*
 * Holds the current value of one named parameter, with its significant digits and its read-only
 * and validity flags, all settable. UpdateWithPossibleValue copies in a chosen
 * PossibleParameterValue, Clone copies each property, and equality compares all five.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Diagnostics.CodeAnalysis;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

using Siemens.Sizer.Significance;

// ReSharper disable once CheckNamespace
namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects
{
	public class ParameterValue : EqualityComparerBase<ParameterValue>, ICloneable<ParameterValue>
	{
		#region Properties

		public string Name { get; set; }
		public double? Value { get; set; }
		public byte SigDigit { get; set; }
		public bool IsReadOnly { get; set; }
		public bool IsValid { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Changes only Value and SigDigit; Name, IsReadOnly and IsValid keep their values. A null
		/// possible throws NullReferenceException.
		/// </summary>
		public void UpdateWithPossibleValue(PossibleParameterValue possible)
		{ 			
            this.Value = possible.Value;
            this.SigDigit = possible.SigDigit;
        }

		public ParameterValue Clone()
		{
			return new ParameterValue()
			{
				Name = Name,
				Value = Value,
				SigDigit = SigDigit,
				IsReadOnly = IsReadOnly,
                IsValid = IsValid
            };
		}

		#endregion

		#region IEquatable

		public override bool Equals(object obj)
		{
			return Equals(obj as ParameterValue);
		}


		public bool Equals(ParameterValue other)
		{
			// Value is compared through Compare.Double.IsEqual rather than ==.
			return other is not null && Name == other.Name && Compare.Double.IsEqual(Value, other.Value) && SigDigit == other.SigDigit && IsReadOnly == other.IsReadOnly && IsValid == other.IsValid;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(Name, Value, SigDigit, IsReadOnly, IsValid);
		}
		#endregion
	}
}
