/*
 * Keeps database table names as string constants, so callers share one spelling instead of
 * repeating literals. Every value but one is "Prefix.Table", where the part before the dot groups
 * tables by area: Cable, FrequencyConverter, Image, Help, Motor, LinearMotor, PortfolioSelection
 * or System. The constant name is usually the prefix plus the table part, which is why names such
 * as MotorMotorCurves repeat a word. Because the members are const, their values are copied into
 * each referencing assembly at compile time, so a changed value takes effect there only after that
 * assembly is rebuilt.
 */
namespace Shared.Database.Infrastructure.DbContext;

/// <summary>
/// Static with only const members, so it is never instantiated, holds no state and costs nothing to
/// read at run time.
/// </summary>
public static class TableNames
{
    // Cable Tables
    public const string DriveCliqCables = "Cable.DriveCliqCables";
    /// <summary>
    /// Every entry under this heading carries the "Cable." prefix in its value, and the value
    /// rather than the heading decides which table is addressed.
    /// </summary>
    public const string DriveCliqAccessories = "Cable.DriveCliqAccessories";
    public const string DriveCliqBundledCables = "Cable.DriveCliqBundledCables";
    public const string DriveCliqEndpoints = "Cable.DriveCliqEndpoints";
    public const string DriveCliqPorts = "Cable.DriveCliqPorts";
    public const string DriveCliqEndpointPorts = "Cable.DriveCliqEndpointPorts";
    public const string DriveCliqMapping = "Cable.DriveCliqMapping";
    public const string PredefDQConnections = "Cable.PredefDQConnections";
    public const string PowerCableBasic = "Cable.PowerCableBasic";
    public const string PowerCableExtension = "Cable.PowerCableExtension";
    public const string SignalCable = "Cable.SignalCable";
    public const string AdapterCable = "Cable.AdapterCable";
    /// <summary>
    /// The constant name is plural but the value ends in "AdditionalArticle", singular, so go by
    /// the value as written.
    /// </summary>
    public const string AdditionalArticles = "Cable.AdditionalArticle";
    public const string PowerConnectionsMotor = "Cable.PowerConnectionsMotor";
    public const string PowerConnectionsFreqConv = "Cable.PowerConnectionsFreqConv";
    public const string SignalConnections = "Cable.SignalConnections";
    public const string SignalConnectionsDms = "Cable.SignalConnectionsDMS";
    public const string PowerCableBasicAddArticles = "Cable.PowerCableBasicAddArticles";
    public const string SensorModule = "Cable.SensorModule";
    public const string PowerConnOrderNo4OtherMotors = "Cable.PowerConnOrderNo4OtherMotors";
    public const string SignalConnOrderNo4OtherMotors = "Cable.SignalConnOrderNo4OtherMotors";

    /// <summary>
    /// Unlike every other value here, this one has no dotted prefix, so it names a bare table and
    /// not one under a group.
    /// </summary>
    public const string OrderNumberPatterns = "OrderNumberPatterns";

