/*
 * Keeps load group container groups in the graph in step with the load group data models of
 * station devices after each graph change. OnChange collects the stations touched by the change
 * set and the containers that lost feeders, finds their infeed groups, and then handles each load
 * feeder group: it is pulled out of a container, or a container is created, filled and trimmed to
 * match the model's slots. Hash sets compared by group Id carry which feeders are already handled
 * and which containers to delete, invalidate or validate. Every move also edits the infeed group's
 * semicolon-separated navigation sorting list.
 */
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroup;

/// <summary>
/// Holds only injected services; all per-change state lives in locals of OnChange and is passed
/// down to the helpers.
/// </summary>
public class LoadGroupValidator
{
    /// <summary>
    /// Fixed Guid text used as the key for the result written by CheckLoadgroupValidity, so each
    /// update replaces the earlier result for that container.
    /// </summary>
    private const string m_LoadgroupValidityStatusId = "80248B0A-0B6E-46B1-B856-705DBFD4C98F";
    /// <summary>
    /// Groups are compared by Id rather than by reference, so a group reached through different
    /// paths counts once in every set and in each Except that uses this comparer.
    /// </summary>
    private readonly IEqualityComparer<IReadOnlyGroup> m_GroupComparer = PropertyComparer.Create<IReadOnlyGroup, string>(group => group.Id);
    private readonly IHybridStarterHelper m_HybridStarterHelper;
    private readonly ICpdMainCircuitEnvironments m_MainCircuitEnvironments;
    private readonly IStatusCalculationService m_StatusCalculationService;
    private readonly IInfeedIecHelper m_InfeedIecHelper;
    private readonly ITextProvider m_TextProvider;

    public LoadGroupValidator(IHybridStarterHelper hybridStarterHelper, ICpdMainCircuitEnvironments mainCircuitEnvironments, IStatusCalculationService statusCalculationService, IInfeedIecHelper infeedIecHelper, ITextProvider textProvider)
    {
        m_HybridStarterHelper = hybridStarterHelper;
        m_MainCircuitEnvironments = mainCircuitEnvironments;
        m_StatusCalculationService = statusCalculationService;
        m_InfeedIecHelper = infeedIecHelper;
        m_TextProvider = textProvider;
    }

    /// <summary>
    /// Order matters here: disconnected feeders are moved out and marked checked before the infeed
    /// loop, so the loop does not put them back. Empty containers are deleted before statuses are
    /// written, and those deleted containers get no status.
    /// </summary>
    public void OnChange(IGraph graph, GraphChangeSet changes)
    {
        var stopwatch = Stopwatch.StartNew();

        ArgumentValidator.AssertNotNull(() => graph);
        ArgumentValidator.AssertNotNull(() => changes);
        var stationsToCheck = GetStationsToCheck(changes);

        // Seeded with containers whose load feeder children were removed; the later steps add the
        // containers they empty. All of them are candidates for deletion at the end.
        var loadgroupGroupsWithRemovedFeeders = new HashSet<IReadOnlyExtensibleGroup>(GetLoadgroupGroupsWithRemovedFeeders(changes), m_GroupComparer);

        var allInfeedGroupsForTheStations = FindAllInfeedGroupsForTheStations(stationsToCheck, loadgroupGroupsWithRemovedFeeders, graph);

        var loadGroupsToInvalidate = new HashSet<IReadOnlyExtensibleGroup>(m_GroupComparer);
        var loadGroupsToValidate = new HashSet<IReadOnlyExtensibleGroup>(m_GroupComparer);
        var checkedLoadFeederGroups = new HashSet<IReadOnlyGroup>(m_GroupComparer);

        // Load group containers that were themselves changed in this change set.
        var loadgroupChanges = changes.GroupChanges.Where(c => LoadGroupExtensibleGroupType.IsLoadGroupGroupType(c.Group))
            .Select(c => c.Group).OfType<IReadOnlyExtensibleGroup>().ToList();

        // Runs only when both a relevant station and a container changed. A container whose
        // feeders no longer map to any load group model is dissolved here.
        if (stationsToCheck.Any() && loadgroupChanges.Any())
        {
            CheckForLoadgroupsWithDisconnectedLoadfeeders(graph, loadgroupGroupsWithRemovedFeeders, checkedLoadFeederGroups, loadgroupChanges);
        }

        foreach (var infeedGroup in allInfeedGroupsForTheStations)
        {
            foreach (var loadFeederGroup in infeedGroup.GetChildrensOfType<LoadFeederExtensibleGroupTypeBase>())
            {
                // Skips feeders placed by the earlier step or by CheckLoadGroup for a sibling
                // feeder of the same load group, so each load group is handled once per infeed
                // group.
                if (checkedLoadFeederGroups.Contains(loadFeederGroup))
                {
                    continue;
                }

                // Only the first feeder of the group is used for the lookup. A null load group
                // means the starter belongs to no group, so the feeder must leave any container it
                // sits in.
                var eccLoadFeeder = m_MainCircuitEnvironments.GetFeeders(loadFeederGroup).FirstOrDefault();
                var loadgroup = m_HybridStarterHelper.GetLoadGroup(eccLoadFeeder);

                if (loadgroup is null)
                {
                    RemoveFromLoadgroupGroupIfExisting(graph, loadgroupGroupsWithRemovedFeeders, infeedGroup, loadFeederGroup);
                }
                else
                {
                    CheckLoadGroup(loadgroup, infeedGroup, loadgroupGroupsWithRemovedFeeders, loadGroupsToInvalidate, loadGroupsToValidate, checkedLoadFeederGroups, graph);
                }
            }
        }

        // A container is deleted only when none of its children is a load feeder group; a
        // container that still holds feeders stays.
        var forbiddenLoadgroupGroupsToDelete = loadgroupGroupsWithRemovedFeeders.Where(g => g.GetGroups()
            .Where(LoadFeederExtensibleGroupTypeBase.IsLoadFeederGroup).IsEmpty()).OfType<IReadOnlyExtensibleGroup>();
        foreach (var group in forbiddenLoadgroupGroupsToDelete)
        {
            graph.Remove(group);
        }

        SetStatusOnLoadGroups(forbiddenLoadgroupGroupsToDelete, loadGroupsToInvalidate, loadGroupsToValidate, graph);

        stopwatch.Stop();
        CPDLogger.Debug($"{nameof(LoadGroupValidator)} took {stopwatch.Elapsed}", writeToTrace: false);
    }

