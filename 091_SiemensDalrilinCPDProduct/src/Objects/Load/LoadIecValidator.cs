/*
 * Checks whether an IEC electrical load is configured completely and consistently, and returns Ok,
 * InvalidConfiguration or UnexpectedError. Validate picks a check from the load type.
 * Direct-on-line loads, the default case, need current and power, must pass the
 * current/power/efficiency consistency check, and must pass the cable length and
 * periodic-operation checks from the extension class. SINAMICS loads are matched against the
 * connected frequency converter and the best table entry. Power supply, soft starter and power
 * socket loads each have their own device-specific checks.
 */
using System;
using System.Linq;
using System.Threading;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load;

public class LoadIecValidator : ILoadIecValidator
{
    public const string RelativeStartingCurrentLimitId = "GraphTab.RelStartingCurrent";
    public const string OnPeriodId = "SelectionTab.OnPeriod";
    public const string NumberOfStartsId = "SelectionTab.NumOfStarts";

    private readonly ICpdMainCircuitEnvironmentIec m_IecMainCircuitEnvironment;
    private readonly ISinamicsLoadHelper m_SinamicsLoadHelper;
    private readonly SinamicsWildcardSelectionHelper m_SinamicsWildcardSelectionHelper;

    public LoadIecValidator(
        ICpdMainCircuitEnvironmentIec iecMainCircuitEnvironenmt,
        ISinamicsLoadHelper sinamicsLoadHelper,
        SinamicsWildcardSelectionHelper sinamicsWildcardSelectionHelper
    )
    {
        m_IecMainCircuitEnvironment = iecMainCircuitEnvironenmt;
        m_SinamicsLoadHelper = sinamicsLoadHelper;
        m_SinamicsWildcardSelectionHelper = sinamicsWildcardSelectionHelper;
    }

    /// <summary>
    /// Validates an electrical load object
    /// </summary>
    /// <param name="load">Electrical load object</param>
    /// <returns>load status: Ok, Warning, Error</returns>
    public LoadStatus Validate(IElectricalLoadIec load)
    {
        if (load == null)
        {
            return LoadStatus.UnexpectedError;
        }

        // Any load type without its own case, including any type added later, is validated as a
        // direct-on-line load.
        return load.LoadType switch
               {
                   CpdElectricalLoadType.UserDefinedLoad     => ValidateUserDefinedLoad(load),
                   CpdElectricalLoadType.MotorSoftStarted    => ValidateMotorSoftStarterLoad(load),
                   CpdElectricalLoadType.PowerSupply     => ValidatePowerSupplyLoad(load),
                   CpdElectricalLoadType.MotorSinamicsControlled  => ValidateSinamicsControlledLoad(load),
                   CpdElectricalLoadType.PowerSocket         => ValidatePowerSocketLoad(load),
                   _                                         => ValidateDirectOnLineLoad(load)
               };
    }

    /// <summary>
    /// Both values must be present and strictly positive. A null Current or Power makes the
    /// comparison false.
    /// </summary>
    public bool AreMandatoryPropertiesSet(IElectricalLoadIec load)
    {
       return load is not null &&
              load.Current?.AsDouble() > 0 &&
              load.Power?.AsDouble() > 0;
    }

    /// <summary>
    /// A power of 0 skips every check and counts as fitting. Otherwise the current must lie within
    /// the IEC minimum/maximum band for this power and voltage, and the implied efficiency must be
    /// below 1.
    /// </summary>
    public bool DoesCurrentFitPower(double current, int power, int voltage)
    {
        var currentFitsPower = true;

        if (power != 0)
        {
            var maximumCurrent = IecConstants.GetMaximumCurrent(power, voltage);
            var minimumCurrent = IecConstants.GetMinimumCurrent(power, voltage);

            // Only the minimum is rounded to three decimals, so a current that falls short of the
            // unrounded minimum by less than 0.0005 A still passes.
            var roundedMinimumCurrent = Math.Round(minimumCurrent, 3);

            if (current > maximumCurrent || current < roundedMinimumCurrent || !IsEfficiencyValid(power, current, voltage))
            {
                currentFitsPower = false;
            }
        }

        return currentFitsPower;
    }

    /// <summary>
    /// Treats the load as three-phase: P / (√3·I·U) must be below 1. For example, 10000 W at 400 V
    /// and 20 A gives 10000/13856 ≈ 0.72, which is valid. At 10 A it gives about 1.44, which is
    /// invalid. A current or voltage of 0 produces infinity or NaN, and either one fails the check.
    /// </summary>
    public bool IsEfficiencyValid(int powerW, double currentA, int voltageV)
    {
        var sqrt3 = Math.Sqrt(3.0);
        return powerW / (sqrt3 * currentA * voltageV) < 1;
    }