    // FrequencyConverter Tables
    // General
    public const string FrequencyConverterBrakingResistors = "FrequencyConverter.BrakingResistors";
    /// <summary>
    /// This group runs through the sub-headings below down to the capacitor module entries, and
    /// each value starts with "FrequencyConverter.", though not each name carries that word.
    /// </summary>
    public const string FrequencyConverterBrakingModules = "FrequencyConverter.BrakingModules";
    public const string FrequencyConverterBrakingModuleCombinations = "FrequencyConverter.BrakingModuleCombinations";
    /// <summary>
    /// Has the same table part as MotorAuxCurrentConsumptions, so only the prefix tells the two
    /// apart.
    /// </summary>
    public const string FrequencyConverterAuxCurrentConsumptions = "FrequencyConverter.AuxCurrentConsumptions";
    public const string FrequencyConverterProducts = "FrequencyConverter.Products";
    public const string FrequencyConverterPulseFrequencies = "FrequencyConverter.PulseFrequencies";
    // Motor Module
    public const string FrequencyConverterMotorModules = "FrequencyConverter.MotorModules";
    public const string FrequencyConverterMotorModuleLimitations = "FrequencyConverter.MotorModuleLimitations";
    // Line Module
    public const string FrequencyConverterLineModules = "FrequencyConverter.LineModules";
    public const string FrequencyConverterParallelLineModules = "FrequencyConverter.ParallelLineModules";
    // Control Unit
    public const string FrequencyConverterControlUnits = "FrequencyConverter.ControlUnits";
    public const string FrequencyConverterCuConverterCombinations = "FrequencyConverter.CuConverterCombinations";
    /// <summary>
    /// Singular in both name and value, while most neighbouring module tables are plural.
    /// </summary>
    public const string FrequencyConverterActiveInterfaceModule = "FrequencyConverter.ActiveInterfaceModule";
    public const string FrequencyConverterPermissibleCableLength = "FrequencyConverter.PermissibleCableLength";
    public const string FrequencyConverterTerminalModules = "FrequencyConverter.TerminalModules";
    public const string FrequencyConverterDriveCliqHubs = "FrequencyConverter.DriveCliqHubs";
    public const string FrequencyConverterVoltageSensingModules = "FrequencyConverter.VoltageSensingModules";
    /// <summary>
    /// The value ends in "PowerSupply24V", without the "Modules" suffix the constant name adds.
    /// </summary>
    public const string FrequencyConverterPowerSupply24VModules = "FrequencyConverter.PowerSupply24V";
    // Sinusoidal Modules
    public const string FrequencyConverterBasicLineFilters = "FrequencyConverter.BasicLineFilters";
    public const string FrequencyConverterLineReactors = "FrequencyConverter.LineReactors";
    public const string FrequencyConverterMotorReactors = "FrequencyConverter.MotorReactors";
    public const string FrequencyConverterVoltageProtectionModules = "FrequencyConverter.VoltageProtectionModules";
    /// <summary>
    /// The name lacks the FrequencyConverter word, but the value still sits under
    /// "FrequencyConverter."; DistinctMotorSeriesInfo follows the same pattern under "Motor.".
    /// </summary>
    public const string DistinctConverterSeriesInfo = "FrequencyConverter.DistinctConverterSeriesInfo";
    // CU / CPU
    public const string FrequencyConverterCentralProcessingUnits = "FrequencyConverter.CentralProcessingUnits";
    /// <summary>
    /// This name and FrequencyConverterControlUnitCombinations differ only in CPU versus
    /// ControlUnit, so check which one a query needs.
    /// </summary>
    public const string FrequencyConverterCPUCombinations = "FrequencyConverter.CPUCombinations";
    public const string FrequencyConverterControlUnitCombinations = "FrequencyConverter.ControlUnitCombinations";
    public const string FrequencyConverterCUCPUDependantData = "FrequencyConverter.CUCPUDependantData";
    public const string FrequencyConverterFreqConvControlUnitData = "FrequencyConverter.FreqConvControlUnitData";
    // Combi Modules
    public const string FrequencyConverterCombiCombinations = "FrequencyConverter.CombiCombinations";
    public const string FrequencyConverterIgbtDeratingCurves = "FrequencyConverter.IgbtDeratingCurves";
    public const string FrequencyConverterLowOutputFrequencyDerating = "FrequencyConverter.LowOutputFrequencyDerating";
    public const string FrequencyConverterPowerStackData = "FrequencyConverter.PowerStackData";
    // COUL / CAPM
    public const string FrequencyConverterCapacitorModules = "FrequencyConverter.CapacitorModules";
    /// <summary>
    /// The LMCombi and MMCombi values differ by one letter, so a typo here would point at the
    /// sibling table without any error from the compiler.
    /// </summary>
    public const string FrequencyConverterCapacitorModuleLMCombi = "FrequencyConverter.CapacitorModuleLMCombi";
    public const string FrequencyConverterCapacitorModuleMMCombi = "FrequencyConverter.CapacitorModuleMMCombi";

    // Image Tables
    public const string ImageProductImages = "Image.ProductImages";
    public const string ImageTopologyImages = "Image.TopologyImages";

    // Help Tables
    public const string HelpConfigurationEngineHelp = "Help.ConfigurationEngineHelp";
    public const string HelpConfigurableLink = "Help.ConfigurableLink";

