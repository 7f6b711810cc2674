// Members of the motor adapter that the motor UI backend (181) calls, as the plug-in motor (180) declares them.
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainServices.Interfaces.DomainClasses;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;

namespace Shared.Motor.Infrastructure.Adapter.Interfaces;

public partial interface IReadOnlyMotor
{
    /// <summary>
    /// IMotor declares GetDriveSystemMotorOrderNumbers and GetSelectedBaseTypeProductFamily again,
    /// with the same signatures as here.
    /// </summary>
    string DriveTrainId();
    SZDouble? GetAirGap();
    IOrderNumbers GetDriveSystemMotorOrderNumbers();
    string GetSelectedBaseTypeProductFamily();
    GearBoxRating? GetGearBoxRating();
    TemperatureClass? GetTemperatureClass();
    SpeedRange? GetRequiredSpeedRange();
    /// <summary>
    /// SetInertiaClasses and SetRatedSpeeds on IMotor take the same fully qualified IReadOnlyList
    /// types that these getters return.
    /// </summary>
    System.Collections.Generic.IReadOnlyList<InertiaClass> GetInertiaClasses();
    System.Collections.Generic.IReadOnlyList<RatedSpeed> GetRatedSpeeds();
}

public partial interface IMotor
{
    /// <summary>
    /// Takes no arguments, unlike DeleteSelectedMotorAndOptionsInTransaction, which needs an
    /// IDevice and an IGraph.
    /// </summary>
    void DeleteSelectedDriveSystem();
    /// <summary>
    /// This getter, GetDynamicBrakeCheckSelected, GetOptimalGearRatioOnly and GetOverloadChangeable
    /// return bool?, so callers must keep null apart from false. The matching setters take a plain
    /// bool.
    /// </summary>
    bool? GetIsBrakeRequired();
    SortingCriteria GetBaseTypeListSortingCriteria();
    DriveSystemBrakingResistorDimensioningStatus GetBrakingResistorCheckStatus();
    ResultState GetConfigurationEngineStatus();
    IReadOnlyList<CoolingMethod> GetCoolingMethods();
    int GetDailyOperatingTime();
    DaisyChain? GetDaisyChainSupply();
    bool GetDesignAccordingToVDI();
    /// <summary>
    /// The GetDimensioningStatus getters return the same types that the SetValidationResults
    /// overloads take; the ValidationResult? ones may be null.
    /// </summary>
    MotorDimensioningStatusConstraints GetDimensioningStatusConstraints();
    MotorDimensioningStatusDimensioningSpecs GetDimensioningStatusDimensioningSpecs();
    MotorOrGearboxDimensioningStatusEnvironment GetDimensioningStatusEnvironment();
    GearBoxDimensioningStatus GetDimensioningStatusGearBox();
    MotorDimensioningStatusLoadMotor GetDimensioningStatusLoadMotor();
    MotorDimensioningStatusMains GetDimensioningStatusMains();
    ValidationResult? GetDimensioningStatusOperatingConditions();
    MotorDimensioningStatusPortfolioSettings GetDimensioningStatusPortfolioSettings();
    ValidationResult? GetDimensioningStatusProductAvailableInDataBase();
    ValidationResult? GetDimensioningStatusSelectedFreqConv();
    ValidationResult? GetDimensioningStatusServiceFactor();
    IOrderNumbers GetDriveSystemMotorOrderNumbers();
    bool? GetDynamicBrakeCheckSelected();
    ElectricalBrakingChecksResult GetElectricalBrakingChecksResult();
    GearboxCoupling? GetGearboxCoupling();
    GearboxType? GetGearboxType();
    SZDouble? GetInertiaRatioLimit();
    InverterMounting? GetInverterMountingOfProduct();
    LinearMotorElectricalBrakingChecksResult GetLinearMotorElectricalBrakingChecksResult();
    LinearMotorStatusDimSpecs GetLinearMotorStatusDimSpecs();
    MotorCurrentsForLoads GetMotorCurrentsForLoads();
    int? GetMotorFrequency();
    /// <summary>
    /// The operating frequency and the service factor each come as an override flag plus a value,
    /// and SetGearboxProperties writes both pairs in one call.
    /// </summary>
    bool GetOperatingFrequencyOverride();
    SZDouble? GetOperatingFrequencyValue();
    bool? GetOptimalGearRatioOnly();
    OptimizedFor? GetOptimizedFor();
    bool? GetOverloadChangeable();
    PoleSpeedFrequencySelection? GetPoleSpeedFrequencySelection();
    EfficiencyClass? GetRequiredEnergyEfficiency();
    SZDouble? GetRequiredServiceFactor();
    string GetSelectedBaseTypeProductFamily();
    bool GetServiceFactorOverride();
    ValidationState GetValidateDriveSystemValidationState();
    WindingsSelection? GetWindingsSelection();
    string RestoreGearboxOrderNoRawFromDb();
    /// <summary>
    /// SaveChangedConfiguration has two overloads: one takes only the configuration, and the other
    /// adds a connected order number and a motor count. The DriveSystem and DriveTrain variants
    /// take separate configurations for motor and inverter, or for motor and gearbox.
    /// </summary>
    void SaveChangedConfiguration(IConfiguration configuration);
    void SaveChangedConfiguration(IConfiguration configuration, string connectedOrderNumber, int numberOfMotors);
    void SaveChangedConfiguration4DriveSystem(bool isMotorMounted, IConfiguration motorConfiguration, IConfiguration inverterConfiguration);
    void SaveChangedConfiguration4DriveTrain(IConfiguration motorConfiguration, IConfiguration gearboxConfiguration, int numberOfMotors);
    void SetAssumedMotorCableLength(SZDouble? assumedMotorCableLength);
    void SetBaseTypeListSortingCriteria(SortingCriteria sortingCriteria);
    /// <summary>
    /// Setters taking IReadOnlyList&lt;UpdatedDeviceArticles&gt;? accept null for the article
    /// updates. SetWindingsSelection, SetUpdatedArticles and the linear motor setters require a
    /// list, and SetGearboxProperties takes an IEnumerable.
    /// </summary>
    void SetBrakeRequiredAndDynamicCheck(bool brakeRequired, bool dynamicBrakeCheck, IReadOnlyList<UpdatedDeviceArticles>? updatedArticles);
    void SetDaisyChainSupply(DaisyChain? daisyChain);
    void SetGearBoxRating(GearBoxRating gearBoxRating);
    /// <summary>
    /// Writes the whole gearbox setup in one call, including coupling, mounting position, output
    /// side and article updates, so to change one field the caller must still pass all the others.
    /// </summary>
    void SetGearboxProperties(GearboxType selectedGearbox, bool designAccordingToVdi, int dailyOperatingTime, SZDouble? operatingFrequencyValue, SZDouble? serviceFactor, bool operatingFrequencyOverride, bool serviceFactorOverride, OptimizedFor? optimizing, GearboxCoupling coupling, MountingPositions mountingPosition, OutputSide outputSide, IEnumerable<UpdatedDeviceArticles> updatedArticles);
    void SetInertiaRatioLimit(SZDouble? inertiaRatioLimit);
    /// <summary>
    /// resetDaisyChain is optional and defaults to false; the daisy chain itself is read and
    /// written through GetDaisyChainSupply and SetDaisyChainSupply.
    /// </summary>
    void SetInverterMounting(InverterMounting? inverterMounting, bool resetDaisyChain = false);
    void SetLoadFactorsForSimpleSelection(LoadFactorsForSimpleSelection? loadFactorsForSimpleSelection);
    /// <summary>
    /// The migration setters differ in their arguments. The adapter variant takes separate motor
    /// and gearbox articles and no data id. The geared variant takes a data id, and the plain motor
    /// variant takes only a base type and an article.
    /// </summary>
    void SetMigratedAdapterGearedMotorProduct(string migratedFullBaseType, string migratedFullArticleMotor, string migratedFullArticleGearbox);
    void SetMigratedGearedMotorProduct(string migratedFullBaseType, string migratedDataIdBaseType, string migratedFullArticle);
    void SetMigratedMotorProduct(string migratedFullBaseType, string migratedFullArticle);
    void SetOptimalGearRatioOnly(bool state);
    void SetOptimizedFor(OptimizedFor optimizing);
    /// <summary>
    /// Besides the flag, this takes a LoadFactorsForSimpleSelection to store with it, unlike
    /// SetOptimalGearRatioOnly, which takes only a bool.
    /// </summary>
    void SetOverloadChangeable(bool state, LoadFactorsForSimpleSelection loadFactors);
    void SetPoleSpeedFrequencySelection(PoleSpeedFrequencySelection? poleSpeedFrequencySelection, WindingsSelection? windingsSelection, IReadOnlyList<UpdatedDeviceArticles>? updatedArticles);
    void SetPulseFrequency(PulseFrequency? pulseFrequency);
    void SetRequiredEnergyEfficiency(EfficiencyClass energyEfficiency);
    void SetRequiredGearLubricant(GearLubricant gearLubricant, IReadOnlyList<UpdatedDeviceArticles>? updatedArticles);
    void SetRequiredSpeedRange(SpeedRange? speedRange);
    void SetSelectedDriveSystemAndOptions(MotorBasetypeInformation motorBaseTypeInformation, LoadFactorsForSimpleSelection loadFactorsForSimpleSelection, IConfiguration motorConfiguration, IConfiguration inverterConfiguration);
    void SetTemperatureClass(TemperatureClass? temperatureClass);
    void SetUpdatedArticles(IReadOnlyList<UpdatedDeviceArticles> updatedArticles);
    void SetWindingsSelection(WindingsSelection? windingsSelection, IReadOnlyList<UpdatedDeviceArticles> updatedArticles);
    void SetInertiaClasses(System.Collections.Generic.IReadOnlyList<InertiaClass> inertiaClasses);
    void SetRatedSpeeds(System.Collections.Generic.IReadOnlyList<RatedSpeed> ratedSpeeds);
    void SetCoolingMethods(System.Collections.Generic.IReadOnlyList<CoolingMethod> coolingMethods);
    // The linear motor's dimensioning specifications (181's LinearMotorDimSpecsController writes them).
    void SetCoolingMethodLinearMotor(CoolingMethodLinearMotor coolingMethod, bool precisionCoolerNeeded, double airGap, IReadOnlyList<UpdatedDeviceArticles> updatedArticles);
    /// <summary>
    /// precisionCoolerNeeded can also be written through SetCoolingMethodLinearMotor. That method
    /// takes the air gap as a plain double, while SetAirGap takes SZDouble?, the type GetAirGap
    /// returns.
    /// </summary>
    void SetPrecisionCoolerNeeded(bool precisionCoolerNeeded, IReadOnlyList<UpdatedDeviceArticles> updatedArticles);
    void SetMaxTraversingDistance(SZDouble? maxTraversingDistance, IReadOnlyList<UpdatedDeviceArticles> updatedArticles);
    void SetSecondarySectionConfiguration(SecondarySectionConfiguration secondarySectionConfiguration, IReadOnlyList<UpdatedDeviceArticles> updatedArticles);
    void SetHeatSinkProfilesNeeded(bool heatSinkProfilesNeeded, IReadOnlyList<UpdatedDeviceArticles> updatedArticles);
    void SetAirGap(SZDouble? airGap);
    /// <summary>
    /// The filter is passed as three separate lists of criteria: selection, range and pure text.
    /// </summary>
    void SetProductFilterSettings(List<Shared.Common.DomainModel.Commons.ProductFilter.SelectionFilterCriteria> selectionFilterCriterion, List<Shared.Common.DomainModel.Commons.ProductFilter.RangeFilterCriteria> rangeFilterCriterion, List<Shared.Common.DomainModel.Commons.ProductFilter.PureTextFilterCriteria> pureTextFilter);
}
