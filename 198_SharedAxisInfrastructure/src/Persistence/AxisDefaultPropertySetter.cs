/*
 * Writes default property values onto axis groups through the portfolio and axis persistence
 * services. SetAxisIsSingleOrMulti and SetCommonDefaultPropertiesForGroup seed a new axis.
 * SetMultiDefaults and SetCoupledSingleDefaults then rewrite the drive type and clear the combined
 * flags for installation altitude and ambient temperature on axes inside a multi-axis group, while
 * SetConstellationAxisDefaults only clears those flags. Domain enums go through
 * PortfolioPersistenceMapper.ToPersisted before writing, except in the methods that write
 * persisted values directly.
 */
using Shared.Axis.Infrastructure.Interfaces.Axis.Persistence;
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Axis.Infrastructure.Interfaces.Portfolio;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.Persistence;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Siemens.Sizer.Significance;

namespace Shared.Axis.Infrastructure.Persistence;

public class AxisDefaultPropertySetter : IAxisDefaultPropertySetter
{
    private const AxisType DefaultAxisType = AxisType.PlcS71500SpeedAxis;

    private readonly IPortfolioPersistence _portfolioPersistence;
    private readonly IAxisPersistence _axisPersistence;
    private readonly IWriteVersionInfo _versionWriter;
    
    public AxisDefaultPropertySetter(
        IAxisPersistence axisPersistence,
        IPortfolioPersistence portfolioPersistence,
        IWriteVersionInfo versionWriter)
    {
        _portfolioPersistence = portfolioPersistence;
        _versionWriter = versionWriter;
        _axisPersistence = axisPersistence;
    }

    public void SetAxisIsSingleOrMulti(SizerAxis axis, AxisDriveType axisDriveType)
    {
        // Persists the drive type and then derives the line module from it. MultiAxis gives
        // Active, and every other drive type, SingleAxis included, gives Basic.
        _portfolioPersistence.SetAxisDriveType(axis, PortfolioPersistenceMapper.ToPersisted(axisDriveType));

        var lineModule = axisDriveType == AxisDriveType.MultiAxis ? LineModule.Active : LineModule.Basic;

        _portfolioPersistence.SetLineModule(axis, PortfolioPersistenceMapper.ToPersisted(lineModule));
    }

    public void SetCommonDefaultPropertiesForGroup(SizerAxis axis)
    {
        // A null axis writes nothing, not even the version stamp.
        if (axis == null)
        {
            return;
        }

        _portfolioPersistence.SetSupplySystemVoltageLevel(axis,
            PortfolioPersistenceMapper.ToPersisted(SupplySystemVoltageLevel.LowVoltage));

        _portfolioPersistence.SetCountryPreselection(axis, "Europe");

        // The divergent supply voltage defaults to 400.0, the same figure as the 400 voltage of
        // the standard supply system written next.
        SZDouble permanentlyDivergentSupplyVoltage = new SZDouble(400.0, 3);
        _portfolioPersistence.SetPermanentlyDivergentSupplyVoltage(axis, permanentlyDivergentSupplyVoltage);

        _portfolioPersistence.SetStandardSupplySystem(axis, new PersistedStandardSupplySystem
        {
            Frequency = 50,
            Phases = 3,
            Voltage = 400
        });

        // Motor and converter get the same altitude, then the same ambient temperature, and each
        // pair is flagged as combined. The multi-axis and coupled single defaults later set these
        // flags to false.
        _portfolioPersistence.SetMotorInstallationAltitude(axis, 1000);
        _portfolioPersistence.SetConverterInstallationAltitude(axis, 1000);
        _portfolioPersistence.SetInstallationAltitudesCombined(axis, true);

        _portfolioPersistence.SetMotorAmbientTemperature(axis, 40);
        _portfolioPersistence.SetConverterAmbientTemperature(axis, 40);
        _portfolioPersistence.SetAmbientTemperaturesCombined(axis, true);
        _portfolioPersistence.SetAxisType(axis, PortfolioPersistenceMapper.ToPersisted(AxisType.PlcS71500SpeedAxis));

        // The selection properties and the default control mode below both come from
        // ConverterDutyMotor, so the motor solution and the control mode written here agree.
        CreatePortfolioSelectionProperties(axis, MotorSolution.ConverterDutyMotor);

        // The same one-element array holding the default option base is passed for gearbox, motor
        // and converter series.
        var defaultOptionBase = new[] { PortfolioPersistenceMapper.ToPersisted(PossibleOptionBase.GetDefaultOptionBase()) };
        _portfolioPersistence.SetSelectedGearboxSeriesInformation(axis, defaultOptionBase);
        _portfolioPersistence.SetSelectedMotorSeriesInformation(axis, defaultOptionBase);
        _portfolioPersistence.SetSelectedConverterSeriesInformation(axis, defaultOptionBase);

        // Short-term fluctuations start disabled, with 15 stored as the percentage.
        _portfolioPersistence.SetShortTermFluctuationsEnabled(axis, false);
        _portfolioPersistence.SetShortTermFluctuationPercentage(axis, 15);

        _portfolioPersistence.SetControlMode(axis, PortfolioPersistenceMapper.ToPersisted(MotorSolution.ConverterDutyMotor.GetDefaultControlMode()));

        CreateLoadDistributionProperties(axis);

        // The version is stamped last, after every default has been written.
        _versionWriter.SetCurrentSizerVersion(axis);
    }

    private void CreateLoadDistributionProperties(SizerAxis axis)
    {
        // Writes the same load distribution values as AxisPersistence.SetAxisDefaults, without its
        // control mode write.
        _axisPersistence.SetGroupDriveSelection(axis, false);
        _axisPersistence.SetNumberOfMotorsForGroupDrive(axis, 1);
        _axisPersistence.SetMaxLoadDistributionForGroupDrive(axis, new SZDouble(100));
    }

