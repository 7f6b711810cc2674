using System;
using System.Collections.Generic;
using System.Globalization;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Selection filter implementation for the 3RV protection unit of the IEC Sitop system
    /// </summary>
    public class IecSitopProtection3RVFilter : IecBase3RVFilter
    {
        /// <summary>
        /// Select MLFBs for sitop protection 
        /// </summary>
        /// <param name="inputArgs">Class containing all relevant parameters</param>
        /// <param name="mlfbSearchSpace">Use external search space</param>
        /// <param name="culture">Language selection for filter log resources</param>
        /// <param name="filterLog">Log for all applied filters</param>
        /// <param name="mlfbResults">Additional results for internal use</param>
        /// <exception cref="ArgumentException">Exceptions for wrong inputArgs</exception>
        public override IList<IDeviceFilterResult> SelectDevice(BaseInputArgs inputArgs, IList<string> mlfbSearchSpace, CultureInfo culture, out DeviceFilterLog filterLog, out IList<string> mlfbResults)
        {
            // Null input and a missing or non-positive rated current are rejected before any log
            // exists, so callers get an exception rather than an empty result.
            if (inputArgs == null || inputArgs.RatedCurrent <= 0)
            {
                throw new ArgumentException("RatedCurrent is missing");
            }

            var results = new List<IDeviceFilterResult>();
            mlfbResults = new List<string>();
            // The Sitop log is returned when the Sitop checks fail or the search space is empty;
            // on the normal path it is replaced by the 3RV log from SelectProtectionDevice.
            filterLog = new DeviceFilterLog(PmdProductGroup.PmdSitop, culture);

            DeviceDataSitop deviceDataSitop = new DeviceDataSitop();
            // Input of another type, or a voltage of zero or less, skips selection entirely and
            // returns an empty list with an empty log.
            if (inputArgs is SitopProtectionFilterInputArgs inputArgsSitopProtection && (int)inputArgsSitopProtection.Voltage > 0)
            {
                // Hyphens are stripped so the Sitop MLFB matches the unhyphenated form that the
                // Sitop data checks and the search-space builder are given.
                inputArgsSitopProtection.SitopMlfb = inputArgsSitopProtection.SitopMlfb.Replace("-","",StringComparison.OrdinalIgnoreCase);

                SelectionFailureReasons failureReasons = deviceDataSitop.CheckSitopForFeeder(inputArgsSitopProtection.SitopMlfb, inputArgsSitopProtection.Voltage, inputArgsSitopProtection.Poles, inputArgsSitopProtection.TemperatureInsidePanel, inputArgsSitopProtection.InstallationAltitude);
                // The phase-connection check runs only when the feeder check passed, so the log
                // holds the reasons of the first failing check only.
                if (!failureReasons.HasFailureReason)
                {
                    failureReasons = deviceDataSitop.CheckPhaseConnection(inputArgsSitopProtection.SitopMlfb, inputArgsSitopProtection.Poles);
                }

                if (!failureReasons.HasFailureReason)
                {
                    // An external search space takes priority; when none is given, one is built
                    // only for the 3RV circuit-breaker types, so other types keep whatever search
                    // space MlfbHandler already holds.
                    if (mlfbSearchSpace != null)
                    {
                        MlfbHandler.SearchSpace = mlfbSearchSpace;
                    }
                    else
                    {
                        if (inputArgsSitopProtection.ProtectionDeviceType is ShortCircuitProtectionDeviceType.CircuitBreaker_3RV or ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23)
                        {
                            MlfbHandler.SearchSpace = deviceDataSitop.CreateMlfbSearchSpace3RV(inputArgsSitopProtection.SitopMlfb, inputArgsSitopProtection.Poles, "^3RV2........$", Services);
                        }
                    }

                    // The null check covers the case where no search space was set for a non-3RV
                    // device type.
                    if (MlfbHandler.SearchSpace == null || MlfbHandler.SearchSpace.Count <= 0)
                    {
                        filterLog.FailureReasons.AddReason(ReasonNoResult.InvalidProtectionDeviceForSitop, PmdProductGroup.PmdSitop.GetDescription(), "3RV");
                    }
                    else
                    {
                        // This overwrites filterLog, so on success the caller sees the 3RV filter
                        // log and not the Sitop one.
                        mlfbResults = SelectProtectionDevice(inputArgsSitopProtection, culture, out filterLog);
                        if (mlfbResults != null)
                        {
                            foreach (var mlfbResult in mlfbResults)
                            {
                                IDeviceFilterResult result = CreateResult(mlfbResult, inputArgs);
                                results.Add(result);
                            }
                        }
                    }
                }
                else
                {
                    filterLog.FailureReasons = failureReasons;
                }
            }

            return results;
        }

        /// <inheritdoc/>
        public override IDeviceFilterResult CreateResult(string mlfb, BaseInputArgs inputArgs)
        {
            if (!(inputArgs is SitopProtectionFilterInputArgs inputArgsSitop))
            { throw new ArgumentException($"inputArg has wrong type {inputArgs?.GetType()}"); }

            // Voltage is cast to its integer value in volts for the result, the same cast used for
            // every comparison here.
            return new Base3RVFilterResult(mlfb, (int)inputArgsSitop.Voltage, inputArgsSitop.Poles, inputArgsSitop.TemperatureInsidePanel);
        }

        /// <inheritdoc/>
        public override IFilterResult CreateContextResult(BaseInputArgs inputArgs)
        {
            return new IecFeederFilterResult(inputArgs);
        }

        /// <summary>
        /// Select protection device for feeders
        /// </summary>
        /// <param name="inputArgs">Data for filter process</param>
        /// <param name="culture">Language selection for filter log resources</param>
        /// <param name="filterLog">Log for all applied filters</param>
        /// <returns>Selection result</returns>
        protected override IList<string> SelectProtectionDevice(FeederDeviceFilterInputArgs inputArgs, CultureInfo culture, out DeviceFilterLog filterLog)
        {
            // Initialisation
            IList<string> mlfbResults = new List<string>();
            // Unlike the Sitop log, this log is created without a culture.
            filterLog = new DeviceFilterLog(PmdProductGroup.Pmd3RV);

            if (inputArgs != null)
            {
                // FIRST FILTER ALL MLFB'S WHICH FIT TO OUR THE VALUES OF THE FEEDER
                FilterHandler.Filters = new List<IFilterCriteria>();

                // Voltage => Determined from Sitop
                FilterHandler.AddInt(PmdName.Voltage, PmdCompareCondition.GreaterOrEqual, inputArgs.Voltage.GetEffectiveVoltage(inputArgs.Poles));

                // Breaking Capacity Ikmax
                IList<PmdName> breakingCapacityNames3RV = m_DeviceData3RV.GetPmdNamesForBreakingCapacityIec((int)inputArgs.Voltage, inputArgs.Poles);
                // With no breaking-capacity names for this voltage and pole count, no Ikmax
                // criterion is added and the failure reason stops the selection further down.
                if (breakingCapacityNames3RV.Count <= 0)
                {
                    filterLog.FailureReasons.AddReason(ReasonNoResult.VoltageNotSupportedByProductGroup, "3RV", inputArgs.Voltage);
                }
                else
                {
                    // Ikmax3Pole (A) is compared in kA, as the columns hold it, rounded up to the
                    // next integer because the criterion is integer based; 10200 A becomes 11.
                    FilterHandler.AddInt(breakingCapacityNames3RV, PmdCompareCondition.GreaterOrEqual, (int)Math.Ceiling(inputArgs.Ikmax3Pole / 1000));
                }

                // Ieff Switch
                PmdName ratedCurrentName3RV = m_DeviceData3RV.GetPmdNameForRatedCurrent(inputArgs.TemperatureInsidePanel, true);
                // An unsupported panel temperature gives Unknown; the failure is logged and no
                // current criterion is added.
                if (ratedCurrentName3RV == PmdName.None)
                {
                    filterLog.FailureReasons.AddReason(ReasonNoResult.TemperatureNotSupportedByProductGroup, "3RV", inputArgs.TemperatureInsidePanel);
                }
                else
                {
                    FilterHandler.AddDouble(ratedCurrentName3RV, PmdCompareCondition.GreaterOrEqual, inputArgs.RatedCurrent);
                }

                // ConnectionMainCircuit
                ConnectionTypeMainCircuit3VA pmdValueConnectionType = inputArgs.ConnectionType == Cyravex.Plugin.Product.LoadFeeder.ConnectionType.ScrewTerminal ?
                    ConnectionTypeMainCircuit3VA.ScrewConnection : ConnectionTypeMainCircuit3VA.SpringTypeTerminal;

                // Connected maps to rear connection and every other connection type to front; the
                // test maps it the same way and must stay in step.
                FilterHandler.AddEnum(PmdName.ConnectionTypeMainCircuit, PmdCompareCondition.Equal, pmdValueConnectionType);

                // ConFigSupport
                FilterHandler.AddInt(PmdName.AmbientTemperatureMax, PmdCompareCondition.GreaterOrEqual, inputArgs.TemperatureInsidePanel);

                // Go on if we have at least one MLFB left
                if (!filterLog.FailureReasons.HasFailureReason)
                {
                    // SECOND SELECTION KEEP ALL MLFB'S WITH THE MINIMUM VOLTAGE ONLY
                    mlfbResults = SelectMlfbs(ref filterLog, culture);
                }
            }
            return mlfbResults;
        }
    }
}
