/*
 * Validates an IEC load feeder and its electrical load each time the graph changes, correcting
 * inconsistent settings and publishing status results. OnChange times the inherited change pass,
 * and the ValidateFeeder override picks the first feeder of a load feeder group and hands it to
 * CheckFeeder. CheckFeeder runs a fixed sequence of adjustments that share two ref flags, and it
 * saves the feeder and the load only once, at the end, if a flag was set. Status results go to the
 * feeder's control devices group under fixed keys. Several checks write to the same
 * invalid-configuration key, so a later check can replace the result of an earlier one.
 */
using System.Diagnostics;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CableDimensioning;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Resources.Localization;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.FeederBase;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;

/// <summary>
/// Validator for the CPD IEC feeder.
/// </summary>
public partial class FeederIecValidator : FeederValidatorBase<IEC>
{
    /// <summary>
    /// Injected services used by the checks; the status calculation service is inherited and is
    /// passed to the base constructor together with the environment and graph helper.
    /// </summary>
    private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironment;
    private readonly ILoadDataProviderIec m_LoadDataProvider;
    private readonly ICpdDataProvider m_CpdDataProvider;
    private readonly ISinamicsLoadHelper m_SinamicsLoadHelper;
    private readonly ICultureProvider m_CultureProvider;

    /// <summary>
    /// Constructor for the <see cref="FeederIecValidator" />.
    /// </summary>
    public FeederIecValidator(ICpdMainCircuitEnvironmentIec mainCircuitEnvironment,
                              IStatusCalculationService statusCalculationService,
                              ILoadDataProviderIec loadDataProvider,
                              ICpdDataProvider cpdDataProvider,
                              ISinamicsLoadHelper sinamicsLoadHelper,
                              IGraphHelper graphHelper,
                              ICultureProvider cultureProvider)
        : base(statusCalculationService, mainCircuitEnvironment, graphHelper)
    {
        m_MainCircuitEnvironment = mainCircuitEnvironment;
        m_LoadDataProvider = loadDataProvider;
        m_CpdDataProvider = cpdDataProvider;
        m_SinamicsLoadHelper = sinamicsLoadHelper;
        m_CultureProvider = cultureProvider;
    }

    /// <inheritdoc/>
    public override void OnChange(IGraph graph, GraphChangeSet changes)
    {
        // Measures only the inherited change pass, which drives the per-feeder validation, and
        // logs the elapsed time at debug level.
        var timer = Stopwatch.StartNew();
        base.OnChange(graph, changes);
        timer.Stop();
        CPDLogger.Debug($"{nameof(FeederIecValidator)} took {timer.Elapsed}");
    }

    /// <inheritdoc/>
    protected override void ValidateFeeder(IReadOnlyGroup loadFeederGroup, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => graph);

        // Only the first feeder of the group is checked. The method returns without doing anything
        // if the group has no feeder or the associated load is not an ElectricalLoadIecModel.
        var feeder = m_MainCircuitEnvironment.GetFeeders(loadFeederGroup).FirstOrDefault();
        if (feeder is null || feeder.AssociatedLoad as ElectricalLoadIecModel is not { } load)
        {
            return;
        }