    /// <summary>
    /// For each changed container whose load feeders resolve to no load group model at all, moves
    /// every load feeder back to the container's parent, places each one after the container in the
    /// navigation order, and marks the container for removal. A container with at least one
    /// resolvable feeder is left to the main loop.
    /// </summary>
    private void CheckForLoadgroupsWithDisconnectedLoadfeeders(IGraph graph, ISet<IReadOnlyExtensibleGroup> loadgroupGroupsWithRemovedFeeders, ISet<IReadOnlyGroup> checkedLoadFeederGroups, IEnumerable<IReadOnlyExtensibleGroup> changedLoadgroups)
    {
        foreach (var changedLoadgroup in changedLoadgroups)
        {
            var loadFeeders = changedLoadgroup.GetChildrensOfType<LoadFeederExtensibleGroupTypeBase>();
            var firstOrDefault = loadFeeders.SelectMany(m_MainCircuitEnvironments.GetFeeders).Select(m_HybridStarterHelper.GetLoadGroup).WhereNotNull().FirstOrDefault();
            if (firstOrDefault is not null)
            {
                continue;
            }

            // A container with no load feeders at all is not marked here.
            if (loadFeeders.Any())
            {
                var infeedGroupForTheLoadGroup = changedLoadgroup.GetParent();
                loadgroupGroupsWithRemovedFeeders.Add(changedLoadgroup);
                foreach (var loadFeeder in loadFeeders)
                {
                    graph.Move(loadFeeder, infeedGroupForTheLoadGroup);
                    // Marking the feeder checked keeps the infeed loop from moving it into a
                    // container again.
                    checkedLoadFeederGroups.Add(loadFeeder);
                    AddToNavigationSortingAfterLoadgroup(loadFeeder, infeedGroupForTheLoadGroup, changedLoadgroup, graph);
                }
            }
        }
    }

    /// <summary>
    /// Moves a feeder that has no load group out of its enclosing container, if it has one, and
    /// marks the container. The container is deleted later only if no load feeders remain in it.
    /// </summary>
    private static void RemoveFromLoadgroupGroupIfExisting(IGraph graph, ISet<IReadOnlyExtensibleGroup> loadGroupsToRemove, IReadOnlyGroup infeedGroup, IReadOnlyGroup loadFeederGroup)
    {
        var loadGroupGroup = loadFeederGroup.GetAncestorOfGroupType<LoadGroupExtensibleGroupType>();
        if (loadGroupGroup is not null)
        {
            graph.Move(loadFeederGroup, infeedGroup);
            loadGroupsToRemove.Add(loadGroupGroup);
            AddToNavigationSortingAfterLoadgroup(loadFeederGroup, infeedGroup, loadGroupGroup, graph);
        }
    }

