/*
 * Holds one braking resistor's ratings as a set of read-only values that are fixed when the object
 * is built. Clone passes every stored value back through the constructor. Equals compares the
 * SZDouble members through Compare.Double.IsEqual, the name with string.Equals, and the flag and
 * voltage limits exactly. GetHashCode folds all ten members into one number.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.Interfaces.DomainClasses;

public class DriveSystemBrakingResistorData : EqualityComparerBase<DriveSystemBrakingResistorData>, ICloneable<DriveSystemBrakingResistorData>
{
    public SZDouble ContinuousPower { get; }
    public SZDouble PeakPower { get; }
    public SZDouble StrainPeriod { get; }
    public SZDouble CycleTime { get; }
    public string ManufacturerName { get; }
    public SZDouble Resistance { get; }
    public SZDouble Weight { get; }
    public bool ThermostaticSwitch { get; }
    public int  MinVoltageLimit { get; }
    public int MaxVoltageLimit { get; }
    public DriveSystemBrakingResistorData(
        SZDouble continuousPower,
        SZDouble peakPower,
        SZDouble strainPeriod,
        SZDouble cycleTime,
        string manufacturerName,
        SZDouble resistance,
        SZDouble weight,
        bool thermostaticSwitch,
        int minVoltageLimit,
        int maxVoltageLimit)
    {
        this.ContinuousPower = continuousPower;
        this.PeakPower = peakPower;
        this.StrainPeriod = strainPeriod;
        this.CycleTime = cycleTime;
        this.ManufacturerName = manufacturerName;
        this.Resistance = resistance;
        this.Weight = weight;
        this.ThermostaticSwitch = thermostaticSwitch;
        this.MinVoltageLimit = minVoltageLimit;
        this.MaxVoltageLimit = maxVoltageLimit;
    }

    /// <summary>
    /// Builds a new instance from the current values in the same order as the constructor's
    /// parameters, so the clone is equal to its source under Equals.
    /// </summary>
    public DriveSystemBrakingResistorData Clone()
    {
        return new DriveSystemBrakingResistorData(this.ContinuousPower, this.PeakPower, this.StrainPeriod, this.CycleTime, this.ManufacturerName, this.Resistance, this.Weight, this.ThermostaticSwitch, this.MinVoltageLimit, this.MaxVoltageLimit);
    }

    /// <summary>
    /// The type pattern runs first, so null and objects of any other type return false before any
    /// member is read.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is not DriveSystemBrakingResistorData other)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // The checks short-circuit, so comparison stops at the first member that differs.
        return Compare.Double.IsEqual(this.ContinuousPower, other.ContinuousPower) &&
               Compare.Double.IsEqual(this.PeakPower, other.PeakPower) &&
               Compare.Double.IsEqual(this.StrainPeriod, other.StrainPeriod) &&
               Compare.Double.IsEqual(this.CycleTime, other.CycleTime) &&
               string.Equals(this.ManufacturerName, other.ManufacturerName) &&
               Compare.Double.IsEqual(this.Resistance, other.Resistance) &&
               Compare.Double.IsEqual(this.Weight, other.Weight) &&
               this.ThermostaticSwitch == other.ThermostaticSwitch &&
               this.MinVoltageLimit == other.MinVoltageLimit &&
               this.MaxVoltageLimit == other.MaxVoltageLimit;
    }

    public override int GetHashCode()
    {
        // Each step multiplies the running hash by 397 and XORs in the next member. For example,
        // member hashes 2 and 5 give (2 * 397) ^ 5 = 794 ^ 5 = 799. A null ManufacturerName
        // contributes 0. In the default unchecked context, the multiplication wraps on overflow.
        return ((((((((this.ContinuousPower.GetHashCode() * 397 ^ this.PeakPower.GetHashCode()) * 397 ^
                     this.StrainPeriod.GetHashCode()) * 397 ^ this.CycleTime.GetHashCode()) * 397 ^
                 (this.ManufacturerName != null ? this.ManufacturerName.GetHashCode() : 0)) * 397 ^
                this.Resistance.GetHashCode()) * 397 ^ this.Weight.GetHashCode()) * 397 ^
               this.ThermostaticSwitch.GetHashCode()) * 397 ^ this.MinVoltageLimit) * 397 ^ this.MaxVoltageLimit;
    }
}
