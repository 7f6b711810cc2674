/*
 * Checks whether a SINAMICS drive, given as an MLFB pattern, fits an infeed or a feeder, and
 * builds the list of protection-device MLFBs that may protect it, all from rows of an assignment
 * table in product master data. The rows matching a drive MLFB are fetched once and kept in a
 * static concurrent cache shared by every instance. Parsed and merged row properties are cached
 * per MLFB and net standard, while the voltage filter runs again on each call. The infeed and
 * feeder checks gather failure reasons instead of throwing, and the feeder check builds on the
 * detailed infeed check.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading;
using System.Text.RegularExpressions;
using System.Linq;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Passes the SINAMICS protection-device product group to the base class, and the inherited PMD
    /// readers used below work with that group.
    /// </summary>
    public class DeviceDataSinamics : BaseDeviceData
    {
        /// <summary>
        /// Altitude up to which TryGetLinesideCurrentDerated leaves the current unchanged; above it
        /// the excess is converted to kilometres for derating.
        /// </summary>
        public static readonly int MaxInstallationAltitudeWithoutDerating = 1000;

        /// <summary>
        /// Current reduction in percent for each 1000 of altitude above the no-derating limit, e.g.
        /// 1500 gives 0.5 × 10 % = 5 % less current.
        /// </summary>
        public static readonly int DeratingCurrentPercentPer1000m = 10;

        public static readonly int DeratingTemperaturePercentPer1000m = 5;

        /// <summary>
        /// Divisor for a row's minimum line-side current: a requested current down to half that
        /// minimum still lets the row take part in the search space, e.g. minimum 10 A gives a 5 A
        /// lower bound.
        /// </summary>
        public static readonly double RatioMaxToMinLineSideCurrent = 2;

        /// <summary>
        /// Altitude above which TryGetLinesideCurrentDerated sets additionalMeasures; it is only
        /// tested inside the branch bounded by MaximumAltitude, so these two values together decide
        /// whether the flag can become true.
        /// </summary>
        public static readonly int AltitudeRequiringMeasures = 2000;

        /// <summary>
        /// Upper altitude limit: both infeed checks report DeviceIncompatibleToInfeed above it and
        /// TryGetLinesideCurrentDerated returns false.
        /// </summary>
        public static readonly int MaximumAltitude = 2000;

        /// <summary>
        /// Maps a drive MLFB pattern to its matching assignment-table rows; static and concurrent,
        /// so all instances and threads share it, and nothing in this class removes entries.
        /// </summary>
        private static readonly ConcurrentDictionary<string, IList<string>> m_SinamicsMlfbToAssignmentTableEntries = new ConcurrentDictionary<string, IList<string>>();

        /// <summary>
        /// Keyed by "MLFB|standard"; holds the sorted, merged row properties built in
        /// GetSupportedEntries before any voltage filtering.
        /// </summary>
        private static readonly ConcurrentDictionary<string, List<SinamicsProperties>> m_PartialSinamicsMlfbToProperties = new ConcurrentDictionary<string, List<SinamicsProperties>>();

        public DeviceDataSinamics() : base(PmdProductGroup.PmdSinamicsProtDev)
        {
        }

        /// <summary>
        /// Reasons are collected, not thrown: with no table rows for the MLFB only the not-found
        /// reason is returned, otherwise the configuration reason and the incompatibility reason
        /// can both be added.
        /// </summary>
        public SelectionFailureReasons CheckSinamicsForInfeed(string sinamicsMlfb, int sinamicsVoltage, int sinamicsFrequency, int sinamicsPoleCount, int sinamicsAltitude, BaseNetVoltage infeedVoltage, int infeedFrequency, NetStandard infeedStandard, int infeedAltitude)
        {
            if (infeedVoltage == null)
                throw new ArgumentNullException(nameof(infeedVoltage));

            var reasons = new SelectionFailureReasons();

            // The infeed voltage is reduced to the value for the drive's pole count, so the table
            // lookup below compares like with like.
            var infeedEffectiveVoltage = infeedVoltage.GetEffectiveVoltage(sinamicsPoleCount);

            // An empty row list ends the check early, because the table comparisons below would
            // find nothing and only add misleading reasons.
            if (GetAssignmentTableEntries((MlfbRegex)sinamicsMlfb).Count == 0)
            {
                reasons.AddReason(ReasonNoResult.SinamicsMlfbNotFoundInAssignmentTable, PmdProductGroup.PmdSinamicsProtDev.GetDescription(), sinamicsMlfb);

                return reasons;
            }

            // Checks the drive's own rated voltage and pole count against the table, independent
            // of the infeed.
            if (!IsSupportedByAssignementTable((MlfbRegex)sinamicsMlfb, infeedStandard, sinamicsVoltage, sinamicsPoleCount))
            {
                reasons.AddReason(ReasonNoResult.SinamicsConfigurationNotCoveredByAssignmentTable, PmdProductGroup.PmdSinamicsProtDev.GetDescription(), sinamicsMlfb, $"{sinamicsVoltage} V, {sinamicsPoleCount} P");
            }

            // Any one of four conditions adds a single incompatibility reason: infeed voltage
            // outside the table, differing frequency, infeed higher than the drive allows (e.g.
            // drive 1000, infeed 1500), or infeed above MaximumAltitude.
            if (!IsSupportedByAssignementTable((MlfbRegex)sinamicsMlfb, infeedStandard, infeedEffectiveVoltage, sinamicsPoleCount) ||
                sinamicsFrequency != infeedFrequency ||
                sinamicsAltitude < infeedAltitude || MaximumAltitude < infeedAltitude)
            {
                reasons.AddReason(ReasonNoResult.DeviceIncompatibleToInfeed, PmdProductGroup.PmdSinamicsProtDev.GetDescription(), sinamicsMlfb);
            }

            return reasons;
        }

        /// <summary>
        /// Note: if the given (MLFB, voltage) combination is not in the assignment table and there exist 
        /// other voltages that match the MLFB, the assignment is pronounced not valid incorrectly.
        /// </summary>
        public SelectionFailureReasons CheckSinamicsForInfeed(string sinamicsMlfb, BaseNetVoltage infeedVoltage, NetStandard infeedStandard, int infeedAltitude)
        {
            if (infeedVoltage == null)
                throw new ArgumentNullException(nameof(infeedVoltage));

            var reasons = new SelectionFailureReasons();

            // The altitude check comes first and returns without touching the assignment table.
            if (infeedAltitude > MaximumAltitude)
            {
                reasons.AddReason(ReasonNoResult.DeviceIncompatibleToInfeed, PmdProductGroup.PmdSinamicsProtDev.GetDescription(), sinamicsMlfb);
                return reasons;
            }

            // Only rows of the requested standard contribute pairs; a OneOrThree row yields one
            // pair for each phase count.
            var voltagesAndPhaseCounts = GetSupportedVoltagesAndPhaseCounts((MlfbRegex)sinamicsMlfb, infeedStandard);
            var found = false;
            foreach (var pair in voltagesAndPhaseCounts)
            {
                int effectiveVoltage;
                // SINAMICS table is always on phase-to-phase basis, independent of respective terminal pair.
                // The 1 phase variant is only for the 3-phase variants with added devices for the checking of
                // protecting devices. Internal voltage checks are always based on phase-to-phase voltage.
                if (pair.PhaseCount == 1)
                    effectiveVoltage = infeedVoltage.GetEffectiveVoltage(1);
                else
                    effectiveVoltage = infeedVoltage.GetEffectiveVoltage(3);
                // Range is inclusive at both ends and the first fitting pair ends the search, e.g.
                // pair 380–480 V with effective voltage 400 V sets found; pairs are not compared
                // with any phase count of the infeed.
                if (pair.MinVoltage <= effectiveVoltage && effectiveVoltage <= pair.MaxVoltage)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                reasons.AddReason(ReasonNoResult.DeviceIncompatibleToInfeed, PmdProductGroup.PmdSinamicsProtDev.GetDescription(), sinamicsMlfb);
            }
            return reasons;
        }

        /// <summary>
        /// The drive's maximum altitude is passed as its altitude to the detailed infeed check;
        /// temperature and pole count checks are then added even when that check returned early.
        /// </summary>
        public SelectionFailureReasons CheckSinamicsForFeeder(string sinamicsMlfb, int sinamicsVoltage, int sinamicsFrequency, int sinamicsPoleCount, int sinamicsMaxAltitude, int sinamicsMaxTemperature, BaseNetVoltage infeedVoltage, int infeedFrequency, NetStandard infeedStandard, int infeedAltitude, int airTemperatureLoad)
        {
            var selectionFailureReasons = CheckSinamicsForInfeed(sinamicsMlfb, sinamicsVoltage, sinamicsFrequency, sinamicsPoleCount, sinamicsMaxAltitude, infeedVoltage, infeedFrequency, infeedStandard, infeedAltitude);

            // A load air temperature above the drive's maximum adds a reason but does not stop the
            // other checks.
            if (sinamicsMaxTemperature < airTemperatureLoad)
            {
                selectionFailureReasons.AddReason(ReasonNoResult.TemperatureNotSupportedByProductGroup, PmdProductGroup.PmdSinamicsProtDev.GetDescription(), airTemperatureLoad);
            }

            // Only pole counts 1 and 3 are accepted; any other count, e.g. 2, adds
            // PhaseConnectionNotSupported.
            switch (sinamicsPoleCount)
            {
                case 1:
                    break;
                case 3:
                    break;
                default:
                    selectionFailureReasons.AddReason(ReasonNoResult.PhaseConnectionNotSupported, PmdProductGroup.PmdSinamicsProtDev.GetDescription(), sinamicsPoleCount);
                    break;
            }

            return selectionFailureReasons;
        }

        /// <summary>
        /// Static and shared: the PMD search runs on a cache miss, and under concurrent calls
        /// ConcurrentDictionary.GetOrAdd may run the factory more than once while storing only one
        /// result.
        /// </summary>
        public static IList<string> GetAssignmentTableEntries(MlfbRegex sinamicsMlfb)
        {
            if (sinamicsMlfb == null)
            {
                throw new ArgumentNullException(nameof(sinamicsMlfb));
            }

            return m_SinamicsMlfbToAssignmentTableEntries.GetOrAdd(sinamicsMlfb, a =>
                PmdHelper.GetAllMlfbsMatchingPmdValues(Pmds.SinamicsProtDev.SinamicsVfdMlfb, a, true));
        }

        /// <summary>
        /// Unlike the drive lookup, this search is not cached and runs on every call.
        /// </summary>
        public IList<string> GetAssignmentTableEntriesForProtDevs(string protDevMlfbBase)
        {
            if (protDevMlfbBase == null)
            {
                throw new ArgumentNullException(nameof(protDevMlfbBase));
            }

            return PmdHelper.GetAllMlfbsMatchingPmdValues(Pmds.SinamicsProtDev.SinamicsProtDevMlfb, protDevMlfbBase, true);
        }

        /// <summary>
        /// Walks each table row of the drive and keeps protection-device MLFBs that match the given
        /// pattern, voltage, phase connection, standard, breaking capacity and current window;
        /// returns them without dashes and, through the out parameter, maps each to the first table
        /// row that produced it.
        /// </summary>
        public IList<string> CreateProtectionDeviceSearchSpace(MlfbRegex sinamicsMlfb, MlfbRegex protDevMlfbRegex, NetStandard standard, Poles poles, double ik3max, double ik1max, BaseNetVoltage netVoltage, double lineSideCurrent, bool doUnitTest, ICpdBackendServiceContainer services, out IReadOnlyDictionary<string, string> protDevMlfbToEntryId)
        {
            if (sinamicsMlfb == null)
            {
                throw new ArgumentNullException(nameof(sinamicsMlfb));
            }

            if (netVoltage == null)
            {
                throw new ArgumentNullException(nameof(netVoltage));
            }

            if (protDevMlfbRegex == null)
            {
                throw new ArgumentNullException(nameof(protDevMlfbRegex));
            }

            var protDevMlfbs = new List<string>();
            var internalProtDevEntriesMap = new Dictionary<string, string>();

            var tableEntries = GetAssignmentTableEntries(sinamicsMlfb);
            var deviceProvider = DeviceProviderFactory.CreateDeviceProvider(protDevMlfbRegex, services);
            // Both the provider and the device data for the protection-device type are required,
            // so a type without either stops the whole search with an exception.
            if (deviceProvider == null)
            {
                throw new InvalidOperationException($"device type {protDevMlfbRegex.DashedWithTerminals} not supported as SINAMICS protection device (no DeviceProvider)");
            }
            var deviceData = DeviceDataFactory.CreateDeviceData(protDevMlfbRegex);
            if (deviceData == null)
            {
                throw new InvalidOperationException($"device type {protDevMlfbRegex.DashedWithTerminals} not supported as SINAMICS protection device (no DeviceData)");
            }
            // The requested protection-device pattern is used as a regular expression against each
            // row's dashed pattern without terminals.
            var mlfbToSearch = new Regex(protDevMlfbRegex);
            // Three-pole and three-pole-with-neutral both count as a three-pole connection for the
            // row match below.
            var isThreePoleConnection = poles == Poles.ThreePlusNeutral || poles == Poles.Three;
            foreach (var entry in tableEntries)
            {
                var table = new SinamicsProperties(entry);
                // Rows without a protection-device pattern cannot yield candidates.
                if (table.ProtDevMlfbRegEx == null) continue;
                if (!table.HasSupportedVoltageRange(netVoltage, poles)) continue;
                // Rows whose minimum line-side current for this voltage and connection is zero or
                // negative are skipped by the test that follows.
                double linesideCurrentMinimum = table.GetLineSideCurrent(netVoltage, poles);
                if (!(linesideCurrentMinimum <= 0d))
                {
                    // A three-phase or one-or-three-phase table entry is what a three-pole or
                    // three-pole-with-neutral connection has to match. The two flags must be equal
                    // for an entry to count.
                    var isSinamivTableThreePoleConnection = table.PhaseCount == PhasesSinamicsProtDevices.Three || table.PhaseCount == PhasesSinamicsProtDevices.OneOrThree;
                    if (mlfbToSearch.IsMatch(table.ProtDevMlfbRegEx.DashedWithoutTerminals) && isThreePoleConnection == isSinamivTableThreePoleConnection && standard == table.Standard)
                    {
                        // ik3max is the default; for three-pole connections the value is replaced
                        // by ik1max, and the chosen value is compared with the row's breaking
                        // capacity below.
                        var ikForDevice = ik3max;
                        if (poles == Poles.ThreePlusNeutral || poles == Poles.Three)
                        {
                            ikForDevice = ik1max;
                        }

                        // The command-line switch is read for each matching row and decides the
                        // lookup mode of both article searches.
                        var useCpdPmdMlfbsMode = Siemens.Dalrilin.CPD.Common.Utility.HasCommandLineArg("-UseCpdPmdMlfbs", false, true);
                        // The first article found supplies the medium rated current; with no
                        // articles it stays -1 and the gate below rejects the row.
                        var mlfbsMlfb = DeviceProvider.FindArticlesForMlfbRegex(table.ProtDevMlfbRegEx, doUnitTest, useCpdPmdMlfbsMode, services);
                        var linesideCurrentMedium = -1.0;
                        if (mlfbsMlfb.Count > 0)
                        {
                            linesideCurrentMedium = deviceData.GetRatedCurrent(mlfbsMlfb[0].UndashedWithoutTerminals);
                        }

                        // get the factor between the device with the minimum rated current and the device of the {minimum/medium/maximum} rated current
                        var ratioDeviceCurrentPossibleToCurrentMediumOfTable = linesideCurrentMedium / linesideCurrentMinimum;

                        // Lower bound for the requested current: with the minimum of 10 A,
                        // currents from 5 A upward pass.
                        var ratioLinesideCurrentPossibleToLinesideCurrentMinimumOfTable
                            = linesideCurrentMinimum / RatioMaxToMinLineSideCurrent;
                        // Three gates: an article was found, the requested current reaches half
                        // the row minimum, and the IEC breaking capacity at this voltage and pole
                        // setup is at least the chosen short-circuit current.
                        if (linesideCurrentMedium > 0 &&
                        lineSideCurrent >= ratioLinesideCurrentPossibleToLinesideCurrentMinimumOfTable &&
                        GetBreakingCapacityIec(entry, (int)netVoltage, poles) >= ikForDevice)
                        {
                            // A requested current below the row minimum widens the candidates to
                            // similar devices of any rated current, so smaller devices can be
                            // found.
                            if (lineSideCurrent < linesideCurrentMinimum)
                            {
                                mlfbsMlfb = deviceProvider.GetSimilarDevicesWithAnyCurrent(table.ProtDevMlfbRegEx, doUnitTest, useCpdPmdMlfbsMode);
                            }

                            // E.g. requested 8 A and ratio 1.6 give a limit of 12.8 A; with the
                            // 0.5 % tolerance devices rated 12.736 A to 16.08 A (medium 16 A) are
                            // kept.
                            var limit = lineSideCurrent * ratioDeviceCurrentPossibleToCurrentMediumOfTable;
                            IList<MlfbRegex> filteredMlfbs = new List<MlfbRegex>();
                            // allow a change of .5% due to numerical instability

                            foreach (var m in mlfbsMlfb)
                            {
                                var ratedCurrent = deviceData.GetRatedCurrent(m.UndashedWithoutTerminals);
                                if (ratedCurrent >= limit * 0.995 && ratedCurrent <= linesideCurrentMedium * 1.005)
                                {
                                    filteredMlfbs.Add(m);
                                }
                            }
                            // Survivors are deduplicated across rows and, for flagged 3VA rows,
                            // limited to switch disconnectors.
                            FilterForSpecialProperties(filteredMlfbs, table, entry, protDevMlfbs, internalProtDevEntriesMap);
                        }
                    }
                }
            }
            // The map is assigned only on a normal return; an exception above leaves the caller
            // without it.
            protDevMlfbToEntryId = internalProtDevEntriesMap;
            return protDevMlfbs;
        }
        
        /// <summary>
        /// Only pairs with the same phase count are tested and the loop stops at the first
        /// inclusive range that holds, e.g. phase count 3 and 400 V pass a 3-phase pair of 380–480
        /// V.
        /// </summary>
        public bool IsSupportedByAssignementTable(MlfbRegex sinamicsMlfb, NetStandard netStandard, int voltage, int phaseCount)
        {
            var voltagesAndPhaseCounts = GetSupportedVoltagesAndPhaseCounts(sinamicsMlfb, netStandard);

            var found = false;
            for (var i = 0; !found && i < voltagesAndPhaseCounts.Count; i++)
            {
                if (phaseCount == voltagesAndPhaseCounts[i].PhaseCount)
                {
                    found = voltagesAndPhaseCounts[i].MinVoltage <= voltage && voltage <= voltagesAndPhaseCounts[i].MaxVoltage;
                }
            }

            return found;
        }
        
        /// <summary>
        /// Returns an empty array without touching the cache for an empty MLFB, a null voltage or
        /// an effective voltage of 0; otherwise it builds or reuses the cached list for this MLFB
        /// and standard and filters it by voltage on every call.
        /// </summary>
        public IList<SinamicsProperties> GetSupportedEntries(MlfbRegex sinamicsMlfb, NetStandard netStandard,
            BaseNetVoltage infeedVoltage, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (string.IsNullOrEmpty(sinamicsMlfb) || infeedVoltage == null || infeedVoltage.EffectiveVoltage == 0)
                return Array.Empty<SinamicsProperties>();

            // The cache key is the MLFB together with the net standard, so each standard keeps
            // its own cached list. Cancellation inside the factory throws before anything is stored.
            var allProperties = m_PartialSinamicsMlfbToProperties.GetOrAdd($"{(string)sinamicsMlfb}|{netStandard}", (m, tuple) =>
            {
                // A cancellation thrown inside the factory leaves nothing stored, so a later call
                // builds the list again.
                cancellationToken.ThrowIfCancellationRequested();

                var tableEntries = GetAssignmentTableEntries(sinamicsMlfb);
                var allProperties = new List<SinamicsProperties>();
                foreach (var entry in tableEntries)
                {
                    var phaseCount = PhasesSinamicsProtDevices.None;
                    GetNamedEnumFromPmd(entry, PmdName.SinamicsCountPhase,
                        ref phaseCount);
                    
                    cancellationToken.ThrowIfCancellationRequested();

                    var minVoltage = GetNamedIntFromPmd(PmdProductGroup.PmdSinamicsProtDev, entry,
                        PmdName.MinVoltage);
                    var maxVoltage = GetNamedIntFromPmd(PmdProductGroup.PmdSinamicsProtDev, entry,
                        PmdName.MaxVoltage);
                    var voltage = GetNamedIntFromPmd(PmdProductGroup.PmdSinamicsProtDev, entry,
                        PmdName.SinamicsRatedPower);
                    var linesideCurrentMin = GetNamedDoubleFromPmd(PmdProductGroup.PmdSinamicsProtDev, entry,
                        PmdName.SinamicsInputCurrentOnePhase);
                    var linesideCurrentMed = GetNamedDoubleFromPmd(PmdProductGroup.PmdSinamicsProtDev, entry,
                        PmdName.SinamicsInputCurrentThreePhase);
                    var linesideCurrentMax = GetNamedDoubleFromPmd(PmdProductGroup.PmdSinamicsProtDev, entry,
                        PmdName.SinamicsProtDeviceRatedCurrent);
                    var mlfb = GetNamedStringFromPmd(PmdProductGroup.PmdSinamicsProtDev, entry,
                        PmdName.SinamicsVfdMlfb);
                    var protDevMlfb = GetNamedStringFromPmd(PmdProductGroup.PmdSinamicsProtDev, entry,
                        PmdName.SinamicsProtDevMlfb);
                    var sinamicsType = GetNamedStringFromPmd(PmdProductGroup.PmdSinamicsProtDev, entry,
                        PmdName.SinamicsSize);
                    var standard = NetStandard.None;
                    GetNamedEnumFromPmd(entry, PmdName.SinamicsNorm, ref standard);

                    // Rows with no drive MLFB, a non-positive maximum voltage, a phase count not
                    // above zero or a different standard are left out.
                    if (mlfb.Length <= 0 || maxVoltage <= 0 || phaseCount <= 0 || standard != tuple.netStandard)
                        continue;

                    var voltagePair = new SinamicsProperties(entry, mlfb, protDevMlfb, standard, voltage, minVoltage, maxVoltage,
                        phaseCount, linesideCurrentMin, linesideCurrentMed, linesideCurrentMax, sinamicsType);
                    allProperties.Add(voltagePair);
                }

                // Ordinal sort by type puts rows of one type next to each other, because the merge
                // below compares only neighbours.
                allProperties.Sort((x, y)
                    => string.CompareOrdinal(x.SinamicType, y.SinamicType));
                //remove double values
                for (var i = allProperties.Count - 2; i >= 0; --i)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    // Walking backwards from the second-to-last item means RemoveAt(i + 1) never
                    // shifts an unvisited index; e.g. [A, A', B] compares A' with B, then merges
                    // A' into A, so the kept item carries both entry-id sets.
                    if (allProperties[i].HasEqualDeviceProperties(allProperties[i + 1]))
                    {
                        allProperties[i].AddEntryIds(allProperties[i + 1].EntryIds);
                        allProperties.RemoveAt(i + 1);
                    }
                }

                return allProperties;
            }, (this, netStandard, cancellationToken));

            // Voltage filtering is done on the cached list each call and yields a new list, so the
            // cache itself is never filtered.
            return FilterAllPropertiesForSupportedVoltage(netStandard, infeedVoltage, allProperties);
        }
        
        /// <summary>
        /// Builds distinct (min, max, phase count) pairs for rows of the given standard; a
        /// OneOrThree row gives a 1-phase and a 3-phase pair, a Two row throws, and other values
        /// give none.
        /// </summary>
        public IList<VoltagePhaseCountPair> GetSupportedVoltagesAndPhaseCounts(MlfbRegex sinamicsMlfb, NetStandard netStandard)
        {
            if (sinamicsMlfb == null)
            {
                throw new ArgumentNullException(nameof(sinamicsMlfb));
            }
            
            var supportedVoltagesAndPhaseCounts = new List<VoltagePhaseCountPair>();
            var tableEntries = GetAssignmentTableEntries(sinamicsMlfb);
            foreach (var entry in tableEntries)
            {
                var entryNetStandard = NetStandard.None;
                GetNamedEnumFromPmd(entry, PmdName.SinamicsNorm, ref entryNetStandard);
                if (entryNetStandard == netStandard)
                {
                    var minVoltage = GetNamedIntFromPmd(PmdProductGroup.PmdSinamicsProtDev, entry, PmdName.MinVoltage);
                    var maxVoltage = GetNamedIntFromPmd(PmdProductGroup.PmdSinamicsProtDev, entry, PmdName.MaxVoltage);
                    var phaseCount = PhasesSinamicsProtDevices.None;
                    GetNamedEnumFromPmd(entry, PmdName.SinamicsCountPhase, ref phaseCount);

                    var phaseCounts = new List<int>();

                    switch (phaseCount)
                    {
                        case PhasesSinamicsProtDevices.One:
                            phaseCounts.Add(1);
                            break;
                        case PhasesSinamicsProtDevices.Two:
                            throw new InvalidOperationException("2 phase is currently not supported for SINAMICS");
                        case PhasesSinamicsProtDevices.Three:
                            phaseCounts.Add(3);
                            break;
                        case PhasesSinamicsProtDevices.OneOrThree:
                            phaseCounts.Add(1);
                            phaseCounts.Add(3);
                            break;
                        default:
                            break;
                    }

                    foreach (var phaseCountEntry in phaseCounts)
                    {
                        var voltagePair = new VoltagePhaseCountPair(minVoltage, maxVoltage, phaseCountEntry);
                        // Pairs with a non-positive voltage or a phase count not above zero are
                        // dropped, and a pair already listed is not added twice.
                        if (minVoltage > 0 && maxVoltage > 0 && phaseCount > 0
                            && !supportedVoltagesAndPhaseCounts.Contains(voltagePair))
                        {
                            supportedVoltagesAndPhaseCounts.Add(voltagePair);
                        }
                    }
                }
            }

            return supportedVoltagesAndPhaseCounts;
        }

        /// <summary>
        /// Returns false with currentDerated 0 above MaximumAltitude; otherwise true, e.g. 100 A at
        /// 1800 gives 0.8 × 10 % = 8 % less, so 92 A, and at 1000 or less the current is unchanged.
        /// </summary>
        public bool TryGetLinesideCurrentDerated(double current, int altitude, int ambientTemperature, out double currentDerated, out bool additionalMeasures)
        {
            bool result = false;
            currentDerated = 0d;
            additionalMeasures = false;
            if (altitude <= MaximumAltitude)
            {
                if (altitude > AltitudeRequiringMeasures)
                    additionalMeasures = true;
                
                if (altitude > MaxInstallationAltitudeWithoutDerating)
                {
                    var exceedingAltitudeInKm = (altitude - MaxInstallationAltitudeWithoutDerating) / 1000d;
                    var relativeCurrent = 1d - exceedingAltitudeInKm * (DeratingCurrentPercentPer1000m / 100d);
                    currentDerated = current * relativeCurrent;
                    result = true;
                }
                else
                {
                    result = true;
                    currentDerated = current;
                }
            }
            return result;
        }

        /// <summary>
        /// True when any protection-device MLFB value in the PMD data matches the given MLFB.
        /// </summary>
        public static bool IsSinamicsProtectionMlfb(string mlfb)
        {
            return PmdHelper.GetAllMatchingItems(Pmds.SinamicsProtDev.SinamicsProtDevMlfb, mlfb, PmdHelper.ReturnItemType.Value, true).Any();
        }

        /// <summary>
        /// An overload taking an MLFB, not an override of object.ToString.
        /// </summary>
        public string ToString(string mlfb)
        {
            return "Debug Sinamics: " + mlfb;
        }

        /// <summary>
        /// A OneOrThree entry is tested for both 1 and 3 poles, so it can appear twice in the
        /// result when both effective voltages fit; entries with any other phase count are not
        /// added.
        /// </summary>
        private static IList<SinamicsProperties> FilterAllPropertiesForSupportedVoltage(NetStandard netStandard, BaseNetVoltage infeedVoltage, List<SinamicsProperties> allProperties)
        {
            var supportedEntries = new List<SinamicsProperties>();
            foreach (var properties in allProperties)
            {
                // filter for supported voltages:
                if (properties.PhaseCount == PhasesSinamicsProtDevices.OneOrThree)
                {
                    // for 1 phase the line-to-line voltage is used
                    AddIfVoltageFitsForPhaseCount(netStandard, infeedVoltage, supportedEntries, properties, 1);
                    // for 3 phase the line-to-line voltage is used
                    AddIfVoltageFitsForPhaseCount(netStandard, infeedVoltage, supportedEntries, properties, 3);
                }
                else if (properties.PhaseCount == PhasesSinamicsProtDevices.Three)
                {
                    // for 3 phase the line-to-line voltage is used
                    AddIfVoltageFitsForPhaseCount(netStandard, infeedVoltage, supportedEntries, properties, 3);
                }
                else if (properties.PhaseCount == PhasesSinamicsProtDevices.One)
                {
                    // for 1 phase the line-to-line voltage is used
                    AddIfVoltageFitsForPhaseCount(netStandard, infeedVoltage, supportedEntries, properties, 1);
                }
            }

            return supportedEntries;
        }

        /// <summary>
        /// For 3VA rows flagged for the 3SY7 selection, only devices whose 3VA application is
        /// switch disconnector pass; a device already in the list is skipped, and the map keeps the
        /// first row seen for each device.
        /// </summary>
        private void FilterForSpecialProperties(IList<MlfbRegex> filteredMlfbs, SinamicsProperties table, string entry, List<string> protDevMlfbs, Dictionary<string, string> internalProtDevEntriesMap)
        {
            var diazedApplication = false;
            // the 3VA checks against the 3VA application, because both 3RV Sizes S6 and S10 are interchangeable
            if (table.ProtDevMlfbRegEx.DashedWithoutTerminals.StartsWith("3VA"))
            {
                diazedApplication = GetNamedBoolFromPmd(entry, PmdName.ProtDev_3SY7_Selection_NUD);
            }
            foreach (var m in filteredMlfbs)
            {
                // Dashes are removed so the lookup matches the dash-free strings already stored in
                // the list.
                var mlfbWithoutTerm = ((string)m).Replace("-", "", StringComparison.InvariantCulture);
                if (!protDevMlfbs.Contains(mlfbWithoutTerm))
                {
                    var application = Application3VA.None;
                    if (diazedApplication)
                    {
                        GetNamedEnumFromPmd(PmdProductGroup.Pmd3VA, mlfbWithoutTerm, PmdName.Application, ref application);
                    }

                    if (!diazedApplication || application == Application3VA.SwitchDisconnector)
                    {
                        protDevMlfbs.Add(mlfbWithoutTerm.Replace("-", "", StringComparison.InvariantCulture));
                        internalProtDevEntriesMap.TryAdd(mlfbWithoutTerm, entry);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the entry when the effective voltage for the pole count lies inside its inclusive
        /// range and the standards agree, e.g. 400 V fits 380–480 V.
        /// </summary>
        private static void AddIfVoltageFitsForPhaseCount(NetStandard netStandard, BaseNetVoltage infeedVoltage, List<SinamicsProperties> supportedEntries, SinamicsProperties property, int poleCount)
        {
            var voltage = infeedVoltage.GetEffectiveVoltage(poleCount);
            if (property.MinVoltage <= voltage && voltage <= property.MaxVoltage && netStandard == property.Standard)
                supportedEntries.Add(property);
        }
    }
}