    /// <summary>
    /// Returns the parents of removed load feeder groups when those parents are containers.
    /// Containers removed in the same change set are excluded, and Distinct collapses several
    /// removed feeders of one container.
    /// </summary>
    private static IEnumerable<IReadOnlyExtensibleGroup> GetLoadgroupGroupsWithRemovedFeeders(GraphChangeSet changes)
    {
        var changedLoadgroups = changes.RemovedGroups.Where(r => LoadGroupExtensibleGroupType.IsLoadGroupGroupType(r.Group)).Select(r => r.Group);
        return changes.RemovedGroups.Where(r => LoadGroupExtensibleGroupType.IsLoadGroupGroupType(r.ParentGroup)).Where(r => AllStandards.IsLoadFeederAnyStandardGroup(r.Group)).Select(r => r.ParentGroup).Except(changedLoadgroups).OfType<IReadOnlyExtensibleGroup>()
            .Distinct();
    }

    /// <summary>
    /// Brings one load group model into line with the containers under infeedGroup. A container is
    /// created only when the model has at least two slots and resolved feeders, and none of those
    /// feeders already sits in a container. A model with fewer than two slots marks its container
    /// for removal; one with more slots than resolved feeders marks it not valid.
    /// </summary>
    private void CheckLoadGroup(LoadGroupDataModel loadGroup, IReadOnlyGroup infeedGroup, ISet<IReadOnlyExtensibleGroup> loadGroupsToRemove, ISet<IReadOnlyExtensibleGroup> loadGroupsToInvalidate, ISet<IReadOnlyExtensibleGroup> loadGroupsToValidate, ISet<IReadOnlyGroup> checkedLoadFeederGroups, IGraph graph)
    {
        var loadFeedersInLoadGroup = GetLoadFeederGroupsFromLoadGroup(loadGroup);

        var currentLoadGroupGroup = GetLoadGroupGroupForFeeders(infeedGroup, loadFeedersInLoadGroup);
        if (loadFeedersInLoadGroup.Any() && loadGroup.Slots.Count >= 2 && currentLoadGroupGroup is null)
        {
            currentLoadGroupGroup = m_HybridStarterHelper.CreateLoadgroupGroup(infeedGroup, graph);

            // A missing property gives an empty list. The new container takes the navigation place
            // of the member feeder that comes first. For example, with "F3;F1;F2", members F1 and
            // F2, and new container L, F1 sorts first, so the list becomes "F3;L;F2" and then
            // "F3;L".
            var navigationSorting = infeedGroup.GetProperty(Constants.NavigationSortingKey)?.Split(';').ToList() ?? [];

            var firstFeederGroup = loadFeedersInLoadGroup.OrderBy(g => navigationSorting.IndexOf(g.Id)).First();
            navigationSorting.Replace(firstFeederGroup.Id, currentLoadGroupGroup.Id);

            foreach (var feederGroup in loadFeedersInLoadGroup.ExceptItem(firstFeederGroup))
            {
                navigationSorting.Remove(feederGroup.Id);
            }

            graph.GetWriter(infeedGroup).SetProperty(Constants.NavigationSortingKey, string.Join(';', navigationSorting));
        }

        MoveLoadFeedersToRightGroup(loadGroup, currentLoadGroupGroup, infeedGroup, loadFeedersInLoadGroup, checkedLoadFeederGroups, graph);
        // Fewer than two slots means the model no longer forms a group.
        // MoveLoadFeedersToRightGroup has already moved its feeders out, so the container is
        // queued for deletion.
        if (loadGroup.Slots.Count < 2 && currentLoadGroupGroup is not null)
        {
            loadGroupsToRemove.Add(currentLoadGroupGroup);
        }

        if (currentLoadGroupGroup is not null)
        {
            // Invalid when the model has more slots than feeder groups that could be resolved, for
            // example 3 slots but only 2 feeder groups found. Otherwise the container is valid.
            if (loadFeedersInLoadGroup.Any() && loadGroup.Slots.Count >= 2 && AnyStartersMissingAsFeeder(loadGroup, loadFeedersInLoadGroup))
            {
                loadGroupsToInvalidate.Add(currentLoadGroupGroup);
            }
            else
            {
                loadGroupsToValidate.Add(currentLoadGroupGroup);
            }

            var writer = graph.GetWriter(currentLoadGroupGroup);

            // Links the container to its station and stamps the UTC tick count. The count is
            // formatted with the invariant culture, so the stored text does not depend on locale.
            writer.SetProperty(Constants.ET200SPStationIdKey, loadGroup.StationDevice.Id);
            writer.SetProperty(Constants.LastChanged, DateTime.UtcNow.Ticks.ToString(CultureInfo.InvariantCulture));

            CheckLoadgroupValidity(currentLoadGroupGroup, loadGroup.StationDevice);
        }
    }

