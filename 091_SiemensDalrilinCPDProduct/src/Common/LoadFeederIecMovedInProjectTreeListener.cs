/*
 * IEC variant of the load-feeder move listener: the base class detects moves and pastes between
 * infeed groups, and this class supplies infeed settings through the infeed helper. Settings are
 * serialized as SerializableInfeedIecSettings into the copy or cut state string. When pasting,
 * they are rebuilt as InfeedIecSettings so that each affected feeder gets an
 * infeed-settings-changed event from the old settings to the target infeed's settings.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Common
{
    public class LoadFeederIecMovedInProjectTreeListener : LoadFeederMovedInProjectTreeListenerBase
    {
        private readonly IInfeedIecHelper m_InfeedHelper;

        /// <summary>
        /// Fixed GUID string; the base class puts it at the start of the clipboard state and finds
        /// pasted state by it.
        /// </summary>
        public override string ListenerId { get; } = new Guid("4213265E-321B-4359-B96C-8FEB6B879CC9").ToString();

        public LoadFeederIecMovedInProjectTreeListener(ICpdMainCircuitEnvironments mainCircuitEnvironments, ICpdStatistics statistics, IInfeedIecHelper infeedHelper, IHybridStarterHelper hybridStarterHelper, ICpdAssistant cpdAssistant)
            : base(statistics, mainCircuitEnvironments, hybridStarterHelper, new IEC(), cpdAssistant)
        {
            m_InfeedHelper = infeedHelper;
        }

        protected override string GetSerializedInfeedSettings(IReadOnlyGroup loadFeederGroup)
        {
            var infeedSettings = m_InfeedHelper.GetInfeedSettings(loadFeederGroup);
            return Utility.SerializeToString(new SerializableInfeedIecSettings(infeedSettings));
        }

        /// <summary>
        /// Old settings are read once from the source infeed group for all moved feeders, and only
        /// the first IEC feeder of each load-feeder group gets the event.
        /// </summary>
        protected override void RaiseInfeedSettingsChangedForMovedLoadFeeders(IEnumerable<IReadOnlyGroup> movedLoadFeederGroups, IReadOnlyGroup targetInfeedGroup, IReadOnlyGroup sourceInfeedGroup, IGraph graph)
        {
            var oldInfeedSettings = m_InfeedHelper.GetInfeedSettings(sourceInfeedGroup);
            var newInfeedModel = m_InfeedHelper.GetInfeedFromInfeedGroup(targetInfeedGroup);

            foreach (var loadFeederGroup in movedLoadFeederGroups.EmptyIfNull())
            {
                var feeder = MainCircuitEnvironments.Iec.GetFeeders(loadFeederGroup).FirstOrDefault();
                m_InfeedHelper.RaiseInfeedSettingsChanged(feeder, oldInfeedSettings, newInfeedModel.InfeedSettings, graph);
            }
        }

        protected override void RaiseInfeedSettingsChangedForCopyPastedLoadFeeders(IEnumerable<IReadOnlyGroup> movedLoadFeederGroups, IReadOnlyGroup targetInfeedGroup, string sourceInfeedSettingSerialized, IGraph graph)
        {
            var deserializeFromString = Utility.DeserializeFromString<SerializableInfeedIecSettings>(sourceInfeedSettingSerialized);
            var infeedModel = m_InfeedHelper.GetInfeedFromInfeedGroup(targetInfeedGroup);
            // When deserialization yields null, no feeder is updated and no event is raised.
            if (deserializeFromString != null)
            {
                foreach (var loadFeederGroup in movedLoadFeederGroups.EmptyIfNull())
                {
                    var feeder = MainCircuitEnvironments.Iec.GetFeeders(loadFeederGroup).FirstOrDefault();
                    if (feeder != null)
                    {
                        // Stores the pasted group's id on the feeder before raising the event with
                        // settings rebuilt from the copied source.
                        feeder.SetProperty(Constants.LoadFeederGroupIdKey, loadFeederGroup.Id, graph);
                        m_InfeedHelper.RaiseInfeedSettingsChanged(feeder, new InfeedIecSettings(deserializeFromString), infeedModel.InfeedSettings, graph);
                    }
                }
            }
        }
    }
}
