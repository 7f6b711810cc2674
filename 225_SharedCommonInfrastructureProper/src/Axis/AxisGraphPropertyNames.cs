/*
 * String constants for the property names of an axis, grouped loosely by topic: ambient and
 * altitude conditions, supply, gearbox, technology, portfolio and group-drive settings. Each
 * constant's value, not its C# name, is the key actually used, and several values are shorter than
 * their names, for example MotorAmbientTemperature is "MotAmbTemp". Because these are const
 * fields, the compiler copies each value into every caller. Changing a value therefore changes the
 * key for all users, and other assemblies keep the old string until they are rebuilt. Some keys
 * here repeat keys of AxisStoragePropertyNames or of other constants in this class.
 */
namespace Shared.Common.Infrastructure.PropertyNames.Axis;
public static class AxisGraphPropertyNames
{
    public const string ItemNotes = "ItemNotes";
    public const string MotorAmbientTemperature = "MotAmbTemp";
    public const string MotorInstallationAltitude = "MotInstAlt";
    public const string FreqConvAmbientTemperature = "FreqConvAmbTemp";
    public const string FreqConvInstallationAltitude = "FreqConvInstAlt";
    public const string CombinedAmbientTemperature = "CombAmbTemp";
    public const string CombinedInstallationAltitude = "CombInstAlt";
    public const string StandardVoltageOfSupplySystem = "StandardVoltageOfSupplySystem";
    public const string PermanentlyDivergentSupplyVoltage = "PermanentlyDivergentSupplyVoltage";
    public const string MainsPhases = "MainsPhases";
    public const string MainsFrequency = "MainsFrequency";
    public const string MotorSolution = "MotorSolution";
    public const string AxisType = "AxisType";
    public const string ExplosionProtectionDust = "ExplosionProtectionDust";
    public const string ExplosionProtectionGas = "ExplosionProtectionGas";
    public const string GearboxRequired = "GearboxRequired";
    public const string GearboxPlanetaryRequired = "GearboxPlanetaryRequired";
    public const string GearboxCoupling = "GearboxCoupling";
    /// <summary>
    /// Only the C# name carries the deprecated suffix. The key is still "GearboxType", so existing
    /// data under that key stays readable.
    /// </summary>
    public const string GearboxType_deprecated = "GearboxType";
    public const string GearboxCategory = "GearboxCategory";
    public const string GearboxOutputDirection = "GearboxOutputDirection";
    public const string GearboxPlanetaryCategory = "GearboxPlanetaryCategory";
    public const string ProductCertificates = "ProductCertificates";

    /// <summary>
    /// This constant and the next four outside the portfolio pair have the same values as the
    /// Technology constants below. For example, this one and TechnologyMotionControl are both
    /// "TechMotionControl", so either name addresses one property. A switch with case labels for
    /// both names would not compile, because the labels would be duplicates.
    /// </summary>
    public const string TechnonolgyMotionControl = "TechMotionControl";
    public const string TecnonolgyFieldbus = "TechFieldbus";
    /// <summary>
    /// The portfolio constants here drop the "Portfolio" word from their values, so this key is
    /// just "Installation".
    /// </summary>
    public const string PortfolioInstallation = "Installation";
    public const string PortfolioFcMounting = "FcMounting";
    public const string TecnonolgySpeedControl = "TechSpeedControl";
    public const string TecnonolgyRegenerativeBrake = "TechRegenerativeBrake";
    public const string CountryPreselectionId = "CountryPreselectionId";
    public const string SafetyFunctions = "SafetyFunctions";
    public const string SafetyActualValueSensing = "SafetyActualValueSensing";
    public const string SafetyIntegrityLevel = "SafetyIntegrityLevel";


    /// <summary>
    /// Same value as AxisStoragePropertyNames.MotorFreqConvCombinations, and the next line matches
    /// that class's MotorGearboxCombinations in the same way. A string key alone cannot tell
    /// whether it came from this class or that one.
    /// </summary>
    public const string MotorFreqConvCombinations = "MotorFreqConvCombinations";
    public const string MotorGearboxCombinations = "MotorGearboxCombinations";

    public const string GearboxOptions = "GearboxOptions";
    public const string MotorOptions = "MotorOptions";
    public const string FrequencyConverterOptions = "FrequencyConverterOptions";
    public const string AlmRegulationMode = "AlmRegulationMode";
    public const string MotorCoolantTemperatureSelection = "MotCoolantTempSelection";
    public const string MotorCoolantTemperature = "MotCoolantTemp";

    public const string TechnologyFieldbus = "TechFieldbus";
    public const string TechnologyMachineEncoder = "TechMachineEncoder";
    public const string TechnologyMotionControl = "TechMotionControl";
    /// <summary>
    /// Unlike the other Technology keys, this value is not shortened to a "Tech" prefix form.
    /// </summary>
    public const string TechnologyNumericalControl = "TechnologyNumericalControl";
    public const string TechnologySpeedControl = "TechSpeedControl";
    public const string TechnologyRegenerativeBrake = "TechRegenerativeBrake";

    public const string AxisDriveType = "AxisDriveType";

    public const string PortfolioSelectionVisited = "PortfolioSelectionVisited";
    /// <summary>
    /// The value keeps the "Portfolio" prefix that the constant name drops.
    /// </summary>
    public const string LineModule = "PortfolioLineModule";
    public const string PortfolioFluctoationsEnabled = "Fluctoations";
    public const string PortfolioFluctionsPercent = "FluctionsPercent";
    public const string GroupDriveSelection = "GroupDriveSelection";
    public const string NumberOfMotors = "NumberOfMotors";
    public const string MaxLoadDistribution = "MaxLoadDistribution";
    /// <summary>
    /// The key is "ControlMode", without the "Selected" word from the constant name.
    /// </summary>
    public const string SelectedControlMode = "ControlMode";
    public const string CmcExportTopoName = "CmcExportTopoName";
    public const string SupplySystemVoltageLevel = "SupplySystemVoltageLevel";
}