    /// <summary>
    /// A missing current, power or voltage becomes 0 here. Power 0 passes the current/power check,
    /// so the cable and periodic checks then decide the result.
    /// </summary>
    private LoadStatus GetLoadStatus(IElectricalLoadIec load)
    {
        var current = GetCurrent(load);
        var powerW = load.Power?.GetInt(Unit.Watt) ?? 0;
        var voltage = GetNominalVoltage(load);

        if (!DoesCurrentFitPower(current, power: powerW, voltage: voltage) || !load.IsCableLengthValid() || !IsPeriodicConfigurationValid(load))
        {
            return LoadStatus.InvalidConfiguration;
        }

        return LoadStatus.Ok;
    }
    
    private static bool IsPeriodicConfigurationValid(IElectricalLoadIec load)
    {
        // A missing periodic configuration passes 0 for the current and the startup time. The
        // extension checks return true when the load is not periodic.
        return load.IsPeriodicApplicationMotorCurrentValid(load.PeriodicOperationConfiguration?.ApplicationMotorCurrent ?? 0, out _, out _) &&
               load.IsPeriodicTimingConditionValid(load.PeriodicOperationConfiguration?.StartupTime ?? 0, out _);
    }

    private static int GetNominalVoltage(IElectricalLoadIec load)
    {
        // Uses the lower bound of the nominal voltage range. ElectricalNet itself is not
        // null-checked.
        return load.ElectricalNet.NominalVoltage?.Minimum.AsUnit(Unit.Volt).AsInt() ?? 0;
    }

    private static double GetCurrent(IElectricalLoadIec load)
    {
        return load.Current?.AsUnit(Unit.Ampere).AsDouble() ?? 0;
    }

    private LoadStatus ValidateDirectOnLineLoad(IElectricalLoadIec load)
    {
        if (!AreMandatoryPropertiesSet(load))
        {
            return LoadStatus.InvalidConfiguration;
        }

        return GetLoadStatus(load);
    }

    private LoadStatus ValidateSinamicsControlledLoad(IElectricalLoadIec load)
    {
        // Conditions are evaluated in order and stop at the first failure, so the costly SINAMICS
        // lookup runs only for loads that pass the earlier checks and have an order number.
        if (AreMandatoryPropertiesSet(load) &&
            load.IsCableLengthValid() &&
            !string.IsNullOrEmpty(load.OrderNumber) &&
            IsSinamicsLoadValid(load))
        {
            return LoadStatus.Ok;
        }

        return LoadStatus.InvalidConfiguration;
    }

    private static LoadStatus ValidatePowerSocketLoad(IElectricalLoadIec load)
    {
        // Power sockets are accepted only on nets whose maximum nominal voltage is exactly 400 V,
        // and only with a selected rated current above 0.
        bool isPowerSocketSupported = IsPowerSocketSupported(load.ElectricalNet?.NominalVoltage);
        bool isPowerSocketConfigurationValid = isPowerSocketSupported && 
                                               load.PowerSocket is 
                                                   { SelectedPowerSocketProperties.RatedCurrent: > 0 };
        if (isPowerSocketConfigurationValid)
        {
            return LoadStatus.Ok;
        }
        return LoadStatus.InvalidConfiguration;
    }


    private bool IsSinamicsLoadValid(IElectricalLoadIec load)
    {
        if (string.IsNullOrEmpty(load.SinamicsLoad?.SinamicsType))
        {
            return false;
        }

        var deviceDataATVHelper = new DeviceDataSinamics();
        // Validation needs a connected frequency converter with an order number (Mlfb). Without
        // one the load is invalid.
        var ff = m_SinamicsLoadHelper.GetConnectedFrequencyConverter(load.Device);
        if (string.IsNullOrEmpty(ff?.Mlfb))
        {
            return false;
        }

        // The converter's rated line data are set against the load's own net data further down.
        var baseNetVoltage = new IecNetVoltage((int)ff.LineVoltage);
        var lineFrequency = ff.LineFrequency;
        var phases = ff.Phases;
        var maxInstallationAltitude = ff.MaxInstallationAltitude;

        var loadNominalVoltage = new IecNetVoltage(load.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt));
        var loadFrequency = load.ElectricalNet.Frequency.GetInt(Unit.Hertz);
        // Takes the first infeed of the load's group. First throws if the group has no infeed.
        var infeed = m_IecMainCircuitEnvironment.GetInfeeds(load.Device.GetGroup()).First();
        var loadMaxInstallationAltitude = infeed.MaximumInstallationAltitude.GetInt(Unit.Meter);

