using Siemens.Sizer.Significance.Compare;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Siemens.Sizer.Significance;

/// <summary>
/// Sizer Significance Double. Alternative impl. of System.Double.
/// </summary>
/// <remarks>Default sig digits: SigDigits_MIN</remarks>
[Serializable]
public struct SZDouble : IComparable<SZDouble>, IComparable<double>, IEquatable<SZDouble>, IEquatable<double>
{
	#region Members
	/// <summary>
	/// Min amount of significant digits.
	/// </summary>
	public const byte SigDigits_MIN = 3;

	/// <summary>
	/// Max amount of significant digits.
	/// </summary>
	public const byte SigDigits_MAX = 7;

	/// <summary>
	/// Format specifier for string conversion with max. precision.
	/// </summary>
	/// <remarks>7 digit precision</remarks>
	public const string FormatSpecifierWithMaxPrecision = "G7";
	#endregion // Members

	#region Constructor
	/// <summary>
	/// Unlike default(SZDouble), this constructor gives SigDigits_MIN rather than 0.
	/// </summary>
	public SZDouble(double value)
	{
		Value = value;
		SigDigits = SigDigits_MIN;
	}

	/// <summary>
	/// sigDigits is stored as given, with no clamping; only the explicit conversion and Parse keep
	/// it within SigDigits_MIN..SigDigits_MAX.
	/// </summary>
	public SZDouble(double value, byte sigDigits)
	{
		Value = value;
		SigDigits = sigDigits;
	}
	#endregion // Constructor

	#region Properties
	public double Value
	{
		get;
		set;
	}

	public byte SigDigits
	{
		get;
		set;
	}
	#endregion // Properties

	#region Operators
	/// <remarks>Looks for the smallest available sig digits.</remarks>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static SZDouble operator +(SZDouble a, SZDouble b) => new(
		a.Value + b.Value,
		Math.Min(a.SigDigits, b.SigDigits)
		);

	/// <remarks>Looks for the smallest available sig digits.</remarks>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static SZDouble operator -(SZDouble a, SZDouble b) => new(
		a.Value - b.Value,
		Math.Min(a.SigDigits, b.SigDigits)
		);

	/// <remarks>Looks for the smallest available sig digits.</remarks>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static SZDouble operator *(SZDouble a, SZDouble b) => new(
		a.Value * b.Value,
		Math.Min(a.SigDigits, b.SigDigits)
		);

	/// <remarks>Looks for the smallest available sig digits.</remarks>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static SZDouble operator /(SZDouble a, SZDouble b) => new(
		a.Value / b.Value,
		Math.Min(a.SigDigits, b.SigDigits)
		);

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static SZDouble operator -(SZDouble a) => new(-a.Value, a.SigDigits);

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool operator ==(SZDouble a, SZDouble b) => Double.IsEqual(a, b);

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool operator !=(SZDouble a, SZDouble b) => !Double.IsEqual(a, b);

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool operator <(SZDouble a, SZDouble b) => Double.IsLower(a, b);

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool operator >(SZDouble a, SZDouble b) => Double.IsGreater(a, b);

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool operator <=(SZDouble a, SZDouble b) => Double.IsLowerOrEqual(a, b);

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool operator >=(SZDouble a, SZDouble b) => Double.IsGreaterOrEqual(a, b);
	#endregion // Operators

	#region Explicit Conversion
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static explicit operator SZDouble(double value)
	{
		// Formatting with G7 first keeps the counted text within 7 significant digits, whatever
		// the binary value holds.
		byte sigDigits = value.ToString(FormatSpecifierWithMaxPrecision, CultureInfo.InvariantCulture).GetSigDigits();
		// For example, a count of 1 is raised to 3, and a count above 7 is lowered to 7.
		if (sigDigits < SigDigits_MIN) 
		{
			sigDigits = SigDigits_MIN;
		}
		if (sigDigits > SigDigits_MAX) 
		{
			sigDigits = SigDigits_MAX;
		}

		return new SZDouble(value, sigDigits);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static explicit operator double(SZDouble sizerDouble) => sizerDouble.Value;
	#endregion // Explicit Conversion

	#region Statics
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static SZDouble Abs(SZDouble value) => new(
		Math.Abs(value.Value),
		value.SigDigits
		);

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static SZDouble Min(SZDouble a, SZDouble b)
	{
		// On equal values b is returned, and Max below does the same.
		if (a < b) return a;
		else return b;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static SZDouble Max(SZDouble a, SZDouble b)
	{
		if (a > b) return a;
		else return b;
	}
	#endregion // Statics

	/// <summary>
	/// Rounding to the significant digits happens before G7 formatting, so the text never shows
	/// more digits than SigDigits allows. A null culture falls back to the invariant culture.
	/// </summary>
	public string ToString(CultureInfo info)
	{
		// Round number to max. significance.
		(double roundedValue, var _) = this.RoundToSigDigits();

		// Generate conversion with max. precision.
		string converted = roundedValue.ToString(FormatSpecifierWithMaxPrecision, info ?? CultureInfo.InvariantCulture);

		return converted;
	}

	public override string ToString() => ToString(info: null);

	#region Implements IEquatable
	// Equality is tolerance-based at the smaller SigDigits, so no value-derived hash can stay
	// consistent with it.
	public override int GetHashCode() => 0;

	public override bool Equals(object obj) 
	{
		if (obj is SZDouble sizerDouble) 
		{
			// This routes through ==, so Equals and the operator always agree.
			return this == sizerDouble;
		}
		else 
		{
			return false;
		}
	}

	public bool Equals(SZDouble other) => this == other;

	/// <summary>
	/// The comparison uses this instance's SigDigits; the other operand carries none of its own.
	/// </summary>
	public bool Equals(double other) => Double.IsEqual(Value, other, SigDigits);
	#endregion // Implements IEquatable

	#region Implements IComparable
	public int CompareTo(SZDouble other) => new DoubleComparer().Compare(this, other);

	/// <summary>
	/// Only Value reaches the comparer, so SigDigits plays no part in this ordering.
	/// </summary>
	public int CompareTo(double other) => new DoubleComparer().Compare(Value, other);
	#endregion // Implements IComparable

	/// <summary>
	/// Parses given string into an instance of SZDouble.
	/// </summary>
	/// <remarks>Returns default on null, any empty string or if parsing into double failed.</remarks>
	public static SZDouble Parse(string stringRep)
	{
		// Both failure paths return default(SZDouble), whose Value is 0 and SigDigits is 0, below
		// SigDigits_MIN. Whitespace-only input passes this check and then fails TryParse instead.
		if (string.IsNullOrEmpty(stringRep)) 
		{
			return default;
		}

		// Get sig digits.
		byte sigDigits = stringRep.GetSigDigits();
		if (sigDigits > SigDigits_MAX) 
		{
			sigDigits = SigDigits_MAX;
		}
		if (sigDigits < SigDigits_MIN) 
		{
			sigDigits = SigDigits_MIN;
		}

		// Try parse string into a double.
		if (double.TryParse(stringRep, NumberStyles.Float, CultureInfo.InvariantCulture, out var parsedDouble))
		{
			return new SZDouble(parsedDouble, sigDigits);
		}
		else 
		{
			return default;
		}
	}
}
