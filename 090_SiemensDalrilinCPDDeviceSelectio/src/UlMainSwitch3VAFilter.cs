/*
 * Selects UL 3VA circuit breakers for use as a main switch. The public SelectDevice checks the
 * input and limits the MLFB search space to 3VA5 (thermal) or 3VA6 order numbers unless the caller
 * passes a search space. The private overload then builds PMD filter criteria on FilterHandler and
 * runs SelectMlfbs, and CreateResult turns each matching MLFB into a Ul3VAFilterResult. Rated
 * current is handled by trip unit type: thermal units multiply the request by a fixed factor, and
 * other units use a custom filter that checks each device's 100% rating. The result comparer ranks
 * 100% rated devices first.
 */
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class UlMainSwitch3VAFilter : MainSwitch3VAFilter
    {
        /// <summary>
        /// Static so that the nested comparer, which has no filter instance, can share it.
        /// </summary>
        private static readonly DeviceData3VA m_DeviceData = new DeviceData3VA();
        /// <summary>
        /// The descriptor for the 100% rated property is looked up once and reused by every
        /// per-MLFB check in DoRatedCurrentFilter.
        /// </summary>
        private static readonly PmdDescr m_DescrHundredPercentRated = PmdDataLib.Common.PmdProducts.GetPmdDescr(PmdProductGroup.Pmd3VA, PmdName.HundertPercentRated);

        public UlMainSwitch3VAFilter() : base()
        {
            // Replaces the comparer set by the base constructor so results are ranked with the UL
            // rule.
            ResultComparer = new UlMainSwitch3VAResultComparer();
        }

        public override IList<IDeviceFilterResult> SelectDevice(BaseInputArgs inputArgs, IList<string> mlfbSearchSpace, CultureInfo culture, out DeviceFilterLog filterLog, out IList<string> mlfbResults)
        {
            // Rejects a null input or a rated current of zero or less before any state is touched.
            if (inputArgs == null || inputArgs.RatedCurrent <= 0d)
            {
                throw new ArgumentException("RatedCurrent is missing");
            }
            var results = new List<IDeviceFilterResult>();
            mlfbResults = new List<string>();
            // This log is only returned when the arguments are not MainSwitch3VAFilterInputArgs;
            // otherwise the private overload replaces it.
            filterLog = new DeviceFilterLog(PmdProductGroup.Pmd3VA, culture);
            var args = inputArgs as MainSwitch3VAFilterInputArgs;
            // Any other argument type yields an empty result list rather than an exception.
            if (args != null)
            {
                if (mlfbSearchSpace != null)
                {
                    // A caller-supplied search space takes priority over the pattern chosen by
                    // trip unit.
                    MlfbHandler.SearchSpace = mlfbSearchSpace;
                }
                else
                {
                    // Thermal trip units are looked for among order numbers that start with 3VA5
                    // and end in 0AA0; every other trip unit is looked for among 3VA6 order
                    // numbers that end in AA0.
                    if (m_DeviceData.IsThermal(args.TripUnit))
                    {
                        MlfbHandler.Set(Services, "^3VA5.*0AA0$");
                    }
                    else
                    {
                        MlfbHandler.Set(Services, "^3VA6.*AA0$");
                    }
                }
                // Produces the matching MLFBs; each one is wrapped into a result object below.
                mlfbResults = SelectDevice(args, culture, out filterLog);
                if (mlfbResults != null)
                {
                    foreach (var mlfbResult in mlfbResults)
                    {
                        var res = CreateResult(mlfbResult, inputArgs);
                        results.Add(res);
                    }
                }
            }
            return results;
        }

        public override IDeviceFilterResult CreateResult(string mlfb, BaseInputArgs inputArgs)
        {
            // Requires both the 3VA main switch argument type and a UL voltage; if either is
            // missing, the method throws instead of returning null.
            if (!(inputArgs is MainSwitch3VAFilterInputArgs args) || !(args.Voltage is UlNetVoltage netVoltage))
            {
                throw new ArgumentException($"inputArg has wrong type {inputArgs?.GetType()}");
            }
            // The last argument is true for every standard other than UL508.
            return new Ul3VAFilterResult(mlfb, netVoltage.NetVoltage, args.TemperatureInsidePanel, args.Standard != NetStandard.UL508);
        }

        public override IFilterResult CreateContextResult(BaseInputArgs inputArgs)
        {
            return new UlInfeedFilterResult(inputArgs);
        }

        /// <summary>
        /// Returns an empty list when the arguments are null or the voltage cast to int is not
        /// positive. Filters are rebuilt on every call, so criteria from an earlier selection do
        /// not carry over.
        /// </summary>
        private IList<string> SelectDevice(MainSwitch3VAFilterInputArgs inputArgs, CultureInfo culture, out DeviceFilterLog filterLog)
        {
            IList<string> results = new List<string>();
            filterLog = new DeviceFilterLog(PmdProductGroup.Pmd3VA);
            if (inputArgs != null && (int)inputArgs.Voltage > 0)
            {
                bool sccrInsufficient = false;
                FilterHandler.Filters = new List<IFilterCriteria>();
                // Trip unit and pole count must match exactly. The false argument is passed to
                // every equality and threshold criterion here, while the breaking capacity
                // criteria omit it.
                FilterHandler.AddEnum(PmdName.TripUnit, PmdCompareCondition.Equal, inputArgs.TripUnit, false);
                FilterHandler.AddInt(PmdName.NumberOfPoles, PmdCompareCondition.Equal, BaseDeviceData.GetNumberOfPoles(inputArgs.Poles), false);
                IList<PmdName> scccPmdNames;
                if (inputArgs.Voltage is UlNetVoltage voltage)
                {
                    // A UL voltage decides which breaking capacity properties apply; any other
                    // voltage type throws, so voltage is always assigned when it is read in the
                    // thermal branch.
                    scccPmdNames = m_DeviceData.GetPmdNamesForBreakingCapacityUl(voltage.NetVoltage);
                }
                else
                {
                    throw new InvalidOperationException("NetVoltage not UL");
                }
                var ratedCurrentPmdName = m_DeviceData3VA.GetPmdNameForRatedCurrent(inputArgs.TemperatureInsidePanel, false);
                // The criteria are still built, but if no breaking capacity property exists for
                // the voltage or no rated current property exists for the panel temperature,
                // nothing is selected.
                if (scccPmdNames.Count <= 0 || ratedCurrentPmdName == PmdName.None)
                {
                    sccrInsufficient = true;
                }
                if (m_DeviceData.IsThermal(inputArgs.TripUnit))
                {
                    if (voltage.NetVoltage != UlMainCircuitVoltage.AC600Y_347) // at 600Y347V, Hc / Z are not defined, but N1 is with Y, thus only use J for such applications while Lx/Zy can be added
                    {
                        // Picks the device with the smallest breaking capacity that still reaches
                        // the three-pole short-circuit current rounded up, for example 20000.4 A
                        // becomes 20001.
                        FilterHandler.AddInt(scccPmdNames, PmdCompareCondition.SmallestOfGreaterOrEqual, (int) Math.Ceiling(inputArgs.Ikmax3Pole));
                    }
                    else
                    {
                        // At 600Y/347 V the breaking capacity is computed per MLFB by
                        // Get3VA5SccrAt600Y347V, with the same rounding up of the required
                        // current.
                        FilterHandler.AddFilter(Get3VA5SccrAt600Y347V, PmdCompareCondition.SmallestOfGreaterOrEqual, new PmdValue((int) Math.Ceiling(inputArgs.Ikmax3Pole)));
                    }
                    // Thermal devices must reach the requested current multiplied by the non-100%
                    // factor, for example 16 A × factor, whatever their own rating.
                    FilterHandler.AddDouble(ratedCurrentPmdName, PmdCompareCondition.SmallestOfGreaterOrEqual, inputArgs.RatedCurrent * MainSwitchHelper.CurrentFactorITCBNon100Percent, false);
                }
                else
                {
                    // Picks the smallest rated current that reaches the request; the custom filter
                    // added next removes devices that are not 100% rated and do not reach the
                    // scaled current.
                    FilterHandler.AddDouble(ratedCurrentPmdName, PmdCompareCondition.SmallestOfGreaterOrEqual, inputArgs.RatedCurrent, false);
                    FilterHandler.AddFilter(ratedCurrentPmdName, PmdCompareCondition.Custom, new List<object>() {inputArgs.RatedCurrent}, DoRatedCurrentFilter);
                    FilterHandler.AddInt(scccPmdNames, PmdCompareCondition.SmallestOfGreaterOrEqual, (int) Math.Ceiling(inputArgs.Ikmax3Pole));
                }
                // Fixed properties of a main switch: the main switch application, fixed mounting,
                // a toggle handle, and a maximum ambient temperature at least as high as the panel
                // temperature.
                FilterHandler.AddEnum(PmdName.Application, PmdCompareCondition.Equal, Application3VA.MainSwitch, false);
                FilterHandler.AddEnum(PmdName.MountingType, PmdCompareCondition.Equal, MountingType3VA.FixedMounted, false);
                FilterHandler.AddEnum(PmdName.DesignOfHandle, PmdCompareCondition.Equal, DesignOfHandle3VA.Toggle, false);
                FilterHandler.AddInt(PmdName.AmbientTemperatureMax, PmdCompareCondition.GreaterOrEqual, inputArgs.TemperatureInsidePanel, false);
                // only select if all criteria are met
                if (!sccrInsufficient)
                {
                    // SelectMlfbs uses the filters just collected and replaces the log.
                    results = SelectMlfbs(ref filterLog, culture);
                }
            }
            return results;
        }

        /// <summary>
        /// Custom rated current criterion. It passes every device in the post filter stage and
        /// decides only in the first stage. A value that is null or not a double fails.
        /// </summary>
        private bool DoRatedCurrentFilter(string mlfb,  PmdDescr pmdDescr, IList<object> customValues, PmdValue ratedCurrent3VA, bool inPostFilter)
        {
            // IThCal3VA5 = 40A, a 5A device may not fulfill the 1In requirements, though the PMD indicates a ratedCurrent3VA > 0
            // Therefore, keep 5A devices in the stage 1 results, but remove in stage 2
            bool ok = false;
            if (inPostFilter)
            {
                ok = true;
            }
            else
            {
                if (ratedCurrent3VA != null && ratedCurrent3VA.Type == PmdValueType.PmdDouble)
                {
                    PmdValue hundredPercentRated = PmdHelper.GetPmdValue(mlfb, m_DescrHundredPercentRated);
                    // Holds the boxed RatedCurrent that SelectDevice passed as the only custom
                    // value.
                    double minimumCurrent = (double)customValues[0]; // already checked in SelectDevice
                    if (!hundredPercentRated.BoolValue)
                    {
                        // For a request of 16 A, a 100% rated device needs at least 16 A, and any
                        // other device needs at least 16 A × the factor.
                        minimumCurrent *= MainSwitchHelper.CurrentFactorITCBNon100Percent;
                    }
                    ok = ratedCurrent3VA.DoubleValue >= minimumCurrent;
                }
            }
            return ok;
        }

        /// <summary>
        /// Breaking capacity used at 600Y/347 V. When the device has no positive rating there, its
        /// 480Y/277 V rating is used instead.
        /// </summary>
        private PmdValue Get3VA5SccrAt600Y347V(string mlfb)
        {
            int scccAt600V = m_DeviceData.GetBreakingCapacityUl(mlfb, UlMainCircuitVoltage.AC600Y_347);
            if (scccAt600V <= 0)
            {
                scccAt600V = m_DeviceData.GetBreakingCapacityUl(mlfb, UlMainCircuitVoltage.AC480Y_277);
            }
            return new PmdValue(scccAt600V);
        }

        /// <summary>
        /// Sort order for UL main switch results: 100% rated devices come before the others, and
        /// ties are left to the 3VA comparer.
        /// </summary>
        protected class UlMainSwitch3VAResultComparer : ResultComparer3VA
        {
            public override int Compare(string x, string y)
            {
                if (x == null)
                {
                    // Both MLFBs must be non-null; a null argument throws instead of being sorted
                    // first or last.
                    throw new ArgumentNullException(nameof(x));
                }
                if (y == null)
                {
                    throw new ArgumentNullException(nameof(y));
                }
                // for UL, prefer 100% rated over non 100% rated devices
                bool xHundredPercentRated = m_DeviceData.IsHundertPercentRated(x);
                bool yHundredPercentRated = m_DeviceData.IsHundertPercentRated(y);
                int compare = 0;
                if (xHundredPercentRated != yHundredPercentRated)
                {
                    // A negative value puts x first, so when only x is 100% rated the result is
                    // -1, and when only y is 100% rated it is 1.
                    compare = xHundredPercentRated ? -1 : 1;
                }

                if (compare == 0)
                {
                    compare = base.Compare(x, y);
                }

                return compare;
            }
        }
    }
}