        SinamicsTableEntry tableEntry = m_SinamicsWildcardSelectionHelper.GetBestFittingTableEntry(
            load.SinamicsLoad.SinamicsType, ff, infeed, default(CancellationToken));
        // The load current must not exceed the derated current of the best-fitting table entry for
        // this SINAMICS type, converter and infeed.
        if (tableEntry == null || load.Current.GetDouble(Unit.Ampere) > tableEntry.DeratedCurrent)
            return false;

        // Compares the converter's rated voltage, frequency, phases and altitude with the load's
        // net voltage and frequency, the IEC standard and the infeed's maximum altitude. Any
        // failure reason makes the load invalid.
        var failureReasons = deviceDataATVHelper.CheckSinamicsForInfeed(load.SinamicsLoad.SinamicsType,
                (int)(BaseNetVoltage)baseNetVoltage, lineFrequency, phases, maxInstallationAltitude,
                infeedVoltage: (BaseNetVoltage)loadNominalVoltage, infeedFrequency: loadFrequency, infeedStandard: NetStandard.IEC, infeedAltitude: loadMaxInstallationAltitude);

        return !failureReasons.HasFailureReason;
    }

    private LoadStatus ValidateUserDefinedLoad(IElectricalLoadIec load)
    {
        // User-defined loads are capped at 500 kW, and their current must lie in the range the
        // extension derives from the load's settings.
        if (AreMandatoryPropertiesSet(load) && load.Power?.GetDouble(Unit.KiloWatt) <= 500 &&
            load.IsUserDefinedLoadCurrentInAllowedRange(out _, out _))
        {
            return LoadStatus.Ok;
        }

        return LoadStatus.InvalidConfiguration;
    }

    private static LoadStatus ValidateMotorSoftStarterLoad(IElectricalLoadIec load)
    {
        // validate soft starter
        if (StsConfigHelper.IsSoftStarterMotorValid(load.StsSimulationState.MotorState) &&
            StsConfigHelper.IsSoftStarterLoadValid(load.StsSimulationState, load.StsAppContainer) &&
            StsConfigHelper.IsSoftStarterApplicationParametersValid(load) && 
            StsConfigHelper.IsSoftStarterAdditionalFunctionsValid(load))
        {
            return LoadStatus.Ok;
        }

        return LoadStatus.InvalidConfiguration;
    }
    
    /// <summary>
    /// Validates power supply load
    /// </summary>
    /// <returns>Returns validation status</returns>
    private static LoadStatus ValidatePowerSupplyLoad(ICpdElectricalLoad load)
    {
        // A SITOP device with an article number must be selected before its infeed data are
        // checked. PowerSupply itself is assumed non-null.
        if (!string.IsNullOrEmpty(load.PowerSupply.SelectedSitopDevice?.ArticleNumber)
            && IsPowerSupplyValid(load))
        {
            return LoadStatus.Ok;
        }

        return LoadStatus.InvalidConfiguration;
    }

    /// <summary>
    /// Validates power supply loads voltage and current configuration.
    /// </summary>
    /// <returns>Returns validation result: true if valid else false</returns>
    private static bool IsPowerSupplyValid(ICpdElectricalLoad load)
    {
        var baseNetVoltage = new IecNetVoltage(load.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt));
        var deviceData = new DeviceDataSitop();
        var electricalPowerSupplyProperties = load.PowerSupply.SelectedSitopDevice;
        // The installation altitude is fixed at 1000 for this infeed check, whatever the site's
        // real altitude.
        var isSitopInfeedValid = !deviceData.CheckSitopForInfeed(
            electricalPowerSupplyProperties.ArticleNumber,
            baseNetVoltage,
            load.Pole,
            altitude: 1000).HasFailureReason;

        if (electricalPowerSupplyProperties is { MainCircuitCurrent: > 0d }
            && isSitopInfeedValid)
        {
            // A positive main circuit current and a valid infeed are not enough; a pole value of
            // "None" still rejects the device.
            return load.PowerSupply.SelectedSitopDevice?.Pole != "None";
        }

        return false;
    }

    private static bool IsPowerSocketSupported(Voltage voltage)
    {
        if (voltage is null)
        {
            return false;
        }
        // Exact equality is used, so only a maximum of exactly 400.0 is supported.
        return voltage.Maximum.AsDouble().Equals(400.0);
    }
}
