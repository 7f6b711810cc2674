/*
 * Collects braking module values one call at a time and turns them into a BrakingModuleData in
 * Build. The constructor starts every field at a default. Each With method overwrites one field
 * and returns the same builder, so calls can be chained. Build passes the fields positionally to
 * the BrakingModuleData constructor. Calls may come in any order and be repeated; the last value
 * set for a field wins.
 */
using System;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainModel.FrequencyConverter;

/// <summary>
/// Builder for braking module data
/// </summary>
public class BrakingModuleDataBuilder
{
    private string _id;
    private string _orderNumber;
    private string _shortOptions;
    private string _name;
    private int _seriesId;
    private bool _integratedBrakingResistor;
    private TypeOfConstruction _typeOfConstruction;
    /// <summary>
    /// Build passes this in the electronicsCurrentConsumption24V position, so WithMaxCurrent is
    /// what fills BrakingModuleData.ElectronicsCurrentConsumption24V; the builder has no method
    /// under that property's name.
    /// </summary>
    private SZDouble? _maxCurrent;
    private SZDouble? _powerLoss;
    private SZDouble? _capacitance;
    private int? _dcLinkCurrentCarryingCapacity;
    private int? _activationThreshold;
    private SZDouble? _continuousPower;
    private SZDouble? _peakPower;
    private SZDouble? _minimumRequiredResistance;
    private int? _maxCableLength;
    private bool? _thermostaticSwitchInput;
    private SZDouble? _width;
    private SZDouble? _height;
    private SZDouble? _depth;
    private SZDouble? _mass;
    private SZDouble? _currentCarryingCapacity24V;
    private SZDouble? _requiredCapacitance;
    
    /// <summary>
    /// Starts with empty strings rather than null, 0 for the series, false for the resistor flag,
    /// TypeOfConstruction.Unknown and null for every optional value. Calling Build straight away
    /// therefore yields an object holding only these defaults.
    /// </summary>
    public BrakingModuleDataBuilder()
    {
        _id = string.Empty;
        _orderNumber = string.Empty;
        _shortOptions = string.Empty;
        _name = string.Empty;
        _seriesId = 0;
        _integratedBrakingResistor = false;
        _typeOfConstruction = TypeOfConstruction.Unknown;
        _maxCurrent = null;
        _powerLoss = null;
        _capacitance = null;
        _dcLinkCurrentCarryingCapacity = null;
        _activationThreshold = null;
        _continuousPower = null;
        _peakPower = null;
        _minimumRequiredResistance = null;
        _maxCableLength = null;
        _thermostaticSwitchInput = null;
        _width = null;
        _height = null;
        _depth = null;
        _mass = null;
        _currentCarryingCapacity24V = null;
        _requiredCapacitance = null;
    }


    /// <summary>
    /// Each call creates a new object from the current field values, so one builder can produce
    /// several objects. Later With calls affect only later builds, since strings are immutable and
    /// the SZDouble values are structs.
    /// </summary>
    public BrakingModuleData Build()
    {
        return new BrakingModuleData(_id, _orderNumber, _shortOptions, _name, _seriesId, 
                                    _integratedBrakingResistor, _typeOfConstruction,
                                    _maxCurrent, _powerLoss, _capacitance, _dcLinkCurrentCarryingCapacity,
                                    _activationThreshold, _continuousPower, _peakPower, _minimumRequiredResistance,
                                    _maxCableLength, _thermostaticSwitchInput, _width, _height, _depth, _mass,
                                    _currentCarryingCapacity24V, _requiredCapacitance);
    }

    /// <summary>
    /// Stores the value exactly as given, including null or an empty string; none of the With
    /// methods checks its argument.
    /// </summary>
    public BrakingModuleDataBuilder WithId(string value)
    { 
       _id = value; 
       return this; 
    }

    public BrakingModuleDataBuilder WithOrderNumber(string value)
    { 
       _orderNumber = value; return this; 
    }

    public BrakingModuleDataBuilder WithShortOptions(string value)
    { 
        _shortOptions = value; return this; 
    }

    public BrakingModuleDataBuilder WithName(string value)
    {
        _name = value; return this; 
    }

    public BrakingModuleDataBuilder WithSeriesId(int value)
    { 
        _seriesId = value; return this; 
    } 

    public BrakingModuleDataBuilder WithIntegratedBrakingResistor(bool value)
    { 
        _integratedBrakingResistor = value; return this; 
    }

    public BrakingModuleDataBuilder WithTypeOfConstruction(TypeOfConstruction value)
    { 
        _typeOfConstruction = value; return this; 
    }

    /// <summary>
    /// Takes a non-nullable SZDouble, so once an optional value is set, the builder cannot reset it
    /// to null; a fresh builder is needed for that. The same holds for the int and bool setters
    /// below.
    /// </summary>
    public BrakingModuleDataBuilder WithMaxCurrent(SZDouble value)
    { 
        _maxCurrent = value; return this; 
    }

    public BrakingModuleDataBuilder WithPowerLoss(SZDouble value)
    { 
        _powerLoss = value; return this; 
    }

    public BrakingModuleDataBuilder WithCapacitance(SZDouble value)
    { 
        _capacitance = value; return this; 
    }
    /// <summary>
    /// The int is widened to int? when stored. For example, WithDCLinkCurrentCarryingCapacity(0)
    /// stores 0, which Equals then tells apart from the default null.
    /// </summary>
    public BrakingModuleDataBuilder WithDCLinkCurrentCarryingCapacity(int value)
    { 
        _dcLinkCurrentCarryingCapacity = value; return this; 
    }

    public BrakingModuleDataBuilder WithActivationThreshold(int value)
    { 
        _activationThreshold = value; return this; 
    }

    public BrakingModuleDataBuilder WithContinuousPower(SZDouble value)
    { 
        _continuousPower = value; return this; 
    }

    public BrakingModuleDataBuilder WithPeakPower(SZDouble value)
    { 
        _peakPower = value; return this; 
    }

    public BrakingModuleDataBuilder WithMinimumRequiredResistance(SZDouble value)
    { 
        _minimumRequiredResistance = value; return this; 
    }

    public BrakingModuleDataBuilder WithMaxCableLength(int value)
    { 
        _maxCableLength = value; return this; 
    }

    public BrakingModuleDataBuilder WithThermostaticSwitchInput(bool value)
    { 
        _thermostaticSwitchInput = value; return this; 
    }

    public BrakingModuleDataBuilder WithWidth(SZDouble value)
    { 
        _width = value; return this; 
    }

    public BrakingModuleDataBuilder WithHeight(SZDouble value)
    { 
        _height = value; return this; 
    }

    public BrakingModuleDataBuilder WithDepth(SZDouble value)
    { 
        _depth = value; return this; 
    }

    public BrakingModuleDataBuilder WithMass(SZDouble value)
    { 
        _mass = value; return this; 
    }

    public BrakingModuleDataBuilder WithCurrentCarryingCapacity24V(SZDouble value)
    { 
        _currentCarryingCapacity24V = value; return this; 
    }

    public BrakingModuleDataBuilder WithRequiredCapacitance(SZDouble value)
    { 
        _requiredCapacitance = value; return this; 
    }

}
