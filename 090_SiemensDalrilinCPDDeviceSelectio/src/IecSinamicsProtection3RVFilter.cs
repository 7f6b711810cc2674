/*
 * Selects 3RV2 circuit breakers as short-circuit protection for a drive feeder. SelectDevice hands
 * off to SelectDeviceForContext. That method checks the drive against the feeder conditions,
 * builds a protection-device search space from the drive MLFB and stores it in MlfbHandler. It
 * then calls SelectProtectionDevice, which adds voltage, rated-current, connection-type and
 * ambient-temperature criteria to FilterHandler before SelectMlfbs runs. Each selected MLFB
 * becomes a result through CreateResult and is linked to its assignment-table entry id, and
 * ResultComparerSinamics3RV ranks 3RV20 devices first.
 */
#nullable enable

using System.Globalization;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection;

public class IecSinamicsProtection3RVFilter : IecBase3RVFilter
{
    public IecSinamicsProtection3RVFilter(ICpdBackendServiceContainer services)
    {
        Services = services;

        // Replaces the inherited comparer so that candidate ordering prefers 3RV20 devices over
        // other 3RV devices.
        ResultComparer = new ResultComparerSinamics3RV();
    }

    public override IList<IDeviceFilterResult> SelectDevice(BaseInputArgs inputArgs, IList<string> mlfbSearchSpace, CultureInfo culture,
        out DeviceFilterLog filterLog, out IList<string> mlfbResults)
    {
        var filterRes = SelectDeviceForContext(inputArgs, mlfbSearchSpace, culture, out filterLog, out mlfbResults);

        IList<IDeviceFilterResult> deviceResults = new List<IDeviceFilterResult>();

        // If the context result is null, the method returns an empty list instead of null.
        if (filterRes != null)
        {
            deviceResults = filterRes.FirstDeviceResults;
        }

        return deviceResults;
    }

