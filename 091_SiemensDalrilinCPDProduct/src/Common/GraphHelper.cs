/*
 * Answers questions about a graph change set for the code that reacts to it: whether the set came
 * from undo, redo or an initial load, and which load feeders, articles, devices and main switches
 * it touched. Most methods are stateless queries over a GraphChangeSet. Shared state is the
 * service container, from which Graph is read, and two lists of load feeder groups.
 * SetFirstLoadedLoadFeederGroupsFromProject fills the IEC list and the UL list from a graph; both
 * stay empty until it is called.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Common;

public partial class GraphHelper : IGraphHelper
{
  private readonly ICpdServiceContainer m_Services;

  /// <summary>
  /// Yields null when the constructor received a null container.
  /// </summary>
  public IReadOnlyGraph Graph => m_Services?.Backend.Graph;

  /// <summary>
  /// Getter-only, so callers can clear or add to the list but cannot replace it; the IEC load
  /// feeders are written here by SetFirstLoadedLoadFeederGroupsFromProject.
  /// </summary>
  public ICollection<IReadOnlyExtensibleGroup> FirstLoadedLoadFeederGroups { get; } =
    new List<IReadOnlyExtensibleGroup>();

  public ICollection<IReadOnlyExtensibleGroup> FirstLoadedUlLoadFeederGroups { get; } =
    new List<IReadOnlyExtensibleGroup>();

  public GraphHelper(
    ICpdServiceContainer services)
  {
    m_Services = services;
  }

  public bool IsUndoOrRedo(
    GraphChangeSet changes)
  {
    ArgumentValidator.AssertNotNull(() => changes);
    var changeReason = changes.ChangeReason;
    switch (changeReason)
    {
      case GraphChangeReason.Undo:
      case GraphChangeReason.Redo:
        return true;
      default:
        return false;
    }
  }

  public bool IsInitialProjectLoad(
    GraphChangeSet changes,
    IReadOnlyGraph graph)
  {
    ArgumentValidator.AssertNotNull(() => changes);
    var changeReason = changes.ChangeReason;
    switch (changeReason)
    {
      case GraphChangeReason.FileOpen:
      case GraphChangeReason.FileNew:
        return true;
      default:
        // Any other reason counts as an initial load only when the set created a group whose Id
        // equals the project's Id; graph is read only on this path.
        return changes.CreatedGroups.Any(group => @group.Id == graph.GetProject().Id);
    }
  }

  public bool CheckIfGlobalSettingsWereChanged(
    GraphChangeSet changes)
  {
    ArgumentValidator.AssertNotNull(() => changes);

    // Global settings are detected as a group property change whose name is
    // Constants.GlobalSettingsId, not by any group's identity.
    return changes.GroupChanges.Any(group => group.PropertyName == Constants.GlobalSettingsId);
  }

  public IEnumerable<IReadOnlyExtensibleGroup> GetLoadFeedersCreatedThroughCalculate<TStandard>(
    GraphChangeSet changes)
    where TStandard : IStandard, new()
  {
    ArgumentValidator.AssertNotNull(() => changes);

    // Select those load feeders directly fed by an infeed and which were created through the infeed calculation.
    var createdGroups = changes.CreatedGroups;
    // Feeders whose Id is among this set's created groups are dropped, so a feeder created in the
    // same set is left out; the match is by Id, not by reference.
    return GetLoadFeederCreatedDeviceChanges<TStandard>(changes)
      .Where(loadFeederGroup => !createdGroups.Any(createdGroup => loadFeederGroup.Id == createdGroup.Id));
  }

  public IReadOnlyDictionary<IReadOnlyGroup, IEnumerable<IReadOnlyDevice>>
    GetLoadFeedersWithDevicesThatHaveCreatedMainControlDeviceArticles<TStandard>(
      GraphChangeSet changes)
    where TStandard : IStandard, new()
  {
    ArgumentValidator.AssertNotNull(() => changes);

    // Check if load feeder has main control device or dalrilin articles and was not added by article change due to sitop or neozed.
    var standard = new TStandard();
    return GetCreatedArticles(changes)
      .Where(article => article.GetProperty(Constants.CpdAccessoriesContainerKey) == null)
      .Where(article => article.GetProperty(AccessoryGroups.AccessoryGroup) == null)
      .Select(article => article.GetDevice())
      .Where(device => standard.IsLoadFeederGroup(device?.GetGroup()?.GetParent()))
      .GroupBy(s => s.GetGroup().GetParent())
      .ToDictionary(ks => ks.Key, vs => vs.AsEnumerable());
  }

  protected static IEnumerable<IReadOnlyDevice>
    GetElectricalLoadFromAssociatedSitop(
      IReadOnlyDevice powerSupplyDevice,
      IReadOnlyGraph graph)
  {
    ArgumentValidator.AssertNotNull(() => powerSupplyDevice);
    ArgumentValidator.AssertNotNull(() => graph);

    // ReSharper disable once PossibleNullReferenceException
    return graph.GetDevices()
      .Where(x => x.GetProperty(Constants.AssociatedSitopIdKey) == powerSupplyDevice.Id);
  }

  public IReadOnlyList<IReadOnlyArticle> GetCreatedArticles(
    GraphChangeSet changes)
  {
    // Except removes articles that were also removed in the same set and applies set semantics, so
    // duplicates collapse: created {A, B, A} with removed {B} gives [A]. Null changes gives an
    // empty list.
    return changes?.CreatedArticles
      .Except(
        changes.RemovedArticles.Select(r => r.Article)).ToList() ?? new List<IReadOnlyArticle>();
  }

  public IReadOnlyList<(IReadOnlyDevice Device, IReadOnlyArticle Article)> GetDevicesWithRemovedArticles(
    GraphChangeSet changes)
  {
    // Null changes or null RemovedArticles yields an empty list rather than null.
    return changes?.RemovedArticles?
      .Select(r => (r.Device, r.Article))
      .ToList() ?? new List<(IReadOnlyDevice Device, IReadOnlyArticle Article)>();
  }

  public IReadOnlyList<IReadOnlyDevice> GetChangedDevices(
    GraphChangeSet changes)
  {
    return changes?.DeviceChanges?
      .Select(c => c.Device)
      .ToList() ?? new List<IReadOnlyDevice>();
  }

  public bool WasDeviceRemoved(
    IReadOnlyDevice device,
    GraphChangeSet changes)
  {
    ArgumentValidator.AssertNotNull(() => changes);

    // A null RemovedDevices collection is treated as the device not having been removed.
    var removedDevices = changes.RemovedDevices?.Select(r => r.Device);
    return removedDevices?.Contains(device) ?? false;
  }

  public void SetFirstLoadedLoadFeederGroupsFromProject(
    IReadOnlyGraph graph)
  {
    ArgumentValidator.AssertNotNull(() => graph);

    // Each list is cleared before refilling, so repeated calls replace the content instead of
    // adding to it. A group accepted by both standards lands in both lists.
    FirstLoadedLoadFeederGroups.Clear();
    var feeders = graph.GetGroups().Where(new IEC().IsLoadFeederGroup);
    foreach (var feeder in feeders)
    {
      // The as cast adds null for any feeder that is not an IReadOnlyExtensibleGroup.
      FirstLoadedLoadFeederGroups.Add(feeder as IReadOnlyExtensibleGroup);
    }
    FirstLoadedUlLoadFeederGroups.Clear();
    var ulFeeders = graph.GetGroups().Where(new UL().IsLoadFeederGroup);
    foreach (var feeder in ulFeeders)
    {
      FirstLoadedUlLoadFeederGroups.Add(feeder as IReadOnlyExtensibleGroup);
    }
  }

  public IEnumerable<IReadOnlyDevice> GetMainSwitchDeviceChanges(
    GraphChangeSet changes)
  {
    ArgumentValidator.AssertNotNull(() => changes);

    var createdMainSwitchDeviceChanges = changes.CreatedDevices.Where(MainSwitchDeviceType.IsMainSwitchDevice);

    var mainSwitchDeviceChanges = changes.DeviceChanges.Select(change => change.Device)
      .Where(MainSwitchDeviceType.IsMainSwitchDevice);
    // Distinct keeps a device only once when it was both created and changed in the same set.
    return createdMainSwitchDeviceChanges.Concat(mainSwitchDeviceChanges).Distinct();
  }

  public IEnumerable<IReadOnlyArticle> GetAllArticlesFromMainSwitch(
    IReadOnlyDevice device)
  {
    ArgumentValidator.AssertNotNull(() => device);

    var deviceArticles = device.GetArticles();

    // Only racks on the device itself are expanded; empty slots are skipped.
    var rackSlotArticles = device.GetArticles()
      .OfType<IReadOnlyRack>()
      .SelectMany(article => article.GetSlots())
      .SelectWhereNotNull(s => s.GetPluggedArticle());

    // Racks are removed from the result, whether attached to the device or plugged into a slot.
    return deviceArticles.Concat(rackSlotArticles).Where(x => x is not IReadOnlyRack);
  }


  public bool AreRemovedDevicesInGroup(
    GraphChangeSet changes,
    IReadOnlyGroup group)
  {
    ArgumentValidator.AssertNotNull(() => changes);
    ArgumentValidator.AssertNotNull(() => group);

    // Removed devices are matched to the group by Id; true when at least one removed device
    // belonged to it.
    if (changes.RemovedDevices.Select(x => x.Group)
      .Where(y => y.Id == group.Id)
      .IsNullOrEmpty())
    {
      return false;
    }

    return true;
  }
}
