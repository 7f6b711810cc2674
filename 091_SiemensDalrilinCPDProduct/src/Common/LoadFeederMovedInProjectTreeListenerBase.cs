/*
 * Keeps load feeders consistent when their project-tree groups are copied, cut, pasted or moved.
 * OnCopy and OnCut return a semicolon-separated state string: listener id, flag and operation
 * GUID, optionally followed by serialized infeed settings and the source infeed id. OnPasted later
 * parses that string. Moves and pastes onto an infeed group update infeed settings through the
 * subclass hooks, then clear or rewire hybrid-starter links, extend the target's navigation order
 * and record statistics; pastes elsewhere go through copy or cut handling. The m_HandledOperations
 * set, shared across calls, remembers operation ids so that a second paste of one cut is treated
 * like a copy.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;

namespace Siemens.Dalrilin.CPD.Product.Common
{
    public abstract class LoadFeederMovedInProjectTreeListenerBase : IProjectTreeListener
    {
        protected readonly string m_CopiedFlag = "copied";
        protected readonly string m_CutFlag = "cut";

        /// <summary>
        /// Decides which groups count as infeed or load-feeder groups; its ToString also labels the
        /// statistics records.
        /// </summary>
        protected IStandard m_Standard;

        private readonly ICpdAssistant m_CpdAssistant;
        /// <summary>
        /// Lives as long as the listener, and entries are only ever added to it, never removed.
        /// </summary>
        private readonly HashSet<string> m_HandledOperations = new HashSet<string>();
        private readonly ICpdStatistics m_Statistics;
        private readonly IHybridStarterHelper m_HybridStarterHelper;

        public abstract string ListenerId { get; }

        protected abstract void RaiseInfeedSettingsChangedForMovedLoadFeeders(IEnumerable<IReadOnlyGroup> movedLoadFeederGroups, IReadOnlyGroup targetInfeedGroup, IReadOnlyGroup sourceInfeedGroup, IGraph graph);

        protected abstract void RaiseInfeedSettingsChangedForCopyPastedLoadFeeders(IEnumerable<IReadOnlyGroup> movedLoadFeederGroups, IReadOnlyGroup targetInfeedGroup, string sourceInfeedSettingSerialized, IGraph graph);

        protected abstract string GetSerializedInfeedSettings(IReadOnlyGroup loadFeederGroup);

        protected LoadFeederMovedInProjectTreeListenerBase(ICpdStatistics statistics, ICpdMainCircuitEnvironments mainCircuitEnvironments,
            IHybridStarterHelper hybridStarterHelper, IStandard standard, ICpdAssistant cpdAssistant)
        {
            m_Statistics = statistics;
            MainCircuitEnvironments = mainCircuitEnvironments;
            m_HybridStarterHelper = hybridStarterHelper;
            m_Standard = standard;
            m_CpdAssistant = cpdAssistant;
        }

        /// <summary>
        /// Returns the first feeder of the group across all environments, or null when it has none;
        /// the hybrid, paste and copy paths all resolve feeders through this method.
        /// </summary>
        public virtual ICpdFeeder GetFeeder(IReadOnlyGroup loadFeederGroup)
        {
            return MainCircuitEnvironments.GetFeeders(loadFeederGroup).FirstOrDefault();
        }

        public ICpdMainCircuitEnvironments MainCircuitEnvironments { get; }

        /// <summary>
        /// With no load-feeder groups among the items, the state has three fields, e.g.
        /// id;copied;guid; otherwise it has five, id;copied;guid;settings;infeedId, and OnPasted
        /// uses the field count to choose. A null infeed id becomes an empty fifth field.
        /// </summary>
        public virtual object OnCopy(IEnumerable<IProjectTreeItem> items)
        {
            var serializedInfeedSettings = GetInfeedSettingsStateObject(items, out var infeedId);
            if (serializedInfeedSettings == null)
            {
                return $"{ListenerId};{m_CopiedFlag};{Guid.NewGuid()}";
            }

            return $"{ListenerId};{m_CopiedFlag};{Guid.NewGuid()};{serializedInfeedSettings};{infeedId}";
        }
        /// <summary>
        /// Same layout as OnCopy but with the cut flag; the fresh GUID is the operation id that
        /// lets a repeated paste of the same cut be detected.
        /// </summary>
        public virtual object OnCut(IEnumerable<IProjectTreeItem> items)
        {
            var serializedInfeedSettings = GetInfeedSettingsStateObject(items, out var infeedId);
            if (serializedInfeedSettings == null)
            {
                return $"{ListenerId};{m_CutFlag};{Guid.NewGuid()}";
            }

            return $"{ListenerId};{m_CutFlag};{Guid.NewGuid()};{serializedInfeedSettings};{infeedId}";
        }

        public virtual void OnMoved(IGraph graph, IEnumerable<IProjectTreeItem> items, IProjectTreeGroup source, IProjectTreeGroup target)
        {
            ArgumentValidator.AssertNotNull(() => graph);

            var sourceGroup = source?.Group;
            var targetGroup = target?.Group;

            // Acts only when both source and target are infeed groups; any other move is ignored.
            if (m_Standard.IsInfeedGroup(sourceGroup) && m_Standard.IsInfeedGroup(targetGroup) && sourceGroup != null && targetGroup != null)
            {
                var movedLoadFeederGroups = items.OfType<IProjectTreeGroup>().Select(item => item.Group).Where(m_Standard.IsLoadFeederGroup);

                RaiseInfeedSettingsChangedForMovedLoadFeeders(movedLoadFeederGroups, targetGroup, sourceGroup, graph);

                // A move gets a new operation id and wasCopied is false, so feeders are treated as
                // relocated: at most a hybrid starter id is cleared, and the id is then recorded
                // as handled.
                var operationId = Guid.NewGuid().ToString();
                HandlePastedOrMovedLoadFeedersToInfeed(graph, movedLoadFeederGroups, false, operationId, sourceGroup.Id, targetGroup);

                // Trigger recalculation when load feeder is moved between infeeds
                graph.GetWriter(sourceGroup).SetProperty(Constants.LastChanged, DateTime.UtcNow.ToString(CultureInfo.InvariantCulture));
                graph.GetWriter(targetGroup).SetProperty(Constants.LastChanged, DateTime.UtcNow.ToString(CultureInfo.InvariantCulture));
            }
        }
        public virtual void OnPasted(IGraph graph, IEnumerable<IProjectTreeItem> items, IProjectTreeGroup target, IEnumerable<object> states)
        {
            // Only the state string that begins with this listener's id is used; with none, paste
            // does nothing. Index 3 and 4 are read only when the state has the longer five-field
            // form.
            var randomStateObject = states.OfType<string>().FirstOrDefault(state => state.StartsWith(ListenerId, StringComparison.Ordinal))?.Split(';');
            if (randomStateObject == null)
            {
                return;
            }

            // Pasting onto an infeed group: field 1 holds the copied or cut flag and field 2 the
            // operation id.
            if (m_Standard.IsInfeedGroup(target?.Group))
            {
                var targetGroup = target?.Group;
                var wasCopied = randomStateObject[1] == m_CopiedFlag;
                var movedLoadFeederGroups = items.OfType<IProjectTreeGroup>().Select(item => item.Group).Where(m_Standard.IsLoadFeederGroup);
                // Five fields means the state carried infeed settings; for example, "id;cut;g" has
                // length 3, so no settings event is raised and the source infeed id stays null.
                var hasInfeedSettings = randomStateObject.Length > 4;
                if (hasInfeedSettings)
                {
                    RaiseInfeedSettingsChangedForCopyPastedLoadFeeders(movedLoadFeederGroups, targetGroup, randomStateObject[3], graph);
                }

                var operationId = randomStateObject[2];
                // A null source id never equals the target id, so WasFeederMovedToDifferentInfeed
                // treats it as a different infeed.
                var sourceInfeedId = hasInfeedSettings ? randomStateObject[4] : null;
                HandlePastedOrMovedLoadFeedersToInfeed(graph, movedLoadFeederGroups, wasCopied, operationId, sourceInfeedId, targetGroup);
            }
            else
            {
                // Pasted outside an infeed: copies rewire or drop hybrid links and clear
                // power-supply links, while cuts only point hybrid starters at the new group ids
                // unless the operation was already handled. A flag that is neither copied nor cut
                // does nothing.
                var copiedItem = randomStateObject[1] == m_CopiedFlag;
                var cutItem = randomStateObject[1] == m_CutFlag;

                if (copiedItem)
                {
                    HandleCopiedLoadFeeders(graph, items);
                }
                else if (cutItem)
                {
                    var operationId = randomStateObject[2];
                    HandleCutPastedLoadFeeders(graph, items, operationId);
                }
            }
        }
        /// <summary>
        /// The first paste of a cut only points hybrid starters at the pasted group ids; any later
        /// paste with the same operation id is handled as a copy.
        /// </summary>
        private void HandleCutPastedLoadFeeders(IGraph graph, IEnumerable<IProjectTreeItem> items, string operationId)
        {
            if (m_HandledOperations.Contains(operationId))
            {
                HandleCopiedLoadFeeders(graph, items);
                return;
            }

            m_HandledOperations.Add(operationId);

            var affectedLoadFeederGroups = GetAffectedLoadFeederGroups(items);
            foreach (var loadFeederGroup in affectedLoadFeederGroups)
            {
                UpdateHybridStarterToChangedLoadFeederGroupId(graph, loadFeederGroup);
            }
        }

        /// <summary>
        /// Looks the starter article up by id, then by tracking id if that fails, and writes the
        /// group id onto it; non-hybrid feeders and feeders without a starter id are left alone.
        /// </summary>
        private void UpdateHybridStarterToChangedLoadFeederGroupId(IGraph graph, IReadOnlyGroup loadFeederGroup)
        {
            var feeder = GetFeeder(loadFeederGroup);

            if (feeder != null && feeder.SwitchingTechnology == FeederSwitchingTechnology.Hybrid)
            {
                var hybridStarterArticleId = feeder.GetProperty(Constants.HybridStarterArticleId);
                if (hybridStarterArticleId != null)
                {
                    var hybridStarterArticle = graph.GetArticle(hybridStarterArticleId);
                    if (hybridStarterArticle == null)
                    {
                        hybridStarterArticle = graph.GetArticles().FirstOrDefault(a => a.GetProperty(Constants.TrackingId) == hybridStarterArticleId);
                    }

                    if (hybridStarterArticle != null)
                    {
                        hybridStarterArticle.SetProperty(Constants.LoadFeederGroupIdKey, loadFeederGroup.Id);
                    }
                }
            }
        }

        /// <summary>
        /// For copies or repeated operations, each feeder loses its starter and power-supply links,
        /// is appended to the target's navigation order and is counted; a group without a feeder is
        /// counted only if it holds a UL load. For a first move or cut-paste, only a hybrid
        /// feeder's starter id is removed, and only when IsHybridFeederAndToInvalidate holds. The
        /// operation id is marked handled afterwards, so a second paste of the same cut takes the
        /// copy branch.
        /// </summary>
        private void HandlePastedOrMovedLoadFeedersToInfeed(IGraph graph, IEnumerable<IReadOnlyGroup> movedLoadFeederGroups, bool wasCopied, string operationId, string sourceInfeedId, IReadOnlyGroup targetInfeedGroup)
        {
            foreach (var loadFeederGroup in movedLoadFeederGroups)
            {
                var feeder = GetFeeder(loadFeederGroup);

                if (wasCopied || m_HandledOperations.Contains(operationId))
                {
                    if (feeder == null)
                    {
                        RecordCopyPastedForStatisticsForUlUserDefinedLoad(loadFeederGroup);
                        continue;
                    }

                    RemoveAssociatedObjects(graph, feeder);
                    IncludeFeederInNavigationSorting(graph, targetInfeedGroup, loadFeederGroup);
                    RecordCopyPastedForStatistics(loadFeederGroup);
                }
                else if (IsHybridFeederAndToInvalidate(feeder, sourceInfeedId, targetInfeedGroup.Id))
                {
                    feeder.RemoveProperty(Constants.HybridStarterArticleId, graph);
                }
            }

            m_HandledOperations.Add(operationId);
        }

        /// <summary>
        /// Appends the id to a semicolon-separated list: a null order with id B gives "B", and
        /// order "A" with id B gives "A;B".
        /// </summary>
        private static void IncludeFeederInNavigationSorting(IGraph graph, IReadOnlyGroup targetInfeedGroup, IReadOnlyGroup loadFeederGroup)
        {
            var feedersOrder = targetInfeedGroup.GetProperty(Constants.NavigationSortingKey);
            if (feedersOrder != null)
            {
                feedersOrder += ";";
            }
            feedersOrder += loadFeederGroup.Id;
            graph.GetWriter(targetInfeedGroup).SetProperty(Constants.NavigationSortingKey, feedersOrder);
        }

        /// <summary>
        /// Clears the hybrid starter id and, for IEC power-supply loads, the device's
        /// AssociatedSitopIdKey property.
        /// </summary>
        private static void RemoveAssociatedObjects(IGraph graph, ICpdFeeder feeder)
        {
            feeder.RemoveProperty(Constants.HybridStarterArticleId, graph);
            if (feeder.AssociatedLoad is IElectricalLoadIec electricalLoad && electricalLoad.IsPowerSupplyLoad)
            {
                graph.GetDevice(electricalLoad.DeviceId).RemoveProperty(Constants.AssociatedSitopIdKey);
            }
        }

        /// <summary>
        /// Counts a group that has no feeder only when the UL environment finds an electrical load
        /// in it.
        /// </summary>
        private void RecordCopyPastedForStatisticsForUlUserDefinedLoad(IReadOnlyGroup loadFeederGroup)
        {
            var ulFeeder = MainCircuitEnvironments.Ul.GetElectricalLoads(loadFeederGroup).FirstOrDefault();
            if (ulFeeder != null)
            {
                RecordCopyPastedForStatistics(loadFeederGroup);
            }
        }

        /// <summary>
        /// All four conditions must hold: a feeder exists, it is hybrid, the infeed changed
        /// (compared case-insensitively), and another feeder on the same station sits on an infeed
        /// other than the target.
        /// </summary>
        private bool IsHybridFeederAndToInvalidate(ICpdFeeder feeder, string sourceInfeedId, string targetInfeedId)
        {
            return feeder != null
                && feeder.SwitchingTechnology == FeederSwitchingTechnology.Hybrid
                && WasFeederMovedToDifferentInfeed(sourceInfeedId, targetInfeedId)
                && AreLoadFeederConnectedToThisStationOnDifferentInfeed(feeder, targetInfeedId);
        }

        /// <summary>
        /// Returns false when the feeder has no station id; other feeders on the station are
        /// matched by load-feeder group id, not by reference.
        /// </summary>
        private bool AreLoadFeederConnectedToThisStationOnDifferentInfeed(ICpdFeeder feeder, string targetInfeedId)
        {
            var stationId = feeder.GetProperty(Constants.ET200SPStationIdKey);
            return stationId != null
                && m_HybridStarterHelper.GetFeedersFromStation(stationId).Any(f =>
                    f.LoadFeederGroup.Id != feeder.LoadFeederGroup.Id && GetInfeedId(f) != targetInfeedId);
        }

        private static bool WasFeederMovedToDifferentInfeed(string sourceInfeedId, string targetInfeedId)
        {
            return !string.Equals(targetInfeedId, sourceInfeedId, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds a lookup, keyed by tracking id, of the articles plugged into rack slots of the
        /// ET200SP devices that the helper returns for the items. A copied hybrid feeder whose
        /// starter id is found there is re-pointed at its new group; otherwise the starter id is
        /// dropped. Power-supply links are cleared, and each feeder is counted.
        /// </summary>
        private void HandleCopiedLoadFeeders(IGraph graph, IEnumerable<IProjectTreeItem> items)
        {
            var loadFeeders = GetAffectedLoadFeederGroups(items);
            if (loadFeeders.IsEmpty())
            {
                return;
            }

            var activeArticleIdToArticle = m_HybridStarterHelper.GetEt200SpDevicesUsedByCpd(items)
                .SelectMany(d => d.GetArticles())
                .OfType<IReadOnlyRack>()
                .SelectMany(rack => rack.GetSlots())
                .SelectWhereNotNull(slot => slot.GetPluggedArticle())
                .ToDictionary(article => article.GetProperty(Constants.TrackingId));

            foreach (var loadFeederGroup in loadFeeders)
            {
                var feeder = GetFeeder(loadFeederGroup);

                if (feeder != null)
                {
                    if (feeder.SwitchingTechnology == FeederSwitchingTechnology.Hybrid)
                    {
                        var hybridStarterArticleId = feeder.GetProperty(Constants.HybridStarterArticleId);
                        if (hybridStarterArticleId != null)
                        {
                            if (activeArticleIdToArticle.TryGetValue(hybridStarterArticleId, out var article))
                            {
                                graph.GetWriter(article)?.SetProperty(Constants.LoadFeederGroupIdKey, loadFeederGroup.Id);
                            }
                            else
                            {
                                feeder.RemoveProperty(Constants.HybridStarterArticleId, graph);
                            }
                        }
                    }

                    if (feeder.AssociatedLoad is IElectricalLoadIec electricalLoad && electricalLoad.IsPowerSupplyLoad)
                    {
                        graph.GetDevice(electricalLoad.DeviceId).RemoveProperty(Constants.AssociatedSitopIdKey);
                    }

                    RecordCopyPastedForStatistics(loadFeederGroup);
                }
            }
        }

        /// <summary>
        /// Removal only refreshes the load-feeder status through the assistant, and only if one was
        /// supplied.
        /// </summary>
        public virtual void OnRemoved(IEnumerable<IProjectTreeItem> items)
        {
            m_CpdAssistant?.UpdateLoadFeederStatus();
        }

        /// <summary>
        /// Only the first load-feeder group is read: its infeed settings come through the subclass
        /// hook, and the infeed id is that of its nearest infeed ancestor. With no load-feeder
        /// groups, both results are null and OnCopy or OnCut writes the short state string.
        /// </summary>
        private string GetInfeedSettingsStateObject(IEnumerable<IProjectTreeItem> items, out string infeedId)
        {
            var movedLoadFeederGroups = items.OfType<IProjectTreeGroup>().Select(item => item.Group).Where(m_Standard.IsLoadFeederGroup);
            if (!movedLoadFeederGroups.Any())
            {
                infeedId = null;
                return null;
            }

            var sourceInfeedSettingSerialized = GetSerializedInfeedSettings(movedLoadFeederGroups.First());
            var infeed = movedLoadFeederGroups.First().GetAncestorOfGroupType<InfeedExtensibleGroupTypeBase>();

            infeedId = infeed?.Id;

            return sourceInfeedSettingSerialized;
        }

        /// <summary>
        /// Counts the load-feeder groups under the group's parent and records that number with the
        /// source "Infeed ProjectTree" and the standard's name.
        /// </summary>
        protected void RecordCopyPastedForStatistics(IReadOnlyGroup loadFeederGroup)
        {
            if (loadFeederGroup == null)
            {
                return;
            }

            var parent = loadFeederGroup.GetParent();
            var numberOfLoadFeeders = parent.GetGroups().Count(m_Standard.IsLoadFeederGroup);

            m_Statistics.RecordCopyPastedLoadFeeder("Infeed ProjectTree", numberOfLoadFeeders, m_Standard.ToString());
        }

        /// <summary>
        /// Collects the load-feeder descendants of every pasted group, plus pasted groups that are
        /// themselves extensible groups, then keeps only those the standard treats as load-feeder
        /// groups.
        /// </summary>
        private IEnumerable<IReadOnlyExtensibleGroup> GetAffectedLoadFeederGroups(IEnumerable<IProjectTreeItem> items)
        {
            var movedLoadFeederGroups = items.OfType<IProjectTreeGroup>().Select(item => item.Group);
            return movedLoadFeederGroups.SelectMany(group => group.GetChildrensOfType<LoadFeederExtensibleGroupTypeBase>())
                .Concat(movedLoadFeederGroups.OfType<IReadOnlyExtensibleGroup>()).Where(m_Standard.IsLoadFeederGroup);
        }

        /// <summary>
        /// Returns the id of the feeder's nearest infeed ancestor, or null when the feeder has no
        /// load-feeder group.
        /// </summary>
        internal static string GetInfeedId(ICpdFeeder feeder)
        {
            return feeder.LoadFeederGroup?.GetAncestorOfGroupType<InfeedExtensibleGroupTypeBase>().Id;
        }

        public class SerializableConnection
        {
        }
    }
}