    public override IFilterResult? SelectDeviceForContext(BaseInputArgs inputArgs, IList<string> mlfbSearchSpace, CultureInfo culture,
        out DeviceFilterLog filterLog, out IList<string> mlfbResults)
    {
        // A null argument or a rated current of zero or less throws before any log or result is
        // created, so for example RatedCurrent 0 never yields an empty result.
        if (inputArgs == null || inputArgs.RatedCurrent <= 0)
        {
            throw new ArgumentException("RatedCurrent is missing");
        }

        var result = new BaseSinamicsFeederFilterResult(inputArgs);

        mlfbResults = new List<string>();
        filterLog = new DeviceFilterLog(PmdProductGroup.PmdSinamicsProtDev, culture);

        IReadOnlyDictionary<string, string>? entryIds = null;

        var deviceData = new DeviceDataSinamics();

        // Only Sinamics input with a 3RV circuit-breaker type is processed. Any other input gets
        // back the empty context result, an empty log and an empty MLFB list.
        if (inputArgs is SinamicsProtectionFilterInputArgs sinamicsInputArgs &&
            sinamicsInputArgs.ProtectionDeviceType == ShortCircuitProtectionDeviceType.CircuitBreaker_3RV)
        {
            var sinamicsMlfb = sinamicsInputArgs.SinamicsMlfb;

            // Checks the drive's ratings against the feeder's voltage, frequency, poles, altitude
            // and temperature. On failure, those reasons replace the log's reasons and no device
            // is selected.
            var sinamicsValidationResult = deviceData.CheckSinamicsForFeeder(
                sinamicsMlfb,
                sinamicsInputArgs.SinamicsVoltage,
                sinamicsInputArgs.SinamicsFrequency,
                BaseDeviceData.GetNumberOfPoles(sinamicsInputArgs.Poles),
                sinamicsInputArgs.SinamicsAltitude,
                sinamicsInputArgs.SinamicsTemperature,
                sinamicsInputArgs.Voltage,
                sinamicsInputArgs.Frequency,
                sinamicsInputArgs.Standard,
                sinamicsInputArgs.InstallationAltitude,
                sinamicsInputArgs.AirTemperatureLoad);

            if (!sinamicsValidationResult.HasFailureReason)
            {
                // The search space always comes from the drive, so a search space passed in by the
                // caller is rejected instead of being silently ignored.
                if (mlfbSearchSpace != null)
                {
                    throw new InvalidOperationException(
                        "parameter mlfbSearchSpace not supported for sinamics protection devices");
                }

                if (sinamicsInputArgs.ProtectionDeviceType ==
                    ShortCircuitProtectionDeviceType.CircuitBreaker_3RV)
                {
                    // The search space is limited to MLFBs matching the 3RV2 pattern and is
                    // filtered by standard, poles, short-circuit currents, voltage and rated
                    // current. The same call fills entryIds, which maps each MLFB to its
                    // assignment-table entry.
                    MlfbHandler.SearchSpace = deviceData.CreateProtectionDeviceSearchSpace(
                        (MlfbRegex)sinamicsInputArgs.SinamicsMlfb,
                        (MlfbRegex)"^3RV2",
                        sinamicsInputArgs.Standard,
                        sinamicsInputArgs.Poles,
                        sinamicsInputArgs.Ikmax3Pole,
                        sinamicsInputArgs.Ikmax1Pole,
                        sinamicsInputArgs.Voltage,
                        sinamicsInputArgs.RatedCurrent,
                        DoUnitTest,
                        Services,
                        out entryIds);
                }

                // A null or empty search space records InvalidProtectionDeviceForSinamics and
                // returns the context result with no devices.
                if (MlfbHandler.SearchSpace is null or { Count: <= 0 })
                {
                    filterLog.FailureReasons.AddReason(ReasonNoResult.InvalidProtectionDeviceForSinamics,
                        PmdProductGroup.PmdSinamicsProtDev.GetDescription(), "3RV");

                    return result;
                }

                // The log returned here replaces the one created above, so callers see the reasons
                // from the criteria filtering.
                mlfbResults = SelectProtectionDevice(sinamicsInputArgs, culture, out filterLog);

                var foundResults = new List<IDeviceFilterResult>();
                // After the loop this holds the entry id of the last processed MLFB, and that id
                // is what SetDeviceIndependentProperties receives.
                var entryId = "";
                if (mlfbResults != null)
                {
                    foreach (var mlfb in mlfbResults)
                    {
                        var res = CreateResult(mlfb, inputArgs);
                        // Links each device result back to the shared context result.
                        res.ResultOfContext = result;

                        // Every selected MLFB must have an entry id. A missing map or key throws,
                        // so the search space and entryIds must come from the same call.
                        if (entryIds == null || !entryIds.TryGetValue(mlfb, out entryId!))
                        {
                            throw new InvalidOperationException(
                                $"no entryId for ProtDevMlfb='{mlfb}'");
                        }

                        res.AssignmentTableEntryId = entryId;
                        foundResults.Add(res);
                    }
                }

                result.AddDeviceResults(foundResults);
                result.SetDeviceIndependentProperties(entryId);
            }
            else
            {
                filterLog.FailureReasons = sinamicsValidationResult;
            }
        }

        return result;
    }

    public override IDeviceFilterResult CreateResult(string mlfb, BaseInputArgs inputArgs)
    {
        if (inputArgs is not SinamicsProtectionFilterInputArgs sinamicsInputArgs)
        {
            throw new ArgumentException($"inputArg has wrong type {inputArgs?.GetType()}");
        }

        // The effective voltage depends on the pole count. The same value is the lower bound for
        // the voltage criterion in SelectProtectionDevice.
        var effVoltage = sinamicsInputArgs.Voltage.GetEffectiveVoltage(sinamicsInputArgs.Poles);

        var result = new BaseSinamics3RVFilterResult(mlfb, effVoltage, sinamicsInputArgs.Poles,
            sinamicsInputArgs.TemperatureInsidePanel);

        return result;
    }

    public override IFilterResult CreateContextResult(BaseInputArgs inputArgs)
    {
        return new BaseSinamicsFeederFilterResult(inputArgs);
    }

