/*
 * Write side of the per-axis portfolio store, extending IReadOnlyPortfolioPersistence. Each setter
 * takes the SizerAxis whose setting it replaces, mostly as a Persisted* enum, int, bool or string.
 * The setters cover supply, installation, environment, gearbox, certificate, technology and series
 * selection. SetPortfolioSettingDefaults takes a drive type, and CopyAllPortfolio works between
 * two axes. Several setters pair with getters of a different name, as noted below.
 */
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;
using Siemens.Sizer.Significance;

namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.Persistence;

public interface IPortfolioPersistence : IReadOnlyPortfolioPersistence
{
    void SetSupplySystemVoltageLevel(SizerAxis sizerAxis, PersistedSupplySystemVoltageLevel voltageLevel);
    /// <summary>
    /// Takes the portfolio's PersistedControlMode; IAxisPersistence.SetControlMode writes a
    /// ControlMode on a SizerGroup instead.
    /// </summary>
    void SetControlMode(SizerAxis sizerAxis, PersistedControlMode controlMode);
    void SetMainsPhases(SizerAxis sizerAxis, int value);
    /// <summary>
    /// Receives a PersistedAxisDriveType for the defaults; the drive type itself is stored by
    /// SetAxisDriveType.
    /// </summary>
    void SetPortfolioSettingDefaults(SizerAxis sizerAxis, PersistedAxisDriveType axisDriveType);
    void SetCountryPreselection(SizerAxis sizerAxis, string supplySelectionCountry);
    void SetStandardSupplySystem(SizerAxis sizerAxis, PersistedStandardSupplySystem standardSupplySystem);
    void SetPermanentlyDivergentSupplyVoltage(SizerAxis sizerAxis,
        SZDouble supplySelectionPermanentlyDivergentSupplyVoltage);
    void SetShortTermFluctuationsEnabled(SizerAxis sizerAxis, bool shortTermFluctuationsEnabled);
    void SetShortTermFluctuationPercentage(SizerAxis sizerAxis, int shortTermFluctuationPercentage);
    /// <summary>
    /// Read back through GetRegulationMode.
    /// </summary>
    void SetAlmRegulationMode(SizerAxis sizerAxis, PersistedAlmRegulationMode regulationMode);
    void SetInstallation(SizerAxis sizerAxis, PersistedInstallation installation);
    void SetAxisDriveType(SizerAxis sizerAxis, PersistedAxisDriveType axisDriveType);
    void SetGearBoxForPortfolio(SizerAxis sizerAxis, PersistedGearboxPortfolio gearboxPortfolio);
    void SetMotorSolution(SizerAxis sizerAxis, PersistedMotorSolution motorSolution);
    /// <summary>
    /// Read back through GetLineModuleType.
    /// </summary>
    void SetLineModule(SizerAxis sizerAxis, PersistedLineModule lineModule);
    void SetAxisType(SizerAxis sizerAxis, PersistedAxisType axisType);
    /// <summary>
    /// Motor and converter altitudes are read back through GetAltitude4Motor and
    /// GetAltitude4FrequencyConverter; SetInstallationAltitudesCombined stores the separate
    /// combined flag.
    /// </summary>
    void SetMotorInstallationAltitude(SizerAxis sizerAxis, int installationAltitude);
    void SetConverterInstallationAltitude(SizerAxis sizerAxis, int installationAltitude);
    void SetInstallationAltitudesCombined(SizerAxis sizerAxis, bool combinedInstallationAltitude);
    /// <summary>
    /// Temperatures follow the altitude pattern: GetTemperature4Motor,
    /// GetTemperature4FrequencyConverter and GetAmbientTemperatureIsCombined read them back.
    /// </summary>
    void SetMotorAmbientTemperature(SizerAxis sizerAxis, int ambientTemperature);
    /// <summary>
    /// The selection (UNKNOWN, CatalogValue or Manually) and the coolant temperature are stored by
    /// two setters; the temperature is a double, unlike the int ambient values.
    /// </summary>
    void SetMotorCoolantTemperatureSelection(SizerAxis sizerAxis, PersistedCoolantTemperatureSelection motorCoolantTemperatureSelection);
    void SetMotorCoolantTemperature(SizerAxis sizerAxis, double coolantTemperature);
    void SetConverterAmbientTemperature(SizerAxis sizerAxis, int ambientTemperature);
    void SetAmbientTemperaturesCombined(SizerAxis sizerAxis, bool combinedAmbientTemperature);
    void SetExProtectionDust(SizerAxis sizerAxis, PersistedExplosionProtectionDust defaultExplosionProtectionDust);
    void SetExProtectionGas(SizerAxis sizerAxis, PersistedExplosionProtectionGas defaultExplosionProtectionGas);
    void SetGearboxCoupling(SizerAxis sizerAxis, PersistedGearboxCoupling gearboxCoupling);
    void SetGearboxCategory(SizerAxis sizerAxis, PersistedGearboxCategory gearboxCategory);
    void SetGearboxRequired(SizerAxis sizerAxis, bool gearboxRequired);
    void SetGearboxPlanetaryRequired(SizerAxis sizerAxis, bool planetaryGearboxRequired);
    /// <summary>
    /// Takes combined flags, e.g. CE | KC stores 17.
    /// </summary>
    void SetProductCertificates(SizerAxis sizerAxis, PersistedProductCertificates productCertificates);
    /// <summary>
    /// Read back through GetMounting.
    /// </summary>
    void SetConverterMounting(SizerAxis sizerAxis, PersistedFcMounting portfolioFcMounting);
    /// <summary>
    /// Read back through GetFieldBus; the other technology setters pair with GetMotionControl,
    /// GetNumericalControlType, GetRegenerativeBrake and GetSpeedControlMode.
    /// </summary>
    void SetTechnologyFieldBus(SizerAxis sizerAxis, PersistedTechnologyFieldbus technologyFieldBus);
    void SetTechnologyMotionControl(SizerAxis sizerAxis, PersistedTechnologyMotionControl technologyMotionControl);
    void SetTechnologyNumericalControl(SizerAxis sizerAxis, PersistedTechnologyNumericalControlType technologyNumericalControlType);
    void SetTechnologyRegenerativeBrake(SizerAxis sizerAxis, PersistedTechnologyRegenerativeBrake technologyRegenerativeBrake);
    /// <summary>
    /// Takes combined flags, e.g. STO | SBC stores 2049.
    /// </summary>
    void SetTechnologySafetyFunctions(SizerAxis sizerAxis, PersistedSafetyFunctions safetyFunctions);
    /// <summary>
    /// Both safety values are plain ints with no enum to bound them.
    /// </summary>
    void SetTechnologySafetyActualValueSensing(SizerAxis sizerAxis, int safetyActualValueSensing);
    void SetTechnologySafetyIntegrityLevel(SizerAxis sizerAxis, int safetyIntegrityLevel);
    void SetTechnologySpeedControlMode(SizerAxis sizerAxis, PersistedTechnologySpeedControlMode technologySpeedControlMode);
    /// <summary>
    /// Series setters take arrays while the matching getters return IReadOnlyList; only the
    /// selected lists have setters, not the GetAll* lists.
    /// </summary>
    void SetSelectedGearboxSeriesInformation(SizerAxis sizerAxis, PersistedPossibleOptionBase[] selectedGearboxSeriesInformation);
    void SetSelectedMotorSeriesInformation(SizerAxis sizerAxis, PersistedPossibleOptionBase[] selectedMotorSeriesInformation);
    void SetSelectedConverterSeriesInformation(SizerAxis sizerAxis, PersistedPossibleOptionBase[] selectedConverterSeriesInformation);
    void CopyAllPortfolio(SizerAxis source, SizerAxis target);
}
