/*
 * Declares read access to an axis's portfolio settings, including its AxisId. It covers ambient
 * conditions, supply system and voltages, explosion protection, mounting, technology and safety
 * options, calculated voltages with their validation, per-device portfolio selection settings, and
 * the series and combinations chosen in the portfolio selection. Ambient temperature and
 * installation altitude each come as a combined flag plus separate values for the motor and the
 * frequency converter.
 */
using Shared.Axis.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Motor.DomainModel;
using Siemens.Sizer.Significance;
using System.Collections.Generic;

namespace Shared.Axis.Infrastructure.Adapter.Interfaces
{
  public interface IReadOnlyPortfolioSettings
  {
    string AxisId { get; }

    bool GetAmbientTemperatureIsCombined();
    int GetAmbientTemperature4Motor();
    int GetAmbientTemperature4FrequencyConverter();

    bool GetInstallationAltitudeIsCombined();
    int GetInstallationAltitude4Motor();
    int GetInstallationAltitude4FrequencyConverter();

    StandardSupplySystem GetStandardSupplySystem();
    SZDouble GetStandardVoltageOfSupplySystem();

    /// <summary>
    /// The supply system is read both as a standard system with its standard voltage and as a
    /// permanently divergent supply voltage, alongside the phase count and frequency.
    /// </summary>
    SZDouble GetPermanentlyDivergentSupplyVoltage();
    int GetMainsPhases();

    int GetFrequency();

    ExplosionProtectionDustPortfolio GetExplosionProtectionDust();
    ExplosionProtectionGasPortfolio GetExplosionProtectionGas();
    LineModule GetPortfolioLineModule();
    GearboxPortfolio GetGearBoxForPortfolio();
    MotorSolution GetMotorSolution();
    TechnologyFieldbus GetPortfolioFieldbus();
    ProductCertificates GetProductCertificates();
    string GetCountryPreselectionId();

    PortfolioInstallation GetPortfolioInstallation();
    PortfolioFcMounting GetPortfolioFcMounting();

    TechnologyMotionControl GetPortfolioMotionControl();
    TechnologyNumericalControlType GetPortfolioNumericalControlType();
    TechnologySpeedControlMode GetPortfolioSpeedControl();
    TechnologyRegenerativeBrake GetPortfolioRegenerativeBrake();
    SafetyFunctions GetSafetyFunctions();
    AlmRegulationMode GetAlmRegulationMode();
    SafetyActualValueSensing GetSafetyActualValueSensing();
    SILLevel GetSafetyIntegrityLevel();
    /// <summary>
    /// Short-term fluctuation has a percentage and a separate enabled flag, read independently.
    /// </summary>
    int GetShortTermFluctationPercent();
    bool GetShortTermFluctuationsEnabled();

    bool GetPortfolioSelectionVisited();
    AxisDriveType GetAxisDriveType();

    /// <summary>
    /// The coolant temperature is nullable, and how it was chosen is read separately through
    /// GetCoolantTemperatureSelection.
    /// </summary>
    SZDouble? GetCoolantTemperature();

    CoolantTemperatureSelection GetCoolantTemperatureSelection();

    GearboxCategory GetGearboxCategory();

    /// <summary>
    /// These are the read counterparts of IPortfolioSettings.SetCalculatedVoltages and its
    /// validation state and result.
    /// </summary>
    double GetCalculatedMinTempUndervoltage();
    AmbientConditions GetAmbientConditions4FrequencyConverter();
    AmbientConditionsMotor GetAmbientConditions4Motor();
    ConverterVoltageData GetConverterVoltageData();

    ValidationState GetValidationStateForCalculatedVoltages();
    ValidationResult GetValidationResultForCalculatedVoltages();
    /// <summary>
    /// For group drive only the validation state can be read here, while IPortfolioSettings also
    /// writes a result.
    /// </summary>
    ValidationState GetValidationStateForGroupDrive();

    double GetCalculatedDcLinkVoltage();
    /// <summary>
    /// The DC link voltage including short-term fluctuation is nullable, while the plain calculated
    /// DC link voltage is a non-nullable double.
    /// </summary>
    double? GetCalculatedDcLinkVoltageWithShortTermFluct();

    FreqConvPortfolioSelectionSettings GetFrequencyConverterPortfolioSelectionSettings();
    MotorModulePortfolioSelectionSettings GetMotorModulePortfolioSelectionSettings();
    Shared.Motor.DomainModel.MotorPortfolioSelectionSettings GetMotorPortfolioSelectionSettings();

    /// <summary>
    /// Series selections come back as read-only lists of ids; converter series can also be read by
    /// name.
    /// </summary>
    IReadOnlyList<int> GetSelectedMotorSeriesFromPortfolioSelection();
    IReadOnlyList<int> GetSelectedFreqConvSeriesFromPortfolioSelection();
    IReadOnlyList<string> GetSelectedConverterSeriesNamesFromPortfolioSelection();
    IReadOnlyList<int> GetSelectedConverterSeriesIdsFromPortfolioSelection();
    IReadOnlyList<int> GetSelectedGearboxSeriesFromPortfolioSelection();

    /// <summary>
    /// The bool return reports whether combinations were obtained, and the out parameter carries
    /// them.
    /// </summary>
    bool TryGetMotorFreqConvCombinations(out IReadOnlyList<MotorFreqConvSeriesCombination> combinations);

    bool TryGetMotorGearboxCombinations(out IReadOnlyList<MotorGearboxSeriesCombination> combinations);

    /// <summary>
    /// Retrieves all possible options from the Storage in a structure suitable for downstream calculations.
    /// </summary>
    bool TryGetAllPossibleOptionsFromStorage(out IList<PossibleOption> gearboxOptions, out IList<PossibleOption> motorOptions, out IList<PossibleOption> freqConvOptions);

    /// <summary>
    /// Retrieves all possible options combinations from the Graph in a structure suitable for the GUI.
    /// </summary>
    bool TryGetAllPossibleOptionsBaseFromGraph(out IList<PossibleOptionBase> gearboxOptions, out IList<PossibleOptionBase> motorOptions, out IList<PossibleOptionBase> freqConvOptions);

    /// <summary>
    /// Whether the motor is alien, the control mode and the supply system voltage level are read
    /// here as plain values.
    /// </summary>
    bool IsAlienMotor();
    ControlMode GetControlMode();
    SupplySystemVoltageLevel GetSupplySystemVoltageLevel();
  }
}
