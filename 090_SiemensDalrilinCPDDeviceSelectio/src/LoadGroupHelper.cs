/*
 * Computes load group currents and checks whether a group's summed current fits the station
 * temperature, with helpers for the starting-current factor, RMS current and maximum thermal
 * current of one load. Only IEC feeders that have an electrical load with a concurrency group
 * other than None count toward a group's sum, each adding its maximum thermal current.
 * CheckLoadGroup and GetStationInfo build on that sum, and because the sum goes through
 * GetStartingCurrentFactor, an eligible load that is not directly switched makes it throw
 * NotSupportedException.
 */
using System.Linq.Expressions;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.DeviceSelection;

public static class LoadGroupHelper
{
    public static double GetLoadGroupSumCurrent(this LoadGroupIecModel loadGroup, bool useSafetyMargin)
    {
        ArgumentValidator.AssertNotNull(() => loadGroup);

        var sumOfCurrents = 0.0;

        var loadFeederList = GetEligibleLoadFeeders(loadGroup);
        foreach (var loadFeeder in loadFeederList)
        {
            {
                sumOfCurrents += loadFeeder.ElectricalLoad.GetMaxThermalCurrent();
            }
        }

        if (useSafetyMargin)
        {
            // E.g. feeders of 10 A and 6 A sum to 16 A, which becomes 18 A with the margin; the
            // result then goes through RoundUp(2).
            sumOfCurrents *= 1.125;
        }

        return sumOfCurrents.RoundUp(2);
    }

    public static bool CheckLoadGroup(LoadGroupIecModel loadGroup, int stationTemperature, MountingPosition mountingPosition, out SelectionFailureReasons.OneReason failureReason)
    {
        ArgumentValidator.AssertNotNull(() => loadGroup);

        failureReason = new SelectionFailureReasons.OneReason(ReasonNoResult.None);

        var plausible = true;
        // Only groups whose first feeder is an IEC feeder are checked; any other group, including
        // an empty or null feeder list, is reported plausible with reason None.
        if (loadGroup.LoadFeeders is { Count: > 0 } && loadGroup.LoadFeeders[0] is LoadFeederIecModel)
        {
            var maximumTemperatureFromChart = stationTemperature;
            var sumOfCurrents = GetLoadGroupSumCurrent(loadGroup, false);
            var sumOfCurrentsTimes125Percent = sumOfCurrents * 1.125;

            var notPlausible = false;

            // check with table in doc "250.01.064.21.0001_R250.DALRILIN_SNS_Beipackzettel_ET200SP-250221.pdf" if the combination of Loadgroup current and station temperature is plausible
            if ((!(sumOfCurrentsTimes125Percent <= 32) || maximumTemperatureFromChart > 50) &&
                (!(sumOfCurrentsTimes125Percent <= 27) || maximumTemperatureFromChart > 60))
            {
                // Reached unless the scaled sum is at most 32 with a temperature at most 50, or at
                // most 27 with a temperature at most 60; e.g. a 26 A sum scales to 29.25, which
                // passes at 45 but fails at 55.
                notPlausible = true;
            }
            // check with table in doc "250.01.064.21.0001_R250.DALRILIN_SNS_Beipackzettel_ET200SP-250221.pdf" if the Current of a feeder in the loadgroup is plausible with the station temperature.
            else if (sumOfCurrentsTimes125Percent > 27)
            {
                // This branch runs only when the scaled sum is above 27 and at most 32 with a
                // temperature at most 50; each eligible feeder is then checked on its own current,
                // mounting position and start type.
                var loadFeederList = GetEligibleLoadFeeders(loadGroup);
                foreach (var loadfeeder in loadFeederList)
                {
                    var startType = loadfeeder.Feeder.StartType;
                    var maxTemp = DeviceDataET200SPStarter.GetMaximumTemperature(ValueWithUnitExtensions.GetDouble(loadfeeder.ElectricalLoad.Current, Cyravex.Shared.Units.Unit.Ampere), mountingPosition, startType, true);
                    // A feeder fails if the station temperature exceeds the limit returned for it
                    // or that limit is below -900; a single failing feeder makes the whole group
                    // implausible.
                    if (maximumTemperatureFromChart > maxTemp || maxTemp < -900)
                    {
                        notPlausible = true;
                    }
                }
            }

            if (notPlausible)
            {
                failureReason = new SelectionFailureReasons.OneReason(ReasonNoResult.LoadGroupCurrentToHigh, "ET200SP", sumOfCurrents.WithDefaultFormat("F2"), maximumTemperatureFromChart);
                plausible = false;
            }
        }

        return plausible;
    }

