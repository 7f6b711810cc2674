/*
 * Holds a fixed set of names as static read-only string properties, each returning a string equal
 * to its own property name. Reading a property instead of writing the literal turns a misspelled
 * name into a compile error, while the returned text stays exactly the literal. Because these are
 * properties and not constants, they cannot be used as switch case labels, attribute arguments or
 * default parameter values.
 */
namespace Siemens.Sizer.ConfigurationEngineInterface;

/// <summary>
/// All values in this class are distinct, so each property picks out exactly one string; a new
/// member has to keep that, or two names would collapse into one.
/// </summary>
public static class ConfigContextList
{
    /// <summary>
    /// Each getter returns the same interned literal on every call, so both ordinal and reference
    /// comparisons against another occurrence of that literal succeed.
    /// </summary>
    public static string GearboxMotorCoupling => "GearboxMotorCoupling";
    /// <summary>
    /// FieldbusInterface, like IsDriveTrain further down, has the identical string in
    /// ConfigurationConsequenceList, so a value read back by its string alone does not tell which
    /// of the two classes named it.
    /// </summary>
    public static string FieldbusInterface => "FieldbusInterface";
    public static string Installation => "Installation";
    public static string SafetyFunctions => "SafetyFunctions";
    public static string MotionControlRequirements => "MotionControlRequirements";
    public static string SpeedControlMode => "SpeedControlMode";
    public static string DirectMachineEncoderNeeded => "DirectMachineEncoderNeeded";
    public static string InstallationAltituteMotor => "InstallationAltituteMotor";
    public static string InstallationAltituteFrequencyConverter => "InstallationAltituteFrequencyConverter";
    public static string AmbientTemperatureMotor => "AmbientTemperatureMotor";
    public static string AmbientTemperatureFrequencyConverter => "AmbientTemperatureFrequencyConverter";
    public static string MinimalExplosionProtectionGas => "MinimalExplosionProtectionGas";
    public static string MinimalExplosionProtectionDust => "MinimalExplosionProtectionDust";
    public static string StandardSupplySystem => "StandardSupplySystem";
    public static string LowestSupplyVoltage => "LowestSupplyVoltage";
    public static string Certificates => "Certificates";
    /// <summary>
    /// Casing is part of each value: SeriesID ends in upper-case ID while SelectedConverterSeriesId
    /// ends in Id, so under the default case-sensitive string comparison each must be spelled
    /// exactly.
    /// </summary>
    public static string SeriesID => "SeriesID";
    public static string Default_VPM => "Default_VPM";
    public static string SelectedConverterSeriesId => "SelectedConverterSeriesId";
    public static string MountingPosition => "MountingPosition";
    public static string MotorFrequency => "MotorFrequency";
    public static string CoolingMethodMotor => "CoolingMethodMotor";
    public static string EncoderTypeRough => "EncoderTypeRough";
    public static string MotorConnection => "MotorConnection";
    public static string DefaultGearboxAdapter => "DefaultGearboxAdapter";
    public static string MotorRatedPower => "MotorRatedPower";
    public static string MotorRatedSpeed => "MotorRatedSpeed";
    public static string MotorBrakeRequired => "MotorBrakeRequired";
    public static string MotorPoleCount => "MotorPoleCount";
    public static string TemperatureClassUtilization => "TemperatureClassUtilization";
    public static string MotorBaseTypeOrderNumber => "MotorBaseTypeOrderNumber";
    public static string IsDriveTrain => "IsDriveTrain";
    public static string MotorTechnology => "MotorTechnology";
    public static string SecondaryTrackCount => "SecondaryTrackCount";
    public static string PrimaryPerTrackCount => "PrimaryPerTrackCount";
    public static string PrecisionCooler => "PrecisionCooler";
    public static string HallSensor => "HallSensor";
    public static string SecondarySectionType => "SecondarySectionType";
    public static string SecondarySectionCount => "SecondarySectionCount";
    public static string HeatsinkProfiles => "HeatsinkProfiles";
    public static string WindingVoltage => "WindingVoltage";
    public static string GearLubricant => "GearLubricant";
    public static string PulseFrequency => "PulseFrequency";
    public static string ReluctanceMotorSupport => "ReluctanceMotorSupport";
    public static string RegenerativeMode => "RegenerativeMode";
    public static string CustomBrakingResistor => "CustomBrakingResistor";
    public static string FrequencyConverterDefaultIpProtectionLevel => "FrequencyConverterDefaultIpProtectionLevel";
    public static string ConverterRatedCurrent => "ConverterRatedCurrent";
    public static string ConverterRatedPower => "ConverterRatedPower";
    public static string ConverterWidth => "ConverterWidth";
    public static string SafetySIL => "SafetySIL";
    public static string SafetyActualValueSensing => "SafetyActualValueSensing";
    public static string NumberOfPrechargingResistorsPerPhase => "NumberOfPrechargingResistorsPerPhase";
    public static string NumberOfParallelLineModules => "NumberOfParallelLineModules";
    /// <summary>
    /// The text FieldbusInterface occurs inside SupportedFieldbusInterfaces, so a substring check
    /// instead of whole-string equality would match both names.
    /// </summary>
    public static string SupportedFieldbusInterfaces => "SupportedFieldbusInterfaces";
    public static string RequiredExtendedSafetyLicenses => "RequiredExtendedSafetyLicenses";
    public static string RequiredAdvancedSafetyLicenses => "RequiredAdvancedSafetyLicenses";
    public static string LineModuleType => "LineModuleType";
    public static string PerformanceExtensionNecessary => "PerformanceExtensionNecessary";
    public static string NumberOfNecessaryAxisExtension => "NumberOfNecessaryAxisExtension";
}
