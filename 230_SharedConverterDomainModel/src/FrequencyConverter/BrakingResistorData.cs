/*
 * Holds one braking resistor's catalogue values as an immutable object: every field is readonly
 * and set once by the constructor. Clone passes the same values into a new instance. Equals
 * compares the six non-optional SZDouble fields with Compare.Double.IsEqual from the Significance
 * library. Strings, the switch flag, the voltage limits and the optional RequiredCapacitance are
 * compared directly, and GetHashCode mixes all 14 fields.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainModel.FrequencyConverter;

public class BrakingResistorData : EqualityComparerBase<BrakingResistorData>, ICloneable<BrakingResistorData>
{
    public readonly string Id;


    public readonly string OrderNumber;


    public readonly string ShortOptions;


    public readonly SZDouble ContinuousPower;


    public readonly SZDouble PeakPower;


    public readonly SZDouble StrainPeriod;


    public readonly SZDouble CycleTime;
    public readonly string ManufacturerName;


    public readonly SZDouble Resistance;


    public readonly SZDouble Weight;


    public readonly bool ThermostaticSwitch;

    public readonly int MinVoltageLimit;

    public readonly int MaxVoltageLimit;
    /// <summary>
    /// The only optional field, compared with Nullable.Equals rather than Compare.Double.IsEqual,
    /// so two nulls are equal and a null never equals a value.
    /// </summary>
    public readonly SZDouble? RequiredCapacitance;


    /// <summary>
    /// Stores the arguments unchanged without checking them; nothing here requires MinVoltageLimit
    /// to be below MaxVoltageLimit.
    /// </summary>
    public BrakingResistorData(string id,
        string orderNumber,
        string shortOptions,
        SZDouble continuousPower,
        SZDouble peakPower,
        SZDouble strainPeriod,
        SZDouble cycleTime,
        string manufacturerName,
        SZDouble resistance,
        SZDouble weight,
        bool thermostaticSwitch,
        int minVoltageLimit,
        int maxVoltageLimit,
        SZDouble? requiredCapacitance)
    {
        Id = id;
        OrderNumber = orderNumber;
        ShortOptions = shortOptions;
        ContinuousPower = continuousPower;
        PeakPower = peakPower;
        StrainPeriod = strainPeriod;
        CycleTime = cycleTime;
        ManufacturerName = manufacturerName;
        Resistance = resistance;
        Weight = weight;
        ThermostaticSwitch = thermostaticSwitch;
        MinVoltageLimit = minVoltageLimit;
        MaxVoltageLimit = maxVoltageLimit;
        RequiredCapacitance = requiredCapacitance;
    }

    /// <summary>
    /// All fields are readonly and hold strings or structs, so the copy keeps exactly the source's
    /// values and neither object can change afterwards.
    /// </summary>
    public BrakingResistorData Clone()
    {
        return new BrakingResistorData(Id,
                                       OrderNumber,
                                       ShortOptions,
                                       ContinuousPower,
                                       PeakPower,
                                       StrainPeriod,
                                       CycleTime,
                                       ManufacturerName,
                                       Resistance,
                                       Weight,
                                       ThermostaticSwitch,
                                       MinVoltageLimit,
                                       MaxVoltageLimit,
                                       RequiredCapacitance);
    }

    public override bool Equals(object? obj)
    {
        // The type pattern rejects null and unrelated types but accepts subclasses. This differs
        // from BrakingModuleData.Equals, which demands the exact runtime type.
        if (obj is not BrakingResistorData other)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }
 
        // Strings compare ordinally and treat null as a value: two null names are equal, but null
        // and empty are not.
        return string.Equals(Id, other.Id) &&
               string.Equals(OrderNumber, other.OrderNumber) &&
               string.Equals(ShortOptions, other.ShortOptions) &&
               Compare.Double.IsEqual(ContinuousPower, other.ContinuousPower) &&
               Compare.Double.IsEqual(PeakPower, other.PeakPower) &&
               Compare.Double.IsEqual(StrainPeriod, other.StrainPeriod) &&
               Compare.Double.IsEqual(CycleTime, other.CycleTime) &&
               string.Equals(ManufacturerName, other.ManufacturerName) &&
               Compare.Double.IsEqual(Resistance, other.Resistance) &&
               Compare.Double.IsEqual(Weight, other.Weight) &&
               ThermostaticSwitch == other.ThermostaticSwitch &&
               MinVoltageLimit == other.MinVoltageLimit && 
               MaxVoltageLimit == other.MaxVoltageLimit &&
               Nullable.Equals(RequiredCapacitance, other.RequiredCapacitance);
    }

    public override int GetHashCode()
    {
        var hashCode = new HashCode();
 
        hashCode.Add(this.Id);
        hashCode.Add(this.OrderNumber);
        hashCode.Add(this.ShortOptions);
        hashCode.Add(this.ContinuousPower);
        hashCode.Add(this.PeakPower);
        hashCode.Add(this.StrainPeriod);
        hashCode.Add(this.CycleTime);
        hashCode.Add(this.ManufacturerName);
        hashCode.Add(this.Resistance);
        hashCode.Add(this.Weight);
        hashCode.Add(this.ThermostaticSwitch);
        hashCode.Add(this.MinVoltageLimit);
        hashCode.Add(this.MaxVoltageLimit);
        hashCode.Add(this.RequiredCapacitance);
        
        return hashCode.ToHashCode();
    }
}
