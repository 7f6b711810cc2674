/*
 * Holds the catalogue values of one braking module as a mutable value object with member-wise
 * equality, hashing and cloning. All values arrive through the constructor, which
 * BrakingModuleDataBuilder.Build calls, and most can be changed afterwards through public setters.
 * Equals, GetHashCode and Clone each cover the same 23 properties, so a property added to the
 * class must be added to all three and to the constructor.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainModel.FrequencyConverter;

public class BrakingModuleData : EqualityComparerBase<BrakingModuleData>, ICloneable<BrakingModuleData>
{
    public string Id { get; set; }


    public string OrderNumber { get; set; }


    public string ShortOptions { get; set; }

    public string Name { get; set; }

    public int SeriesId { get; set; }

    public bool IntegratedBrakingResistor { get; set; }


    public TypeOfConstruction TypeOfConstruction { get; set; }
    /// <summary>
    /// BrakingModuleDataBuilder fills this from its _maxCurrent field, because Build passes that
    /// field in this constructor position.
    /// </summary>
    public SZDouble? ElectronicsCurrentConsumption24V { get; set; }

    public SZDouble? PowerLoss { get; set; }

    public SZDouble? Capacitance { get; set; }

    public int? DcLinkCurrentCarryingCapacity { get; set; }
    public int? ActivationThreshold { get; set; }
    public SZDouble? ContinuousPower { get; set; }
    public SZDouble? PeakPower { get; set; }
    public SZDouble? MinimumRequiredResistance { get; set; }
    public int? MaxCableLength { get; set; }
    public bool? ThermostaticSwitchInput { get; set; }
    public SZDouble? Width { get; set; }
    public SZDouble? Height { get; set; }
    public SZDouble? Depth { get; set; }
    public SZDouble? Mass { get; set; }
    /// <summary>
    /// It has no setter, so only the constructor can give it a value; Clone passes the current
    /// value on.
    /// </summary>
    public SZDouble? CurrentCarryingCapacity24V { get; }
    public SZDouble? RequiredCapacitance { get; set; }

    /// <summary>
    /// Stores every argument unchanged without checking it, so null strings and null optional
    /// values are accepted. The arguments are positional, so two swapped SZDouble? arguments still
    /// compile and land in the wrong properties.
    /// </summary>
    public BrakingModuleData(string id, string orderNumber, string shortOptions, string name, int seriesId,
        bool integratedBrakingResistor, TypeOfConstruction typeOfConstruction, SZDouble? electronicsCurrentConsumption24V, SZDouble? powerLoss, 
        SZDouble? capacitance, int? dcLinkCurrentCarryingCapacity, int? activationThreshold, SZDouble? continuousPower,
                                    SZDouble? peakPower, SZDouble? minimumRequiredResistance, int? maxCableLength, bool? thermostaticSwitchInput,
                                    SZDouble? width, SZDouble? height, SZDouble? depth, SZDouble? mass, SZDouble? currentCarryingCapacity24V, SZDouble? requiredCapacitance)
    {
        Id = id;
        OrderNumber = orderNumber;
        ShortOptions = shortOptions; 
        Name = name;  
        SeriesId = seriesId;
        IntegratedBrakingResistor = integratedBrakingResistor;
        TypeOfConstruction = typeOfConstruction;
        ElectronicsCurrentConsumption24V = electronicsCurrentConsumption24V;
        PowerLoss = powerLoss;
        Capacitance = capacitance;
        DcLinkCurrentCarryingCapacity = dcLinkCurrentCarryingCapacity;
        ActivationThreshold = activationThreshold;
        ContinuousPower = continuousPower;
        PeakPower = peakPower;
        MinimumRequiredResistance = minimumRequiredResistance;
        MaxCableLength = maxCableLength;
        ThermostaticSwitchInput = thermostaticSwitchInput;
        Width = width;
        Height = height;    
        Depth = depth;
        Mass = mass;    

        CurrentCarryingCapacity24V = currentCarryingCapacity24V;
        RequiredCapacitance = requiredCapacitance; 
   }

    /// <summary>
    /// Compares property by property and stops at the first difference. Strings use ordinal ==, so
    /// case matters. For each nullable value, two nulls match but a null never matches a value.
    /// Equals(object) calls it only after it has checked the runtime type.
    /// </summary>
    protected bool Equals(BrakingModuleData other)
    {
        return other is not null
               && Id == other.Id
               && OrderNumber == other.OrderNumber
               && ShortOptions == other.ShortOptions
               && Name == other.Name
               && SeriesId == other.SeriesId
               && IntegratedBrakingResistor == other.IntegratedBrakingResistor
               && TypeOfConstruction.Equals(other.TypeOfConstruction)
               && Nullable.Equals(ElectronicsCurrentConsumption24V, other.ElectronicsCurrentConsumption24V)
               && Nullable.Equals(PowerLoss, other.PowerLoss)
               && Nullable.Equals(Capacitance, other.Capacitance)
               && DcLinkCurrentCarryingCapacity == other.DcLinkCurrentCarryingCapacity
               && ActivationThreshold == other.ActivationThreshold
               && Nullable.Equals(ContinuousPower, other.ContinuousPower)
               && Nullable.Equals(PeakPower, other.PeakPower)
               && Nullable.Equals(MinimumRequiredResistance, other.MinimumRequiredResistance)
               && MaxCableLength == other.MaxCableLength
               && ThermostaticSwitchInput == other.ThermostaticSwitchInput
               && Nullable.Equals(Width, other.Width)
               && Nullable.Equals(Height, other.Height)
               && Nullable.Equals(Depth, other.Depth)
               && Nullable.Equals(Mass, other.Mass)
               && Nullable.Equals(CurrentCarryingCapacity24V, other.CurrentCarryingCapacity24V)
               && Nullable.Equals(RequiredCapacitance, other.RequiredCapacitance);
    }

    /// <summary>
    /// Builds a new BrakingModuleData from the current values: strings are shared and the nullable
    /// SZDouble structs are copied. Called on a subclass, it still returns the base type, which
    /// Equals(object) then treats as unequal to the source.
    /// </summary>
    public BrakingModuleData Clone()
    {
        return new BrakingModuleData(Id, OrderNumber, ShortOptions, Name, SeriesId, IntegratedBrakingResistor,
                                     TypeOfConstruction, ElectronicsCurrentConsumption24V, PowerLoss,
                                     Capacitance, DcLinkCurrentCarryingCapacity, ActivationThreshold, ContinuousPower,
                                     PeakPower, MinimumRequiredResistance, MaxCableLength, ThermostaticSwitchInput, Width, Height, Depth, 
                                     Mass, CurrentCarryingCapacity24V, RequiredCapacitance);
    }

    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Requires the exact same runtime type, so a subclass instance never equals a plain
        // BrakingModuleData even when every value matches. Once the types match, the cast cannot
        // fail.
        return obj.GetType() == GetType() && Equals((BrakingModuleData)obj);
    }

    /// <summary>
    /// Mixes the same 23 properties that Equals compares. They are added in a different order than
    /// Equals checks them, but that order is fixed, so equal objects hash alike as far as each
    /// property type's hash agrees with its Equals. Most properties have setters, so an instance
    /// must stay unchanged while it serves as a key in a hash set or dictionary; otherwise its hash
    /// moves and lookups miss it.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = new HashCode();

        hashCode.Add(this.Id);
        hashCode.Add(this.OrderNumber);
        hashCode.Add(this.IntegratedBrakingResistor);
        hashCode.Add(this.ShortOptions);
        hashCode.Add(this.Name);
        hashCode.Add(this.SeriesId);
        hashCode.Add(this.TypeOfConstruction);
        hashCode.Add(this.ElectronicsCurrentConsumption24V);
        hashCode.Add(this.PowerLoss);
        hashCode.Add(this.Capacitance);
        hashCode.Add(this.DcLinkCurrentCarryingCapacity);
        hashCode.Add(this.ActivationThreshold);
        hashCode.Add(this.ContinuousPower);
        hashCode.Add(this.PeakPower);
        hashCode.Add(this.MinimumRequiredResistance);
        hashCode.Add(this.MaxCableLength);
        hashCode.Add(this.ThermostaticSwitchInput);
        hashCode.Add(this.Width);
        hashCode.Add(this.Height);
        hashCode.Add(this.Depth);
        hashCode.Add(this.Mass);
        hashCode.Add(this.CurrentCarryingCapacity24V);
        hashCode.Add(this.RequiredCapacitance);
 
        return hashCode.ToHashCode();
    }

}
