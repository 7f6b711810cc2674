/*
 * Computes integer fingerprints of IEC and UL feeder, electrical-load and infeed configurations,
 * and stores three of them as invariant-culture strings in a property container. Each public
 * Calculate overload starts from a seed of 397 or 397*397 and folds each relevant field into a
 * running int, usually by multiplying by 397 and XOR-ing the field's value. Nested objects add
 * their own Calculate result. Private ref overloads add optional sub-configurations only when a
 * flag from the load or operating mode says they apply, so leftover settings of an unused option
 * leave the result unchanged. The order of folding is part of the result: reordering steps changes
 * every stored hash.
 */
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.Sts.AppContainer.API.Model;

namespace Siemens.Dalrilin.CPD.Common.Helpers;

public static class HashCalculatorForDeviceSelection
{
    /// <summary>
    /// Writes the feeder, load and infeed hashes under their three keys. Formatting with
    /// InvariantCulture keeps the stored text, including any minus sign of a negative hash, the
    /// same whatever the current culture is.
    /// </summary>
    public static void SaveConfigurationHashes(IFeederIec feeder, IInfeedIec infeed, IPropertyContainer writer)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => infeed);
        ArgumentValidator.AssertNotNull(() => writer);

        var feederConfigHash = Calculate(feeder);
        writer.SetProperty(Constants.FeederConfigHashKey, feederConfigHash.ToString(CultureInfo.InvariantCulture));

        // Passing true for hybrid switching makes the load hash include the complete cable length.
        // A null associated load resolves to 0 in either the IEC or the generic load overload.
        var loadConfigHash = Calculate(feeder.AssociatedLoad, feeder.SwitchingTechnology == FeederSwitchingTechnology.Hybrid);
        writer.SetProperty(Constants.LoadConfigHashKey, loadConfigHash.ToString(CultureInfo.InvariantCulture));

        var infeedConfigHash = Calculate(infeed);
        writer.SetProperty(Constants.InfeedConfigHashKey, infeedConfigHash.ToString(CultureInfo.InvariantCulture));
    }


    /// <summary>
    /// UL counterpart of the IEC save. The load hash here takes no hybrid flag, because the UL load
    /// overload has no cable-length step.
    /// </summary>
    public static void SaveConfigurationHashes(IFeederUl feeder, IInfeedUl infeed, IPropertyContainer writer)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => infeed);
        ArgumentValidator.AssertNotNull(() => writer);

        var feederConfigHash = Calculate(feeder);
        writer.SetProperty(Constants.FeederConfigHashKey, feederConfigHash.ToString(CultureInfo.InvariantCulture));

        var loadConfigHash = Calculate(feeder.AssociatedLoad);
        writer.SetProperty(Constants.LoadConfigHashKey, loadConfigHash.ToString(CultureInfo.InvariantCulture));

        var infeedConfigHash = Calculate(infeed);
        writer.SetProperty(Constants.InfeedConfigHashKey, infeedConfigHash.ToString(CultureInfo.InvariantCulture));
    }


    /// <summary>
    /// A null infeed gives 0. Unlike the UL variant, each field is XOR-ed in first and the result
    /// is then multiplied, and the final Standard value is XOR-ed without a following
    /// multiplication.
    /// </summary>
    public static int Calculate(IInfeedIec infeed)
    {
        if (infeed == null)
        {
            return 0;
        }

        // Seed is 397*397 = 157609. The multiplications that follow rely on int overflow wrapping
        // silently, as C# does in its default unchecked context.
        var hash = 397 * 397;

        hash = (hash ^ Calculate(infeed.IkMax)) * 397;
        hash = (hash ^ Calculate(infeed.ElectricalNet)) * 397;
        hash = (hash ^ Calculate(infeed.MaximumInstallationAltitude)) * 397;
        hash = (hash ^ infeed.Standard.ToInt());

        return hash;
    }


    /// <summary>
    /// Multiplies before each XOR. The altitude step is left out only when the altitude reads
    /// exactly 1000 in meters. A null altitude makes the comparison null != 1000, which is true, so
    /// a null altitude is still folded in, as 397 from the ValueWithUnit overload.
    /// </summary>
    public static int Calculate(IInfeedUl infeed)
    {
        if (infeed == null)
        {
            return 0;
        }

        var hash = 397;

        hash = (hash * 397) ^ Calculate(infeed.IkMax);
        hash = (hash * 397) ^ Calculate(infeed.ElectricalNet);
        var maximumInstallationAltitude = infeed.MaximumInstallationAltitude;
        if (maximumInstallationAltitude?.GetInt(Unit.Meter) != 1000)
        {
            hash = (hash * 397) ^ Calculate(maximumInstallationAltitude);
        }

        hash = (hash * 397) ^ infeed.Standard.ToInt();
        return hash;
    }


    /// <summary>
    /// Dispatches on the runtime type. A null infeed, or one that is neither IEC nor UL, gives 0.
    /// </summary>
    public static int Calculate(ICpdInfeed infeed)
    {
        if (infeed is IInfeedIec infeedIec)
        {
            return Calculate(infeedIec);
        }

        if (infeed is IInfeedUl infeedUl)
        {
            return Calculate(infeedUl);
        }

        return 0;
    }

    /// <summary>
    /// Folds the feeder's enum settings, control voltage and cabinet air temperature, then three
    /// optional sub-configurations and, for non-classic switching, two more fields. A null feeder
    /// gives 0.
    /// </summary>
    public static int Calculate(IFeederIec feeder)
    {
        if (feeder == null)
        {
            return 0;
        }

        var hash = 397;

        hash = (hash * 397) ^ feeder.ConnectionType.ToInt();
        hash = (hash * 397) ^ Calculate(feeder.ControlSupplyVoltage);
        // Coordination type enters as its integer value minus one, unlike the UL feeder, which
        // uses the value as is. Changing this offset changes every stored IEC feeder hash.
        hash = (hash * 397) ^ (feeder.CoordinationType.ToInt() - 1);
        hash = (hash * 397) ^ feeder.OverloadClass.ToInt();

        hash = (hash * 397) ^ feeder.OverloadProtection.ToInt();
        hash = (hash * 397) ^ feeder.ProtectionType.ToInt();
        hash = (hash * 397) ^ feeder.StartType.ToInt();

        hash = (hash * 397) ^ Calculate(feeder.AirTemperatureInsideCabinet);

        // With no associated load, the ?? false and the lifted == comparisons yield false, so none
        // of the three sub-configurations is folded in.
        Calculate(feeder.UserDefinedConfig, feeder.AssociatedLoad?.IsUserDefinedLoad ?? false, ref hash);
        Calculate(feeder.SoftStarterConfig, feeder.AssociatedLoad?.LoadType == CpdElectricalLoadType.MotorSoftStarted, ref hash);
        Calculate(feeder.PowerSocketConfig, feeder.AssociatedLoad?.LoadType == CpdElectricalLoadType.PowerSocket,
            ref hash);

        // Switching technology and fail-safe support count only for non-classic controls. With
        // ClassicControls, toggling HasFailSafeSupport leaves the hash unchanged.
        var switchingTechnology = feeder.SwitchingTechnology;
        if (switchingTechnology != FeederSwitchingTechnology.ClassicControls)
        {
            hash = (hash * 397) ^ switchingTechnology.ToInt();
            hash = (hash * 397) ^ feeder.HasFailSafeSupport.GetHashCode();
        }

        return hash;
    }

    /// <summary>
    /// UL feeder hash: six enum or voltage fields, then user-defined, power-socket and soft-starter
    /// sub-configurations, in that order. The power-socket flag here comes from IsPowerSocketLoad
    /// rather than from the load type. A null feeder gives 0.
    /// </summary>
    public static int Calculate(IFeederUl feeder)
    {
        if (feeder == null)
        {
            return 0;
        }

        var hash = 397;

        hash = (hash * 397) ^ feeder.ConnectionType.ToInt();
        hash = (hash * 397) ^ Calculate(feeder.ControlSupplyVoltage);
        hash = (hash * 397) ^ feeder.CoordinationType.ToInt();
        hash = (hash * 397) ^ feeder.OverloadProtection.ToInt();
        hash = (hash * 397) ^ feeder.StartType.ToInt();
        hash = (hash * 397) ^ feeder.ConstructionType.ToInt();
        var protectionType = feeder.ProtectionType;
        var airTemperatureInsideCabinet = feeder.AirTemperatureInsideCabinet;
        var switchingTechnology = feeder.SwitchingTechnology;
        var hasFailSafeSupport = feeder.HasFailSafeSupport;

        Calculate(feeder.UserDefinedConfig, feeder.AssociatedLoad?.IsUserDefinedLoad ?? false, ref hash);
        Calculate(feeder.PowerSocketConfig, feeder.AssociatedLoad?.IsPowerSocketLoad ?? false, ref hash);

        Calculate(feeder.SoftStarterConfig, feeder.AssociatedLoad?.LoadType == CpdElectricalLoadType.MotorSoftStarted, ref hash);

        return hash;
    }

    /// <summary>
    /// Same type dispatch as for infeeds. An unknown or null feeder gives 0.
    /// </summary>
    public static int Calculate(ICpdFeeder feeder)
    {
        if (feeder is IFeederIec feederIec)
        {
            return Calculate(feederIec);
        }

        if (feeder is IFeederUl feederUl)
        {
            return Calculate(feederUl);
        }

        return 0;
    }

    /// <summary>
    /// IEC load hash. The optional parts depend on load type, operating mode and the hybrid flag
    /// from the caller. A null load gives 0.
    /// </summary>
    public static int Calculate(IElectricalLoadIec load, bool isInHybridStarter = false)
    {
        if (load == null)
        {
            return 0;
        }

        var hash = 397;

        hash = (hash * 397) ^ Calculate(load.Current);
        hash = (hash * 397) ^ load.LoadType.ToInt();
        // Power is converted with AsUnit(Unit.Watt) before hashing, because the ValueWithUnit hash
        // includes the unit symbol. A null power yields 397.
        hash = (hash * 397) ^ Calculate(load.Power?.AsUnit(Unit.Watt));
        hash = (hash * 397) ^ load.MotorEfficiencyClass.ToInt();

        // The user-defined load model also counts for power-supply loads, not only for
        // user-defined ones.
        Calculate(load.UserDefinedLoad, load.IsUserDefinedLoad || load.IsPowerSupplyLoad, ref hash);
        Calculate(load.PeriodicOperationConfiguration, load.OperatingMode, ref hash);

        // The simulation state counts only for directly switched motors, as checked inside the
        // helper.
        Calculate(load.StsSimulationState, load.LoadType, ref hash);

        var poles = load.Pole;
        // Pole count is ignored for soft-started and directly switched motors and folded in for
        // every other load type.
        if (!load.LoadType.IsOneOf(CpdElectricalLoadType.MotorSoftStarted, CpdElectricalLoadType.MotorDirectlySwitched))
        {
            hash = (hash * 397) ^ poles.ToInt();
        }

        Calculate(load.PowerSupply, load.IsPowerSupplyLoad, ref hash);
        Calculate(load.PowerSocket, load.IsPowerSocketLoad, ref hash);

        Calculate(load.SinamicsLoad, load.LoadType == CpdElectricalLoadType.MotorSinamicsControlled, ref hash);

        // Cable length counts only when the feeder uses hybrid switching, as passed from the IEC
        // save method.
        if (isInHybridStarter)
        {
            hash = (hash * 397) ^ Calculate(load.GetCompleteCableLength());
        }

        return hash;
    }


    /// <summary>
    /// UL load hash: both FLA and FLC currents, load type, power and service factor, then optional
    /// models chosen by load flags. It has no periodic-operation, simulation-state or cable-length
    /// steps. A null load gives 0.
    /// </summary>
    public static int Calculate(IElectricalLoadUl load)
    {
        if (load == null)
        {
            return 0;
        }

        var hash = 397;

        hash = (hash * 397) ^ Calculate(load.CurrentFla);
        hash = (hash * 397) ^ Calculate(load.CurrentFlc);
        hash = (hash * 397) ^ load.LoadType.ToInt();
        hash = (hash * 397) ^ Calculate(load.Power);

        hash = (hash * 397) ^ load.ServiceFactor.GetHashCode();

        Calculate(load.UserDefinedLoad, load.IsUserDefinedLoad, ref hash);
        Calculate(load.PowerSupply, load.IsPowerSupplyLoad, ref hash);
        Calculate(load.PowerSocket, load.IsPowerSocketLoad, ref hash);

        if (!load.LoadType.IsOneOf(CpdElectricalLoadType.MotorSoftStarted, CpdElectricalLoadType.MotorDirectlySwitched))
        {
            hash = (hash * 397) ^ load.Pole.ToInt();
        }

        Calculate(load.SinamicsLoad, load.LoadType == CpdElectricalLoadType.MotorSinamicsControlled, ref hash);

        return hash;
    }


    /// <summary>
    /// Dispatches on the runtime type. The hybrid flag reaches only IEC loads, and UL loads ignore
    /// it. An unknown or null load gives 0.
    /// </summary>
    public static int Calculate(ICpdElectricalLoad load, bool isInHybridStarter = false)
    {
        if (load is IElectricalLoadIec loadIec)
        {
            return Calculate(loadIec, isInHybridStarter);
        }

        if (load is IElectricalLoadUl loadUl)
        {
            return Calculate(loadUl);
        }

        return 0;
    }

    /// <summary>
    /// Seeds with 157609 and XORs the article number in without multiplying first. The string
    /// fields use the deterministic GetStringHash, so a null string contributes 0.
    /// </summary>
    public static int Calculate(SitopProperties sitop)
    {
        if (sitop == null)
        {
            return 0;
        }

        var hash = 397 * 397;
        hash ^= sitop.ArticleNumber.GetStringHash();
        hash = (hash * 397) ^ sitop.ConnectionType.ToInt();
        hash = (hash * 397) ^ sitop.MainCircuitCurrent.GetHashCode();
        hash = (hash * 397) ^ sitop.Pole.GetStringHash();
        hash = (hash * 397) ^ sitop.InputVoltage.GetStringHash();
        return hash;
    }

    /// <summary>
    /// UL nets fold nominal voltage as an enum integer, while the IEC overload below hashes a
    /// Voltage object. A null net gives 0.
    /// </summary>
    public static int Calculate(IUlElectricalNetProperties net)
    {
        if (net == null)
        {
            return 0;
        }

        var hash = 397 * 397;
        hash ^= Calculate(net.Frequency);
        hash = (hash * 397) ^ net.NominalVoltage.ToInt();
        hash = (hash * 397) ^ net.SystemConfiguration.ToInt();
        return hash;
    }

    public static int Calculate(IIecElectricalNetProperties net)
    {
        if (net == null)
        {
            return 0;
        }

        var hash = 397 * 397;
        hash ^= Calculate(net.Frequency);
        hash = (hash * 397) ^ Calculate(net.NominalVoltage);
        hash = (hash * 397) ^ net.SystemConfiguration.ToInt();
        return hash;
    }

    /// <summary>
    /// A null value returns the seed 397, not 0, so a missing value still changes the caller's
    /// hash. The unit symbol is included, so the same quantity in a different unit hashes
    /// differently.
    /// </summary>
    public static int Calculate(ValueWithUnit value)
    {
        var hash = 397;
        if (value == null)
        {
            return hash;
        }

        hash = (hash * 397) ^ value.Unit.Symbol.GetStringHash();
        hash = (hash * 397) ^ value.AsDouble().GetHashCode();
        return hash;
    }

    /// <summary>
    /// Folds voltage type, then maximum and minimum. A null voltage returns 397, and a null bound
    /// contributes 397 through the ValueWithUnit overload.
    /// </summary>
    public static int Calculate(Voltage voltage)
    {
        var hash = 397;
        if (voltage == null)
        {
            return hash;
        }

        hash = (hash * 397) ^ voltage.VoltageType.ToInt();
        hash = (hash * 397) ^ Calculate(voltage.Maximum);
        hash = (hash * 397) ^ Calculate(voltage.Minimum);
        return hash;
    }

    /// <summary>
    /// Like the other private overloads, it changes the caller's running hash through ref and
    /// leaves it untouched when the flag is false or the config is null.
    /// </summary>
    private static void Calculate(ICpdFeederUserDefinedConfig userDefinedConfig, bool isUserDefinedLoad, ref int hash)
    {
        if (isUserDefinedLoad && userDefinedConfig != null)
        {
            hash = (hash * 397) ^ userDefinedConfig.ShortCircuitProtectionDeviceType.ToInt();
            hash = (hash * 397) ^ userDefinedConfig.IsRatedCurrentDeterminedByLoad.GetHashCode();
            hash = (hash * 397) ^ userDefinedConfig.MaxRatedCurrentOfShortCircuitProtectionDevice.GetHashCode();
            hash = (hash * 397) ^ userDefinedConfig.ShortCircuitProtectionDeviceMlfb.GetStringHash();
            hash = (hash * 397) ^ userDefinedConfig.TrippingClass.GetHashCode();
        }
    }

    /// <summary>
    /// Adds six power-socket protection fields. The Mlfb string goes through GetStringHash, so null
    /// contributes 0.
    /// </summary>
    private static void Calculate(ICpdFeederPowerSocketConfig powerSocketConfig, bool isPowerSocketLoad, ref int hash)
    {
        if (isPowerSocketLoad && powerSocketConfig != null)
        {
            hash = (hash * 397) ^ powerSocketConfig.ShortCircuitProtectionDeviceType.ToInt();
            hash = (hash * 397) ^ powerSocketConfig.ResidualCurrentType.GetHashCode();
            hash = (hash * 397) ^ powerSocketConfig.RatedCurrentRcbo.GetHashCode();
            hash = (hash * 397) ^ powerSocketConfig.ShortCircuitProtectionDeviceMlfb.GetStringHash();
            hash = (hash * 397) ^ powerSocketConfig.TrippingClass.GetHashCode();
            hash = (hash * 397) ^ powerSocketConfig.BreakingCapacityOfSelectedRCBO.GetHashCode();
        }
    }

    /// <summary>
    /// Identifier, article number and rated voltage are strings hashed through GetStringHash. The
    /// two line-contactor flags use GetHashCode.
    /// </summary>
    private static void Calculate(ISoftStarterConfig softStarterConfig, bool isSoftStarted, ref int hash)
    {
        if (isSoftStarted && softStarterConfig != null)
        {
            hash = (hash * 397) ^ softStarterConfig.SoftStarterIdentifier.GetStringHash();
            hash = (hash * 397) ^ softStarterConfig.FullArticleNumber.GetStringHash();
            hash = (hash * 397) ^ softStarterConfig.IsLineContactorRequired.GetHashCode();
            hash = (hash * 397) ^ softStarterConfig.IsLineContactorInsideDelta.GetHashCode();
            hash = (hash * 397) ^ softStarterConfig.RatedOperationalVoltage.GetStringHash();
        }
    }

    /// <summary>
    /// Voltage and frequency use their own GetHashCode, and the type string uses GetStringHash.
    /// </summary>
    private static void Calculate(SinamicsLoadModel sinamicsLoad, bool isSinamicsLoad, ref int hash)
    {
        if (isSinamicsLoad && sinamicsLoad != null)
        {
            hash = (hash * 397) ^ sinamicsLoad.Voltage.GetHashCode();
            hash = (hash * 397) ^ sinamicsLoad.Frequency.GetHashCode();
            hash = (hash * 397) ^ sinamicsLoad.SinamicsType.GetStringHash();
        }
    }

    /// <summary>
    /// For directly switched motors, folds every additional-function option of the simulation state
    /// in a fixed sequence. Strings use GetStringHash and other values use GetHashCode. Inserting
    /// or reordering an option changes every resulting hash.
    /// </summary>
    private static void Calculate(SimulationState stsSimulationState, CpdElectricalLoadType loadType, ref int hash)
    {
        if (loadType == CpdElectricalLoadType.MotorDirectlySwitched && stsSimulationState != null)
        {
            hash =
                (hash * 397) ^
                stsSimulationState.AdditionalFunctions.SideBySideMounting
                    .GetHashCode();

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.HorizontalMounting.GetHashCode();

            hash = (hash * 397) ^ stsSimulationState.AdditionalFunctions.TorqueControl.GetHashCode(); // TorqueControl

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.BreakawayTorque.GetHashCode(); // BreakawayTorque

            hash = (hash * 397) ^ stsSimulationState.AdditionalFunctions.SoftTorque.GetHashCode(); // SoftTorque

            hash =
                (hash * 397) ^
                stsSimulationState.AdditionalFunctions.MotorOverloadProtection.GetHashCode(); // MotorOverloadProtection

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.ThermistorMotorProtection
                       .GetHashCode(); // ThermistorMotorProtection

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.DeviceOverloadProtection
                       .GetHashCode(); // DeviceOverloadProtection

            hash = (hash * 397) ^ stsSimulationState.AdditionalFunctions.MotorHeating.GetHashCode();

            hash = (hash * 397) ^ stsSimulationState.AdditionalFunctions.SlowSpeedMode.GetHashCode();

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.Autoparameterization.GetHashCode();

            hash = (hash * 397) ^ stsSimulationState.AdditionalFunctions.PumpCleaning.GetHashCode();

            hash = (hash * 397) ^ stsSimulationState.AdditionalFunctions.AnalogOutput.GetHashCode();

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.ConditionMonitoring.GetHashCode();

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.FullSpeedReverseMode.GetHashCode();

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.ExternalBypassOperation.GetHashCode();

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.SafetyFunctionality.GetHashCode();

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.SafetyLevel.GetStringHash();

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.AlternativeStoppingFunction
                       .GetHashCode();

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.StoppingMode.GetStringHash();

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.StoppingTime.GetHashCode();

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.CommunicationModule.GetStringHash();

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.WebServer.GetHashCode();

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.OpcUaServer.GetHashCode();

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.ExternalDisplay.GetHashCode();

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.IntegratedDisplay.GetHashCode();

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.HmiType.GetStringHash();

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.DisplayConnectionCable.GetStringHash();

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.Ip65DoorMountingKit.GetHashCode();

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.AtexCertification.GetHashCode();

            hash = (hash * 397) ^
                   stsSimulationState.AdditionalFunctions.AtexCertificationWithMotorOverloadProtection
                       .GetHashCode();

            hash =
                (hash * 397) ^
                stsSimulationState.AdditionalFunctions.AtexCertificationWithThermistorMotorProtection
                    .GetHashCode();

            hash =
                (hash * 397) ^
                stsSimulationState.AdditionalFunctions.AtexCertificationWithCompleteMotorProtection
                    .GetHashCode();
        }
    }

    /// <summary>
    /// Runs only in periodic mode. The mode value itself is folded in as well, so a periodic load
    /// with this configuration differs from one whose mode has no configuration step.
    /// </summary>
    private static void Calculate(LoadPeriodicOperationConfiguration periodicOperationConfiguration,
        MotorOperatingMode operatingMode, ref int hash)
    {
        if (operatingMode == MotorOperatingMode.Periodic && periodicOperationConfiguration != null)
        {
            hash = (hash * 397) ^ operatingMode.ToInt();
            hash = (hash * 397) ^ periodicOperationConfiguration.ApplicationMotorCurrent.GetHashCode();
            hash = (hash * 397) ^ periodicOperationConfiguration.SwitchingCyclesPerHour.GetHashCode();
            hash = (hash * 397) ^ periodicOperationConfiguration.OnTimePercentage.GetHashCode();
            hash = (hash * 397) ^ periodicOperationConfiguration.StartupTime.GetHashCode();
            hash = (hash * 397) ^ periodicOperationConfiguration.StartingCurrentFactor.GetHashCode();
        }
    }

    /// <summary>
    /// Adds only the kind of load when the flag is set and the model is present.
    /// </summary>
    private static void Calculate(UserDefinedLoadModel userDefinedLoad, bool isUserDefinedLoad, ref int hash)
    {
        if (isUserDefinedLoad && userDefinedLoad != null)
        {
            hash = (hash * 397) ^ userDefinedLoad.KindOfLoad.ToInt();
        }
    }

    /// <summary>
    /// Adds the selected SITOP device's hash. A null device contributes 0 from the SitopProperties
    /// overload.
    /// </summary>
    private static void Calculate(PowerSupplyLoadModel powerSupply, bool isPowerSupplyLoad, ref int hash)
    {
        if (isPowerSupplyLoad && powerSupply != null)
        {
            hash = (hash * 397) ^ Calculate(powerSupply.SelectedSitopDevice);
        }
    }

    /// <summary>
    /// A null SelectedPowerSocketProperties makes the parenthesised Mlfb null, which GetStringHash
    /// maps to 0.
    /// </summary>
    private static void Calculate(PowerSocketLoadModel powerSocket, bool isPowerSocketLoad, ref int hash)
    {
        if (isPowerSocketLoad && powerSocket != null)
        {
            hash = (hash * 397) ^ (powerSocket.SelectedPowerSocketProperties?.Mlfb).GetStringHash();
        }
    }

    /// <summary>
    /// Deterministic string hash that depends only on the characters, unlike string.GetHashCode,
    /// which is not guaranteed stable across runs. It starts at 397, and for each character
    /// multiplies by 397 and XORs the character code. For "A": 397*397 = 157609, and 157609 ^ 65 =
    /// 157672. A null string gives 0.
    /// </summary>
    private static int GetStringHash(this string value)
    {
        return value?.ToCharArray().Aggregate(397, (h, next) => (h * 397) ^ next) ?? 0;
    }
}