    public void SetMultiDefaults(SizerAxis axis)
    {
        // Writes persisted values directly instead of mapping them. Drive type MultiAxis and line
        // module Active overwrite the SingleAxis and Basic written by SetAxisIsSingleOrMulti at
        // creation.
        _portfolioPersistence.SetAxisDriveType(axis, PersistedAxisDriveType.MultiAxis);
        _portfolioPersistence.SetLineModule(axis, PersistedLineModule.Active);
        _portfolioPersistence.SetMainsPhases(axis, 3);
        _portfolioPersistence.SetGearboxRequired(axis, false);
        _portfolioPersistence.SetInstallationAltitudesCombined(axis, false);
        _portfolioPersistence.SetAmbientTemperaturesCombined(axis, false);
    }
    
    public void SetCoupledSingleDefaults(SizerAxis axis)
    {
        // Unlike SetMultiDefaults, this leaves the line module as it was, which is Basic for an
        // axis created by the group factory.
        _portfolioPersistence.SetAxisDriveType(axis, PersistedAxisDriveType.CoupledSingleAxis);
        _portfolioPersistence.SetMainsPhases(axis, 3);
        _portfolioPersistence.SetGearboxRequired(axis, false);
        _portfolioPersistence.SetInstallationAltitudesCombined(axis, false);
        _portfolioPersistence.SetAmbientTemperaturesCombined(axis, false);

    }

    /// <summary>
    /// Only clears the combined altitude and temperature flags and leaves every other property as
    /// it is.
    /// </summary>
    public void SetConstellationAxisDefaults(SizerAxis axis)
    {
        _portfolioPersistence.SetInstallationAltitudesCombined(axis, false);
        _portfolioPersistence.SetAmbientTemperaturesCombined(axis, false);
    }

    public void CopyAllPortfolio(SizerAxis source, SizerAxis target)
    {
        _portfolioPersistence.CopyAllPortfolio(source, target);
    }

    /// <summary>
    /// Fills each portfolio selection with a fixed default. Only the motor solution depends on the
    /// argument.
    /// </summary>
    private void CreatePortfolioSelectionProperties(SizerAxis axis, MotorSolution motorSolution)
    {
        _portfolioPersistence.SetMotorCoolantTemperatureSelection(axis, PortfolioPersistenceMapper.ToPersisted(CoolantTemperatureSelection.CatalogValue));
        _portfolioPersistence.SetExProtectionDust(axis, PortfolioPersistenceMapper.ToPersisted(ExplosionProtectionDustPortfolio.None));
        _portfolioPersistence.SetExProtectionGas(axis, PortfolioPersistenceMapper.ToPersisted(ExplosionProtectionGasPortfolio.None));
        // The gearbox starts disabled, planetary included, with direct coupling, standard
        // category, axial output and any planetary category preset for when it is enabled.
        _portfolioPersistence.SetGearBoxForPortfolio(axis, new PersistedGearboxPortfolio
        {
            IsEnabled = false,
            IsPlanetaryEnabled = false,
            Coupling = PortfolioPersistenceMapper.ToPersisted(GearboxCoupling.Direct),
            GearboxCategory = PortfolioPersistenceMapper.ToPersisted(GearboxCategory.Standard),
            GearboxOutputDirection = PortfolioPersistenceMapper.ToPersisted(GearboxOutputDirection.Axial),
            GearboxPlanetaryCategory = PortfolioPersistenceMapper.ToPersisted(GearboxPlanetaryCategory.Any)
        });
        _portfolioPersistence.SetMotorSolution(axis, PortfolioPersistenceMapper.ToPersisted(motorSolution));
        _portfolioPersistence.SetProductCertificates(axis, PortfolioPersistenceMapper.ToPersisted(ProductCertificates.CE));
        _portfolioPersistence.SetTechnologyFieldBus(axis, PortfolioPersistenceMapper.ToPersisted(TechnologyFieldbus.Profinet));
        _portfolioPersistence.SetInstallation(axis, PortfolioPersistenceMapper.ToPersisted(PortfolioInstallation.CentralCabinetMounted));
        _portfolioPersistence.SetConverterMounting(axis, PortfolioPersistenceMapper.ToPersisted(PortfolioFcMounting.Irrelevant));
        _portfolioPersistence.SetTechnologyMotionControl(axis, PortfolioPersistenceMapper.ToPersisted(TechnologyMotionControl.Any));
        _portfolioPersistence.SetTechnologyNumericalControl(axis, PortfolioPersistenceMapper.ToPersisted(TechnologyNumericalControlType.CNCSolution));
        _portfolioPersistence.SetTechnologySpeedControlMode(axis, PortfolioPersistenceMapper.ToPersisted(TechnologySpeedControlMode.Any));
        _portfolioPersistence.SetTechnologyRegenerativeBrake(axis, PortfolioPersistenceMapper.ToPersisted(TechnologyRegenerativeBrake.Any));
        _portfolioPersistence.SetTechnologySafetyFunctions(axis, PortfolioPersistenceMapper.ToPersisted(SafetyFunctions.None));
        _portfolioPersistence.SetTechnologySafetyActualValueSensing(axis, PortfolioPersistenceMapper.ToPersisted(SafetyActualValueSensing.WithoutEncoder));
        _portfolioPersistence.SetTechnologySafetyIntegrityLevel(axis, PortfolioPersistenceMapper.ToPersisted(SILLevel.SIL2));
        _portfolioPersistence.SetAlmRegulationMode(axis,
            PortfolioPersistenceMapper.ToPersisted(AlmRegulationMode.Smart));
    }
}
