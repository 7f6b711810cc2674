/*
 * Read side of the per-axis portfolio store: each getter takes a SizerAxis and returns one stored
 * setting as a Persisted* enum, primitive, string or read-only list. IPortfolioPersistence extends
 * it with setters, but some values here have no setter there, such as frequency, selection data,
 * motor count and load distribution.
 */
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;


namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.Persistence;

public interface IReadOnlyPortfolioPersistence
{
    string GetCountryPreselection(SizerAxis sizerAxis);
    int GetPermanentlyDivergentSupplyVoltage(SizerAxis sizerAxis);
    PersistedStandardSupplySystem GetStandardSupplySystem(SizerAxis sizerAxis);
    bool GetShortTermFluctuationsEnabled(SizerAxis sizerAxis);
    int GetShortTermFluctuationPercentage(SizerAxis sizerAxis);
    int GetMainsPhases(SizerAxis sizerAxis);
    /// <summary>
    /// No setter in IPortfolioPersistence writes this value.
    /// </summary>
    int GetFrequency(SizerAxis sizerAxis);
    PersistedSupplySystemVoltageLevel GetSupplySystemVoltageLevel(SizerAxis sizerAxis);
    PersistedAlmRegulationMode GetRegulationMode(SizerAxis sizerAxis);
    PersistedLineModule GetLineModuleType(SizerAxis sizerAxis);
    PersistedInstallation GetInstallation(SizerAxis sizerAxis);
    PersistedAxisDriveType GetAxisDriveType(SizerAxis sizerAxis);
    PersistedFcMounting GetMounting(SizerAxis sizerAxis);
    PersistedGearboxPortfolio GetGearBoxForPortfolio(SizerAxis sizerAxis);
    PersistedMotorSolution GetMotorSolution(SizerAxis sizerAxis);
    PersistedTechnologyFieldbus GetFieldBus(SizerAxis sizerAxis);
    PersistedTechnologyRegenerativeBrake GetRegenerativeBrake(SizerAxis sizerAxis);
    /// <summary>
    /// Returns combined flags; test a single function with HasFlag, e.g. 2049 contains STO and SBC.
    /// </summary>
    PersistedSafetyFunctions GetSafetyFunctions(SizerAxis sizerAxis);
    int GetSafetyActualValueSensing(SizerAxis sizerAxis);
    int GetSafetyIntegrityLevel(SizerAxis sizerAxis);
    PersistedTechnologyMotionControl GetMotionControl(SizerAxis sizerAxis);
    PersistedTechnologyNumericalControlType GetNumericalControlType(SizerAxis sizerAxis);
    PersistedTechnologySpeedControlMode GetSpeedControlMode(SizerAxis sizerAxis);
    PersistedControlMode GetControlMode(SizerAxis sizerAxis);
    /// <summary>
    /// Combined flag for altitudes; the motor and frequency-converter altitudes are separate
    /// getters.
    /// </summary>
    bool GetInstallationAltitudeIsCombined(SizerAxis sizerAxis);
    int GetAltitude4Motor(SizerAxis sizerAxis);
    int GetAltitude4FrequencyConverter(SizerAxis sizerAxis);
    bool GetAmbientTemperatureIsCombined(SizerAxis sizerAxis);
    int GetTemperature4Motor(SizerAxis sizerAxis);
    int GetTemperature4FrequencyConverter(SizerAxis sizerAxis);
    PersistedCoolantTemperatureSelection GetCoolantTemperatureSelection(SizerAxis sizerAxis);
    /// <summary>
    /// Returns a double, unlike the int temperature getters above.
    /// </summary>
    double GetCoolantTemperature(SizerAxis sizerAxis);
    PersistedExplosionProtectionGas GetExplosionProtectionGas(SizerAxis sizerAxis);
    PersistedExplosionProtectionDust GetExplosionProtectionDust(SizerAxis sizerAxis);
    /// <summary>
    /// Combined flags, e.g. 9 means CE and EAC.
    /// </summary>
    PersistedProductCertificates GetProductCertificates(SizerAxis sizerAxis);
    IReadOnlyList<PersistedPossibleOptionBase> GetSelectedGearboxSeriesInformation(SizerAxis sizerAxis);
    IReadOnlyList<PersistedPossibleOptionBase> GetSelectedMotorSeriesInformation(SizerAxis sizerAxis);
    IReadOnlyList<PersistedPossibleOptionBase> GetSelectedConverterSeriesInformation(SizerAxis sizerAxis);
    /// <summary>
    /// The GetAll* lists complement the GetSelected* lists above; only the selected ones can be
    /// written through IPortfolioPersistence.
    /// </summary>
    IReadOnlyList<PersistedPossibleOptionBase> GetAllGearboxSeriesInformation(SizerAxis sizerAxis);
    IReadOnlyList<PersistedPossibleOptionBase> GetAllMotorSeriesInformation(SizerAxis sizerAxis);
    IReadOnlyList<PersistedPossibleOptionBase> GetAllConverterSeriesInformation(SizerAxis sizerAxis);
    /// <summary>
    /// Selection data, motor count and maximum load distribution are read-only here; the similarly
    /// named group-drive setters sit on IAxisPersistence, keyed by SizerGroup.
    /// </summary>
    PersistedSelectionData GetSelectionData(SizerAxis sizerAxis);
    int GetNumberOfMotors(SizerAxis sizerAxis);
    double GetMaxLoadDistribution(SizerAxis sizerAxis);

}
