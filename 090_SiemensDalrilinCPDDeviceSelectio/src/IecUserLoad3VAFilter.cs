/*
 * Selects 3VA devices for IEC user-load inputs and turns each returned mlfb string into an
 * Iec3VAFilterResult. SelectDevice checks the rated current, then fixes the MlfbHandler search
 * space: either the caller's list, or the 3VA2 matches plus, for types that are not motor starter
 * protectors, the 3VA1 matches. It then calls SelectProtectionDevice, which rebuilds
 * FilterHandler.Filters from the input and logs an unsupported temperature or voltage. SelectMlfbs
 * runs only when no failure reason was logged. Both the search space and the filters are set
 * before SelectMlfbs is called.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Filter for Iec 3VA1, 3VA2
    /// </summary>
    public class IecUserLoad3VAFilter : UserLoad3VAFilter
    {
        public override IList<IDeviceFilterResult> SelectDevice(BaseInputArgs inputArgs, IList<string> mlfbSearchSpace, CultureInfo culture, out DeviceFilterLog filterLog, out IList<string> mlfbResults)
        {
            // A null input or a rated current of zero or below is rejected before anything else,
            // so neither out value is assigned when this throws.
            if (inputArgs == null || inputArgs.RatedCurrent <= 0)
            {
                throw new ArgumentException("RatedCurrent is missing");
            }
            var results = new List<IDeviceFilterResult>();
            mlfbResults = new List<string>();
            filterLog = new DeviceFilterLog(PmdProductGroup.Pmd3VA, culture);

            // Inputs of any other type fall through and yield an empty result list and an empty
            // mlfbResults list.
            if (inputArgs is FeederDeviceFilterInputArgs transformerInputArgs)
            {
                // A caller-supplied search space is used unchanged; otherwise it is built from one
                // or two pattern queries.
                if (mlfbSearchSpace != null)
                {
                    MlfbHandler.SearchSpace = mlfbSearchSpace;
                }
                else
                {
                    MlfbHandler.Set(Services, "^3VA2.*$");
                    // The 3VA2 matches are copied before the next Set call, so the combined list
                    // holds the matches of both patterns.
                    var searchSpace = new List<string>(MlfbHandler.SearchSpace);
                    if (!BaseDeviceData.IsMotorStarterProtector(transformerInputArgs.ProtectionDeviceType))
                    {
                        // 3VA1 are only for circuit breaker
                        MlfbHandler.Set(Services, "^3VA1.*$");
                        searchSpace.AddRange(MlfbHandler.SearchSpace);
                    }
                    MlfbHandler.SearchSpace = searchSpace;
                }
                // The filterLog created above is replaced by the one this call returns.
                mlfbResults = SelectProtectionDevice(transformerInputArgs, culture, out filterLog);

                if (mlfbResults != null)
                {
                    foreach (var result in mlfbResults)
                    {
                        // One result is created per selected mlfb, in the order
                        // SelectProtectionDevice returned them.
                        IDeviceFilterResult newResult = CreateResult(result, inputArgs);
                        results.Add(newResult);
                    }
                }

            }
            return results;
        }

        /// <summary>
        /// Only FeederDeviceFilterInputArgs are accepted. The input's voltage, poles and panel
        /// temperature are passed into the result together with the mlfb.
        /// </summary>
        public override IDeviceFilterResult CreateResult(string mlfb, BaseInputArgs inputArgs)
        {
            if (inputArgs is not FeederDeviceFilterInputArgs iecUserInputArgs)
            {
                throw new ArgumentException($"inputArg has wrong type {inputArgs?.GetType()}");
            }

            return new Iec3VAFilterResult(mlfb, iecUserInputArgs.Voltage, iecUserInputArgs.Poles, iecUserInputArgs.TemperatureInsidePanel);
        }

        public override IFilterResult CreateContextResult(BaseInputArgs inputArgs)
        {
            return new IecFeederFilterResult(inputArgs);
        }

        protected virtual IList<string> SelectProtectionDevice(FeederDeviceFilterInputArgs inputArgs, CultureInfo culture, out DeviceFilterLog filterLog)
        {
            IList<string> mlfbs = new List<string>();
            // Without input, or with a voltage of zero or below, the method returns an empty list
            // and a log with no reasons, and FilterHandler is left untouched.
            filterLog = new DeviceFilterLog(PmdProductGroup.Pmd3VA);

            if ((inputArgs != null) && (inputArgs.Voltage > 0))
            {
                // Filters are reset on each call so criteria from an earlier selection do not
                // carry over.
                FilterHandler.Filters = new List<IFilterCriteria>();

                // The rated-current column depends on the panel temperature. None means no column
                // exists for that temperature; this is logged, and the logged reason later keeps
                // SelectMlfbs from running.
                PmdName pmdNameForRatedCurrent = m_DeviceData3VA.GetPmdNameForRatedCurrent(inputArgs.TemperatureInsidePanel, true);
                if (pmdNameForRatedCurrent == PmdName.None)
                {
                    filterLog.FailureReasons.AddReason(ReasonNoResult.TemperatureNotSupportedByProductGroup, "3VA", inputArgs.TemperatureInsidePanel);
                }
                else if (BaseDeviceData.IsMotorStarterProtector(inputArgs.ProtectionDeviceType))
                {
                    // Motor starter protectors need the rated current inside the overload range
                    // (for example, 10 A fits a range of 8 to 12 A) and a rated-current column
                    // value at least as large.
                    FilterHandler.AddEnum(PmdName.Application, PmdCompareCondition.Equal, Application3VA.MotorProtection);
                    FilterHandler.AddDouble(PmdName.OverloadCurrentMin, PmdCompareCondition.SmallerOrEqual, inputArgs.RatedCurrent);
                    FilterHandler.AddDouble(PmdName.OverloadCurrentMax, PmdCompareCondition.GreaterOrEqual, inputArgs.RatedCurrent);
                    FilterHandler.AddDouble(pmdNameForRatedCurrent, PmdCompareCondition.GreaterOrEqual, inputArgs.RatedCurrent);
                }
                else
                {
                    // Other types compare the rated-current column with SmallestOfGreaterOrEqual
                    // against the input current.
                    FilterHandler.AddEnum(PmdName.Application, PmdCompareCondition.Equal, Application3VA.StarterProtection);
                    FilterHandler.AddDouble(pmdNameForRatedCurrent, PmdCompareCondition.SmallestOfGreaterOrEqual, inputArgs.RatedCurrent);
                }
                FilterHandler.AddInt(PmdName.NumberOfPoles, PmdCompareCondition.Equal, BaseDeviceData.GetNumberOfPoles(inputArgs.Poles));
                // The AC voltage limit is checked against the effective voltage for the chosen
                // poles, not the nominal voltage.
                FilterHandler.AddInt(PmdName.VoltageAC, PmdCompareCondition.GreaterOrEqual, inputArgs.Voltage.GetEffectiveVoltage(inputArgs.Poles));

                // The breaking-capacity columns depend on both the voltage and the poles.
                IList<PmdName> pmdNames = m_DeviceData3VA.GetPmdNamesForBreakingCapacityIec((int)inputArgs.Voltage, inputArgs.Poles);

                if (pmdNames.Count > 0)
                {
                    if ((inputArgs.Poles == Poles.Two) || (inputArgs.Poles == Poles.Three))
                    {
                        // The current (A) is compared in kA, as the breaking capacity columns
                        // hold it, rounded up to a whole number; for example, 25 432.6 A becomes 26.
                        FilterHandler.AddInt(pmdNames, PmdCompareCondition.SmallestOfGreaterOrEqual, (int)Math.Ceiling(inputArgs.Ikmax1Pole / 1000));
                    }
                    else
                    {
                        // Other pole settings use the three-pole current with the same rounding;
                        // for example, 100 000 A gives 100.
                        FilterHandler.AddInt(pmdNames, PmdCompareCondition.SmallestOfGreaterOrEqual, (int)Math.Ceiling(inputArgs.Ikmax3Pole / 1000));
                    }
                }
                else
                {
                    // An empty list of breaking-capacity columns means the voltage is not covered.
                    filterLog.FailureReasons.AddReason(ReasonNoResult.VoltageNotSupportedByProductGroup, "3VA", inputArgs.Voltage);
                }

                // This filter is added even after a logged failure; in that case SelectMlfbs is
                // skipped, so none of the criteria are applied in this call.
                FilterHandler.AddInt(PmdName.AmbientTemperatureMax, PmdCompareCondition.GreaterOrEqual, inputArgs.TemperatureInsidePanel);

                if (!filterLog.FailureReasons.HasFailureReason)
                {
                    mlfbs = SelectMlfbs(ref filterLog, culture);
                }
            }

            return mlfbs;
        }
    }
}
