using System;
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;

namespace Siemens.Dalrilin.CPD.DeviceSelection;

/// <summary>
/// Computes UL sizing figures for a panel main switch from the infeed's load feeders; every
/// calculation answers 0 when it cannot be resolved instead of throwing.
/// </summary>
public static class MainSwitchHelper
{
    public static double GetInfeedMinimumCurrentUl(InfeedUlModel infeed, MainSwitchType mainSwitchType)
    {
        ArgumentValidator.AssertNotNull(() => infeed);

        // Only loads with a concurrency group set take part; the list is a fresh copy, so the
        // calculators below may remove items from it.
        IList<LoadFeederUlModel> eligibleLoadFeeders = GetEligibleLoadFeeders(infeed);

        var result = 0.0;

        switch (mainSwitchType)
        {
            case MainSwitchType.Ul3VA_MCS:
                result = GetInfeedMinimumCurrentForMCS(eligibleLoadFeeders,
                                                       infeed.InfeedSettings.ElectricalNet.NominalVoltage);
                break;

            case MainSwitchType.Ul3VA_ITCB:
                result = GetInfeedMinimumCurrentForITCB(eligibleLoadFeeders);
                break;

            // No main switch chosen yet gives a requirement of 0 rather than an error.
            case MainSwitchType.None:
                result = 0.0;
                break;

            default:
                // Ends and Ice types fall here, so they throw even though GetMainSwitchType can
                // return them.
                throw new NotSupportedException();
        }

        return result;
    }

    public static double GetFeederConductorMinimumAmpacityUl(InfeedUlModel infeed)
    {
        ArgumentValidator.AssertNotNull(() => infeed);

        var result = GetFeederConductorMinimumAmpacityUl66_5_5(infeed);
        var result32_3_1a = GetFeederConductorMinimumAmpacityUl32_3_1a(infeed);
        var result32_3_1b = GetFeederConductorMinimumAmpacityUl32_3_1b(infeed);
        var ulResult = 0.0;

        // 0 is returned by each method when the calculation couldn't be resolved e.g. a load that has no FLC configured
        if (result32_3_1a > 0 && result32_3_1b > 0 && result > 0)
        {
            // Example: 66.5.5 gives 40 A, 32.3.1a 52 A, 32.3.1b 63 A, so 63 A is required.
            ulResult = Math.Max(result, Math.Max(result32_3_1a, result32_3_1b));
        }

        return ulResult;
    }

    /// <summary>
    /// According to UL508a clause 66.5.5 the main switch must be chosen with the max. feeder conductor ampacity out of all ulRules.
    /// </summary>
    public static double GetFeederConductorMinimumAmpacityUl66_5_5(InfeedUlModel infeed)
    {
        ArgumentValidator.AssertNotNull(() => infeed);

        double result = 0;

        var eligibleLoadFeeders = GetEligibleLoadFeeders(infeed);

        if (eligibleLoadFeeders.Count > 0)
        {
            var index = 0;
            var largest = 0.0;

            // Scanning backwards with a strict greater-than keeps the lowest index among motors of
            // equal FLC.
            for (var i = eligibleLoadFeeders.Count - 1; i >= 0; i--)
            {
                var load = eligibleLoadFeeders[i].ElectricalLoad;

                if (load != null && IsMotorLoadUl(load) && GetFlc(load) > largest)
                {
                    largest = GetFlc(load);
                    index = i;
                }
            }

            // With no motor the index stays 0, so the first eligible load is taken with the factor
            // of its kind, a heater at 125%.
            result = GetFlc(eligibleLoadFeeders[index].ElectricalLoad,
                            FlcFactorGreatestMotorFeederConductorAmpacity,
                            FlcFactorHeaterFeederConductorAmpacity);
            // The largest motor is removed so it is not counted twice. Example: motors of 20 A and
            // 10 A plus a 4 A heater give 25 + 10 + 5 = 40 A.
            eligibleLoadFeeders.RemoveAt(index);
            result += GetInfeedFlcSum(eligibleLoadFeeders, FlcFactorOtherFeederConductorAmpacity,
                                      FlcFactorHeaterFeederConductorAmpacity);
        }

        return result;
    }

