// The rest of GraphHelper: the change-set filters per electrical standard that IGraphHelper (085) asks for.
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Common;

public partial class GraphHelper
{
  public bool CheckIfControlsGroupChanged<TStandard>(
    GraphChangeSet changes)
    where TStandard : IStandard, new()
  {
    ArgumentValidator.AssertNotNull(() => changes);

    // A controls group counts as changed when it was edited, created or removed.
    var standard = new TStandard();
    return GetFeederChanges<TStandard>(changes).Any()
           || changes.RemovedGroups.Any(removal => standard.IsFeederGroup(removal.Group));
  }

  public IEnumerable<IReadOnlyExtensibleGroup> GetLoadFeederChanges<TStandard>(
    GraphChangeSet changes)
    where TStandard : IStandard, new()
  {
    ArgumentValidator.AssertNotNull(() => changes);

    // Changes of the load feeder group itself or of any group, device or article below it.
    var standard = new TStandard();
    var changedGroups = changes.GroupChanges.Select(change => change.Group)
      .Concat(changes.DeviceChanges.Select(change => change.Device?.GetGroup()))
      .Concat(changes.ArticleChanges.Select(change => change.Article?.GetDevice()?.GetGroup()));
    return GetLoadFeederGroups(changedGroups, standard);
  }

  public IEnumerable<IReadOnlyExtensibleGroup> GetAffectedLoadFeederGroups<TStandard>(
    GraphChangeSet changes)
    where TStandard : IStandard, new()
  {
    ArgumentValidator.AssertNotNull(() => changes);

    // Everything that may need a new validation: changed, created, with created or removed
    // devices or articles, and all load feeders of an infeed whose settings changed.
    var standard = new TStandard();
    var touchedGroups = changes.RemovedDevices.Select(removal => removal.Group)
      .Concat(changes.RemovedArticles.Select(removal => removal.Device?.GetGroup()))
      .Concat(changes.CreatedArticles.Select(article => article.GetDevice()?.GetGroup()));
    var loadFeedersOfChangedInfeeds = GetInfeedChanges<TStandard>(changes)
      .SelectMany(GetLoadFeedersBelow)
      .Where(standard.IsLoadFeederGroup);

    return GetLoadFeederChanges<TStandard>(changes)
      .Concat(GetLoadFeederCreatedGroupChanges<TStandard>(changes))
      .Concat(GetLoadFeederCreatedDeviceChanges<TStandard>(changes))
      .Concat(GetLoadFeederGroups(touchedGroups.Concat(loadFeedersOfChangedInfeeds), standard))
      .Where(group => !WasGroupRemoved(group, changes))
      .DistinctBy(group => group.Id)
      .ToList();
  }

  public IEnumerable<IReadOnlyExtensibleGroup> GetAffectedLoadGroupGroups<TStandard>(
    GraphChangeSet changes)
    where TStandard : IStandard, new()
  {
    ArgumentValidator.AssertNotNull(() => changes);

    // A load group is affected by its own changes and by every change of a load feeder in it.
    var standard = new TStandard();
    var candidates = changes.GroupChanges.Select(change => change.Group)
      .Concat(changes.CreatedGroups)
      .Concat(changes.RemovedGroups.Select(removal => removal.ParentGroup))
      .Concat(GetAffectedLoadFeederGroups<TStandard>(changes))
      .Concat(GetInfeedChanges<TStandard>(changes).SelectMany(infeed => infeed.GetGroups()));
    return candidates
      .Select(group => FindEnclosingGroup(group, standard.IsLoadGroupGroup))
      .OfType<IReadOnlyExtensibleGroup>()
      .Where(group => !WasGroupRemoved(group, changes))
      .DistinctBy(group => group.Id)
      .ToList();
  }

  public IEnumerable<IReadOnlyExtensibleGroup> GetAllLoadFeederGroupsInGraph<TStandard>()
    where TStandard : IStandard, new()
  {
    var standard = new TStandard();
    return Graph?.GetGroups().Where(standard.IsLoadFeederGroup).OfType<IReadOnlyExtensibleGroup>().ToList()
           ?? new List<IReadOnlyExtensibleGroup>();
  }

  public IEnumerable<IReadOnlyExtensibleGroup> GetLoadFeederCreatedGroupChanges<TStandard>(
    GraphChangeSet changes)
    where TStandard : IStandard, new()
  {
    ArgumentValidator.AssertNotNull(() => changes);

    var standard = new TStandard();
    return changes.CreatedGroups.Where(standard.IsLoadFeederGroup).OfType<IReadOnlyExtensibleGroup>().ToList();
  }

  public IEnumerable<IReadOnlyExtensibleGroup> GetLoadFeederCreatedDeviceChanges<TStandard>(
    GraphChangeSet changes)
    where TStandard : IStandard, new()
  {
    ArgumentValidator.AssertNotNull(() => changes);

    // The load feeders that received new devices (load, feeder devices) in this change set.
    var standard = new TStandard();
    return GetLoadFeederGroups(changes.CreatedDevices.Select(device => device.GetGroup()), standard);
  }