    protected override IList<string> SelectProtectionDevice(FeederDeviceFilterInputArgs inputArgs,
        CultureInfo culture, out DeviceFilterLog filterLog)
    {
        IList<string> devices = new List<string>();
        filterLog = new DeviceFilterLog(PmdProductGroup.PmdSinamicsProtDev);

        if (inputArgs != null)
        {
            // The filters are reset on every call so that criteria from an earlier selection do
            // not pile up.
            FilterHandler.Filters = new List<IFilterCriteria>();

            FilterHandler.AddInt(PmdName.Voltage, PmdCompareCondition.GreaterOrEqual,
                inputArgs.Voltage.GetEffectiveVoltage(inputArgs.Poles));

            // Which rated-current attribute is compared depends on the panel temperature. A result
            // of None means the temperature is unsupported, so no current criterion is added and a
            // failure is logged instead.
            var pmdName = m_DeviceData3RV.GetPmdNameForRatedCurrent(inputArgs.TemperatureInsidePanel, true);

            if (pmdName == PmdName.None)
            {
                filterLog.FailureReasons.AddReason(ReasonNoResult.TemperatureNotSupportedByProductGroup, "3RV",
                    inputArgs.TemperatureInsidePanel);
            }
            else
            {
                FilterHandler.AddDouble(pmdName, PmdCompareCondition.GreaterOrEqual, inputArgs.RatedCurrent);
            }

            // Only spring-type and screw terminals map to a main-circuit connection value. Any
            // other connection type is logged as unsupported.
            if (inputArgs.ConnectionType is ConnectionType.SpringTypeTerminal or ConnectionType.ScrewTerminal)
            {
                var feederConType = inputArgs.ConnectionType == ConnectionType.ScrewTerminal
                    ? ConnectionTypeMainCircuit3VA.ScrewConnection
                    : ConnectionTypeMainCircuit3VA.SpringTypeTerminal;


                FilterHandler.AddEnum(PmdName.ConnectionTypeMainCircuit, PmdCompareCondition.Equal,
                    feederConType);
            }
            else
            {
                filterLog.FailureReasons.AddReason(ReasonNoResult.ConnectionTypeNotSupported, "3RV",
                    inputArgs.TemperatureInsidePanel);
            }

            FilterHandler.AddInt(PmdName.AmbientTemperatureMax, PmdCompareCondition.GreaterOrEqual,
                inputArgs.TemperatureInsidePanel);

            // Any failure reason skips SelectMlfbs, so the method returns an empty list.
            if (!filterLog.FailureReasons.HasFailureReason)
            {
                // filterLog is passed by reference so that the selection can add its own reasons
                // to it.
                devices = SelectMlfbs(ref filterLog, culture);
            }
        }

        return devices;
    }
}

/// <summary>
/// Result comparer that improves the ordering for 3RV2 devices compared to the PMD
/// comparison result.
///
/// Devices starting with '3RV20' are placed before all other devices. If both or
/// neither start with '3RV20', the base comparison is used.
/// </summary>
public class ResultComparerSinamics3RV : Base3RVFilter.ResultComparer3RV
{
    /// <summary>
    /// A null argument on either side throws instead of being sorted.
    /// </summary>
    public override int Compare(string? x, string? y)
    {
        if (x == null)
        {
            throw new ArgumentNullException(nameof(x));
        }

        if (y == null)
        {
            throw new ArgumentNullException(nameof(y));
        }

        // The prefix test ignores case, so "3rv20..." counts the same as "3RV20...".
        var xIs20S00 = x.StartsWith("3RV20", StringComparison.InvariantCultureIgnoreCase);
        var yIs20S00 = y.StartsWith("3RV20", StringComparison.InvariantCultureIgnoreCase);

        var compareResult = 0;

        // For example, with x "3RV2711" and y "3RV2011" only y has the prefix, so the result is 1
        // and y sorts first.
        if (yIs20S00 && !xIs20S00)
        {
            compareResult = 1;
        }
        else if (!yIs20S00 && xIs20S00)
        {
            compareResult = -1;
        }

        // When both or neither of the MLFBs have the 3RV20 prefix, the base 3RV comparison decides
        // the order.
        if (compareResult == 0)
        {
            compareResult = base.Compare(x, y);
        }

        return compareResult;
    }
}
