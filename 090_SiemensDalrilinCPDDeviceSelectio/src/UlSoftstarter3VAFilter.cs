/*
 * Selects 3VA circuit breakers for UL soft-starter feeders and wraps each selected MLFB as a UL
 * 3VA result. The public SelectDevice checks the arguments and restricts the search space to 3VA5
 * or 3VA6 codes by trip unit. It then calls the private overload, which rebuilds the shared
 * FilterHandler criteria and runs SelectMlfbs. For thermal trip units a breaking-capacity
 * criterion is added. At 600Y/347 V that criterion reads each MLFB's rating through
 * Get3VA5SccrAt600Y347V. The nested comparer prefers screw-type connections, then N-conductor
 * protection, then the base 3VA order.
 */
namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    using PmdDataLib.Common;
    using Siemens.Dalrilin.CableDimensioning.Common;
    using Siemens.Dalrilin.CableDimensioning.Common.Ul;
    using Siemens.Dalrilin.CPD.Common;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class UlSoftstarter3VAFilter : BaseDeviceFilter
    {
        /// <summary>
        /// Static and shared by all instances and by the nested comparer.
        /// </summary>
        protected static readonly DeviceData3VA m_DeviceData = new DeviceData3VA();

        public UlSoftstarter3VAFilter()
        {
            // Installs the comparer that decides the order of the selected MLFBs.
            ResultComparer = new UlSoftstarter3VAResultComparer();
        }

        public override IList<IDeviceFilterResult> SelectDevice(BaseInputArgs inputArgs, IList<string> mlfbSearchSpace, System.Globalization.CultureInfo culture, out DeviceFilterLog filterLog, out IList<string> mlfbResults)
        {
            // Rated current must be positive before anything else runs. A null argument raises the
            // same exception.
            if (inputArgs == null || inputArgs.RatedCurrent <= 0.0) { throw new ArgumentException("RatedCurrent is missing"); }

            var allResults = new List<IDeviceFilterResult>();
            mlfbResults = new List<string>();
            filterLog = new DeviceFilterLog(PmdProductGroup.Pmd3VA, culture);

            // Arguments of any other type return an empty list without filtering.
            var args = inputArgs as MainSwitch3VAFilterInputArgs;
            if (args == null)
            {
                return allResults;
            }

            if (mlfbSearchSpace != null)
            {
                MlfbHandler.SearchSpace = mlfbSearchSpace;
            }
            else
            {
                // Thermal trip units search 3VA5 codes ending in "0AA0". Other trip units search
                // 3VA6 codes ending in "AA0".
                if (m_DeviceData.IsThermal(args.TripUnit))
                {
                    MlfbHandler.Set(this.Services, "^3VA5.*0AA0$");
                }
                else
                {
                    MlfbHandler.Set(this.Services, "^3VA6.*AA0$");
                }
            }

            // Overwrites both out values set above with the private overload's results.
            mlfbResults = SelectDevice(args, culture, out filterLog);

            if (mlfbResults != null)
            {
                foreach (var mlfb in mlfbResults)
                {
                    var result = CreateResult(mlfb, inputArgs);
                    allResults.Add(result);
                }
            }

            return allResults;
        }

        public override IDeviceFilterResult CreateResult(string mlfb, BaseInputArgs inputArgs)
        {
            // Needs MainSwitch3VAFilterInputArgs with a UL voltage. Anything else throws
            // ArgumentException.
            if (!(inputArgs is MainSwitch3VAFilterInputArgs args && args.Voltage is UlNetVoltage ulVoltage))
            {
                throw new ArgumentException(string.Format("inputArg has wrong type {0}", inputArgs?.GetType()));
            }

            // The last argument is true for any standard other than NetStandard.None.
            var result = new Ul3VAFilterResult(mlfb, ulVoltage.NetVoltage,
                                             args.TemperatureInsidePanel,
                                             args.Standard != NetStandard.None);
            return result;
        }

        public override IFilterResult CreateContextResult(BaseInputArgs inputArgs)
        {
            // The context result is built from the input arguments alone.
            return new UlInfeedFilterResult(inputArgs);
        }

        private IList<string> SelectDevice(MainSwitch3VAFilterInputArgs inputArgs, System.Globalization.CultureInfo culture, out DeviceFilterLog filterLog)
        {
            IList<string> mlfbResults = new List<string>();
            filterLog = new DeviceFilterLog(PmdProductGroup.Pmd3VA);
            // A voltage of zero or less returns an empty list before any criteria are reset.
            if (inputArgs == null || inputArgs.Voltage <= 0)
            { return mlfbResults; }

            bool hasParameterFailure = false;
            // Starts from an empty criteria list, so criteria from earlier calls on this filter do
            // not carry over.
            FilterHandler.Filters = new List<IFilterCriteria>();
            FilterHandler.AddEnum(PmdName.TripUnit, PmdCompareCondition.Equal, inputArgs.TripUnit);
            FilterHandler.AddInt(PmdName.NumberOfPoles, PmdCompareCondition.Equal, BaseDeviceData.GetNumberOfPoles(inputArgs.Poles));
            IList<PmdName> ikPmdNames;
            // A non-UL voltage throws here, after the trip unit and pole criteria have been added.
            if (inputArgs.Voltage is UlNetVoltage UlVoltage)
            { ikPmdNames = m_DeviceData.GetPmdNamesForBreakingCapacityUl(UlVoltage.NetVoltage); }
            else
            { throw new InvalidOperationException("NetVoltage not UL"); }

            // The rated-current column depends on the panel temperature.
            var ratedCurrentPmdName = m_DeviceData.GetPmdNameForRatedCurrent(inputArgs.TemperatureInsidePanel, false);

            // Missing breaking-capacity names or no rated-current column only block SelectMlfbs.
            // The criteria are still added and no failure reason is logged.
            if (ikPmdNames.Count <= 0
                || ratedCurrentPmdName == PmdName.None)
            { hasParameterFailure = true; }


            {
                // Non-thermal trip units get no breaking-capacity criterion.
                if (m_DeviceData.IsThermal(inputArgs.TripUnit))
                {
                    if (UlVoltage.NetVoltage != UlMainCircuitVoltage.AC600Y_347)
                    {
                        // The prospective current is rounded up to whole units before comparison,
                        // e.g. 14.6 becomes 15.
                        FilterHandler.AddInt(ikPmdNames, PmdCompareCondition.SmallestOfGreaterOrEqual, (int)Math.Ceiling(inputArgs.Ikmax3Pole));
                    }
                    else
                    {
                        // At 600Y/347 V the criterion reads each MLFB's rating through the
                        // delegate instead of the names in ikPmdNames.
                        FilterHandler.AddFilter(Get3VA5SccrAt600Y347V, PmdCompareCondition.SmallestOfGreaterOrEqual, new PmdValue((int)Math.Ceiling(inputArgs.Ikmax3Pole)));
                    }
                }
            }

            // Keeps the smallest rated current that is at least the requested current.
            FilterHandler.AddDouble(ratedCurrentPmdName, PmdCompareCondition.SmallestOfGreaterOrEqual, inputArgs.RatedCurrent);
            FilterHandler.AddEnum(PmdName.Application, PmdCompareCondition.Equal, Application3VA.StarterProtection);
            FilterHandler.AddEnum(PmdName.MountingType, PmdCompareCondition.Equal, MountingType3VA.FixedMounted);
            FilterHandler.AddEnum(PmdName.DesignOfHandle, PmdCompareCondition.Equal, DesignOfHandle3VA.None);
            // The device's maximum ambient temperature must be at least the panel temperature.
            FilterHandler.AddInt(PmdName.AmbientTemperatureMax, PmdCompareCondition.GreaterOrEqual, inputArgs.TemperatureInsidePanel, false);


            // An empty list is returned when a parameter failure was found.
            if (!hasParameterFailure)
            { mlfbResults = SelectMlfbs(ref filterLog, culture); }
            return mlfbResults;
        }

        /// <summary>
        /// Determines the SCCR of devices at 600Y/347V for the 3VA5 from the designation as
        /// this information is provided in PROD_DESIGNATION but not in PROD_ATTRIBUTE so far.
        /// </summary>
        private PmdValue Get3VA5SccrAt600Y347V(string mlfb)
        {
            int sccr600Y347V = m_DeviceData.GetBreakingCapacityUl(mlfb, UlMainCircuitVoltage.AC600Y_347);

            // A rating of zero or less at 600Y/347 V falls back to the 480Y/277 V rating.
            if (sccr600Y347V <= 0)
            {
                sccr600Y347V = m_DeviceData.GetBreakingCapacityUl(mlfb, UlMainCircuitVoltage.AC480Y_277);
            }

            return new PmdValue(sccr600Y347V);
        }

        protected class UlSoftstarter3VAResultComparer : ResultComparer3VA
        {
            public override int Compare(string? x, string? y)
            {
                // Null inputs throw before any device data is read.
                if (x == null) { throw new System.ArgumentNullException(nameof(x)); }
                if (y == null) { throw new System.ArgumentNullException(nameof(y)); }

                // Starts from the difference of the N-conductor protection values, so a lower
                // value sorts first.
                int result = 0;

                // Default sorting N32 > N21 > N22 > None
                result = m_DeviceData.GetNConductorProtection(x).ToInt() - m_DeviceData.GetNConductorProtection(y).ToInt();

                // Sort for Breaker size 2 PRODDESIGNATION: "3VA52../3VA53../3VA62.." over breaker size 2 PRODDESIGNATION: "ETA../3VA54../3VA64.."
                var xConnectionType = m_DeviceData.GetConnectionTypeMainCircuit(x);

                var yConnectionType = m_DeviceData.GetConnectionTypeMainCircuit(y);

                // Screw, busbar, both-sided round-conductor and box terminals all count as the
                // screw group.
                var xIsScrewConnection = (xConnectionType == ConnectionTypeMainCircuit3VA.ScrewConnection
                                          || xConnectionType == ConnectionTypeMainCircuit3VA.BusbarConnection
                                          || xConnectionType == ConnectionTypeMainCircuit3VA.BothSidedRoundConductorTerminal
                                          || xConnectionType == ConnectionTypeMainCircuit3VA.BoxTerminal);

                var yIsScrewConnection = (yConnectionType == ConnectionTypeMainCircuit3VA.ScrewConnection
                                          || yConnectionType == ConnectionTypeMainCircuit3VA.BusbarConnection
                                          || yConnectionType == ConnectionTypeMainCircuit3VA.BothSidedRoundConductorTerminal
                                          || yConnectionType == ConnectionTypeMainCircuit3VA.BoxTerminal);

                // A group difference overrides the N-conductor result. Example: a box-terminal x
                // against a y outside the group gives -1, whatever their N-conductor protection.
                if (xIsScrewConnection != yIsScrewConnection)
                {
                    // x is screw connection, prefer x
                    // else y is screw connection, prefer y
                    result = xIsScrewConnection ? -1
                                                : 1;
                }

                // The base 3VA order decides only when both the group and the N-conductor value
                // tie.
                if (result == 0)
                { result = base.Compare(x, y); }

                return result;
            }
        }
    }
}