    /// <summary>
    /// According to UL508a clause For 32.3.1.a of UL 508A, the main circuit feeder conductors can either
    /// be sized at 125% of the FLA of the largest motor in the subfeeder (excluding the non-motor loads
    /// and 125% of the sum of the FLAs all non-motor loads in the subfeeder) or if so equipped overcurrent
    /// protective devices set at 125% of the feeder circuit ampacity in accordance with 66.5.5. of UL 508A and
    /// incorporating overload protection in each conductor.
    /// </summary>
    /// <returns></returns>
    public static double GetFeederConductorMinimumAmpacityUl32_3_1a(InfeedUlModel infeed)
    {
        ArgumentValidator.AssertNotNull(() => infeed);
        double result = 0;

        var eligibleLoadFeeders = GetEligibleLoadFeeders(infeed);

        if (eligibleLoadFeeders.Count > 0)
        {
            var index = 0;
            var largest = 0.0;
            var isMotorProtectedByContactor = true;
            // has at least one motor's current = 0
            var isMissinMotorSettings = false;

            for (var i = eligibleLoadFeeders.Count - 1; i >= 0; i--)
            {
                // Does not check ElectricalLoad for null; GetEligibleLoadFeeders only returns
                // loads that are not null.
                if (eligibleLoadFeeders[i].ElectricalLoad.CurrentFla.AsDouble() <= 0)
                {
                    // a motor can be protected by ProtectionType = contactor (by a circuit breaker) which has FlaMin = 0 and we consider this 
                    // load a 'self-protected' load and we will not PATCH the result of this rule
                    isMissinMotorSettings = true;
                }

                var currentFeederRatedCurrent = 0.0;

                // Only DOL feeders give a rated current; if no feeder is a FeederUlModel, the rule
                // is skipped and the result stays 0.
                if (eligibleLoadFeeders[i].Feeder is FeederUlModel dolFeeder)
                {
                    isMotorProtectedByContactor = false;
                    currentFeederRatedCurrent = GetDolFeederRatedCurrentUl32_3_1a(dolFeeder);

                    if (currentFeederRatedCurrent <= 0)
                    {
                        // Rule 32.3.1 a -> ignore this line if the feeder rated current = 0 because it can't be calculated [fuse or short_circuit_protection_device_rated_current]
                        isMissinMotorSettings = true;
                    }

                    if (currentFeederRatedCurrent > largest)
                    {
                        largest = currentFeederRatedCurrent;
                        index = i;
                    }
                }
            }

            // the rule can only be applied if the main switch main feeder conductor ampacity requirement needs to calculated from feeders' rated currents
            var applyRule = !isMotorProtectedByContactor && !isMissinMotorSettings;

            if (applyRule)
            {
                // The feeder with the largest protective-device rating is replaced by that rating;
                // all others are added at FLC, with heaters at 125%.
                eligibleLoadFeeders.RemoveAt(index);

                result = largest + GetInfeedFlcSum(eligibleLoadFeeders,
                                                   FlcFactorMotorAtITCBMin,
                                                   // The main circuit (main subfeeder) feeder conductors shall be permitted to supply, without overcurrent
                                                   // protection, one or more continuous duty heating, lighting, or similar loads, the sum of the FLA of which
                                                   // is less than 25% of the main subfeeder ampacity
                                                   FlcFactorHeaterFeederConductorAmpacity);
            }
        }

        return result;
    }

