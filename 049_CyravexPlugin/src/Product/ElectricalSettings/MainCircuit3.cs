// Written from their callers (IMainCircuitEnvironment3, 016's defaults classes FeederDefaultsIec/Ul, InfeedDefaultsIec/Ul,
// LoadDefaultsIec/Ul and InternalFeeder, 269 MainCircuitEnvironment, the control-panel plug-in 089/091): version 3 of the
// main-circuit contract with the IEC and UL defaults side by side.
using System.ComponentModel;
using Cyravex.Plugin.Product.LoadFeeder2;
using ConductorMaterial = Cyravex.Plugin.Product.LoadFeeder.ConductorMaterial;
using ConnectionType = Cyravex.Plugin.Product.LoadFeeder.ConnectionType;
using CoordinationType = Cyravex.Plugin.Product.LoadFeeder.CoordinationType;
using Voltage = Cyravex.Plugin.Product.LoadFeeder.Voltage;

namespace Cyravex.Plugin.Product.ElectricalSettings;

/// <summary>Default settings of new IEC load feeders.</summary>
[PublicAPI]
public interface IFeederDefaultsIec
{
    StartType StartType { get; set; }
    ProtectionType ProtectionType { get; set; }
    OverloadProtection OverloadProtection { get; set; }
    CoordinationType CoordinationType { get; set; }
    OverloadClass OverloadClass { get; set; }
    Voltage ControlCircuitVoltage { get; set; }
    Cyravex.Plugin.Product.LoadFeeder.ConnectionType ConnectionType { get; set; }
    InstallationAltitudeIec InstallationAltitude { get; set; }
    ValueWithUnit TemperatureInside { get; set; }
    ValueWithUnit NoOfLoadsInDuct { get; set; }
    InstallationMethodIec InstallationMethod { get; set; }
    ConductorMaterial ConductorMaterial { get; set; }
    Isolation Isolation { get; set; }
}

/// <summary>Default settings of new UL load feeders.</summary>
[PublicAPI]
public interface IFeederDefaultsUl
{
    StartType StartType { get; set; }
    ConstructionTypeUl ConstructionType { get; set; }
    OverloadProtection OverloadProtection { get; set; }
    CoordinationType CoordinationType { get; set; }
    Voltage ControlCircuitVoltage { get; set; }
    Cyravex.Plugin.Product.LoadFeeder.ConnectionType ConnectionType { get; set; }
    InstallationAltitudeUl InstallationAltitude { get; set; }
    ValueWithUnit TemperatureInside { get; set; }
    ValueWithUnit NoOfLoadsInDuct { get; set; }
    ValueWithUnit MaximumTerminalTemperature { get; set; }
}

/// <summary>Default settings of new IEC infeeds.</summary>
[PublicAPI]
public interface IInfeedDefaultsIec
{
    IecSystemConfiguration SystemConfiguration { get; set; }
    ValueWithUnit NominalVoltage { get; set; }
    ValueWithUnit Frequency { get; set; }
    ValueWithUnit MaximumShortCircuitCurrentRating { get; set; }
}

/// <summary>Default settings of new UL infeeds.</summary>
[PublicAPI]
public interface IInfeedDefaultsUl
{
    SystemConfigurationUl SystemConfiguration { get; set; }
    MainCircuitVoltageUl NominalVoltage { get; set; }
    ValueWithUnit Frequency { get; set; }
    ValueWithUnit MaximumShortCircuitCurrentRating { get; set; }
}

/// <summary>Default settings of new IEC loads.</summary>
[PublicAPI]
public interface ILoadDefaultsIec
{
    UtilizationCategoryIec UtilizationCategory { get; set; }
    ValueWithUnit CableLength { get; set; }
    ValueWithUnit MinimumCableCrossSectionOutside { get; set; }
    ValueWithUnit TemperatureOutside { get; set; }
    ValueWithUnit NoOfLoadsInDuct { get; set; }
    InstallationMethodIec InstallationMethod { get; set; }
    ConductorMaterial ConductorMaterial { get; set; }
    Isolation Isolation { get; set; }
}

/// <summary>Default settings of new UL loads.</summary>
[PublicAPI]
public interface ILoadDefaultsUl
{
    ValueWithUnit CableLength { get; set; }
    CrossSectionUl MinimumCableCrossSectionOutside { get; set; }
    ValueWithUnit TemperatureOutside { get; set; }
    ValueWithUnit NoOfLoadsInDuct { get; set; }
    ValueWithUnit MaximumTerminalTemperature { get; set; }
}

/// <summary>A load feeder of the main circuit (IEC or UL).</summary>
[PublicAPI]
public interface IFeeder3 : INavigable
{
    string DisplayName { get; }
    CoordinationType CoordinationType { get; }
    IFeederConfiguration2 CurrentSettings { get; }
    string GetProperty(string propertyName);
    void SetProperty(string propertyName, string value);
}

/// <summary>An electrical load that a plug-in supplies to the main circuit.</summary>
[PublicAPI]
public interface IElectricalLoad3 : INotifyPropertyChanged
{
    string DisplayName { get; }
}

/// <summary>Supplies the loads and infeeds of a group to the main circuit.</summary>
[PublicAPI]
public interface IMainCircuitDataProvider3
{
    IEnumerable<IElectricalLoad3> GetElectricalLoads(IReadOnlyGroup group);
    IEnumerable<IInfeed> GetInfeeds(IReadOnlyGroup group);
}

/// <summary>Registered to hear of the devices created for a feeder (no host calls it in this tree).</summary>
[PublicAPI]
public interface IFeederDeviceCreationListener3
{
}

/// <summary>The construction type of a UL feeder.</summary>
[PublicAPI]
public enum ConstructionTypeUl
{
    None,
    C,
    F,
    Type1SD,
    Type3SC,
    SiemensDalrilinSfBorder10A
}

/// <summary>A conductor cross-section after AWG.</summary>
[PublicAPI]
public enum CrossSectionUl
{
    Awg14,
    Awg12,
    Awg10,
    Awg8,
    Awg4,
    _5,
    _6,
    _7,
    _8,
    _10
}
