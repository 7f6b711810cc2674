using System;
using Shared.Common.DomainModel.Commons;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Desktop.DCLink.UI.Backend.Models;

/// <summary>
///     UI model for the power data of an axis.
/// </summary>
public class PowerDataUI : EqualityComparerBase<PowerDataUI>
{
    /// <summary>
    /// Gets the id of the axis
    /// </summary>
    public string AxisId { get; }
    /// <summary>
    /// Gets the continuous power value
    /// </summary>
    public double? ContinuousPower { get; }

    /// <summary>
    /// Gets the max power value
    /// </summary>
    public double? MaxPower { get; }

    /// <summary>
    /// Gets the regenerative continuous power value
    /// </summary>
    public double? RegenerativeContinuousPower { get; }

    /// <summary>
    /// Gets the regenerative max power value
    /// </summary>
    public double? RegenerativeMaxPower { get; }

    /// <summary>
    /// Gets the regenerative max power info text
    /// </summary>
    public string RegenerativeMaxPowerInfo { get; }

    /// <summary>
    /// Gets the emergency max power value
    /// </summary>
    public double? EmergencyMaxPower { get; }

    /// <summary>
    /// Gets the continuous mechanical power
    /// </summary>
    public double? ContinuousMechanicalPower { get; }

    /// <summary>
    /// Gets the flag, whether the power is valid
    /// </summary>
    public bool IsValid { get; }

    /// <summary>
    /// Gets the flag, whether the power is paraxial calculable
    /// </summary>
    public bool IsParaxialCalculable { get; }

    /// <summary>
    /// Gets the cycle time
    /// </summary>
    public double? CycleTime { get; }

    /// <summary>
    /// Convenience overload that passes an empty info text rather than null.
    /// </summary>
    public PowerDataUI(string axisId, double? continuousPower, double? maxPower, double? regenerativeContinuousPower, double? regenerativeMaxPower, double? emergencyMaxPower, double? continuousMechanicalPower, double? cycleTime, bool isValid, bool isParaxialCalculable)
        : this(axisId, continuousPower, maxPower, regenerativeContinuousPower, regenerativeMaxPower, string.Empty, emergencyMaxPower, continuousMechanicalPower, cycleTime, isValid, isParaxialCalculable)
    {

    }

    public PowerDataUI(string axisId, double? continuousPower, double? maxPower, double? regenerativeContinuousPower, double? regenerativeMaxPower, string regenerativeMaxPowerInfo, double? emergencyMaxPower, double? continuousMechanicalPower, double? cycleTime, bool isValid, bool isParaxialCalculable)
    {
        AxisId = axisId;
        ContinuousPower = continuousPower;
        MaxPower = maxPower;
        RegenerativeContinuousPower = regenerativeContinuousPower;
        RegenerativeMaxPower = regenerativeMaxPower;
        EmergencyMaxPower = emergencyMaxPower;
        IsValid = isValid;
        RegenerativeMaxPowerInfo = regenerativeMaxPowerInfo;
        ContinuousMechanicalPower = continuousMechanicalPower;
        CycleTime = cycleTime;
        IsParaxialCalculable = isParaxialCalculable;
    }

    /// <summary>
    /// Doubles are compared through Double.IsEqual, not ==, so two values that differ only slightly
    /// can still count as equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Any type that is not PowerDataUI compares unequal, even if it holds the same values.
        if (obj is PowerDataUI powerDataUi2)
        {
            if (!string.Equals(AxisId, powerDataUi2.AxisId))
            {
                return false;
            }

            if (!Double.IsEqual(ContinuousPower, powerDataUi2.ContinuousPower))
            {
                return false;
            }

            if (!Double.IsEqual(MaxPower, powerDataUi2.MaxPower))
            {
                return false;
            }

            if (!Double.IsEqual(RegenerativeContinuousPower, powerDataUi2.RegenerativeContinuousPower))
            {
                return false;
            }

            if (!string.Equals(RegenerativeMaxPowerInfo, powerDataUi2.RegenerativeMaxPowerInfo))
            {
                return false;
            }

            if (!Double.IsEqual(RegenerativeMaxPower, powerDataUi2.RegenerativeMaxPower))
            {
                return false;
            }

            if (!Double.IsEqual(EmergencyMaxPower, powerDataUi2.EmergencyMaxPower))
            {
                return false;
            }

            if (!Double.IsEqual(ContinuousMechanicalPower, powerDataUi2.ContinuousMechanicalPower))
            {
                return false;
            }

            if (!IsValid.Equals(powerDataUi2.IsValid))
            {
                return false;
            }

            if (!IsParaxialCalculable.Equals(powerDataUi2.IsParaxialCalculable))
            {
                return false;
            }

            if (!Double.IsEqual(CycleTime, powerDataUi2.CycleTime))
            {
                return false;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Hashes the raw doubles, while Equals uses IsEqual. Two instances that Equals treats as equal
    /// can still hash differently when their values differ only slightly. Keep that in mind before
    /// using this type as a dictionary or set key.
    /// </summary>
    public override int GetHashCode()
    {
        HashCode hashCode = default(HashCode);
        hashCode.Add<string>(AxisId);
        hashCode.Add<double?>(ContinuousPower);
        hashCode.Add<double?>(MaxPower);
        hashCode.Add<double?>(RegenerativeContinuousPower);
        hashCode.Add<double?>(RegenerativeMaxPower);
        hashCode.Add<string>(RegenerativeMaxPowerInfo);
        hashCode.Add<double?>(EmergencyMaxPower);
        hashCode.Add<bool>(IsValid);
        hashCode.Add<double?>(ContinuousMechanicalPower);
        hashCode.Add<bool>(IsParaxialCalculable);
        hashCode.Add<double?>(CycleTime);
        return hashCode.ToHashCode();
    }
}
