using System;

using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

using Double = Siemens.Sizer.Significance.Compare.Double;



namespace Shared.Converter.DomainModel.Common.ProductData;

/// <summary>
/// Represents a set of adjusted values for power and current.
/// </summary>
public class ConverterAdjustedData : EqualityComparerBase<ConverterAdjustedData>, ICloneable<ConverterAdjustedData>
{
    /// <summary>
    /// Gets the adjusted value for power.
    /// </summary>
    public double AdjustedRatedPower { get; }

    /// <summary>
    /// Gets the adjusted value for the continuous operation operation.
    /// </summary>
    public double AdjustedRatedCurrent { get; }

    /// <summary>
    /// Gets the adjusted value for the overload operation.
    /// </summary>
    public double AdjustedMaxCurrent { get; }

    /// <summary>
    /// Gets the adjusted value for the low overload operation.
    /// For HD and LD devices.
    /// </summary>
    public double? AdjustedLowOverloadCurrent { get; }

    /// <summary>
    /// Gets the adjusted value for the high overload operation.
    /// For VC and SC devices
    /// </summary>
    public double? AdjustedHighOverloadCurrent { get; }

    /// <summary>
    /// Max output frequency, that can be reached without current restrictions
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1056:URI-like properties should not be strings", Justification = "<Pending>")]
    public double? MaxOutputFrequency { get; }

    /// <summary>
    /// Gets the adjusted value for the maximum regenerative current.
    /// </summary>
    public double? MaxRegenerativeCurrent { get; }

    /// <summary>
    /// Is overall result restricted by maximum available current in overload
    /// </summary>
    public bool IsMaxCurrentAdjusted { get; }

    /// <summary>
    /// Is overall result restricted by maximum available regenerative current
    /// </summary>
    public bool IsMaxRegenerativeCurrentAdjusted { get; }

    /// <summary>
    /// Is overall result restricted by maximum available output frequency
    /// </summary>
    public bool IsOutputFrequencyAdjusted { get; }


    /// <summary>
    /// parameterless Ctor for Deserialization only.
    /// </summary>
    public ConverterAdjustedData() { }


    /// <summary>
    /// Initializes a new instance of the <see cref="ConverterAdjustedData"/> class.
    /// </summary>
    /// <param name="adjustedRatedPower">The adjusted rated power.</param>
    /// <param name="adjustedRatedCurrent">The adjusted rated current.</param>
    /// <param name="adjustedMaxCurrent">The adjusted maximum current.</param>
    /// <param name="adjustedLowOverLoadCurrent">The adjusted low overload current.</param>
    /// <param name="adjustedHighOverloadCurrent">The adjusted high overload current.</param>
    /// <param name="maxOutputFrequency">The maximum output frequency.</param>
    /// <param name="maxRegenerativeCurrent">The maximum regenerative current.</param>
    /// <param name="isMaxCurrentAdjusted">if set to <c>true</c> [is maximum current adjusted].</param>
    /// <param name="isMaxRegenerativeCurrentAdjusted">if set to <c>true</c> [is maximum regenerative current adjusted].</param>
    /// <param name="isOutputFrequencyAdjusted">if set to <c>true</c> [is output frequency adjusted].</param>
    public ConverterAdjustedData(double adjustedRatedPower,
                                 double adjustedRatedCurrent,
                                 double adjustedMaxCurrent,
                                 double? adjustedLowOverLoadCurrent,
                                 double? adjustedHighOverloadCurrent,
                                 double? maxOutputFrequency,
                                 double? maxRegenerativeCurrent,
                                 bool isMaxCurrentAdjusted,
                                 bool isMaxRegenerativeCurrentAdjusted,
                                 bool isOutputFrequencyAdjusted)
    {
        // All ten values are stored exactly as given, with no range check. A null optional rating
        // stays null and is carried through Equals and Clone.
        AdjustedRatedPower = adjustedRatedPower;
        AdjustedRatedCurrent = adjustedRatedCurrent;
        AdjustedMaxCurrent = adjustedMaxCurrent;
        AdjustedLowOverloadCurrent = adjustedLowOverLoadCurrent;
        AdjustedHighOverloadCurrent = adjustedHighOverloadCurrent;
        MaxOutputFrequency = maxOutputFrequency;
        MaxRegenerativeCurrent = maxRegenerativeCurrent;
        this.IsMaxCurrentAdjusted = isMaxCurrentAdjusted;
        this.IsMaxRegenerativeCurrentAdjusted = isMaxRegenerativeCurrentAdjusted;
        this.IsOutputFrequencyAdjusted = isOutputFrequencyAdjusted;
    }


