/*
 * Holds a second fixed set of names as static read-only string properties, each returning a string
 * equal to its own property name. The values are distinct within this class, but IsDriveTrain and
 * FieldbusInterface carry the same strings as the like-named members of ConfigContextList. As in
 * that class, these are properties rather than constants, so they cannot serve where a constant
 * expression is required.
 */
namespace Siemens.Sizer.ConfigurationEngineInterface;

public static class ConfigurationConsequenceList
{
    public static string MaxRotationSpeedLimit => "MaxRotationSpeedLimit";
    public static string AdditionalInertia => "AdditionalInertia";
    /// <summary>
    /// MinPulseFrequency and MaxPulseFrequency are separate strings from MaxPulseFrequencyLimit
    /// below and from PulseFrequency in ConfigContextList; none of them is built from another.
    /// </summary>
    public static string MinPulseFrequency => "MinPulseFrequency";
    public static string MaxPulseFrequency => "MaxPulseFrequency";
    public static string AllowedControlModes => "AllowedControlModes";
    public static string IpProtectionLevelMotor => "IpProtectionLevelMotor";
    public static string GearboxOil => "GearboxOil";
    public static string OutputShaftLength => "OutputShaftLength";
    public static string BrakeID => "BrakeID";
    public static string GearboxOutputShaftType => "GearboxOutputShaftType";
    public static string GearboxOutputShaftDiameter => "GearboxOutputShaftDiameter";
    public static string GearboxMountingType => "GearboxMountingType";
    public static string GearboxReinforcedBearing => "GearboxReinforcedBearing";
    public static string SelectedGearboxAdapterID => "SelectedGearboxAdapterID";
    public static string SelectedEncoder => "SelectedEncoder";
    public static string OutputShaftSealing => "OutputShaftSealing";
    public static string FrequencyConverter => "FrequencyConverter";
    public static string GearboxShortDescription => "GearboxShortDescription";
    public static string IsDriveTrain => "IsDriveTrain";
    public static string NoPhysicalDQConnectionNeeded => "NoPhysicalDQConnectionNeeded";
    public static string EncoderConnector => "EncoderConnector";
    /// <summary>
    /// ATEXlabel is written with a lower-case label; under case-sensitive matching any other casing
    /// is a different name.
    /// </summary>
    public static string ATEXlabel => "ATEXlabel";
    public static string HeatsinkCountPerRow => "HeatsinkCountPerRow";
    public static string SecondaryCoolingType => "SecondaryCoolingType";
    public static string CoverType => "CoverType";
    public static string MaxPulseFrequencyLimit => "MaxPulseFrequencyLimit";
    public static string MaxOutputFrequencyLimit => "MaxOutputFrequencyLimit";
    /// <summary>
    /// VPM occurs inside both Selected_VPM and the Default_VPM of ConfigContextList, so only
    /// whole-string equality keeps the three apart.
    /// </summary>
    public static string Selected_VPM => "Selected_VPM";
    public static string ControlMode => "ControlMode";
    public static string IpProtectionLevelFrequencyConverter => "IpProtectionLevelFrequencyConverter";
    public static string OutputReactorOrFilter => "OutputReactorOrFilter";
    public static string OutputReactorOrFilterType => "OutputReactorOrFilterType";
    public static string BrakeRelays => "BrakeRelays";
    public static string InputFilterType => "InputFilterType";
    public static string ExternalFilterType => "ExternalFilterType";
    /// <summary>
    /// ControlUnit, Selected_CUA and Selected_CU are distinct strings, but Selected_CU is a prefix
    /// of Selected_CUA, so a StartsWith test on it would also match the latter.
    /// </summary>
    public static string ControlUnit => "ControlUnit";
    public static string BrakingResistorID => "BrakingResistorID";
    public static string BrakingModuleID => "BrakingModuleID";
    public static string SelectedCustomBrakingResistor => "SelectedCustomBrakingResistor";
    public static string Selected_CUA => "Selected_CUA";
    public static string VPM => "VPM";
    public static string IsProtectiveDevice => "IsProtectiveDevice";
    public static string ActiveInterfaceModule => "ActiveInterfaceModule";
    public static string ShieldedCableLimit => "ShieldedCableLimit";
    public static string Cat3CableLimit => "Cat3CableLimit";
    public static string Cat2CableLimit => "Cat2CableLimit";
    public static string LineReactor => "LineReactor";
    public static string BasicLineFilter => "BasicLineFilter";
    public static string VoltageSensingModule => "VoltageSensingModule";
    public static string IsExtensionAxesCableSelected => "IsExtensionAxesCableSelected";
    public static string NumberOfEndpointDevice => "NumberOfEndpointDevice";
    /// <summary>
    /// ExtendedSafetyLicenses and AdvancedSafetyLicenses differ from the
    /// RequiredExtendedSafetyLicenses and RequiredAdvancedSafetyLicenses strings of
    /// ConfigContextList only by the Required prefix.
    /// </summary>
    public static string ExtendedSafetyLicenses => "ExtendedSafetyLicenses";
    public static string AdvancedSafetyLicenses => "AdvancedSafetyLicenses";
    public static string FieldbusInterface => "FieldbusInterface";
    public static string Selected_HighOutputFrequencyLicense => "Selected_HighOutputFrequencyLicense";
    /// <summary>
    /// EndpointDevice is a separate string from NumberOfEndpointDevice above; nothing in this class
    /// ties the two together.
    /// </summary>
    public static string EndpointDevice => "EndpointDevice";
    public static string DQEndpoint => "DQEndpoint";
    public static string OptionBoard => "OptionBoard";
    public static string Selected_CU => "Selected_CU";
    public static string Selected_PMs => "Selected_PMs";
    public static string VSM4Motor => "VSM4Motor";
    /// <summary>
    /// Repeated modules get one member per instance with a numeric suffix starting at 1, such as
    /// Selected_TM150_1 to Selected_TM150_4; nothing here builds these names from an index, so
    /// another instance needs another member.
    /// </summary>
    public static string Selected_TM31_1 => "Selected_TM31_1";
    public static string Selected_TM31_2 => "Selected_TM31_2";
    public static string Selected_TM150_1 => "Selected_TM150_1";
    public static string Selected_TM150_2 => "Selected_TM150_2";
    public static string Selected_TM150_3 => "Selected_TM150_3";
    public static string Selected_TM150_4 => "Selected_TM150_4";
    public static string Selected_TM54F => "Selected_TM54F";
    public static string Selected_SMC10 => "Selected_SMC10";
    public static string Selected_SMC20 => "Selected_SMC20";
    public static string Selected_SMC30_1 => "Selected_SMC30_1";
    public static string Selected_SMC30_2 => "Selected_SMC30_2";
}