    /// <summary>
    /// Checks the container's load group model against the station's maximum temperature in degrees
    /// Celsius, with vertical mounting. It stores either a warning with the translated reason or Ok
    /// under the fixed validity id. When no model is found nothing is written, and any earlier
    /// result stays.
    /// </summary>
    private void CheckLoadgroupValidity(IReadOnlyGroup currentLoadgroupGroup, IReadOnlyDevice stationDevice)
    {
        var loadGroupModel = m_InfeedIecHelper.GetLoadGroupModel(currentLoadgroupGroup);
        if (loadGroupModel is not null)
        {
            var temperatureMax = stationDevice.GetPropertyInfo("TemperatureMax").Value.GetInt(Unit.DegreeCentiGrade);
            var isLoadGroupValid = LoadGroupHelper.CheckLoadGroup(loadGroupModel, temperatureMax, MountingPosition.Vertical, out var reason);
            if (!isLoadGroupValid)
            {
                var result = new DeviceStatusResult("InvalidConfigurationWarningTitle", reason.ToTranslatedUIString(m_TextProvider), CalculationResultType.Warning);
                m_StatusCalculationService.UpdateResult(currentLoadgroupGroup, new Guid(m_LoadgroupValidityStatusId), result);
            }
            else
            {
                m_StatusCalculationService.UpdateResult(currentLoadgroupGroup, new Guid(m_LoadgroupValidityStatusId), DeviceStatusResult.Ok);
            }
        }
    }

    /// <summary>
    /// Compares counts only. Slots include empty slots and those whose article resolves to no
    /// feeder, so both raise the count on the left.
    /// </summary>
    private static bool AnyStartersMissingAsFeeder(LoadGroupDataModel loadGroup, IReadOnlyCollection<IReadOnlyExtensibleGroup> loadFeederGroupsInLoadGroup)
    {
        return loadGroup.Slots.Count > loadFeederGroupsInLoadGroup.Count;
    }

    /// <summary>
    /// Works in two passes. First, load feeders inside the container that are not in the model go
    /// back to the infeed group, right after the container. Second, each model feeder is marked
    /// checked: with two or more slots it is moved into the container if its parent differs, and
    /// with fewer slots it is moved out to the infeed group.
    /// </summary>
    private void MoveLoadFeedersToRightGroup(LoadGroupDataModel loadGroup, IReadOnlyGroup? currentLoadGroupGroup, IReadOnlyGroup infeedGroup, IReadOnlyList<IReadOnlyExtensibleGroup> loadFeederGroupsInLoadGroup, ISet<IReadOnlyGroup> checkedLoadFeederGroups, IGraph graph)
    {
        if (currentLoadGroupGroup is null)
        {
            return;
        }

        var alreadyMovedLoadFeeders = currentLoadGroupGroup?.GetChildrensOfType<LoadFeederExtensibleGroupTypeBase>();

        foreach (var loadFeeder in (alreadyMovedLoadFeeders ?? []).Except(loadFeederGroupsInLoadGroup, m_GroupComparer))
        {
            graph.Move(loadFeeder, infeedGroup);
            AddToNavigationSortingAfterLoadgroup(loadFeeder, infeedGroup, currentLoadGroupGroup, graph);
        }

        foreach (var loadFeederGroup in loadFeederGroupsInLoadGroup)
        {
            checkedLoadFeederGroups.Add(loadFeederGroup);
            // Moving a feeder into the container drops it from the infeed group's own navigation
            // list, since it is no longer a direct child there.
            if (loadGroup.Slots.Count >= 2 && loadFeederGroup.GetParent().Id != currentLoadGroupGroup.Id)
            {
                graph.Move(loadFeederGroup, currentLoadGroupGroup);
                RemoveFromNavigationSorting(loadFeederGroup, infeedGroup, graph);
            }
            else if (currentLoadGroupGroup is not null && loadGroup.Slots.Count < 2)
            {
                graph.Move(loadFeederGroup, infeedGroup);
                AddToNavigationSortingAfterLoadgroup(loadFeederGroup, infeedGroup, currentLoadGroupGroup, graph);
            }
        }
    }

