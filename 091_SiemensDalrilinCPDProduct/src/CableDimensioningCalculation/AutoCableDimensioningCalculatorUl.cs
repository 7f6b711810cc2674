/*
 * Recalculates cable dimensioning for UL load feeder groups and writes each outcome to the
 * feeder's status and stored results. The groups come either from a graph change set or from a
 * list of feeders. OnChange gathers groups from changed load feeders, from load feeders whose
 * devices were created, and from groups inside changed infeeds. It removes duplicates, may show
 * the UL disclaimer, then runs the shared per-group loop. CalculateFeeders feeds the same loop
 * without a change set, so no statistics are recorded on that path. Groups in the graph helper's
 * set of first-loaded UL load feeder groups are skipped once and dropped from that set.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.CableDimensioningCalculation
{
    /// <summary>
    /// Auto calculate cable dimensioning of changes graph elements.
    /// </summary>
    public class AutoCableDimensioningCalculatorUl : IChangeTrackingListener
    {
        private readonly ICpdMainCircuitEnvironmentUl m_MainCircuitEnvironment;
        private readonly ICpdStatistics m_Statistics;
        private readonly ICableDimensioningHelperUl m_CableDimensioningHelper;
        private readonly ICpdDataProvider m_DataProvider;
        private readonly CommonInterfaces.IGraphHelper m_GraphHelper;
        private readonly IDisclaimerService m_DisclaimerService;

        public AutoCableDimensioningCalculatorUl(
            ICpdMainCircuitEnvironmentUl mainCircuitEnvironment,
            ICpdStatistics statistics,
            ICableDimensioningHelperUl cableDimensioningHelper,
            ICpdDataProvider dataProvider,
            CommonInterfaces.IGraphHelper graphHelper,
            IDisclaimerService disclaimerService)
        {
            m_MainCircuitEnvironment = mainCircuitEnvironment;
            m_Statistics = statistics;
            m_CableDimensioningHelper = cableDimensioningHelper;
            m_DataProvider = dataProvider;
            m_GraphHelper = graphHelper;
            m_DisclaimerService = disclaimerService;
        }

        public void OnChange(GraphChangeSet changes)
        {
            var sw = Stopwatch.StartNew();
            // Each changed infeed contributes those of its child groups that are extensible
            // groups. They are merged with the load feeder changes below, so feeders under an
            // edited infeed are recalculated too.
            var infeedGroupsWithCreatedLoadFeeders = m_GraphHelper.GetInfeedChanges<UL>(changes)
                .SelectMany(infeedGroup => infeedGroup.GetGroups()).OfType<IReadOnlyExtensibleGroup>();

            var loadFeederCreatedDeviceChanges = m_GraphHelper.GetLoadFeederCreatedDeviceChanges<UL>(changes);
            // Distinct stops a group that arrives through several of these sources from being
            // calculated twice in one pass.
            var loadFeeders = m_GraphHelper.GetLoadFeederChanges<UL>(changes).Concat(loadFeederCreatedDeviceChanges).Concat(infeedGroupsWithCreatedLoadFeeders).Distinct();

            // The disclaimer appears only when three things hold: devices were created in a load
            // feeder, the disclaimer has not been shown for UL yet, and no first-loaded groups are
            // still waiting to be skipped.
            if (loadFeederCreatedDeviceChanges.Any() && !m_DisclaimerService.WasDisclaimerShownUl && m_GraphHelper.FirstLoadedUlLoadFeederGroups.IsEmpty())
            {
                m_DisclaimerService.ShowDisclaimerForUl();
            }

            CalculateCableDimensioning(loadFeeders, changes);
            sw.Stop();
            CPDLogger.Debug($"{nameof(AutoCableDimensioningCalculatorUl)} took {sw.Elapsed}");
        }

        public virtual void CalculateFeeders(IEnumerable<IFeederUl> feeders)
        {
            // Feeders without a load feeder group are dropped, and the null change set tells the
            // loop not to record statistics.
            var loadFeeders = feeders.Select(x => x.LoadFeederGroup).Where(loadFeederGroup => loadFeederGroup != null);

            CalculateCableDimensioning(loadFeeders, null);
        }

        private void CalculateCableDimensioning(IEnumerable<IReadOnlyExtensibleGroup> loadFeederChanges, GraphChangeSet allChanges)
        {
            foreach (var loadFeederGroup in loadFeederChanges)
            {
                // A group is skipped only on its first appearance after loading. Removing it from
                // the set means a later change to the same group is calculated normally.
                if (m_GraphHelper.FirstLoadedUlLoadFeederGroups.Contains(loadFeederGroup))
                {
                    //skip load feeders that were just loaded into the graph from storage
                    m_GraphHelper.FirstLoadedUlLoadFeederGroups.Remove(loadFeederGroup);
                    continue;
                }

                // Failed and an empty result are the defaults kept when the load or feeder is
                // missing. A feeder without a load therefore still gets marked Failed below.
                var calculationState = CableDimensioningProjectTreeStatus.Failed;
                var tempSavingResult = new CableDimensioningSavingResultUl();
                var electricalLoad = m_MainCircuitEnvironment.GetElectricalLoads(loadFeederGroup).FirstOrDefault();
                var feeder = m_MainCircuitEnvironment.GetFeeders(loadFeederGroup).FirstOrDefault();
                var infeed = m_MainCircuitEnvironment.GetInfeeds(loadFeederGroup).FirstOrDefault();

                if (electricalLoad != null && feeder != null)
                {
                    // Pending is set before calculating, so the status shows the running
                    // calculation until UpdateResult replaces it.
                    m_MainCircuitEnvironment.SetPending(feeder, CableDimensioningProjectTreeStatus.CalculationGuid);

                    // The state counts as Ok when TryCalculate succeeds. Even if it returns false,
                    // the state is Ok when both the outside and inside statuses in its result are
                    // Ok.
                    if (m_CableDimensioningHelper.TryCalculate(electricalLoad, feeder, infeed, out tempSavingResult) ||
                        (tempSavingResult.OutsideCalculationStatus == CalculationStatus.Ok && tempSavingResult.InsideCalculationStatus == CalculationStatus.Ok))
                    {
                        calculationState = CableDimensioningProjectTreeStatus.Ok;
                    }
                }

                // Results are written only for feeders; a group without a feeder is left
                // untouched.
                if (feeder != null)
                {
                    m_MainCircuitEnvironment.UpdateResult(feeder, calculationState.Guid, calculationState);
                    m_DataProvider.SetCalculationResults(feeder, tempSavingResult);
                    RecordResultIfCalculateButtonClicked(loadFeederGroup.GetName(), feeder, electricalLoad, infeed, tempSavingResult, allChanges);
                }
            }
        }

        private void RecordResultIfCalculateButtonClicked(string loadFeederName, IFeederUl feeder, IElectricalLoadUl load, IInfeedUl infeed, CableDimensioningSavingResultUl cableDimensioningResult, GraphChangeSet changes)
        {
            // Null changes means the call came through CalculateFeeders, which records nothing.
            if (changes == null)
            {
                return;
            }

            var createdLoadFeeders = m_GraphHelper.GetLoadFeedersCreatedThroughCalculate<UL>(changes);
            var areLoadFeedersCreated = createdLoadFeeders?.Any() ?? false;

            // Statistics are recorded only when the change set holds load feeders created through
            // Calculate; a null result from the helper counts as none.
            if (areLoadFeedersCreated)
            {
                var createdArticleIds = m_GraphHelper.GetCreatedArticles(changes);
                // Only created articles that have a device count. Their Mlfb values are joined
                // with commas, so two such articles give "A,B".
                var createdMotorStarterIds = createdArticleIds.Where(article => article.GetDevice() != null);
                var motorStarterIdsString = string.Join(",", createdMotorStarterIds.Select(article => article.Mlfb));

                m_Statistics.RecordClickedCalculate(
                    motorStarterIdsString,
                    cableDimensioningResult,
                    loadFeederName,
                    feeder,
                    load,
                    infeed);
            }
        }
    }
}
