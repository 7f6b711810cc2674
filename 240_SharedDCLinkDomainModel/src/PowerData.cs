/*
 * Holds one axis's sampled power values with their cycle time, validity flags and an optional
 * CalculatedPowerValues result, as a mutable serializable object. Clone copies the value list and
 * clones the calculated values. Equals compares every property, with CycleTime going through
 * IsEqual and the list compared element by element in order.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

namespace Shared.DCLink.DomainModel;

[Serializable]
public class PowerData : EqualityComparerBase<PowerData>, ICloneable<PowerData>
{
    public double CycleTime { get; set; }

    public List<double> PowerValues { get; set; }

    public bool IsValid { get; set; }

    public string AxisId { get; set; }

    public bool IsValidForParaxialCalculation { get; set; }

    public CalculatedPowerValues CalculatedPowerValues { get; set; }

    /// <summary>
    /// Unlike the five-argument constructor, this one leaves IsValidForParaxialCalculation false
    /// and CalculatedPowerValues null, and starts with an empty list and an empty AxisId rather
    /// than null.
    /// </summary>
    public PowerData()
    {
        this.PowerValues = new List<double>();
        AxisId = string.Empty;
    }

    public PowerData(string axisId, double cycleTime, List<double> powerValues, bool isValid,
        CalculatedPowerValues calculatedPowerValues) : this(axisId, cycleTime, powerValues, isValid,
        calculatedPowerValues, true)
    {
    }

    public PowerData(string axisId, double cycleTime, List<double> powerValues, bool isValid,
        CalculatedPowerValues calculatedPowerValues, bool isValidForParaxialCalculation)
    {
        this.AxisId = axisId;
        this.CycleTime = cycleTime;
        this.PowerValues = powerValues;
        this.IsValid = isValid;
        this.CalculatedPowerValues = calculatedPowerValues;
        this.IsValidForParaxialCalculation = isValidForParaxialCalculation;
    }

    public PowerData Clone()
    {
        // new List<double> copies the numbers, so edits to either PowerValues list after cloning
        // do not reach the other; a null CalculatedPowerValues stays null through ?.Clone().
        return new PowerData(this.AxisId, this.CycleTime, new List<double>(this.PowerValues), this.IsValid, this.CalculatedPowerValues?.Clone(),
            this.IsValidForParaxialCalculation);
    }

    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj)) return true;
        if (obj is not PowerData item)
        {
            return false;
        }

        // Rejects the case where exactly one side has CalculatedPowerValues; after this either
        // both are null or both are set, so the Equals call below is never made on null.
        if (this.CalculatedPowerValues != null && item.CalculatedPowerValues == null
            || this.CalculatedPowerValues == null && item.CalculatedPowerValues != null)
        {
            return false;
        }

        return string.Equals(this.AxisId, item.AxisId)
               && this.IsValid == item.IsValid
               && this.CycleTime.IsEqual(item.CycleTime)
               && this.PowerValues.SequenceEqualSafe(item.PowerValues)
               && (this.CalculatedPowerValues == null && item.CalculatedPowerValues == null || this.CalculatedPowerValues.Equals(item.CalculatedPowerValues))
               && this.IsValidForParaxialCalculation == item.IsValidForParaxialCalculation;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(this.AxisId, this.CycleTime, this.IsValid, this.PowerValues.GetEnumerableHashCode(),
            this.CalculatedPowerValues?.GetHashCode(), this.IsValidForParaxialCalculation);
    }
}