    /// <summary>
    /// Inserts the group's Id right after the container's Id. If the container is absent, IndexOf
    /// gives -1 and the Id goes to the front. Each call inserts at the same position, so moving A,
    /// then B, then C after L gives "L;C;B;A".
    /// </summary>
    private static void AddToNavigationSortingAfterLoadgroup(IReadOnlyGroup group, IReadOnlyGroup infeedGroup, IReadOnlyGroup loadgroupGroup, IGraph graph)
    {
        var navigationSorting = infeedGroup.GetProperty(Constants.NavigationSortingKey)?.Split(';').ToList() ?? [];
        var loadgroupIndex = navigationSorting.IndexOf(loadgroupGroup.Id);
        navigationSorting.Insert(loadgroupIndex + 1, group.Id);

        graph.GetWriter(infeedGroup).SetProperty(Constants.NavigationSortingKey, string.Join(';', navigationSorting));
    }

    /// <summary>
    /// List.Remove drops only the first occurrence of the Id; an absent Id leaves the list
    /// unchanged, but the list is still written back.
    /// </summary>
    private static void RemoveFromNavigationSorting(IReadOnlyExtensibleGroup group, IReadOnlyGroup infeedGroup, IGraph graph)
    {
        var navigationSorting = infeedGroup.GetProperty(Constants.NavigationSortingKey)?.Split(';').ToList() ?? [];
        navigationSorting.Remove(group.Id);

        graph.GetWriter(infeedGroup).SetProperty(Constants.NavigationSortingKey, string.Join(';', navigationSorting));
    }

    /// <summary>
    /// Writes persisted statuses under one Guid. Each invalidated container gets a missing-starters
    /// warning that navigates to it. Each validated container that is not also invalidated gets Ok.
    /// Containers being removed get neither.
    /// </summary>
    private void SetStatusOnLoadGroups(IEnumerable<IReadOnlyExtensibleGroup> loadGroupsToRemove, IEnumerable<IReadOnlyExtensibleGroup> loadGroupsToInvalidate, IEnumerable<IReadOnlyExtensibleGroup> loadGroupsToValidate, IGraph graph)
    {
        foreach (var loadGroup in loadGroupsToInvalidate.Except(loadGroupsToRemove, m_GroupComparer))
        {
            var statusTree = new PersistedProjectTreeStatus(Constants.LoadGroupNotValidStatusGuid)
            {
                NameTextId = "LoadgroupNotValidWarningTitle",
                DescriptionTextId = "LoadgroupNotValidMissingStartersWarningMessage",
                SuggestionTextId = "LoadgroupNotValidMissingStartersWarningSuggestion",
                ResultType = CalculationResultType.Warning,
                RequestedNavigationTarget = loadGroup.Id
            };

            m_StatusCalculationService.UpdatePersistentResult(graph.GetWriter(loadGroup), statusTree);
        }

        foreach (var loadGroup in loadGroupsToValidate.Except(loadGroupsToRemove, m_GroupComparer).Except(loadGroupsToInvalidate, m_GroupComparer))
        {
            var statusTree = new PersistedProjectTreeStatus(Constants.LoadGroupNotValidStatusGuid)
            {
                ResultType = CalculationResultType.Ok
            };

            m_StatusCalculationService.UpdatePersistentResult(graph.GetWriter(loadGroup), statusTree);
        }
    }

