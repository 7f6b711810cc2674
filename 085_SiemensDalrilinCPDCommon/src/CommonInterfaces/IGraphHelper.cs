/*
 * Declares queries that pick feeder, infeed, load, device and article changes out of a
 * GraphChangeSet. Most lookups are generic over a TStandard type argument, so one helper serves
 * each electrical standard passed to it. The two FirstLoaded collections are the helper's own
 * state, and SetFirstLoadedLoadFeederGroupsFromProject is the member that takes a graph to set
 * them. IsUndoOrRedo and IsInitialProjectLoad let callers tell such change sets apart from
 * ordinary edits before they run the other queries.
 */
using System.Collections.Generic;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common.CommonInterfaces
{
    public interface IGraphHelper
    {
        ICollection<IReadOnlyExtensibleGroup> FirstLoadedLoadFeederGroups { get; }
        ICollection<IReadOnlyExtensibleGroup> FirstLoadedUlLoadFeederGroups { get; }
        IReadOnlyGraph Graph { get; }
        bool CheckIfGlobalSettingsWereChanged(GraphChangeSet changes);
        /// <summary>
        /// TStandard must implement IStandard and have a public parameterless constructor, and
        /// every other generic query below has the same constraint.
        /// </summary>
        bool CheckIfControlsGroupChanged<TStandard>(GraphChangeSet changes) where TStandard : IStandard, new();
        IEnumerable<IReadOnlyExtensibleGroup> GetLoadFeederChanges<TStandard>(GraphChangeSet changes) where TStandard : IStandard, new();
        IEnumerable<IReadOnlyExtensibleGroup> GetAffectedLoadFeederGroups<TStandard>(GraphChangeSet changes) where TStandard : IStandard, new();
        IEnumerable<IReadOnlyExtensibleGroup> GetAffectedLoadGroupGroups<TStandard>(GraphChangeSet changes) where TStandard : IStandard, new();
        IEnumerable<IReadOnlyExtensibleGroup> GetAllLoadFeederGroupsInGraph<TStandard>() where TStandard : IStandard, new();
        IEnumerable<IReadOnlyExtensibleGroup> GetLoadFeederCreatedGroupChanges<TStandard>(GraphChangeSet changes) where TStandard : IStandard, new();
        IEnumerable<IReadOnlyExtensibleGroup> GetLoadFeederCreatedDeviceChanges<TStandard>(GraphChangeSet changes) where TStandard : IStandard, new();
        IEnumerable<IReadOnlyExtensibleGroup> GetLoadFeedersCreatedThroughCalculate<TStandard>(GraphChangeSet changes) where TStandard : IStandard, new();
        /// <summary>
        /// Maps each group to a set of devices in a read-only dictionary, so callers cannot add
        /// entries through this type.
        /// </summary>
        IReadOnlyDictionary<IReadOnlyGroup, IEnumerable<IReadOnlyDevice>> GetLoadFeedersWithDevicesThatHaveCreatedMainControlDeviceArticles<TStandard>(GraphChangeSet changes) where TStandard : IStandard, new();
        /// <summary>
        /// Unlike the other change queries, this one takes a graph as well as the change set.
        /// </summary>
        IEnumerable<IReadOnlyGroup> GetLoadFeedersWithRemovedPowerSupplyInElectricalLoad<TStandard>(GraphChangeSet changes, IReadOnlyGraph graph) where TStandard : IStandard, new();
        IEnumerable<IReadOnlyExtensibleGroup> GetLoadFeedersWithArticlesChanges<TStandard>(GraphChangeSet changes) where TStandard : IStandard, new();
        IEnumerable<IReadOnlyDevice> GetElectricalLoadDeviceChanges<TStandard>(GraphChangeSet changes) where TStandard : IStandard, new();
        IEnumerable<IReadOnlyDevice> GetElectricalLoadFromCreatedSitop<TStandard>(GraphChangeSet changes) where TStandard : IStandard, new();
        IEnumerable<IReadOnlyGroup> GetFeederChanges<TStandard>(GraphChangeSet changes) where TStandard : IStandard, new();
        IEnumerable<IReadOnlyExtensibleGroup> GetInfeedChanges<TStandard>(GraphChangeSet changes) where TStandard : IStandard, new();
        IReadOnlyList<IReadOnlyArticle> GetCreatedArticles(GraphChangeSet changes);
        IReadOnlyList<IReadOnlyDevice> GetChangedDevices(GraphChangeSet changes);
        /// <summary>
        /// Answers for a single device, where AreRemovedDevicesInGroup answers for a whole group.
        /// </summary>
        bool WasDeviceRemoved(IReadOnlyDevice device, GraphChangeSet changes);
        void SetFirstLoadedLoadFeederGroupsFromProject(IReadOnlyGraph graph);
        bool IsUndoOrRedo(GraphChangeSet changes);
        IEnumerable<IReadOnlyDevice> GetMainSwitchDeviceChanges(GraphChangeSet changes);
        IEnumerable<IReadOnlyArticle> GetAllArticlesFromMainSwitch(IReadOnlyDevice device);
        /// <summary>
        /// Returns named device and article pairs, so one device can appear in several pairs.
        /// </summary>
        IReadOnlyList<(IReadOnlyDevice Device, IReadOnlyArticle Article)> GetDevicesWithRemovedArticles(GraphChangeSet changes);
        bool AreRemovedDevicesInGroup(GraphChangeSet changes, IReadOnlyGroup group);
        /// <summary>
        /// Like the removed power-supply query, this one takes the graph as well as the change set.
        /// </summary>
        bool IsInitialProjectLoad(GraphChangeSet changes, IReadOnlyGraph graph);
    }
}