        CheckFeeder(feeder, load, graph);
    }

    private void CheckFeeder(IFeederIec feeder, ElectricalLoadIecModel load, IGraph graph)
    {
        // Each step below sets these flags through ref instead of saving on its own, so the feeder
        // and the load are each persisted at most once at the end of this method.
        var feederModified = false;
        var loadModified = false;
        var loadDevice = graph.GetDevice(load.DeviceId);

        // The order matters: the start type is settled first, then the switching technology is
        // forced to classic before hybrid is considered, so the hybrid rule sees the corrected
        // state.
        AdjustDefaultStartTypeBasedOnLoadType(feeder, ref feederModified);
        SwitchToClassicControlsSwitchingTechnologyIfRequired(feeder, load, ref feederModified, ref loadModified);
        SwitchToHybridSwitchingTechnologyIfRequired(feeder, load, ref feederModified);

        // Hybrid feeders get their dependent settings forced. Every other feeder first has its
        // invalid-configuration status reset to Ok here, and later checks may then overwrite it.
        if (feeder.SwitchingTechnology == FeederSwitchingTechnology.Hybrid)
        {
            AdjustHybridPropterties(feeder, ref feederModified, graph);
        }
        else
        {
            m_StatusCalculationService.UpdateResult(feeder.ControlDevicesGroup, Constants.InvalidConfigurationGuid, DeviceStatusResult.Ok);
            // A cabinet temperature of 0 °C or below counts as unset, which includes the 0 °C
            // written for hybrid feeders without a station. It is replaced with the IEC feeder
            // default.
            if (feeder.AirTemperatureInsideCabinet <= 0.As(Unit.DegreeCentiGrade))
            {
                feeder.AirTemperatureInsideCabinet = m_MainCircuitEnvironment.FeederDefaultsIec.TemperatureInside;
                feederModified = true;
            }

            // The motor-starter overload protection is kept only for hybrid feeders. Here it is
            // replaced by the default for the current switching technology, protection type and
            // start type.
            if (feeder.OverloadProtection == CpdOverloadProtection.InMotorStarter)
            {
                feeder.OverloadProtection = FeederDefaultsIecHelper.GetDefaultOverloadProtection(feeder.SwitchingTechnology, feeder.ProtectionType, feeder.StartType);
                feederModified = true;
            }
        }

        if (load.IsPowerSupplyLoad)
        {
            CheckForRemovedSelectedSitop(load, loadDevice, graph, ref loadModified);
        }
        else
        {
            // Loads that are not power supplies must not keep a link to a SITOP device.
            loadDevice.RemoveProperty(Constants.AssociatedSitopIdKey);
        }

        // These checks run after the switching technology and start type are final, because the
        // altitude limit and the temperature rules depend on them.
        CheckSinamicsDrive(feeder, load);
        AdjustProtectionTypeBaseOnLoadType(feeder, ref feederModified);
        AdjustOverloadProtectionBasedOnLoadType(feeder, ref feederModified);
        CheckInstallationAlitude(feeder, load);
        CheckInsideCabinetTemperature(feeder, load, ref feederModified);

        if (feederModified)
        {
            m_MainCircuitEnvironment.SaveFeeder(feeder, graph);
        }

        if (loadModified)
        {
            m_LoadDataProvider.SaveElectricalLoad(loadDevice, load);
        }
    }

    /// <summary>
    /// Publishes the drive-protection status only when the load is SINAMICS-controlled, the control
    /// group contains devices and a connected frequency converter is found. In every other case the
    /// key is reset to Ok, which clears any earlier warning.
    /// </summary>
    private void CheckSinamicsDrive(IFeederIec feeder, ElectricalLoadIecModel load)
    {
        if (load.LoadType == CpdElectricalLoadType.MotorSinamicsControlled
            && feeder.ControlDevicesGroup.GetDevices().Any()
            && m_SinamicsLoadHelper.GetConnectedFrequencyConverter(load.Device) is { } lineSideDevice)
        {
            // Maps the converter's protection state. No gives a warning, Unknown gives an info
            // result that can be hidden, and any other state gives Ok.
            DeviceStatusResult result = lineSideDevice.HasProtectionDevices switch
            {
                HasProtectionDeviceState.No => new DeviceStatusResult(
                    "ProtectedInSinamicsConfigurationWarningTitle",
                    "ProtectedInSinamicsConfigurationWarningMessage",
                    CalculationResultType.Warning),
                HasProtectionDeviceState.Unknown => new DeviceStatusResult(
                    "PossiblyProtectedInSinamicsConfigurationInfoTitle",
                    "PossiblyProtectedInSinamicsConfigurationInfoMessage",
                    CalculationResultType.Info,
                    canBeHidden: true),
                _ => DeviceStatusResult.Ok,
            };

            m_StatusCalculationService.UpdateResult(feeder.ControlDevicesGroup, Constants.ProtectedByDriveConfiguratorStatusGuid, result);
        }
        else
        {
            m_StatusCalculationService.UpdateResult(feeder.ControlDevicesGroup, Constants.ProtectedByDriveConfiguratorStatusGuid, DeviceStatusResult.Ok);
        }
    }

    /// <summary>
    /// Applies the constraints of the hybrid technology and also sets the invalid-configuration
    /// status, depending on whether the feeder is missing devices.
    /// </summary>
    private void AdjustHybridPropterties(IFeederIec feeder, ref bool feederModified, IGraph graph)
    {
        // Hybrid allows only direct or star-delta starting, and any other start type falls back to
        // direct.
        if (!feeder.StartType.IsOneOf(StartType.Direct, StartType.StarDelta))
        {
            feeder.StartType = StartType.Direct;
            feederModified = true;
        }

        if (feeder.OverloadProtection != CpdOverloadProtection.InMotorStarter)
        {
            feeder.OverloadProtection = CpdOverloadProtection.InMotorStarter;
            feederModified = true;
        }

        if (feeder.CoordinationType == CpdCoordinationType.CoordType1)
        {
            feeder.CoordinationType = CpdCoordinationType.CoordType1;
            feederModified = true;
        }

        if (feeder.ConnectionType != ConnectionType.None)
        {
            feeder.ConnectionType = ConnectionType.None;
            feederModified = true;
        }

        if (m_CpdDataProvider.HasFeederMissingDevices(feeder))
        {
            // The invalid-configuration result carries an action that navigates to this feeder.
            var result = DeviceStatusResult.GetInvalidConfigurationResult(navigationService =>
            {
                navigationService.Navigate(feeder);
            });
            m_StatusCalculationService.UpdateResult(feeder.ControlDevicesGroup, Constants.InvalidConfigurationGuid, result);
        }
        else
        {
            m_StatusCalculationService.UpdateResult(feeder.ControlDevicesGroup, Constants.InvalidConfigurationGuid, DeviceStatusResult.Ok);
        }

        // The cabinet temperature follows the linked ET200SP station. If that device exposes a
        // TemperatureMax value and it differs, the value is copied into the feeder.
        if (feeder.GetProperty(Constants.ET200SPStationIdKey) is { } et200spId
            && graph.GetDevice(et200spId) is { } et200spDevice)
        {
            if (et200spDevice.GetPropertyInfo("TemperatureMax")?.Value is { } maximumTemperature
                && feeder.AirTemperatureInsideCabinet != maximumTemperature)
            {
                feeder.AirTemperatureInsideCabinet = maximumTemperature;
                feederModified = true;
            }
        }
        else
        {
            // Without a resolvable station, the temperature is set to 0 °C and the modified flag
            // is set, even when the value is already 0.
            feeder.AirTemperatureInsideCabinet = 0.As(Unit.DegreeCentiGrade);
            feederModified = true;
        }
    }

    /// <summary>
    /// Keeps the start type consistent with the load type. Soft-started motors always get a soft
    /// starter, other loads cannot keep one and fall back to direct, and power sockets are always
    /// direct.
    /// </summary>
    private static void AdjustDefaultStartTypeBasedOnLoadType(IFeederIec feeder, ref bool feederModified)
    {
        if (feeder.AssociatedLoad.LoadType == CpdElectricalLoadType.MotorSoftStarted)
        {
            feeder.StartType = StartType.SoftStarter;
            feederModified = true;
        }

        if (feeder.AssociatedLoad.LoadType != CpdElectricalLoadType.MotorSoftStarted
            && feeder.StartType == StartType.SoftStarter)
        {
            feeder.StartType = StartType.Direct;
            feederModified = true;
        }

        if (feeder.AssociatedLoad.LoadType == CpdElectricalLoadType.PowerSocket
            && (feeder.StartType != StartType.Direct))
        {
            feeder.StartType = StartType.Direct;
            feederModified = true;
        }
    }

    private void AdjustProtectionTypeBaseOnLoadType(IFeederIec feeder, ref bool feederModified)
    {
        // If the load type does not support fuses, a fused feeder falls back to a
        // circuit breaker (fuseless).
        if (feeder.ProtectionType == ProtectionType.Fused
            && !FeederIecHelpers.GetFuseSupportedLoadTypes().Contains(feeder.AssociatedLoad.LoadType))
        {
            feeder.ProtectionType = ProtectionType.Fuseless;
            feederModified = true;
        }
    }

    private static void AdjustOverloadProtectionBasedOnLoadType(IFeederIec feeder, ref bool feederModified)
    {
        // An external overload protection is kept only for the load types that support it; any
        // other load falls back to the default protection of its technology, protection and start type.
        if (feeder.OverloadProtection == CpdOverloadProtection.NoOverLoadProtection
            && !FeederIecHelpers.GetLoadTypesSupportingExternalOverloadProtection().Contains(feeder.AssociatedLoad.LoadType))
        {
            feeder.OverloadProtection = FeederDefaultsIecHelper.GetDefaultOverloadProtection(feeder.SwitchingTechnology, feeder.ProtectionType, feeder.StartType);
            feederModified = true;
        }
    }

    /// <summary>
    /// A load above 5.5 kW, or any load that is not a directly switched motor, cannot use the
    /// hybrid technology. Such a feeder is moved to classic controls. For example, a 7.5 kW
    /// directly switched motor on hybrid ends up on classic controls.
    /// </summary>
    private static void SwitchToClassicControlsSwitchingTechnologyIfRequired(
        IFeederIec feeder, ElectricalLoadIecModel load, ref bool feederModified, ref bool loadModified)
    {
        if (load.Power > 5.5.As(Unit.KiloWatt) || load.LoadType != CpdElectricalLoadType.MotorDirectlySwitched)
        {
            if (load.OperatingMode == MotorOperatingMode.Continuous)
            {
                load.OperatingMode = MotorOperatingMode.Continuous;
                loadModified = true;
            }

            if (feeder.SwitchingTechnology == FeederSwitchingTechnology.Hybrid)
            {
                feeder.SwitchingTechnology = FeederSwitchingTechnology.ClassicControls;
                feederModified = true;
            }
        }
    }

    /// <summary>
    /// This is the reverse rule. A continuous-duty, directly switched motor of at most 5.5 kW that
    /// is still on classic controls is moved to hybrid. A 4 kW continuous motor therefore becomes
    /// hybrid, and exactly 5.5 kW also qualifies.
    /// </summary>
    private static void SwitchToHybridSwitchingTechnologyIfRequired(
        IFeederIec feeder, IElectricalLoadIec load, ref bool feederModified)
    {
        if (load.LoadType == CpdElectricalLoadType.MotorDirectlySwitched
            && load.Power <= 5.5.As(Unit.KiloWatt)
            && load.OperatingMode == MotorOperatingMode.Continuous
            && feeder.SwitchingTechnology == FeederSwitchingTechnology.ClassicControls)
        {
            feeder.SwitchingTechnology = FeederSwitchingTechnology.Hybrid;
            feederModified = true;
        }
    }

    private void CheckInstallationAlitude(IFeederIec feeder, IElectricalLoadIec load)
    {
        // Chooses the altitude limit by precedence: hybrid technology first, then the SINAMICS and
        // soft-starter load types, then the standard limit.
        var infeed = m_MainCircuitEnvironment.GetInfeeds(feeder.LoadFeederGroup).FirstOrDefault();
        int maxAltitude;
        if (feeder.SwitchingTechnology == FeederSwitchingTechnology.Hybrid)
        {
            maxAltitude = IecConstants.MaximumInstallationAltitudeEt200SP;
        }
        else if (load.LoadType == CpdElectricalLoadType.MotorSinamicsControlled)
        {
            maxAltitude = DeviceDataSinamics.MaximumAltitude;
        }
        else if (load.LoadType == CpdElectricalLoadType.MotorSoftStarted)
        {
            maxAltitude = IecConstants.MaximumInstallationAltitudeSoftStarter;
        }
        else
        {
            maxAltitude = IecConstants.MaximumInstallationAltitudeStandard;
        }

        if (infeed is not null)
        {
            DeviceStatusResult? result = null;

            // With standard limit S and product limit M, an infeed altitude A where S < A ≤ M
            // gives an info result about derating, and A > M gives a warning that names A and M.
            // If A ≤ S, or no infeed exists, nothing is written and the earlier status stands.
            if (infeed.MaximumInstallationAltitude.GetDouble(Unit.Meter) > IecConstants.MaximumInstallationAltitudeStandard
                && infeed.MaximumInstallationAltitude.GetDouble(Unit.Meter) <= maxAltitude)
            {
                result = new DeviceStatusResult("Attention", Strings.Cpd_DeratingNotConsideredForProtectionDevices, CalculationResultType.Info);
            }
            else if (infeed.MaximumInstallationAltitude.GetDouble(Unit.Meter) > maxAltitude)
            {
                var msg = string.Format(m_CultureProvider.GetCurrentCulture(), Strings.AltitudeNotSupportedByProductGroup, infeed.MaximumInstallationAltitude.GetDouble(Unit.Meter), maxAltitude);
                result = new DeviceStatusResult("Attention", msg, CalculationResultType.Warning);
            }

            if (result is not null)
            {
                m_StatusCalculationService.UpdateResult(feeder.ControlDevicesGroup, Constants.InvalidConfigurationGuid, result);
            }
        }
    }

    /// <summary>
    /// Refreshes the power supply data of a load that refers to a SITOP device. If that device is
    /// no longer in the graph, the name and the selected SITOP are cleared. Otherwise the model is
    /// reinitialized from the first article of the device.
    /// </summary>
    private void CheckForRemovedSelectedSitop(
    IElectricalLoadIec load,
    IDevice? loadDevice,
    IGraph graph,
    ref bool loadModified)
    {
        if (loadDevice?.GetProperty(Constants.AssociatedSitopIdKey) is { } sitopDeviceId)
        {
            if (graph.GetDevice(sitopDeviceId) is not { } sitopDevice)
            {
                load.PowerSupply.Name = string.Empty;
                load.PowerSupply.SelectedSitopDevice = new SitopProperties();
            }
            else
            {
                SitopInitHelpers.InitPowerSupplyModel(graph, sitopDevice.GetArticles().FirstOrDefault(), load, m_CultureProvider);
            }

            // The load is saved right away and the flag is also set, so CheckFeeder saves it again
            // at its end.
            m_LoadDataProvider.SaveElectricalLoad(loadDevice, load);
            loadModified = true;
        }
    }

    /// <summary>
    /// Directly switched motors that are not in continuous duty get a warning when the cabinet
    /// temperature is outside 10 to 40 °C, with both limits allowed. For soft-started motors the
    /// temperature is rounded up to a multiple of 5 °C.
    /// </summary>
    private void CheckInsideCabinetTemperature(IFeederIec feeder, IElectricalLoadIec load, ref bool feederModified)
    {
        if (load.LoadType == CpdElectricalLoadType.MotorDirectlySwitched && load.OperatingMode != MotorOperatingMode.Continuous)
        {
            DeviceStatusResult? result = null;

            // A temperature within range writes no result, so any earlier invalid-configuration
            // status is kept.
            if (feeder.AirTemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade) < 10
                || feeder.AirTemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade) > 40)
            {
                var msg = string.Format(m_CultureProvider.GetCurrentCulture(), "CPD_FeederTemperatureWarningDOLText");
                result = new DeviceStatusResult("Attention", msg, CalculationResultType.Warning);
            }

            if (result is not null)
            {
                m_StatusCalculationService.UpdateResult(feeder.ControlDevicesGroup, Constants.InvalidConfigurationGuid, result);
            }
        }
        else if (load.LoadType == CpdElectricalLoadType.MotorSoftStarted)
        {
            var temperature = feeder.AirTemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade);
            if (temperature % 5 != 0)
            {
                // Round to next value when temperature is not a multiple of 5°C.
                // For example: 27 -> 30 or 22 -> 25.
                if (temperature % 10 > 5)
                {
                    // For example, 26 gives 26 + 10 - 6 = 30.
                    temperature = temperature + 10 - temperature % 10;
                }
                else
                {
                    // For example, 12 gives 12 + 5 - 2 = 15.
                    temperature = temperature + 5 - temperature % 10;
                }

                feeder.AirTemperatureInsideCabinet = temperature.As(Unit.DegreeCentiGrade);
                feederModified = true;
            }
        }
    }
}
