/*
 * Raises an infeed settings change when load feeders are moved or copy-pasted in the project tree,
 * from the old infeed's settings to the new infeed's. The base class gets a new UL instance, and
 * this class supplies the infeed-specific parts through the infeed helper. On a move, both
 * settings are read from live infeed groups. On a copy-paste, the source settings come from a
 * string that GetSerializedInfeedSettings produced earlier, because only the target infeed group
 * is passed in. Both paths end in RaiseInfeedSettings, which notifies one feeder or load for each
 * moved group.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Common
{
    public class LoadFeederUlMovedInProjectTreeListener :
        LoadFeederMovedInProjectTreeListenerBase
    {
        private readonly IInfeedUlHelper m_InfeedHelper;

        /// <summary>
        /// A fixed GUID, so the listener has the same identifier on every run.
        /// </summary>
        public override string ListenerId { get; } =
            new Guid("404C33EA-FEF7-47D6-94B1-770CB497C304").ToString();

        public LoadFeederUlMovedInProjectTreeListener(ICpdMainCircuitEnvironments mainCircuitEnvironments,
                                                      ICpdStatistics statistics,
                                                      IInfeedUlHelper infeedHelper,
                                                      IHybridStarterHelper hybridStarterHelper,
                                                      ICpdAssistant cpdAssistant) :
            base(statistics, mainCircuitEnvironments, hybridStarterHelper, new UL(), cpdAssistant)
        {
            m_InfeedHelper = infeedHelper;
        }
        protected override string GetSerializedInfeedSettings(IReadOnlyGroup loadFeederGroup)
        {
            // Wraps the helper's settings in SerializableInfeedUlSettings, the same type that
            // RaiseInfeedSettingsChangedForCopyPastedLoadFeeders deserializes and turns back into
            // settings.
            return Utility.SerializeToString(
                new SerializableInfeedUlSettings(m_InfeedHelper.GetInfeedSettings(loadFeederGroup)));
        }

        protected override void RaiseInfeedSettingsChangedForMovedLoadFeeders(IEnumerable<IReadOnlyGroup> movedLoadFeederGroups, IReadOnlyGroup targetInfeedGroup, IReadOnlyGroup sourceInfeedGroup, IGraph graph)
        {
            var oldSettings = m_InfeedHelper.GetInfeedSettings(sourceInfeedGroup);
            var targetInfeed = m_InfeedHelper.GetInfeedFromInfeedGroup(targetInfeedGroup);
            RaiseInfeedSettings(movedLoadFeederGroups, graph, oldSettings, targetInfeed.InfeedSettings);
        }

        protected override void RaiseInfeedSettingsChangedForCopyPastedLoadFeeders(IEnumerable<IReadOnlyGroup> movedLoadFeederGroups, IReadOnlyGroup targetInfeedGroup, string sourceInfeedSettingSerialized, IGraph graph)
        {
            var oldSettings = Utility.DeserializeFromString<SerializableInfeedUlSettings>(sourceInfeedSettingSerialized);
            var newInfeed = m_InfeedHelper.GetInfeedFromInfeedGroup(targetInfeedGroup);
            // When deserialization yields null, no change is raised for any of the pasted groups.
            if (oldSettings != null)
            {
                RaiseInfeedSettings(movedLoadFeederGroups, graph, oldSettings.GetUlSettings(), newInfeed.InfeedSettings);
            }
        }

        private void RaiseInfeedSettings(IEnumerable<IReadOnlyGroup> movedLoadFeederGroups, IGraph graph, IInfeedUl sourceInfeedSettings, IInfeedUl targetInfeedSettings)
        {
            foreach (var group in movedLoadFeederGroups.EmptyIfNull())
            {
                // Only the first feeder of a group is notified, and a group without a feeder falls
                // back to its first electrical load.
                var loadFeeder = MainCircuitEnvironments.Ul.GetFeeders(group).FirstOrDefault();
                if (loadFeeder != null)
                {
                    // The feeder is stamped with its group id before the change is raised for it.
                    loadFeeder.SetProperty(Constants.LoadFeederGroupIdKey, group.Id, graph);
                    m_InfeedHelper.RaiseInfeedSettingsChanged(loadFeeder, sourceInfeedSettings, targetInfeedSettings, graph);
                }
                else
                {
                    var electricalLoad = MainCircuitEnvironments.Ul.GetElectricalLoads(group).FirstOrDefault();
                    // electricalLoad is passed on unchanged even when the group has no electrical
                    // load and it is null.
                    m_InfeedHelper.RaiseInfeedSettingsChanged(electricalLoad, sourceInfeedSettings, targetInfeedSettings, graph);
                }
            }
        }
    }
}
