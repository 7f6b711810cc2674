/*
 * Selects IEC 3VA circuit breakers to protect a Sinamics drive feeder. SelectDeviceForContext
 * first checks that the drive's ratings fit the feeder. If they fit, it builds a search space from
 * the drive-to-protection-device assignment table and stores it in MlfbHandler.SearchSpace.
 * SelectProtectionDevice then fills FilterHandler.Filters and calls SelectMlfbs. Both handlers are
 * shared state, so the search space must be set before the filters run. Each selected MLFB becomes
 * a result through CreateResult, is linked to the context result and gets its assignment table
 * entry id. SelectDevice is a thin wrapper that returns only the first device results of that
 * context.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;
using Siemens.Dalrilin.CableDimensioning;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class IecSinamicsProtection3VAFilter : Base3VAFilter
    {
        public IecSinamicsProtection3VAFilter(ICpdBackendServiceContainer services)
        {
            Services = services;
        }
        /// <summary>
        /// Returns the context's FirstDeviceResults, or an empty list when SelectDeviceForContext
        /// yields null; exceptions from the context selection pass through unchanged.
        /// </summary>
        public override IList<IDeviceFilterResult> SelectDevice(
          BaseInputArgs inputArgs,
          IList<string> mlfbSearchSpace,
          CultureInfo culture,
          out DeviceFilterLog filterLog,
          out IList<string> mlfbResults)
        {
            IFilterResult filterResult1 = SelectDeviceForContext(inputArgs, mlfbSearchSpace, culture, out filterLog, out mlfbResults);
            IList<IDeviceFilterResult> filterResultList = (IList<IDeviceFilterResult>)new List<IDeviceFilterResult>();
            if (filterResult1 != null)
                filterResultList = filterResult1.FirstDeviceResults;
            return filterResultList;
        }

        public override IFilterResult SelectDeviceForContext(
          BaseInputArgs inputArgs,
          IList<string> mlfbSearchSpace,
          CultureInfo culture,
          out DeviceFilterLog filterLog,
          out IList<string> mlfbResults)
        {
            // A null argument or a rated current of zero or less throws before any log or result
            // is created, so callers never get an empty log for that case.
            if (inputArgs == null || inputArgs.RatedCurrent <= 0.0)
                throw new ArgumentException("RatedCurrent is missing");
            BaseSinamicsFeederFilterResult filterResult = new BaseSinamicsFeederFilterResult(inputArgs);
            mlfbResults = (IList<string>)new List<string>();
            filterLog = new DeviceFilterLog(PmdProductGroup.PmdSinamicsProtDev, culture);
            IReadOnlyDictionary<string, string> dictDashedMlfb2Entry = (IReadOnlyDictionary<string, string>)null;
            DeviceDataSinamics deviceDataSinamics = new DeviceDataSinamics();
            // Arguments of any other BaseInputArgs type skip selection entirely and return the
            // empty context result together with the fresh, reason-free log.
            if (inputArgs is SinamicsProtectionFilterInputArgs args)
            {
                string sinamicsMlfb = args.SinamicsMlfb;
                // The drive is checked against the feeder's voltage, frequency, pole count,
                // altitude and temperatures. Any failure reason ends selection, and those reasons
                // become the whole log.
                SelectionFailureReasons reasonsForFeeder = deviceDataSinamics.CheckSinamicsForFeeder(sinamicsMlfb, args.SinamicsVoltage, args.SinamicsFrequency, BaseDeviceData.GetNumberOfPoles(args.Poles), args.SinamicsAltitude, args.SinamicsTemperature, args.Voltage, args.Frequency, args.Standard, args.InstallationAltitude, args.AirTemperatureLoad);
                if (!reasonsForFeeder.HasFailureReason)
                {
                    // A caller-supplied search space is rejected only once the drive check has
                    // passed; when the drive check fails, a non-null mlfbSearchSpace is ignored
                    // without an exception.
                    if (mlfbSearchSpace != null)
                        throw new InvalidOperationException("parameter mlfbSearchSpace not supported for sinamics protection devices");
                    // Only the 3VA type builds a new search space; for other device types it is
                    // cleared, so no breaker is searched and the invalid-device reason is logged.
                    if (args.ProtectionDeviceType == ShortCircuitProtectionDeviceType.MotorStarterProtector_3VA)
                        MlfbHandler.SearchSpace = deviceDataSinamics.CreateProtectionDeviceSearchSpace((MlfbRegex)args.SinamicsMlfb, (MlfbRegex)"^3VA", args.Standard, args.Poles, args.Ikmax3Pole, args.Ikmax1Pole, args.Voltage, args.RatedCurrent, DoUnitTest, Services, out dictDashedMlfb2Entry);
                    else
                        MlfbHandler.SearchSpace = null;
                    // A null or empty search space means the table offers no 3VA for this drive;
                    // the reason is logged and the context result stays without device results.
                    if (MlfbHandler.SearchSpace == null || MlfbHandler.SearchSpace.Count <= 0)
                    {
                        filterLog.FailureReasons.AddReason(ReasonNoResult.InvalidProtectionDeviceForSinamics, EnumUtility.GetDescription(PmdProductGroup.PmdSinamicsProtDev), "3VA", null);
                    }
                    else
                    {
                        // The log returned here replaces the one created at the start of the
                        // method, so reasons from this point come from SelectProtectionDevice.
                        mlfbResults = SelectProtectionDevice(args, culture, out filterLog);
                        List<IDeviceFilterResult> deviceFilterResultList = new List<IDeviceFilterResult>();
                        string str = "";
                        if (mlfbResults != null)
                        {
                            foreach (string mlfb in (IEnumerable<string>)mlfbResults)
                            {
                                IDeviceFilterResult deviceFilterResult = CreateResult(mlfb, inputArgs);
                                deviceFilterResult.ResultOfContext = filterResult;
                                // Every selected MLFB must have an entry id in the dictionary from
                                // CreateProtectionDeviceSearchSpace, looked up by the MLFB exactly
                                // as returned. One miss throws and discards all results built so
                                // far.
                                if (dictDashedMlfb2Entry == null || !dictDashedMlfb2Entry.TryGetValue(mlfb, out str))
                                    throw new InvalidOperationException($"no entryId for ProtDevMlfb='{mlfb}'");
                                deviceFilterResult.AssignmentTableEntryId = str;
                                deviceFilterResultList.Add(deviceFilterResult);
                            }
                        }
                        filterResult.AddDeviceResults((IList<IDeviceFilterResult>)deviceFilterResultList);
                        // str then holds the entry id of the last result in the loop, or "" when
                        // mlfbResults is null or empty.
                        filterResult.SetDeviceIndependentProperties(str);
                    }
                }
                else
                    filterLog.FailureReasons = reasonsForFeeder;
            }
            return (IFilterResult)filterResult;
        }

        /// <summary>
        /// Voltage is passed as its int value, together with poles and panel temperature; any other
        /// argument type, including null, throws with the type shown in the message (empty for
        /// null).
        /// </summary>
        public override IDeviceFilterResult CreateResult(string mlfb, BaseInputArgs inputArgs) => inputArgs is SinamicsProtectionFilterInputArgs ? (IDeviceFilterResult)new IecSinamics3VAFilterResult(mlfb, (int)((SinamicsProtectionFilterInputArgs)inputArgs).Voltage, ((SinamicsProtectionFilterInputArgs)inputArgs).Poles, ((SinamicsProtectionFilterInputArgs)inputArgs).TemperatureInsidePanel) : throw new ArgumentException(string.Format("inputArg has wrong type {0}", inputArgs?.GetType()));

        public override IFilterResult CreateContextResult(BaseInputArgs inputArgs) => (IFilterResult)new BaseSinamicsFeederFilterResult(inputArgs);

        /// <summary>
        /// Builds a fresh filter list. It requires a rated current, in the column chosen for the
        /// panel temperature, of at least the requested current. It also requires the exact pole
        /// count, an AC voltage at least the pole-adjusted effective voltage, the breaking capacity
        /// columns for the voltage and poles, and a maximum ambient temperature of at least the
        /// panel temperature. Null arguments return an empty list with an empty log.
        /// </summary>
        protected virtual IList<string> SelectProtectionDevice(
          FeederDeviceFilterInputArgs inputArgs,
          CultureInfo culture,
          out DeviceFilterLog filterLog)
        {
            IList<string> stringList = (IList<string>)new List<string>();
            filterLog = new DeviceFilterLog(PmdProductGroup.PmdSinamicsProtDev);
            if (inputArgs != null)
            {
                FilterHandler.Filters = (IList<IFilterCriteria>)new List<IFilterCriteria>();
                // The panel temperature picks which rated-current column is compared; PmdName.None
                // means no column covers that temperature.
                PmdName rangedRatedCurrent = Base3VAFilter.m_DeviceData3VA.GetPmdNameForRatedCurrent(inputArgs.TemperatureInsidePanel, true);
                if (rangedRatedCurrent == PmdName.None)
                    filterLog.FailureReasons.AddReason(ReasonNoResult.TemperatureNotSupportedByProductGroup, "3VA", inputArgs.TemperatureInsidePanel, null);
                else
                    FilterHandler.AddDouble(rangedRatedCurrent, PmdCompareCondition.GreaterOrEqual, inputArgs.RatedCurrent, false);
                FilterHandler.AddInt(PmdName.NumberOfPoles, PmdCompareCondition.Equal, BaseDeviceData.GetNumberOfPoles(inputArgs.Poles), false);
                FilterHandler.AddInt(PmdName.VoltageAC, PmdCompareCondition.GreaterOrEqual, inputArgs.Voltage.GetEffectiveVoltage(inputArgs.Poles), false);
                // No capacity columns for the voltage and pole combination means 3VA does not
                // support that voltage, which is logged instead of adding the criterion.
                IList<PmdName> capacityPmdNames = Base3VAFilter.m_DeviceData3VA.GetPmdNamesForBreakingCapacityIec((int)inputArgs.Voltage, inputArgs.Poles);
                if (capacityPmdNames.Count <= 0)
                    filterLog.FailureReasons.AddReason(ReasonNoResult.VoltageNotSupportedByProductGroup, "3VA", inputArgs.Voltage, null);
                else
                    FilterHandler.AddInt(capacityPmdNames, PmdCompareCondition.GreaterOrEqual, 1);
                FilterHandler.AddInt(PmdName.AmbientTemperatureMax, PmdCompareCondition.GreaterOrEqual, inputArgs.TemperatureInsidePanel, false);
                // Filters are still added after a logged reason, but SelectMlfbs runs only when no
                // reason exists, so an unsupported temperature or voltage returns an empty list.
                if (!filterLog.FailureReasons.HasFailureReason)
                    stringList = this.SelectMlfbs(ref filterLog, culture);
            }
            return stringList;
        }
    }
}
