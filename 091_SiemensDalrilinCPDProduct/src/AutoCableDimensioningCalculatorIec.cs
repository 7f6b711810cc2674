/*
 * Recalculates cable dimensioning for load-feeder groups, either in response to graph change sets
 * or for an explicit list of feeders. OnChange takes every IEC load-feeder group when global
 * settings changed; otherwise it takes the groups touched by the change set plus those whose
 * devices were created, and it may show the IEC disclaimer. For each group,
 * CalculateCableDimensioning skips groups that were just loaded, marks the feeder pending and runs
 * the helper. It then writes the status and the saved result back to the environment and the data
 * provider. Statistics are recorded only for runs driven by a change set that created load feeders
 * through Calculate.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CableDimensioning.Common.Exceptions;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;


namespace Siemens.Dalrilin.CPD.Product
{
    public class AutoCableDimensioningCalculatorIec : IChangeTrackingListener
    {
        private readonly ICableDimensioningHelperIec m_CableDimensioningHelper;
        private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironment;
        private readonly ICpdStatistics m_Statistics;
        private readonly ICpdDataProvider m_DataProvider;
        private readonly IGraphHelper m_GraphHelper;
        private readonly IDisclaimerService m_DisclaimerService;

        public AutoCableDimensioningCalculatorIec(ICpdMainCircuitEnvironmentIec mainCircuitEnvironment,
            ICpdStatistics statistics,
            ICableDimensioningHelperIec cableDimensioningHelper,
            ICpdDataProvider dataProvider,
            IGraphHelper graphHelper,
            IDisclaimerService disclaimerService)
        {
            m_CableDimensioningHelper = cableDimensioningHelper;
            m_Statistics = statistics;
            m_DataProvider = dataProvider;
            m_GraphHelper = graphHelper;
            m_DisclaimerService = disclaimerService;
            m_MainCircuitEnvironment = mainCircuitEnvironment;
        }

        public void OnChange(GraphChangeSet changes)
        {
            // The whole pass is timed and the elapsed time is logged at debug level.
            var watch = Stopwatch.StartNew();
            IEnumerable<IReadOnlyExtensibleGroup> groups;
            var settingsChanged = m_GraphHelper.CheckIfGlobalSettingsWereChanged(changes);
            if (settingsChanged)
            {
                groups = m_GraphHelper.GetAllLoadFeederGroupsInGraph<IEC>();
            }
            else
            {
                var loadFeederCreatedDeviceChanges = m_GraphHelper.GetLoadFeederCreatedDeviceChanges<IEC>(changes);
                // Distinct removes groups that appear in both sequences, so each group is
                // calculated once per change set.
                groups = m_GraphHelper.GetLoadFeederChanges<IEC>(changes).Concat(loadFeederCreatedDeviceChanges).Distinct();
                // The disclaimer is shown only when devices were created, it has not yet been
                // shown for IEC, and no freshly loaded groups are still waiting to be skipped.
                if (loadFeederCreatedDeviceChanges.Any() && 
                    !m_DisclaimerService.WasDisclaimerShownIec &&
                    m_GraphHelper.FirstLoadedLoadFeederGroups.IsEmpty())
                {
                    m_DisclaimerService.ShowDisclaimerForIec();
                }
            }
            CalculateCableDimensioning(groups, changes);

            watch.Stop();
            CPDLogger.Debug($"{nameof(AutoCableDimensioningCalculatorIec)} took {watch.Elapsed}");
        }

        /// <summary>
        /// Feeders without a load-feeder group are dropped. The null change set means no statistics
        /// are recorded for these runs.
        /// </summary>
        public virtual void CalculateFeeders(IEnumerable<IFeederIec> feeders)
        {
            var groups = feeders.Select(feeder => feeder.LoadFeederGroup).Where(loadFeederGroup => loadFeederGroup != null);
            CalculateCableDimensioning(groups, null);
        }

        private void CalculateCableDimensioning(IEnumerable<IReadOnlyExtensibleGroup> loadFeederChanges, GraphChangeSet allChanges)
        {
            foreach (var loadFeederGroup in loadFeederChanges)
            {
                // A freshly loaded group is skipped only the first time it appears; removing it
                // from the set means the next change to it is calculated. Its feeder result is not
                // updated on that skipped pass.
                if (m_GraphHelper.FirstLoadedLoadFeederGroups.Contains(loadFeederGroup))
                {
                    m_GraphHelper.FirstLoadedLoadFeederGroups.Remove(loadFeederGroup);
                    continue;
                }
                
                // These stay Failed when the load or the feeder is missing or the helper throws,
                // so Failed is what gets written below in those cases.
                var cableDimensioningStatus = CableDimensioningProjectTreeStatus.Failed;
                var cableDimensioningResult = CableDimensioningSavingResult.Failed;
                var load = m_MainCircuitEnvironment.GetElectricalLoads(loadFeederGroup).FirstOrDefault();
                var feeder = m_MainCircuitEnvironment.GetFeeders(loadFeederGroup).FirstOrDefault();
                var infeed = m_MainCircuitEnvironment.GetInfeeds(loadFeederGroup).FirstOrDefault();
                // The infeed may be null and is passed on to the helper as it is.
                if (load != null && feeder != null)
                {
                    m_MainCircuitEnvironment.SetPending(feeder, CableDimensioningProjectTreeStatus.CalculationGuid);
                    try
                    {
                        var success = m_CableDimensioningHelper.TryCalculate(load, feeder, infeed, out cableDimensioningResult);
                        cableDimensioningStatus = DetermineStatusFromResult(cableDimensioningResult, success);
                    }
                    catch (Exception exception)
                    {
                        // The exception is logged and not rethrown, so one failing group does not
                        // stop the loop over the others.
                        CPDLogger.Error(exception, "Error during cable dimensioning");
                    }
                }

                // Results are written whenever a feeder exists, even if the load was missing and
                // no calculation ran.
                if (feeder != null)
                {
                    m_MainCircuitEnvironment.UpdateResult(feeder, cableDimensioningStatus.Guid, cableDimensioningStatus);
                    m_DataProvider.SetCalculationResults(feeder, cableDimensioningResult);
                    RecordResultIfCalculateButtonClicked(loadFeederGroup.GetName(), feeder, load, infeed, cableDimensioningResult, allChanges);
                }
            }
        }

        /// <summary>
        /// Returns Ok when TryCalculate reported success, or, failing that, when both the outside
        /// and the inside calculation status are Ok. For example, success false with outside Ok and
        /// inside not Ok gives Failed.
        /// </summary>
        private static CableDimensioningProjectTreeStatus DetermineStatusFromResult(CableDimensioningSavingResult cableDimensioningResult, bool success)
        {
            var cableDimensioningStatus = CableDimensioningProjectTreeStatus.Failed;
            if (success || (cableDimensioningResult.OutsideCalculationStatus == CalculationStatus.Ok && cableDimensioningResult.InsideCalculationStatus == CalculationStatus.Ok))
            {
                cableDimensioningStatus = CableDimensioningProjectTreeStatus.Ok;
            }

            return cableDimensioningStatus;
        }

        private void RecordResultIfCalculateButtonClicked(string loadFeederName, IFeederIec feeder, IElectricalLoadIec load, IInfeedIec infeed, CableDimensioningSavingResult cableDimensioningResult, GraphChangeSet changes)
        {
            if (changes == null)
            {
                return;
            }

            // Statistics are sent only when the change set contains load feeders created through
            // Calculate. The Mlfb values of created articles that have a device are joined with
            // commas into one string.
            var loadFeederGroupsCreatedThroughCalculate = m_GraphHelper.GetLoadFeedersCreatedThroughCalculate<IEC>(changes);
            if (loadFeederGroupsCreatedThroughCalculate?.Any() == true)
            {
                var createdArticles = m_GraphHelper.GetCreatedArticles(changes);
                var createdDevicesAsString = string.Join(",",
                    createdArticles.Where(article => article.GetDevice() != null).Select(article => article.Mlfb));
                m_Statistics.RecordClickedCalculate(createdDevicesAsString, cableDimensioningResult, loadFeederName, feeder, load, infeed);
            }
        }
    }
}