    /// <summary>
    /// Get the minimum feeder conductor ampacity (current rating) for a dol feeder
    /// </summary>
    /// <param name="feeder"></param>
    public static double GetDolFeederRatedCurrentUl32_3_1a(FeederUlModel feeder)
    {
        // Stays -1 when the feeder has neither a fuse nor a breaker, which the caller treats as
        // missing settings.
        var result = -1.0; // no current was found

        if (feeder is not null)
        {
            // the current will be found in the FuseCurrent/ShortCircuitProtectionDevice.RatedCurrentProperty/Fuse.OrderNumber (mlfb) property

            if (feeder.FuseDevice is not null)
            {
                var feederFuse = feeder.FuseDevice;

                if (feederFuse is not null)
                {
                    result = feederFuse.FuseCurrent.AsDouble();
                }
            }
            else if (feeder.ShortCircuitProtectionDevice is not null)
            {
                var mlfb = feeder.ShortCircuitProtectionDevice.OrderNumber;

                if (!string.IsNullOrEmpty(mlfb))
                {
                    result = BaseDeviceData.GetRatedCurrentFromMlfb(mlfb);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// According to UL508a clause For 32.3.1.b of UL 508A, the main circuit feeder conductors shall be sized
    /// based on the minimum of either 200% of the upstream fuse (if only fuses provided per 3LD5 MSS)
    /// or 125% of overload relay heaters protecting the subfeeders (if electromechanical OLs provided per 3VA).
    /// </summary>
    /// <param name="infeed"></param>
    public static double GetFeederConductorMinimumAmpacityUl32_3_1b(InfeedUlModel infeed)
    {
        ArgumentValidator.AssertNotNull(() => infeed);

        var result = 0.0; // not applicable

        // Throws if MainSwitch is null; no main switch device chosen yet gives type None and so
        // a result of 0, as in GetInfeedMinimumCurrentUl.
        var mlfb = new Mlfb(infeed.MainSwitch.SelectedMainSwitchDeviceProperties?.OrderNumber);
        var mainSwitchType = GetMainSwitchType(mlfb.MlfbStringWithoutDashes);

        if (mainSwitchType == MainSwitchType.Ul3VA_MCS)
        {
            Switch3LD.RatedCurrentOfUpstreamFuseUl.GetValueFromCpd(mlfb.MlfbStringWithoutDashes,
                                                                   out int upstreamFuseRatedCurrent);
            result = upstreamFuseRatedCurrent;
        }
        else if (mainSwitchType == MainSwitchType.Ul3VA_ITCB)
        {
            // Only MCS and ITCB switches give a value; other types leave 0, which makes
            // GetFeederConductorMinimumAmpacityUl return 0.
            result = m_DeviceData3VA.GetRatedCurrent(mlfb.MlfbStringWithoutDashes, temperature: 40, useTemperatureDependendCurrent: false);
        }

        // below requirements would be respected: of the motor load
        // When the feeder overcurrent protective devices (fuses or electromechanical overload relays) are
        // not rated in accordance with the National Electrical Code NFPA 70 Article 430, sizing of the main
        // circuit feeder conductors shall comply with 32.3.1.b.1 and 32.3.1.b.2.

        // 32.3.1.b.1 - the main circuit feeder conductors shall be sized based on the fuse or electromechanical overload
        // relay rating, while not exceeding a maximum increase of 200% for fuses and 125% for electromechanical
        // overload relays of the motor full load load ampere.

        // 32.3.1.b.2 - the motor overload protective devices shall be sized based on current rating of the main circuit feeder
        // conductors. The setting of the motor overload protective device shall not exceed the ampacity of the main
        // circuit feeder conductors.

        return result;
    }

    /// <summary>
    /// Determine mainswitch type from mlfb for the supported components
    /// </summary>
    /// <param name="mlfb">MLFB of the main switch without any dashes</param>
    public static MainSwitchType GetMainSwitchType(string mlfb)
    {
        var result = MainSwitchType.None;

        // Shorter or null strings stay NotChosen. Only the first four characters count, compared
        // without regard to case.
        if (mlfb is string && mlfb.Length >= 4)
        {
            switch (mlfb.Substring(0, 4).ToUpper(CultureInfo.InvariantCulture))
            {
                case "3VA1":
                case "3VA2":
                    result = MainSwitchType.Iec3VA;
                    break;

                case "3LD2":
                    result = MainSwitchType.Iec3VA;
                    break;

                case "3VA5":
                case "3VA6":
                    result = MainSwitchType.Ul3VA_ITCB;
                    break;

                case "3LD5":
                    result = MainSwitchType.Ul3VA_MCS;
                    break;
            }
        }

        return result;
    }

    private static IList<LoadFeederUlModel> GetEligibleLoadFeeders(InfeedUlModel infeed)
    {
        var tempList = new List<LoadFeederUlModel>();

        if (infeed is not null)
        {
            foreach (LoadFeederUlModel item in infeed.LoadFeeders)
            {
                // Loads without a concurrency group are left out of every sum in this class.
                if (item.ElectricalLoad is not null && item.ElectricalLoad.ConcurrencyGroup != ConcurrencyGroup.None)
                {
                    tempList.Add(item);
                }
            }
        }

        return tempList;
    }

    #region GetInfeedMinimumAmpacity
    /// <summary>
    /// ITCB minimum current = max(FLC(largest motor) * 100 %, sum of FLC(all other loads). Only applicable to MCP combinations.
    /// </summary>
    /// <param name="eligibleLoadFeeders"></param>
    /// <returns></returns>
    private static double GetInfeedMinimumCurrentForITCB(IList<LoadFeederUlModel> eligibleLoadFeeders)
    {
        // Motors are taken at 100% and heaters at 100%; the per-phase maximum is the minimum
        // current.
        return GetInfeedFlcSum(eligibleLoadFeeders, FlcFactorMotorAtITCBMin, 1);
    }

    /// <summary>
    /// MCS minimum current = max(FLC(all loads) * 115 %, LRC(all loads) of voltage / 6). Only applicable to MCP combinations.
    /// </summary>
    /// <param name="eligibleLoadFeeders"></param>
    /// <param name="voltage"></param>
    private static double GetInfeedMinimumCurrentForMCS(IList<LoadFeederUlModel> eligibleLoadFeeders,
                                                        UlMainCircuitVoltage voltage)
    {
        var flc = GetInfeedFlcSum(eligibleLoadFeeders, FlcFactorMotorAtMSCMin, 1);
        var lrc = GetInfeedLrcSum(eligibleLoadFeeders, voltage);

        // Example: FLC sum 60 A at 115% gives 69 A; an LRC sum of 480 A divided by 6 gives 80 A,
        // so 80 A is required.
        var result = Math.Max(flc, lrc / Factor3LD5InToLrc);

        // need both FLC and LRC to compute the current since voltage may be selected when a motor is added
        if (flc <= 0 || lrc <= 0)
        {
            result = 0;
        }

        return result;
    }

    /// <summary>
    /// Each load adds its FLC to every phase it uses; the busiest phase is returned. A single load
    /// with no current makes the whole sum 0.
    /// </summary>
    private static double GetInfeedFlcSum(IList<LoadFeederUlModel> eligibleLoadFeeders,
                                          double factorMotorLoad,
                                          double factorHeaterLoad)
    {
        ArgumentValidator.AssertNotNull(() => eligibleLoadFeeders);

        var cantCalculatePhaseCurrentsSum = false;
        double sumL1 = 0;
        double sumL2 = 0;
        double sumL3 = 0;

        foreach (LoadFeederUlModel loadFeeder in eligibleLoadFeeders)
        {
            IElectricalLoadUl load = loadFeeder.ElectricalLoad;

            // Once one load fails, the rest are skipped because the result will be 0 anyway.
            if (!cantCalculatePhaseCurrentsSum && load is not null)
            {
                GetUsedPhases(load, out var hasL1, out var hasL2, out var hasL3);

                // If a motor is missing settings, the sum can't be calculated as accurately as required.
                var l1 = hasL1 ? GetFlc(load, factorMotorLoad, factorHeaterLoad) : 0;
                var l2 = hasL2 ? GetFlc(load, factorMotorLoad, factorHeaterLoad) : 0;
                var l3 = hasL3 ? GetFlc(load, factorMotorLoad, factorHeaterLoad) : 0;

                if (Math.Max(l1, Math.Max(l2, l3)) <= 0)
                {
                    cantCalculatePhaseCurrentsSum = true;
                }

                sumL1 += l1;
                sumL2 += l2;
                sumL3 += l3;
            }
        }

        if (!cantCalculatePhaseCurrentsSum)
        {
            return Math.Max(sumL1, Math.Max(sumL2, sumL3));
        }

        return 0;
    }

    private static double GetInfeedLrcSum(IList<LoadFeederUlModel> eligibleLoadFeeders,
                                          UlMainCircuitVoltage voltage)
    {
        ArgumentValidator.AssertNotNull(() => eligibleLoadFeeders);

        var cantCalculatePhaseCurrentsSum = false;
        double sumL1 = 0;
        double sumL2 = 0;
        double sumL3 = 0;

        foreach (LoadFeederUlModel loadFeeder in eligibleLoadFeeders)
        {
            IElectricalLoadUl load = loadFeeder.ElectricalLoad;

            if (!cantCalculatePhaseCurrentsSum && load is not null)
            {
                GetUsedPhases(load, out var hasL1, out var hasL2, out var hasL3);

                // If a motor is missing settings, the sum can't be calculated as accurately as required.
                var l1 = hasL1 ? GetLrc(load, voltage) : 0;
                var l2 = hasL2 ? GetLrc(load, voltage) : 0;
                var l3 = hasL3 ? GetLrc(load, voltage) : 0;

                if (Math.Max(l1, Math.Max(l2, l3)) <= 0)
                {
                    cantCalculatePhaseCurrentsSum = true;
                }

                sumL1 += l1;
                sumL2 += l2;
                sumL3 += l3;
            }
        }

        if (!cantCalculatePhaseCurrentsSum)
        {
            return Math.Max(sumL1, Math.Max(sumL2, sumL3));
        }

        return 0;
    }
    /// <summary>
    /// In the user defined case, the load can only operate on one of them.
    /// If an electrical load is available, assume to use L1-L3.
    /// </summary>
    /// <param name="load"></param>
    /// <param name="hasL1"></param>
    /// <param name="hasL2"></param>
    /// <param name="hasL3"></param>
    /// <exception cref="System.NotSupportedException"></exception>
    public static void GetUsedPhases(IElectricalLoadUl load, out bool hasL1, out bool hasL2, out bool hasL3)
    {
        ArgumentValidator.AssertNotNull(() => load);

        hasL1 = false;
        hasL2 = false;
        hasL3 = false;

        if (load is not null)
        {
            // Only single-phase user-defined loads are tied to one phase; every other load is
            // counted on all three phases.
            if (load.IsUserDefinedLoad && load.UserDefinedLoad is not null &&
                (load.IsSinglePhaseLoad() || load.Pole == Poles.OnePlusNeutral))
            {
                if (load.Pole == Poles.OnePlusNeutral)
                {
                    // Two-phase user-defined loads are rejected here rather than summed, which
                    // aborts the whole calculation.
                    throw new NotSupportedException("2 phases not yet supported");
                }

                hasL1 = load.Phase == Phase.L1;
                hasL2 = load.Phase == Phase.L2;
                hasL3 = load.Phase == Phase.L3;
            }
            else
            {
                // If it's a regular electrical load base on load data, add FLA/FLC or load current of each phase to the sum.
                // If its type of the load is conventional and it is chosen for 2 phases it consumes current from both of 
                // these 2 phases
                hasL1 = true;
                hasL2 = true;
                hasL3 = true;
            }
        }
    }
    #endregion
    #region GetFLC
    private static double GetFlc(IElectricalLoadUl load)
    {
        return GetFlc(load, 1, 1);
    }

    /// <summary>
    /// Returns the Full Load Current of a given load. In opposite to <see cref="ICpdElectricalLoad.CurrentFla"/> balanced power converters
    /// use the <see cref="ICpdElectricalLoad.Current"/> rather than <see cref="ICpdElectricalLoad.CurrentFla"/> by default
    /// </summary>
    /// <param name="load"></param>
    /// <param name="factorMotorLoad">The FLC factor of a motor load.</param>
    /// <param name="factorHeaterLoad">The FLC factor of a heater load.</param>
    private static double GetFlc(IElectricalLoadUl load, double factorMotorLoad, double factorHeaterLoad)
    {
        if (factorMotorLoad <= 0)
        {
            throw new ArgumentOutOfRangeException("factorMotorLoad");
        }

        if (factorHeaterLoad <= 0)
        {
            throw new ArgumentOutOfRangeException("factorHeaterLoad");
        }

        double flcOrPlbc;

        if (IsMotorLoadUl(load))
        {
            // For motors the larger of the load current and the configured FLC is used, both
            // scaled by the motor factor.
            double faultCurrent = load.Current.AsDouble() * factorMotorLoad;
            // User-defined motors never use CurrentFlc, because HasFlcUl returns false for them.
            flcOrPlbc = HasFlcUl(load) ? load.CurrentFlc.AsDouble() * factorMotorLoad : 0;
            flcOrPlbc = Math.Max(flcOrPlbc, faultCurrent);
        }
        else if (load.IsUserDefinedLoad && load.UserDefinedLoad.KindOfLoad == KindOfLoad.AC21_Heater)
        {
            flcOrPlbc = load.Current.AsDouble() * factorHeaterLoad;
        }
        else
        {
            flcOrPlbc = load.Current.AsDouble();
        }

        return flcOrPlbc;
    }
    #endregion
    #region GetLRC
    private static double GetLrc(IElectricalLoadUl load, UlMainCircuitVoltage voltage)
    {
        var result = 0.0;

        var netVoltage = new UlNetVoltage(voltage);

        // VFD and non-motor loads do not have Lrc
        if (!IsVfdLoadUl(load) && IsMotorLoadUl(load))
        {
            // Single-phase motors use 6 times the horsepower FLC; three-phase motors use the
            // tables.
            if (load.IsSinglePhaseLoad())
            {
                result = FactorSinglePhaseMotorFlcToLrc
                    * CableDataUl.GetFlcCurrentForHorsePower(load.GetPowerInHorsePower(), netVoltage.EffectiveVoltage, false);
            }
            else
            {
                bool lrcCalculatedSuccessfully = false;

                // Only 240, 480 and 600 V have tables; other voltages, and horsepower values not
                // in the table, give 0, which makes the MCS result 0.
                switch (netVoltage.EffectiveVoltage)
                {
                    case 240:
                        lrcCalculatedSuccessfully = UlPowerToLRC240V.TryGetValue(load.GetPowerInHorsePower(),
                                                                                   out result);
                        break;

                    case 480:
                        lrcCalculatedSuccessfully = UlPowerToLRC480V.TryGetValue(load.GetPowerInHorsePower(),
                                                                                   out result);
                        break;

                    case 600:
                        lrcCalculatedSuccessfully = UlPowerToLRC600V.TryGetValue(load.GetPowerInHorsePower(),
                                                                                   out result);
                        break;
                }

                if (!lrcCalculatedSuccessfully)
                {
                    result = 0;
                }
            }
        }
        else
        {
            // VFDs and non-motor loads add their running current in place of a locked-rotor
            // current.
            result = load.Current.AsDouble();
        }

        return result;
    }
    #endregion

    private static bool IsMotorLoadUl(ICpdElectricalLoad load)
    {
        var result = false;

        if (load is not null)
        {
            if (load.IsUserDefinedLoad)
            {
                result = load.UserDefinedLoad.KindOfLoad == KindOfLoad.AC3_Motors ||
                         load.UserDefinedLoad.KindOfLoad == KindOfLoad.AC3_VFD;
            }
            else
            {
                result = load.LoadType == CpdElectricalLoadType.MotorDirectlySwitched ||
                         load.LoadType == CpdElectricalLoadType.MotorSoftStarted ||
                         load.LoadType == CpdElectricalLoadType.MotorSinamicsControlled;
            }
        }

        return result;
    }

    private static bool IsVfdLoadUl(ICpdElectricalLoad load)
    {
        var result = false;

        if (load is not null)
        {
            if (load.IsUserDefinedLoad)
            {
                result = load.UserDefinedLoad.KindOfLoad == KindOfLoad.AC3_VFD;
            }
            else
            {
                result = load.LoadType == CpdElectricalLoadType.MotorSinamicsControlled;
            }
        }

        return result;
    }

    private static bool HasFlcUl(ICpdElectricalLoad load)
    {
        bool result = IsMotorLoadUl(load);

        if (load is not null && load.IsUserDefinedLoad)
        {
            // test case:    as per UL 61800-3 standard, 
            //                      a) for servo drives, the FLC = Idf (rated continous output current), 
            //                      b) for VFD they are different and user must enter both manually
            //              => for manually entered motors, FLC may not be changed thus false is returned
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Only used to look up the ITCB rated current with class code 40 and without derating.
    /// </summary>
    private static readonly DeviceData3VA m_DeviceData3VA = new();

    /// <summary>
    /// UL Power (hp) vs LRC (A) for 3PH at 240V. Only the values for the standard conventional motor loads 
    /// are shown in this dictionary and NOT that of the VFDs or user-defined loads.
    /// </summary>
    /// <returns></returns>
    public static Dictionary<double, double> UlPowerToLRC240V { get; } = new Dictionary<double, double>()
    {
        { 0.5, 20 },
        { 0.75, 25 },
        { 1, 30 },
        { 1.5, 40 },
        { 2, 50 },
        { 3, 64 },
        { 5, 92 },
        { 7.5, 132 },
        { 10, 168 },
        { 15, 252 },
        { 20, 324 },
        { 25, 408 },
        { 30, 480 },
        { 40, 624 },
        { 50, 780 },
        { 60, 924 },
        { 75, 1152 },
        { 100, 1488 },
        { 125, 1872 },
        { 150, 2170 },
        { 200, 2900 },
        { 250, 3650 },
        { 300, 4400 },
        { 350, 5100 },
        { 400, 5800 },
        { 450, 6500 },
        { 500, 7250 }
    };

    /// <summary>
    /// UL Power (hp) vs LRC (A) for 3PH at 480V. Only the values for the standard conventional motor loads 
    /// are shown in this dictionary and NOT that of the VFDs or user-defined loads.
    /// </summary>
    /// <returns></returns>
    public static Dictionary<double, double> UlPowerToLRC480V { get; } = new Dictionary<double, double>()
    {
        { 0.5, 10 },
        { 0.75, 12.5 },
        { 1, 15 },
        { 1.5, 20 },
        { 2, 25 },
        { 3, 32 },
        { 5, 46 },
        { 7.5, 66 },
        { 10, 84 },
        { 15, 126 },
        { 20, 162 },
        { 25, 204 },
        { 30, 240 },
        { 40, 312 },
        { 50, 390 },
        { 60, 462 },
        { 75, 576 },
        { 100, 744 },
        { 125, 936 },
        { 150, 1085 },
        { 200, 1450 },
        { 250, 1825 },
        { 300, 2200 },
        { 350, 2550 },
        { 400, 2900 },
        { 450, 3250 },
        { 500, 3625 }
    };

    /// <summary>
    /// UL Power (hp) vs LRC (A) for 3PH at 600V. Only the values for the standard conventional motor loads 
    /// are shown in this dictionary and NOT that of the VFDs or user-defined loads.
    /// </summary>
    /// <returns></returns>
    public static Dictionary<double, double> UlPowerToLRC600V { get; } = new Dictionary<double, double>()
    {
        { 0.5, 8 },
        { 0.75, 10 },
        { 1, 12 },
        { 1.5, 16 },
        { 2, 20 },
        { 3, 25.6 },
        { 5, 36.8 },
        { 7.5, 54 },
        { 10, 66 },
        { 15, 102 },
        { 20, 132 },
        { 25, 162 },
        { 30, 192 },
        { 40, 246 },
        { 50, 312 },
        { 60, 372 },
        { 75, 462 },
        { 100, 594 },
        { 125, 750 },
        { 150, 868 },
        { 200, 1160 },
        { 250, 1460 },
        { 300, 1760 },
        { 350, 2040 },
        { 400, 2320 },
        { 450, 2600 },
        { 500, 2900 }
    };

    /// <summary>
    /// Fac tor to apply to all motor loads for MCS phase minimum current calculation. 
    /// </summary>
    public readonly static double FlcFactorMotorAtMSCMin = 1.15;

    /// <summary>
    /// ITCB phase minimum current below 100% has be increased by typical factor of 1.25. 
    /// </summary>
    public readonly static double CurrentFactorITCBNon100Percent = 1.25;

    /// <summary>
    /// Factor to apply to all motor loads for ITCB phase minimum current calculation. This factor should be used 
    /// when ITCB phase minimum is below 100% (non 100%) range. Only motors and VFDs are to be multiplied by this factor.
    /// </summary>
    public readonly static double FlcFactorMotorAtITCBMin = 1.0;

    /// <summary>
    /// Factor to apply to all Heater loads for ITCB phase minimum current calculation
    /// </summary>
    public readonly static double FlcFactorHeaterAtITCBMax = 1.25;

    /// <summary>
    /// The main circuit (main subfeeder) feeder conductors shall be permitted to supply, without overcurrent
    /// protection, one or more continuous duty heating, lighting, or similar loads, the sum of the FLA of which
    /// is less than 25% of the main subfeeder ampacity. The sum of the ampacity ratings of the main subfeeder
    /// conductors supplying only such loads shall be at least equal to the sum of the loads to be supplied, i.e.
    /// FLC Heater x 125 %
    /// </summary>
    public readonly static double FlcFactorHeaterFeederConductorAmpacity = 1.25;

    /// <summary>
    /// Factor to apply to the FLC of the largest motor load for the feeder conductor ampacity calculation, i.e.
    /// FLC largest motor x 125 %
    /// </summary>
    public readonly static double FlcFactorGreatestMotorFeederConductorAmpacity = 1.25;

    /// <summary>
    /// Factor to apply to all other loads for the feeder conductor ampacity calculation, i.e.
    /// FLC non Motor x 100 %
    /// </summary>
    public readonly static double FlcFactorOtherFeederConductorAmpacity = 1.0;

    /// <summary>
    /// The factor to use when converting FLC to LRC when calculating in-rush current for upsream fuse. Applicable for 
    /// 3LD5 main switch .
    /// </summary>
    public readonly static int Factor3LD5InToLrc = 6; // 3LD5 In to LRC conversion factor

    /// <summary>
    /// The factor to use when converting FLC to LRC when calculating in-rush current for upsream fuse. The factor of 
    /// 6 high ruptured capacity (HRC) fuses selected in TIA are used as per NEMA ICS 2.0 
    /// </summary>
    public readonly static int FactorSinglePhaseMotorFlcToLrc = 6;
}