    public static string GetStationInfo(
        LoadGroupIecModel loadGroupIecModel,
        LoadGroupDataModel loadGroupDataModel,
        ITextProvider textProvider)
    {
        ArgumentValidator.AssertNotNull(() => textProvider);

        if (loadGroupIecModel == null || loadGroupDataModel == null)
        {
            return string.Empty;
        }

        var cultureInfo = textProvider.GetCurrentCulture();

        var textStation = textProvider.GetText("ET200SP_Station");
        var stationType = loadGroupDataModel.StationDevice.GetName();
        // Spaces inside each piece become non-breaking spaces, so station, load group, slot range
        // and sum each stay on one line when wrapped, while the separators joined at the end keep
        // normal spaces.
        var strStation = $"{textStation} {stationType}".Replace(' ', '\u00A0');

        var textLoadGroup = textProvider.GetText("ET200Selection_LoadGroup");
        var loadGroupNumber = loadGroupDataModel.LoadGroupNumber;
        var strLoadGroup = string.Create(cultureInfo, $"{textLoadGroup} {loadGroupNumber}").Replace(' ', '\u00A0');

        var textSlot = textProvider.GetText("Slot");
        var firstSlot = loadGroupDataModel.Slots?.FirstOrDefault()?.GetName();
        var lastSlot = loadGroupDataModel.Slots?.LastOrDefault()?.GetName();
        var strSlot = $"{textSlot} {firstSlot}-{lastSlot}".Replace(' ', '\u00A0');

        var textSumCurrent = textProvider.GetText("LoadGroupSumCurrent");
        var loadGroupSumCurrent = GetLoadGroupSumCurrent(loadGroupIecModel, false);
        // The load group number and the sum are formatted with the provider's culture through
        // string.Create, e.g. with a decimal comma where that culture uses one.
        var strSumCurrent = string.Create(cultureInfo, $"{textSumCurrent} = {loadGroupSumCurrent} A").Replace(' ', '\u00A0');

        var strResult = string.Create(cultureInfo, $"{strStation}, {strLoadGroup}: {strSlot}, {strSumCurrent}");

        return strResult;
    }

    public static double GetStartingCurrentFactor(this IElectricalLoadIec load)
    {
        ArgumentValidator.AssertNotNull(() => load);
        if (load.LoadType != CpdElectricalLoadType.MotorDirectlySwitched)
        {
            throw new NotSupportedException("only supported for direct online load");
        }

        // Periodic loads take the factor from their periodic configuration, continuous loads read
        // StartingCurrentFactor as a value in amperes, and any other mode throws.
        if (load.OperatingMode == MotorOperatingMode.Periodic)
        {
            return load.PeriodicOperationConfiguration.StartingCurrentFactor;
        }

        if (load.OperatingMode == MotorOperatingMode.Continuous)
        {
            return ValueWithUnitExtensions.GetDouble(load.StartingCurrentFactor, Cyravex.Shared.Units.Unit.Ampere);
        }

        throw new NotSupportedException("the load does not support a startingcurrentfactor");
    }

    private static IList<LoadFeederIecModel> GetEligibleLoadFeeders(LoadGroupIecModel loadGroup)
    {
        var loadFeederIecModels = new List<LoadFeederIecModel>();
        if (loadGroup != null)
        {
            foreach (var loadFeeder in loadGroup.LoadFeeders.OfType<LoadFeederIecModel>())
            {
                // Feeders with no electrical load or with concurrency group None are skipped; a
                // null group gives an empty list.
                if (loadFeeder.ElectricalLoad != null && loadFeeder.ElectricalLoad.ConcurrencyGroup != ConcurrencyGroup.None)
                {
                    loadFeederIecModels.Add(loadFeeder);
                }
            }
        }

        return loadFeederIecModels;
    }

    public static double GetRmsMotorCurrent(this IElectricalLoadIec load)
    {
        ArgumentNullException.ThrowIfNull(load);

        // The periodic configuration values are passed for every operating mode, and
        // GetStartingCurrentFactor throws for loads that are not directly switched.
        return DeviceDataET200SPStarter.GetRmsMotorCurrent(load.Current.GetDouble(Cyravex.Shared.Units.Unit.Ampere), load.OperatingMode, load.PeriodicOperationConfiguration.ApplicationMotorCurrent, load.GetStartingCurrentFactor(), load.PeriodicOperationConfiguration.StartupTime,
            load.PeriodicOperationConfiguration.SwitchingCyclesPerHour, load.PeriodicOperationConfiguration.OnTimePercentage);
    }

    /// <summary>
    ///     Max. thermal current is the maximum of luc,
    ///     irms and ia
    ///     Regardless of the operating mode.
    /// </summary>
    public static double GetMaxThermalCurrent(this IElectricalLoadIec load)
    {
        ArgumentNullException.ThrowIfNull(load);

        var current = load.Current.GetDouble(Cyravex.Shared.Units.Unit.Ampere);
        var iApp = load.PeriodicOperationConfiguration.ApplicationMotorCurrent;
        var iRms = DeviceDataET200SPStarter.GetRmsMotorCurrent(current, load.OperatingMode, iApp, load.GetStartingCurrentFactor(), load.PeriodicOperationConfiguration.StartupTime,
            load.PeriodicOperationConfiguration.SwitchingCyclesPerHour, load.PeriodicOperationConfiguration.OnTimePercentage);

        // E.g. a current of 10 A, an application current of 8 A and an RMS current of 11.2 A give
        // 11.2 A.
        var result = Math.Max(current, Math.Max(iApp, iRms));

        return result;
    }
}