    /// <summary>
    /// Collects the infeed groups, one per Id, above every feeder whose stored station Id matches a
    /// station to check. It adds those above containers that lost feeders, skipping containers
    /// without an infeed ancestor.
    /// </summary>
    private IReadOnlyCollection<IReadOnlyGroup> FindAllInfeedGroupsForTheStations(IEnumerable<IReadOnlyDevice> stationsToCheck, IEnumerable<IReadOnlyGroup> loadgroupGroupsWithRemovedFeeders, IGraph graph)
    {
        var allInfeedGroups = new HashSet<IReadOnlyGroup>(m_GroupComparer);
        foreach (var feeder in m_MainCircuitEnvironments.GetFeeders(graph).Where(feeder => stationsToCheck.Any(station => station.Id == feeder.GetProperty(Constants.ET200SPStationIdKey))))
        {
            var infeedGroup = feeder.LoadFeederGroup.GetAncestorOfGroupType<InfeedExtensibleGroupTypeBase>();
            allInfeedGroups.Add(infeedGroup);
        }

        foreach (var loadGroup in loadgroupGroupsWithRemovedFeeders)
        {
            var infeedGroup = loadGroup.GetAncestorOfGroupType<InfeedExtensibleGroupTypeBase>();
            if (infeedGroup is not null)
            {
                allInfeedGroups.Add(infeedGroup);
            }
        }

        return allInfeedGroups;
    }

    /// <summary>
    /// Maps each slot's plugged article to its feeder and then to that feeder's load feeder group.
    /// Empty slots and articles that resolve to no feeder are dropped, so the list can be shorter
    /// than Slots.
    /// </summary>
    private IReadOnlyList<IReadOnlyExtensibleGroup> GetLoadFeederGroupsFromLoadGroup(LoadGroupDataModel loadGroup)
    {
        var loadFeedersInLoadGroup = loadGroup.Slots
            .Select(slot => slot.GetPluggedArticle())
            .WhereNotNull()
            .SelectWhereNotNull(m_HybridStarterHelper.GetFeederFromHybridStarter)
            .Select(feeder => feeder.LoadFeederGroup)
            .ToList();

        return loadFeedersInLoadGroup;
    }

    /// <summary>
    /// Stations are devices of the station device type that were changed or removed, plus the
    /// devices of motor starter or base unit articles that were created, changed or removed. Nulls
    /// are dropped, only devices whose UsedByCpd property is a true string are kept, and duplicates
    /// are removed.
    /// </summary>
    private static List<IReadOnlyDevice> GetStationsToCheck(GraphChangeSet changes)
    {
        var createdDevices = changes.DeviceChanges.Where(c => c.Device.DeviceType.DeviceTypeId == Constants.ET200SPDeviceTypeId).Select(c => c.Device);
        var removedDevices = changes.RemovedDevices.Where(r => r.Device.DeviceType.DeviceTypeId == Constants.ET200SPDeviceTypeId).Select(r => r.Device);

        var affectedHybridStarters = changes.CreatedArticles.Where(article => article.Is3RKMotorStarter() || article.Is3RKMotorStarterBaseUnit()).Select(article => article.GetDevice());

        var removedHybridStarters = changes.RemovedArticles.Where(r => (r.Article.Is3RKMotorStarter() || r.Article.Is3RKMotorStarterBaseUnit()) && r.Device is not null).Select(r => r.Device);
        var removedHybridStartersDevices = changes.ArticleChanges.Where(r => r.Article.Is3RKMotorStarter() || r.Article.Is3RKMotorStarterBaseUnit()).Select(r => r.Article.GetDevice());

        return createdDevices.Concat(removedDevices).Concat(affectedHybridStarters).Concat(removedHybridStarters).Concat(removedHybridStartersDevices).WhereNotNull().Where(device => device.GetProperty(Constants.UsedByCpdKey).IsTrueString())
            .Distinct()
            .ToList();
    }

    /// <summary>
    /// Returns the first container directly under the infeed group that holds any of the given
    /// feeders by Id, or null. A model whose feeders are spread over several containers maps to the
    /// first container found.
    /// </summary>
    private static IReadOnlyExtensibleGroup? GetLoadGroupGroupForFeeders(IReadOnlyGroup infeedGroup, IEnumerable<IReadOnlyGroup> loadFeederGroupsOfLoadGroup)
    {
        var feedersInLoadGroupIds = loadFeederGroupsOfLoadGroup.Select(group => group.Id).ToArray();

        var loadgroups = infeedGroup.GetChildrensOfType<LoadGroupExtensibleGroupType>().ToDictionary(ks => ks, kv => kv.GetGroups());
        IReadOnlyExtensibleGroup? currentLoadGroupGroups = null;
        if (loadgroups.Any(lgd => lgd.Value.Any(group => feedersInLoadGroupIds.Contains(group.Id))))
        {
            currentLoadGroupGroups = loadgroups.First(lgd => lgd.Value.Any(group => feedersInLoadGroupIds.Contains(group.Id))).Key;
        }

        return currentLoadGroupGroups;
    }
}