    /// <summary>
    /// Two instances are equal when every rating matches within the tolerance of Double.IsEqual and
    /// every flag matches exactly. An object that is not a ConverterAdjustedData, including null,
    /// is never equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is not ConverterAdjustedData other)
        {
            return false;
        }

        if (false == Double.IsEqual(AdjustedRatedPower, other.AdjustedRatedPower))
        {
            return false;
        }

        if (false == Double.IsEqual(AdjustedRatedCurrent, other.AdjustedRatedCurrent))
        {
            return false;
        }

        if (false == Double.IsEqual(AdjustedMaxCurrent, other.AdjustedMaxCurrent))
        {
            return false;
        }

        // The optional ratings use the nullable overload of Double.IsEqual, so that overload
        // decides how a null on one side compares with a value on the other.
        if (false == Double.IsEqual(AdjustedLowOverloadCurrent, other.AdjustedLowOverloadCurrent))
        {
            return false;
        }

        if (false == Double.IsEqual(AdjustedHighOverloadCurrent, other.AdjustedHighOverloadCurrent))
        {
            return false;
        }

        if (false == Double.IsEqual(MaxOutputFrequency, other.MaxOutputFrequency))
        {
            return false;
        }

        if (false == Double.IsEqual(MaxRegenerativeCurrent, other.MaxRegenerativeCurrent))
        {
            return false;
        }

        // The three flags are compared exactly, after all the tolerant rating checks have passed.
        if (IsMaxCurrentAdjusted != other.IsMaxCurrentAdjusted)
        {
            return false;
        }

        if (IsMaxRegenerativeCurrentAdjusted != other.IsMaxRegenerativeCurrentAdjusted)
        {
            return false;
        }

        if (IsOutputFrequencyAdjusted != other.IsOutputFrequencyAdjusted)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Adds the same ten members that Equals compares. A new property must be added here and in
    /// Equals, Clone and the constructor together.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(this.AdjustedRatedPower);
        hashCode.Add(this.AdjustedRatedCurrent);
        hashCode.Add(this.AdjustedMaxCurrent);
        hashCode.Add(this.AdjustedLowOverloadCurrent);
        hashCode.Add(this.AdjustedHighOverloadCurrent);
        hashCode.Add(this.MaxOutputFrequency);
        hashCode.Add(this.MaxRegenerativeCurrent);
        hashCode.Add(this.IsMaxCurrentAdjusted);
        hashCode.Add(this.IsMaxRegenerativeCurrentAdjusted);
        hashCode.Add(this.IsOutputFrequencyAdjusted);
        return hashCode.ToHashCode();
    }

    #region Implementation of ICloneable<ConverterAdjustedData>
    /// <summary>
    /// Every member is a value type or a nullable value, so the copy shares no state with this
    /// instance and compares equal to it.
    /// </summary>
    public ConverterAdjustedData Clone()
    {
        return new ConverterAdjustedData(AdjustedRatedPower,
                                         AdjustedRatedCurrent,
                                         AdjustedMaxCurrent,
                                         AdjustedLowOverloadCurrent,
                                         AdjustedHighOverloadCurrent,
                                         MaxOutputFrequency,
                                         MaxRegenerativeCurrent,
                                         IsMaxCurrentAdjusted,
                                         IsMaxRegenerativeCurrentAdjusted,
                                         IsOutputFrequencyAdjusted);
    }
    #endregion
}
