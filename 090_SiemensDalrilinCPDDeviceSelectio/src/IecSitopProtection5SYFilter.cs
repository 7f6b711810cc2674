/*
 * Selects 5SY protection devices for a Sitop power supply. SelectDevice validates the input and
 * runs the Sitop feeder and phase checks, in that order. It then fixes the MLFB search space on
 * the shared MlfbHandler and calls SelectProtectionDevice. That method fills FilterHandler with
 * voltage, breaking capacity, rated current and temperature criteria. It sets the voltage and
 * poles on the 5SY result comparer and runs SelectMlfbs only if no failure reason was logged. Each
 * selected MLFB is then wrapped by CreateResult.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Siemens.Dalrilin.PmdDataLib.Common;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Selection filter implementation for the Industrial Design IEC 5SY protection unit of the Sitop System
    /// </summary>
    public class IecSitopProtection5SYFilter : IecBase5SYFilter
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
            // This check runs before any type check, so a null input or a rated current of zero or
            // less throws even for other input types.
            if (inputArgs == null || inputArgs.RatedCurrent <= 0)
            {
                throw new ArgumentException("RatedCurrent is missing");
            }

            var results = new List<IDeviceFilterResult>();
            mlfbResults = new List<string>();
            filterLog = new DeviceFilterLog(PmdProductGroup.PmdSitop, culture);

            DeviceDataSitop deviceDataSitop = new DeviceDataSitop();
            // Other input types, and a voltage of 0 or less, return an empty list; the log is then
            // the fresh Sitop log with no reasons added here.
            if (inputArgs is SitopProtectionFilterInputArgs inputArgsSitopProtection && (int)inputArgsSitopProtection.Voltage > 0)
            {
                // Hyphens are stripped from the Sitop MLFB in the caller's object, so later
                // lookups and CreateResult see the compact form.
                inputArgsSitopProtection.SitopMlfb = inputArgsSitopProtection.SitopMlfb.Replace("-", "", StringComparison.OrdinalIgnoreCase);

                SelectionFailureReasons failureReasons = deviceDataSitop.CheckSitopForFeeder(inputArgsSitopProtection.SitopMlfb, inputArgsSitopProtection.Voltage, inputArgsSitopProtection.Poles, inputArgsSitopProtection.TemperatureInsidePanel, inputArgsSitopProtection.InstallationAltitude);
                // The phase check only runs when the feeder check passed, so the first failing
                // check's reasons are the ones reported.
                if (!failureReasons.HasFailureReason)
                {
                    failureReasons = deviceDataSitop.CheckPhaseConnection(inputArgsSitopProtection.SitopMlfb, inputArgsSitopProtection.Poles);
                }

                if (!failureReasons.HasFailureReason)
                {
                    // A search space passed in by the caller takes priority over one derived from
                    // the Sitop MLFB and poles. Either way it is stored on MlfbHandler and stays
                    // there for later calls on this instance.
                    if (mlfbSearchSpace != null)
                    {
                        MlfbHandler.SearchSpace = mlfbSearchSpace;
                    }
                    else
                    {
                        MlfbHandler.SearchSpace = deviceDataSitop.CreateMlfbSearchSpace5SY(inputArgsSitopProtection.SitopMlfb, inputArgsSitopProtection.Poles);
                    }

                    // An empty search space logs InvalidProtectionDeviceForSitop and skips
                    // filtering, so the method returns an empty list.
                    if (MlfbHandler.SearchSpace.Count <= 0)
                    {
                        filterLog.FailureReasons.AddReason(ReasonNoResult.InvalidProtectionDeviceForSitop, PmdProductGroup.PmdSitop.GetDescription(), "5SY");
                    }
                    else
                    {
                        // SelectProtectionDevice assigns a new 5SY log to filterLog, so on this
                        // path the Sitop log created above is replaced.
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
                    // The reasons from the failed Sitop check replace the log's reasons.
                    filterLog.FailureReasons = failureReasons;
                }
            }
            return results;
        }

        /// <inheritdoc/>
        public override IDeviceFilterResult CreateResult(string mlfb, BaseInputArgs inputArgs)
        {
            // CreateResult only accepts Sitop inputs; any other type, or null, throws
            // ArgumentException.
            if (!(inputArgs is SitopProtectionFilterInputArgs inputArgsSitop))
            { throw new ArgumentException($"inputArg has wrong type {inputArgs?.GetType()}"); }

            return new Base5SYFilterResult(mlfb, inputArgsSitop.TemperatureInsidePanel, inputArgsSitop.Poles);
        }

        /// <inheritdoc/>
        public override IFilterResult CreateContextResult(BaseInputArgs inputArgs)
        {
            return new IecFeederFilterResult(inputArgs);
        }

        /// <summary>
        /// Select protection device for 5SY
        /// Wout Currentlimiter
        /// </summary>
        /// <param name="inputArgs">Data for filter process</param>
        /// <param name="culture">Language selection for filter log resources</param>
        /// <param name="filterLog">Log for all applied filters</param>
        /// <returns>Selection result</returns>
        protected override IList<string> SelectProtectionDevice(FeederDeviceFilterInputArgs inputArgs, CultureInfo culture, out DeviceFilterLog filterLog)
        {
            // Initialisation
            IList<string> mlfbResults = new List<string>();
            // Each call starts with a new 5SY log, so reasons from earlier calls do not carry
            // over.
            filterLog = new DeviceFilterLog(PmdProductGroup.Pmd5SY, culture);

            if (inputArgs != null)
            {
                // FIRST FILTER ALL MLFB'S WHICH FIT TO OUR THE VALUES OF THE FEEDER
                FilterHandler.Filters = new List<IFilterCriteria>();

                // Voltage (UMax)
                if ((int)inputArgs.Voltage > DeviceData5SY.MaximumVoltageMultiPhase)
                {
                    // A voltage above the 5SY multi-phase maximum adds no voltage or breaking
                    // capacity criteria. The logged reason also makes SelectMlfbs be skipped at
                    // the end.
                    filterLog.FailureReasons.AddReason(ReasonNoResult.VoltageNotSupportedByProductGroup, "5SY", inputArgs.Voltage, DeviceData5SY.MaximumVoltageMultiPhase);
                }
                else
                {
                    if (inputArgs.Poles == Poles.One || inputArgs.Poles == Poles.Two)
                    {
                        // For one- and two-pole inputs, the line voltage is divided by the square
                        // root of 3 and truncated; 400 becomes 400 / 1.732 = 230.9, so the
                        // criterion is 230.
                        FilterHandler.AddInt(PmdName.VoltageOnePhaseAC, PmdCompareCondition.GreaterOrEqual, (int)((int)inputArgs.Voltage / Math.Sqrt(3)));
                        // The one-pole short-circuit current is converted to kA and rounded up;
                        // for example, 6500 A becomes 7.
                        FilterHandler.AddInt(PmdName.ShortCircuitBreakingCapacityIcuIec60947, PmdCompareCondition.GreaterOrEqual, (int)Math.Ceiling(inputArgs.Ikmax1Pole / 1000));
                    }
                    else
                    {
                        // Multi-phase supplies compare line voltage and the three-pole
                        // short-circuit current, in kA as the column holds it.
                        FilterHandler.AddInt(PmdName.VoltageMultiPhaseAC, PmdCompareCondition.GreaterOrEqual, (int)inputArgs.Voltage);
                        FilterHandler.AddInt(PmdName.ShortCircuitBreakingCapacityIcuIec60947, PmdCompareCondition.GreaterOrEqual, (int)Math.Ceiling(inputArgs.Ikmax3Pole / 1000));
                    }
                }

                // Current (IMax)
                PmdName ratedCurrentName5SY = m_DeviceData5SY.GetPmdNameForRatedCurrent(inputArgs.TemperatureInsidePanel, true);
                if (ratedCurrentName5SY == PmdName.None)
                {
                    // No rated current column for this temperature logs a failure, so SelectMlfbs
                    // is skipped.
                    filterLog.FailureReasons.AddReason(ReasonNoResult.TemperatureNotSupportedByProductGroup, "5SY", inputArgs.TemperatureInsidePanel);
                }

                // The rated current criterion requires the device value to be at least the input
                // rated current.
                FilterHandler.AddDouble(ratedCurrentName5SY, PmdCompareCondition.GreaterOrEqual, inputArgs.RatedCurrent);

                // ConFigSupport
                FilterHandler.AddInt(PmdName.AmbientTemperatureMax, PmdCompareCondition.GreaterOrEqual, inputArgs.TemperatureInsidePanel);

                // Go on if we have at least one MLFB left
                if (!filterLog.FailureReasons.HasFailureReason)
                {
                    // SECOND SELECTION KEEP ALL MLFB'S WITH THE MINIMUM VOLTAGE ONLY
                    ((ResultComparer5SY)ResultComparer).Voltage = (int)inputArgs.Voltage;
                    ((ResultComparer5SY)ResultComparer).Poles = inputArgs.Poles;
                    // The comparer's voltage and poles are set just before this call, so they
                    // match this input and not an earlier one. The cast above throws
                    // InvalidCastException if ResultComparer is not a ResultComparer5SY.
                    mlfbResults = SelectMlfbs(ref filterLog, culture);
                }
            }
            // The list is empty when inputArgs is null or when any failure reason was logged.
            return mlfbResults;
        }
    }
}