    // Motor Tables
    // Basic
    public const string MotorCharacteristicMapCurrents = "Motor.CharacteristicMapCurrents";
    /// <summary>
    /// The Motor group holds three parallel sets: basic, "Mc" and "Std". Each has
    /// MotorCurveCombinations, MotorCombinations, MotorOperational and Products tables with
    /// matching names in the other two sets.
    /// </summary>
    public const string MotorGearboxAdapterCombinations = "Motor.GearboxAdapterCombinations";
    public const string MotorGearboxAdapters = "Motor.GearboxAdapters";
    public const string MotorGearboxes = "Motor.Gearboxes";
    public const string MotorMechanicalBrakes = "Motor.MechanicalBrakes";
    public const string MotorAuxCurrentConsumptions = "Motor.AuxCurrentConsumptions";
    public const string MotorMotorBrakeCombinations = "Motor.MotorBrakeCombinations";
    public const string MotorMotorCertificates = "Motor.MotorCertificates";
    public const string MotorMotorCurves = "Motor.MotorCurves";
    public const string MotorMotorGearboxAdapterCombinations = "Motor.MotorGearboxAdapterCombinations";
    public const string MotorMotorCurveCombinations = "Motor.MotorCurveCombinations";
    public const string MotorMotorCombinations = "Motor.MotorCombinations";
    public const string MotorMotorOperational = "Motor.MotorOperational";
    public const string MotorProducts = "Motor.Products";
    // Motor-Cooled
    public const string MotorMcMotorCurveCombinations = "Motor.McMotorCurveCombinations";
    /// <summary>
    /// These differ from the basic set only by the inserted "Mc", e.g. "Motor.McProducts" versus
    /// "Motor.Products".
    /// </summary>
    public const string MotorMcMotorCombinations = "Motor.McMotorCombinations";
    public const string MotorMcMotorOperational = "Motor.McMotorOperational";
    public const string MotorMcProducts = "Motor.McProducts";
    // Standard Motor
    public const string MotorStdMotorCurveCombinations = "Motor.StdMotorCurveCombinations";
    /// <summary>
    /// Same four-table layout as the basic and Mc sets, with "Std" inserted after the prefix.
    /// </summary>
    public const string MotorStdMotorCombinations = "Motor.StdMotorCombinations";
    public const string MotorStdMotorOperational = "Motor.StdMotorOperational";
    public const string MotorStdProducts = "Motor.StdProducts";
    // Others
    public const string DistinctMotorSeriesInfo = "Motor.DistinctMotorSeriesInfo";
    public const string DistinctGearboxSeriesInfo = "Motor.DistinctGearboxSeriesInfo";
    public const string MotorThermalParameter = "Motor.ThermalParameter";
    /// <summary>
    /// Gearbox, gear lubrication and drive system component tables are all stored under "Motor.",
    /// because no separate gearbox prefix exists.
    /// </summary>
    public const string GearboxThermalParameter = "Motor.GearboxThermalParameter";
    public const string MotorGearboxCombinationData = "Motor.MotorGearboxCombinationData";
    public const string MotorCoolingMethods = "Motor.MotorCoolingMethods";
    public const string MotorPolesSpeed = "Motor.MotorPolesSpeed";
    public const string MotorVoltageConnection = "Motor.MotorVoltageConnection";
    public const string MotorDriveCliq = "Motor.MotorDriveCliq";
    public const string MotorEncoder = "Motor.MotorEncoder";
    public const string MotorEnergyEfficiency = "Motor.MotorEnergyEfficiency";
    // Lubrications
    public const string GearLubrications = "Motor.GearLubrications";
    // Drive System Components (DSC)
    public const string DriveSystemComponents = "Motor.DriveSystemComponents";

    // LinearMotor Tables
    public const string LinearMotorPrimarySection = "LinearMotor.PrimarySection";
    /// <summary>
    /// Only the primary side has operational and water cooling tables here; the secondary side has
    /// a single section table.
    /// </summary>
    public const string LinearMotorPrimaryOperational = "LinearMotor.PrimaryOperational";
    public const string LinearMotorWaterCooling = "LinearMotor.WaterCooling";
    // Secondary
    public const string LinearMotorSecondarySection = "LinearMotor.SecondarySection";
    // Combination
    public const string LinearMotorCertificates = "LinearMotor.Certificates";
    /// <summary>
    /// The value drops the word Motor from the table part: "LinearMotor.Curves", not
    /// "LinearMotor.MotorCurves".
    /// </summary>
    public const string LinearMotorMotorCurves = "LinearMotor.Curves";
    public const string LinearMotorCurveCombinations = "LinearMotor.CurveCombinations";

    // PortfolioSelection Tables
    public const string PortfolioSelectionCountryPreselections = "PortfolioSelection.CountryPreselections";
    /// <summary>
    /// Seven tables share the PortfolioSelection prefix: country preselections plus frequency
    /// converter, gearbox and motor series and components.
    /// </summary>
    public const string PortfolioSelectionFreqConvCombinations = "PortfolioSelection.FreqConvCombinations";
    public const string PortfolioSelectionFreqConvControlUnits = "PortfolioSelection.FreqConvControlUnits";
    public const string PortfolioSelectionFreqConvPowerModules = "PortfolioSelection.FreqConvPowerModules";
    public const string PortfolioSelectionFreqConvSeries = "PortfolioSelection.FreqConvSeries";
    public const string PortfolioSelectionGearboxSeries = "PortfolioSelection.GearboxSeries";
    public const string PortfolioSelectionMotorSeries = "PortfolioSelection.MotorSeries";

    // System Tables
    public const string SystemMotorFreqConvCombinations = "System.MotorFreqConvCombinations";
    /// <summary>
    /// The System prefix groups cross-area combination tables, pairing motors with frequency
    /// converters or gearboxes.
    /// </summary>
    public const string SystemMotorGearboxCombinations = "System.MotorGearboxCombinations";
    public const string SystemMotorFreqConvConfCombi = "System.MotorFreqConvConfCombi";
    public const string SystemConfigEngineSeriesIdCombinations = "System.ConfigEngineSeriesIdCombinations";
    /// <summary>
    /// The constant name omits System, but the value keeps the "System." prefix.
    /// </summary>
    public const string SuccessorProducts = "System.SuccessorProducts";
}
