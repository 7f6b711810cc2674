/*
 * Builds infeed models from graph groups and handles the main edits on them: cloning an infeed,
 * copying, moving and removing load feeder groups, and removing or resetting a load feeder's
 * controls group and accessories. Subclasses decide how infeed models, load feeder models and
 * settings are built, and what happens when a feeder's infeed settings change. Clone, copy and
 * move all find the new group the same way: they compare an infeed's child groups before and after
 * the graph operation and act only when exactly one group was added. Registered project tree
 * listeners are told about copies (before and after), moves and removals. Infeed removal does not
 * notify them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Shared;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories;

namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed.InfeedBase;

#pragma warning disable S3925
/// <summary>
/// Generic base shared by infeed helpers. TInfeedModel must carry its settings type
/// TInfeedSettings, and TLoadFeederModel is the per-feeder model that copies return and that is
/// added to an infeed's LoadFeederGroups.
/// </summary>
public abstract class InfeedHelperBase<TInfeedModel, TInfeedSettings, TLoadFeederModel>
    where TInfeedModel : InfeedBaseModel, IInfeedModel<TInfeedSettings>
    where TInfeedSettings : class
    where TLoadFeederModel : class, ILoadFeeder
#pragma warning restore S3925
{
    private readonly IStandard m_Standard;
    private readonly ICpdCommonMainCircuitEnvironment m_MainCircuitEnvironment;
    private readonly IPluginCommandFactory m_PluginCommandFactory;
    private readonly INameService m_NameService;
    private readonly IStatusCalculationService m_StatusCalculationService;
    private readonly ICpdStatistics m_Statistics;

    /// <summary>
    /// Each notifying method iterates over a ToList snapshot of this collection, so a listener that
    /// registers another listener during a callback does not break the running loop.
    /// </summary>
    protected readonly ICollection<IProjectTreeListener> m_ProjectTreeListeners = new List<IProjectTreeListener>();

#pragma warning disable S107
    protected InfeedHelperBase(
        IStandard standard,
        ICpdCommonMainCircuitEnvironment mainCircuitEnvironment,
        IPluginCommandFactory pluginCommandFactory,
        INameService nameService,
        IStatusCalculationService statusCalculationService,
        ICpdStatistics statistics)
#pragma warning restore S107
    {
        m_Standard = standard;
        m_MainCircuitEnvironment = mainCircuitEnvironment;
        m_PluginCommandFactory = pluginCommandFactory;
        m_NameService = nameService;
        m_StatusCalculationService = statusCalculationService;
        m_Statistics = statistics;
    }

    /// <summary>
    /// Duplicates are not filtered, so a listener registered twice is notified twice for every
    /// event.
    /// </summary>
    public void RegisterProjectTreeListener(IProjectTreeListener projectTreeListener)
    {
        m_ProjectTreeListeners.Add(projectTreeListener);
    }

    /// <summary>
    /// Used during a copy when the copied group holds an ICpdFeeder. The flag reports the
    /// ControlDeviceStatus check of the group's first child group.
    /// </summary>
    protected abstract TLoadFeederModel GetLoadFeederModel(ICpdFeeder feeder, string name, bool isControlsGroupOk);

    /// <summary>
    /// Used during a copy when no ICpdFeeder is found in the copied group. The load passed in is
    /// the first electrical load of that group and may be null.
    /// </summary>
    protected abstract TLoadFeederModel GetLoadFeederModel(ICpdElectricalLoad load, IReadOnlyGroup loadFeederGroup);

    public abstract TInfeedModel GetInfeedFromInfeedGroup(IReadOnlyGroup infeedGroup);

    /// <summary>
    /// Passes the groups returned by the graph to the enumerable overload, which keeps only infeed
    /// groups.
    /// </summary>
    public IEnumerable<TInfeedModel> GetInfeedList(IReadOnlyGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => graph);

        return GetInfeedList(graph.GetGroups());
    }

    /// <summary>
    /// The group itself comes first, followed by the groups it returns. This lets a caller pass an
    /// infeed group directly or a container of infeed groups.
    /// </summary>
    public IEnumerable<TInfeedModel> GetInfeedList(IReadOnlyGroup group)
    {
        ArgumentValidator.AssertNotNull(() => group);

        List<IReadOnlyGroup> groups = new List<IReadOnlyGroup>();
        groups.Add(group);
        groups.AddRange(group.GetGroups());

        return GetInfeedList(groups);
    }

    /// <summary>
    /// Builds the list eagerly and keeps input order. Groups that m_Standard does not classify as
    /// infeed groups are skipped, and an empty or all-non-infeed input gives an empty list.
    /// </summary>
    public IEnumerable<TInfeedModel> GetInfeedList(IEnumerable<IReadOnlyGroup> groups)
    {
        List<TInfeedModel> result = new List<TInfeedModel>();

        foreach (IReadOnlyGroup infeedGroup in groups.Where(m_Standard.IsInfeedGroup))
        {
            TInfeedModel infeed = GetInfeedFromInfeedGroup(infeedGroup);
            result.Add(infeed);
        }

        return result;
    }

    public abstract TInfeedSettings GetInfeedSettings(IReadOnlyGroup group);

    protected abstract void RaiseInfeedSettingsChanged(
        ICpdFeeder source,
        TInfeedSettings oldInfeedSettings,
        TInfeedSettings infeedSettings,
        IGraph graph);

    protected abstract void RaiseInfeedSettingsChanged(
        ICpdElectricalLoad source,
        TInfeedSettings oldInfeedSettings,
        TInfeedSettings infeedSettings,
        IGraph graph);

    /// <summary>
    /// Copies the infeed's group next to itself under the same parent, renames the copy and builds
    /// a model for it. If the parent's child count does not grow by exactly one, the copy is not
    /// identified and null is returned.
    /// </summary>
    public TInfeedModel CloneInfeed(IGraph graph, TInfeedModel infeed)
    {
        ArgumentValidator.AssertNotNull(() => graph);
        ArgumentValidator.AssertNotNull(() => infeed);

        TInfeedModel? clonedInfeed = null;
        // Taken before the copy so the parent's child list can be compared before and after
        // graph.Copy.
        IReadOnlyGroup sourceParentGroup = infeed.Group.GetParent();
        List<IReadOnlyGroup> groups = sourceParentGroup.GetGroups().ToList();

        graph.Copy(infeed.Group, sourceParentGroup);

        IEnumerable<IReadOnlyGroup> clonedGroups = sourceParentGroup.GetGroups();

        // only 1 infeed can be cloned
        if (groups.Count + 1 == clonedGroups.Count())
        {
            // Except against the earlier snapshot leaves only the new group. For example, with
            // siblings A, B and C before the copy and A, B, C and D after, it yields D.
            IReadOnlyGroup clonedInfeedGroup = clonedGroups.Except(groups).FirstOrDefault();
            IGroup clonedOrDefaultGroup = graph.GetWriter(clonedInfeedGroup);
            // The name is computed from all siblings, including the copy itself, so it does not
            // clash with the source's name.
            clonedOrDefaultGroup.SetName(InfeedHelperUtility.GetNameForCopyLoadFeeder(clonedGroups, clonedOrDefaultGroup));

            clonedInfeed = GetInfeedFromInfeedGroup(clonedInfeedGroup);
            // Clears properties copied along with the infeed's feeders. Without this step the
            // clone would keep hybrid starter and SITOP links that belong to the source.
            RemoveAssosiatedDevicesAfterCopy(graph, clonedInfeed);
        }

        return clonedInfeed;
    }

    protected abstract TInfeedSettings GetInfeedSettingsFromInfeedGroupInternal(IReadOnlyGroup infeedGroup);

    /// <summary>
    /// Copies each listed load feeder group under the infeed and returns the models that were
    /// created. Listeners get OnCopy before any copy is made and OnPasted after all copies are
    /// done.
    /// </summary>
    public IReadOnlyCollection<TLoadFeederModel> CopyLoadFeedersToInfeed(
        IGraph graph,
        TInfeedModel infeed,
        IEnumerable<IReadOnlyGroup> loadFeederGroups)
    {
        ArgumentValidator.AssertNotNull(() => graph);
        ArgumentValidator.AssertNotNull(() => infeed);
        ArgumentValidator.AssertNotNull(() => loadFeederGroups);

        List<TLoadFeederModel> loadFeederModels = new List<TLoadFeederModel>();

        // An empty list, or a first group without a parent, returns an empty collection and
        // notifies no listener.
        if (loadFeederGroups.Any() && loadFeederGroups.First().GetParent() != null)
        {
            // Only groups whose Id matches an extensible group already in the graph
            // (case-insensitive) are copied. Any other group is skipped without notice.
            IEnumerable<IReadOnlyExtensibleGroup> loadFeederGroupsInGraph = graph.GetExtensibleGroups();
            List<IProjectTreeListener> projectTreeListeners = m_ProjectTreeListeners.ToList();
            List<(IProjectTreeListener projectTreeListener, object copyData)> copyDataList =
                new List<(IProjectTreeListener, object)>();
            // Each listener captures its data from the original groups before anything changes.
            // The returned object is handed back to the same listener in OnPasted.
            foreach (IProjectTreeListener projectTreeListener in projectTreeListeners)
            {
                object copyData = projectTreeListener.OnCopy(loadFeederGroups.Select(g => new ProjectTreeGroup(g)));
                copyDataList.Add((projectTreeListener, copyData));
            }

            foreach (IReadOnlyGroup loadFeederGroup in loadFeederGroups)
            {
                if (loadFeederGroupsInGraph.Any(group =>
                        group.Id.Equals(loadFeederGroup.Id, StringComparison.OrdinalIgnoreCase)))
                {
                    TLoadFeederModel loadFeederModel = CopyLoadFeederToInfeedInternal(infeed, loadFeederGroup, graph);
                    loadFeederModels.Add(loadFeederModel);
                }
            }

            foreach ((IProjectTreeListener projectTreeListener, object copyData) in copyDataList)
            {
                // Sends the pasted groups, built from each resulting model's feeder group,
                // together with the target infeed and this listener's own copy data.
                projectTreeListener.OnPasted(
                    graph,
                    loadFeederModels.SelectWhereNotNull(l => new ProjectTreeGroup(l.Feeder?.LoadFeederGroup)),
                    new ProjectTreeGroup(infeed.Group),
                    copyData.Yield()
                );
            }
        }

        return loadFeederModels.AsReadOnly();
    }

    /// <summary>
    /// The removal runs as a plugin delegate command named "LoadFeederRemoved" and executes
    /// immediately. The groups sequence is enumerated only when the command runs, using the graph
    /// the command supplies.
    /// </summary>
    public void RemoveLoadFeedersFromInfeed(IEnumerable<IReadOnlyGroup> loadFeederGroups)
    {
        m_PluginCommandFactory.CreateDelegateCommand(
                (graph, param) =>
                {
                    RemoveLoadFeederGroups(graph, loadFeederGroups);
                }
                ,
                "LoadFeederRemoved"
            )
            .Execute(null);
    }

    /// <summary>
    /// All groups are assumed to share the first group's parent as their source infeed. The old
    /// settings are read once from that source before any move.
    /// </summary>
    public void MoveFeedersToInfeed(
        TInfeedModel infeed,
        IEnumerable<IReadOnlyGroup> loadFeederGroups,
        IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => infeed);
        ArgumentValidator.AssertNotNull(() => loadFeederGroups);
        ArgumentValidator.AssertNotNull(() => graph);

        if (!loadFeederGroups.Any())
        {
            return;
        }

        IReadOnlyGroup sourceInfeedGroup = loadFeederGroups.First().GetParent();

        if (sourceInfeedGroup == null)
        {
            return;
        }

        TInfeedSettings oldInfeedSettings = GetInfeedSettingsFromInfeedGroupInternal(sourceInfeedGroup);
        IReadOnlyGroup targetInfeedGroup = infeed.Group;

        foreach (IReadOnlyGroup loadFeederGroup in loadFeederGroups)
        {
            // The snapshot is retaken on each iteration, because every earlier move has already
            // added a child to the target.
            List<IReadOnlyGroup> groupsBeforeMove = targetInfeedGroup.GetGroups().ToList();
            int groupCountBeforeMove = groupsBeforeMove.Count;
            graph.Move(loadFeederGroup, targetInfeedGroup);

            // This is a bit of a hack to trigger an update of the project.
            // See InfeedSwitchingTechnologiesPluginFactory.OnModified(modifiedProject).
            graph.GetWriter(sourceInfeedGroup)
                .SetProperty(Constants.LastChanged, DateTime.UtcNow.Ticks.ToString(CultureInfo.InvariantCulture));

            List<IReadOnlyGroup> groupsAfterMove = targetInfeedGroup.GetGroups().ToList();
            // If a move does not add exactly one child to the target, no feeder is updated and no
            // settings event is raised for that group. This happens, for example, when the target
            // is the source infeed. Listeners are still notified below.
            bool anyAndItemWasAdded = groupsAfterMove.Any() && groupCountBeforeMove + 1 == groupsAfterMove.Count;
            if (anyAndItemWasAdded)
            {
                IReadOnlyGroup movedLoadFeederGroup =
                    groupsAfterMove.Except(groupsBeforeMove).FirstOrDefault(); // Only 1 item can be added

                // A group with an ICpdFeeder gets its LoadFeederGroupIdKey rewritten to the moved
                // group's Id. Otherwise the group is treated as an electrical load feeder.
                ICpdFeeder loadFeeder = m_MainCircuitEnvironment.GetFeeders(movedLoadFeederGroup).FirstOrDefault();
                if (loadFeeder != null)
                {
                    loadFeeder.SetProperty(
                        Constants.LoadFeederGroupIdKey,
                        movedLoadFeederGroup?.Id,
                        graph
                    );
                    // Pairs the source infeed's old settings with the target infeed's current
                    // settings, so subclasses can react to the feeder's new supply.
                    RaiseInfeedSettingsChanged(loadFeeder, oldInfeedSettings, infeed.InfeedSettings, graph);
                }
                else // electrical load feeder
                {
                    ICpdElectricalLoad loadFeederElectricalLoad = m_MainCircuitEnvironment.GetElectricalLoads(
                        movedLoadFeederGroup
                    ).FirstOrDefault();
                    // The first electrical load found is passed on and may be null if the group
                    // has none.
                    RaiseInfeedSettingsChanged(loadFeederElectricalLoad, oldInfeedSettings, infeed.InfeedSettings, graph);
                }
            }
        }

        // Sent once for the whole batch after all moves. It uses the original group list,
        // including groups whose move produced no detectable new child.
        List<IProjectTreeListener> projectTreeListeners = m_ProjectTreeListeners.ToList();
        foreach (IProjectTreeListener projectTreeListener in projectTreeListeners)
        {
            projectTreeListener.OnMoved(
                graph,
                loadFeederGroups.Select(g => new ProjectTreeGroup(g)),
                new ProjectTreeGroup(sourceInfeedGroup),
                new ProjectTreeGroup(targetInfeedGroup)
            );
        }
    }

    /// <summary>
    /// Removes the groups of all given infeeds in one graph call, inside a command named
    /// "InfeedRemoved". Listeners are not notified of this removal.
    /// </summary>
    public void RemoveInfeeds(IEnumerable<InfeedBaseModel> infeeds)
    {
        m_PluginCommandFactory.CreateDelegateCommand(
                (graph, param) =>
                {
                    graph.Remove(infeeds.Select(infeed => infeed.Group).ToArray());
                }
, "InfeedRemoved"
            )
            .Execute(null);
    }

    /// <summary>
    /// Removes the controls group, then only the first accessories device found directly in the
    /// load feeder group.
    /// </summary>
    public void RemoveControlsGroupAndAccessoriesFromLoadFeeder(IReadOnlyGroup loadFeederGroup, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => loadFeederGroup);
        ArgumentValidator.AssertNotNull(() => graph);

        Utility.RemoveControlsGroupFromGraph(graph, loadFeederGroup);

        IReadOnlyDevice accessoriesDevice = loadFeederGroup.GetDevices().FirstOrDefault(AccessoriesDeviceType.IsAccessoriesDeviceType);
        if (accessoriesDevice is not null)
        {
            graph.Remove(accessoriesDevice);
        }
    }

    /// <summary>
    /// Handles three cases. A null load feeder group does nothing. A group with no child group gets
    /// a new controls feeder, named through the name service and tagged with the load feeder
    /// group's Id. A group with a controls group (its first child) loses every device in that group
    /// and every accessories device directly in the load feeder group.
    /// </summary>
    public void AddOrResetControlsGroupToLoadFeeder(IReadOnlyGroup loadFeederGroup, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => graph);

        IReadOnlyGroup controlsGroup = loadFeederGroup?.GetGroups().FirstOrDefault();

        if (loadFeederGroup != null && controlsGroup == null)
        {
            // In case of migrated v3 project it can happen that the control group doesn't exist => for this reason
            // a new control group needs to be created.

            IGroup loadFeederGroupWriter = graph.GetWriter(loadFeederGroup);
            ICpdFeeder controlsGroupFeeder = m_MainCircuitEnvironment.CreateFeeder(
                loadFeederGroupWriter,
                m_NameService.CreateName(loadFeederGroupWriter, "ControlsGroupName")
            );

            controlsGroupFeeder.SetProperty(
                Constants.LoadFeederGroupIdKey,
                loadFeederGroup.Id,
                graph
            );
        }
        else if (controlsGroup != null)
        {
            graph.Remove(controlsGroup.GetDevices().ToArray());
            graph.Remove(
                loadFeederGroup
                    .GetDevices()
                    .Where(AccessoriesDeviceType.IsAccessoriesDeviceType)
                    .ToArray()
            );
        }
    }

    /// <summary>
    /// Copies one load feeder group into the target infeed, updates the copy's name and feeder
    /// properties, raises the settings event and adds the resulting model to the infeed.
    /// </summary>
    private TLoadFeederModel CopyLoadFeederToInfeedInternal(
        TInfeedModel infeed,
        IReadOnlyGroup sourceLoadFeederGroup,
        IGraph graph)
    {
        ArgumentNullException.ThrowIfNull(() => infeed);
        ArgumentNullException.ThrowIfNull(() => sourceLoadFeederGroup);
        ArgumentNullException.ThrowIfNull(() => graph);

        IReadOnlyGroup targetInfeedGroup = infeed.Group;
        List<IReadOnlyGroup> groupsBeforeMove = new List<IReadOnlyGroup>();
        groupsBeforeMove.AddRange(targetInfeedGroup.GetGroups());

        int groupCountBeforeMove = groupsBeforeMove.Count;
        // Old settings come from the source load feeder group, while the new ones come from the
        // target infeed model.
        TInfeedSettings oldInfeedSettings = GetInfeedSettings(sourceLoadFeederGroup);

        graph.Copy(sourceLoadFeederGroup, targetInfeedGroup);

        TLoadFeederModel loadFeederModel = default;
        List<IReadOnlyGroup> groupsAfterMove = targetInfeedGroup.GetGroups().ToList();
        bool anyAndItemWasAdded = groupsAfterMove.Any() && groupCountBeforeMove + 1 == groupsAfterMove.Count;
        if (anyAndItemWasAdded)
        {
            IReadOnlyGroup movedLoadFeederGroup =
                groupsAfterMove.Except(groupsBeforeMove).FirstOrDefault(); // Only 1 item can be added

            // If the count grew by one but no new group is found, the method returns before
            // statistics are recorded.
            if (movedLoadFeederGroup == null)
            {
                return default;
            }

            // The copy is renamed only if the target already had children. For example, copying
            // into an empty infeed keeps the original name, while copying into one with two
            // children gets a copy name computed from all three.
            if (groupCountBeforeMove >= 1)
            {
                graph.GetWriter(movedLoadFeederGroup)
                    ?.SetName(InfeedHelperUtility.GetNameForCopyLoadFeeder(groupsAfterMove, movedLoadFeederGroup));
            }

            // The same rules as in a move apply here: a feeder gets its group Id and a settings
            // event, and a group without a feeder is treated as an electrical load.
            ICpdFeeder loadFeeder = m_MainCircuitEnvironment.GetFeeders(movedLoadFeederGroup).FirstOrDefault();
            if (loadFeeder != null)
            {
                loadFeeder.SetProperty(
                    Constants.LoadFeederGroupIdKey,
                    movedLoadFeederGroup.Id,
                    graph
                );
                RaiseInfeedSettingsChanged(loadFeeder, oldInfeedSettings, infeed.InfeedSettings, graph);

                // The first child group of the copied load feeder is treated as its controls
                // group.
                bool isControlsGroupOk = ControlDeviceStatus.CheckIfControlsGroupIsOk(
                    m_StatusCalculationService,
                    movedLoadFeederGroup.GetGroups().FirstOrDefault()
                );

                loadFeederModel = GetLoadFeederModel(
                    loadFeeder,
                    movedLoadFeederGroup.GetName(),
                    isControlsGroupOk
                );

                // In case of HybridStarter the properties of the starter are stored where the information of the
                // infeed would be stored. They are just removed so an empty infeed can be pasted.
                if (loadFeeder.SwitchingTechnology == FeederSwitchingTechnology.Hybrid)
                {
                    loadFeeder.RemoveProperty(Constants.HybridStarterArticleId, graph);
                }

                // For power supply load the added sitop id must be removed from the load
                if (loadFeeder.AssociatedLoad.IsPowerSupplyLoad)
                {
                    IDevice sitopDevice = graph.GetDevice(loadFeeder.AssociatedLoad.DeviceId);
                    sitopDevice.RemoveProperty(Constants.AssociatedSitopIdKey);
                }
            }
            else // electrical load feeder
            {
                // In this branch no controls group check or property cleanup is done.
                ICpdElectricalLoad loadFeederElectricalLoad = m_MainCircuitEnvironment.GetElectricalLoads(
                    movedLoadFeederGroup
                ).FirstOrDefault();
                RaiseInfeedSettingsChanged(loadFeederElectricalLoad, oldInfeedSettings, infeed.InfeedSettings, graph);

                loadFeederModel = GetLoadFeederModel(loadFeederElectricalLoad, movedLoadFeederGroup);
            }

            // Keeps the infeed model in step with the graph, so later name and statistics calls
            // see the new feeder.
            infeed.LoadFeederGroups.Add(loadFeederModel);
        }

        // Runs once per copied group, including groups for which no new child was detected. The
        // count is the infeed's total number of load feeder groups, not the number just copied.
        // For example, an infeed with two groups that receives one copy records 3.
        RecordCopyPastingLoadFeeder(infeed);

        return loadFeederModel;
    }

    /// <summary>
    /// Walks the load feeder groups of a freshly cloned infeed. Plain feeders lose hybrid starter
    /// data and SITOP associations. IEC load groups lose HybridStarterArticleId on every IEC load
    /// feeder they contain.
    /// </summary>
    private static void RemoveAssosiatedDevicesAfterCopy(IGraph graph, TInfeedModel copiedInfeed)
    {
        foreach (IFeederGroup feederGroup in copiedInfeed.LoadFeederGroups)
        {
            if (feederGroup is ILoadFeeder feeder && feeder.Feeder is { } caltarixFeeder)
            {
                // In case of HybridStarter the properties of the starter are stored where the information of the
                // infeed would be stored. They are just removed so an empty infeed can be pasted.
                if (caltarixFeeder.SwitchingTechnology == FeederSwitchingTechnology.Hybrid)
                {
                    caltarixFeeder.RemoveProperty(Constants.HybridStarterArticleId, graph);
                }

                // For power supply load the added sitop id must be removed from the load
                if (caltarixFeeder.AssociatedLoad.IsPowerSupplyLoad)
                {
                    IDevice sitopDevice = graph.GetDevice(caltarixFeeder.AssociatedLoad.DeviceId);
                    sitopDevice.RemoveProperty(Constants.AssociatedSitopIdKey);
                }
            }
            else if (feederGroup is LoadGroupIecModel conveyorFeederGroup)
            {
                // For separately powered conveyors all load feeders are copied, some conveyor and special
                // load feeders have a HybridStarterArticleId property set that must be removed.
                foreach (LoadFeederIecModel loadFeeder in conveyorFeederGroup.LoadFeeders.OfType<LoadFeederIecModel>())
                {
                    // Removed here without checking the switching technology, because any of the
                    // conveyor's feeders may carry the property.
                    loadFeeder.Feeder.RemoveProperty(Constants.HybridStarterArticleId, graph);
                }
            }
        }
    }

    /// <summary>
    /// With a null graph nothing is removed and no listener is called. Otherwise every listener
    /// gets OnRemoved after the groups are removed from the graph.
    /// </summary>
    private void RemoveLoadFeederGroups(IGraph graph, IEnumerable<IReadOnlyGroup> groups)
    {
        if (graph != null)
        {
            graph.Remove(groups.ToArray());

            List<IProjectTreeListener> projectTreeListeners = m_ProjectTreeListeners.ToList();
            foreach (IProjectTreeListener projectTreeListener in projectTreeListeners)
            {
                projectTreeListener.OnRemoved(groups.Select(g => new ProjectTreeGroup(g)));
            }
        }
    }

    /// <summary>
    /// Records the event under the "MCV/Infeed View" label, together with the infeed's standard in
    /// text form.
    /// </summary>
    private void RecordCopyPastingLoadFeeder(TInfeedModel infeed)
    {
        int count = infeed.LoadFeederGroups.Count();
        m_Statistics.RecordCopyPastedLoadFeeder("MCV/Infeed View", count, infeed.Standard.ToString());
    }
}