  public IEnumerable<IReadOnlyGroup> GetLoadFeedersWithRemovedPowerSupplyInElectricalLoad<TStandard>(
    GraphChangeSet changes,
    IReadOnlyGraph graph)
    where TStandard : IStandard, new()
  {
    ArgumentValidator.AssertNotNull(() => changes);
    ArgumentValidator.AssertNotNull(() => graph);

    // A removed SITOP device leaves the loads that point to it; their load feeders are returned.
    var standard = new TStandard();
    return changes.RemovedDevices
      .Select(removal => removal.Device)
      .Where(standard.IsPowerSupplyLoadDevice)
      .SelectMany(powerSupplyDevice => GetElectricalLoadFromAssociatedSitop(powerSupplyDevice, graph))
      .Where(standard.IsElectricalLoadDevice)
      .Select(load => FindEnclosingGroup(load.GetGroup(), standard.IsLoadFeederGroup))
      .Where(group => group != null)
      .DistinctBy(group => group.Id)
      .ToList();
  }

  public IEnumerable<IReadOnlyExtensibleGroup> GetLoadFeedersWithArticlesChanges<TStandard>(
    GraphChangeSet changes)
    where TStandard : IStandard, new()
  {
    ArgumentValidator.AssertNotNull(() => changes);

    // Articles created, removed or changed on a device below a load feeder.
    var standard = new TStandard();
    var groups = GetCreatedArticles(changes).Select(article => article.GetDevice()?.GetGroup())
      .Concat(changes.RemovedArticles.Select(removal => removal.Device?.GetGroup()))
      .Concat(changes.ArticleChanges.Select(change => change.Article?.GetDevice()?.GetGroup()));
    return GetLoadFeederGroups(groups, standard);
  }

  public IEnumerable<IReadOnlyDevice> GetElectricalLoadDeviceChanges<TStandard>(
    GraphChangeSet changes)
    where TStandard : IStandard, new()
  {
    ArgumentValidator.AssertNotNull(() => changes);

    var standard = new TStandard();
    return changes.CreatedDevices
      .Concat(changes.DeviceChanges.Select(change => change.Device))
      .Where(standard.IsElectricalLoadDevice)
      .Distinct()
      .ToList();
  }

  public IEnumerable<IReadOnlyDevice> GetElectricalLoadFromCreatedSitop<TStandard>(
    GraphChangeSet changes)
    where TStandard : IStandard, new()
  {
    ArgumentValidator.AssertNotNull(() => changes);

    // The loads that point to a device which just received a SITOP article.
    var standard = new TStandard();
    return GetCreatedArticles(changes)
      .Where(article => article.IsSitop())
      .Select(article => article.GetDevice())
      .Where(device => device != null)
      .Distinct()
      .SelectMany(device => GetElectricalLoadFromAssociatedSitop(device, Graph))
      .Where(standard.IsElectricalLoadDevice)
      .Distinct()
      .ToList();
  }

  public IEnumerable<IReadOnlyGroup> GetFeederChanges<TStandard>(
    GraphChangeSet changes)
    where TStandard : IStandard, new()
  {
    ArgumentValidator.AssertNotNull(() => changes);

    // Feeder (controls) groups that were created, edited, or whose devices or articles changed.
    var standard = new TStandard();
    return changes.GroupChanges.Select(change => change.Group)
      .Concat(changes.CreatedGroups)
      .Concat(changes.DeviceChanges.Select(change => change.Device?.GetGroup()))
      .Concat(changes.CreatedDevices.Select(device => device.GetGroup()))
      .Concat(changes.ArticleChanges.Select(change => change.Article?.GetDevice()?.GetGroup()))
      .Select(group => FindEnclosingGroup(group, standard.IsFeederGroup))
      .Where(group => group != null)
      .DistinctBy(group => group.Id)
      .ToList();
  }

  public IEnumerable<IReadOnlyExtensibleGroup> GetInfeedChanges<TStandard>(
    GraphChangeSet changes)
    where TStandard : IStandard, new()
  {
    ArgumentValidator.AssertNotNull(() => changes);

    // The infeed settings live on the infeed group itself, so only its own changes count.
    var standard = new TStandard();
    return changes.GroupChanges.Select(change => change.Group)
      .Concat(changes.CreatedGroups)
      .Where(standard.IsInfeedGroup)
      .OfType<IReadOnlyExtensibleGroup>()
      .DistinctBy(group => group.Id)
      .ToList();
  }

  private static List<IReadOnlyExtensibleGroup> GetLoadFeederGroups(
    IEnumerable<IReadOnlyGroup> groups,
    IStandard standard)
  {
    return groups
      .Select(group => FindEnclosingGroup(group, standard.IsLoadFeederGroup))
      .OfType<IReadOnlyExtensibleGroup>()
      .DistinctBy(group => group.Id)
      .ToList();
  }

  /// <summary>
  /// The group itself or its nearest parent that matches, or null.
  /// </summary>
  private static IReadOnlyGroup FindEnclosingGroup(
    IReadOnlyGroup group,
    System.Func<IReadOnlyGroup, bool> isMatch)
  {
    for (var current = group; current != null; current = current.GetParent())
    {
      if (isMatch(current))
      {
        return current;
      }
    }

    return null;
  }

  /// <summary>
  /// The groups below a group, at any depth (load feeders may sit in a load group of the infeed).
  /// </summary>
  private static IEnumerable<IReadOnlyGroup> GetLoadFeedersBelow(
    IReadOnlyGroup group)
  {
    foreach (var child in group.GetGroups())
    {
      yield return child;
      foreach (var grandChild in GetLoadFeedersBelow(child))
      {
        yield return grandChild;
      }
    }
  }

  private static bool WasGroupRemoved(
    IReadOnlyGroup group,
    GraphChangeSet changes)
  {
    return changes.RemovedGroups.Any(removal => removal.Group?.Id == group.Id);
  }
}
