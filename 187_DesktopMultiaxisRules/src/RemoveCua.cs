/*
 * Moves an axis group out of its multi-axis parent group to the project root when the axis's
 * frequency converter loses its CUA adapter. This happens when an inverter container's
 * HasConfiguredCuaAdapter property is cleared, or when a converter that carried such a container
 * is removed. When fires on either event. Then handles cleared properties first and removed
 * converters second.
 */
using Desktop.Multiaxis.Plugin.Types.MultiAxisGroup;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.Multiaxis.Rules;

internal sealed class RemoveCua : IGraphManipulationRule, IRuleBase
{
  public string Name => "RemoveCua";

  public bool When(GraphChangeSet? changeSet)
  {
    if (changeSet == null)
      return false;
    // Either condition alone triggers the rule. Each path in Then applies its own filter, so a
    // change of the other kind passes through it without effect.
    return changeSet.IsDeviceRemoved(Guids4Plugin.FrequencyConverterDeviceTypeId) || changeSet.AreArticleContainersChanged(containerType: "Inverter", propertyName: "HasConfiguredCuaAdapter");
  }

  public void Then(IGraph graph, GraphChangeSet changeSet)
  {
    this.CuaArticleRemoved(graph: graph, changeSet: changeSet);
    this.DeviceDeleted(graph: graph, changeSet: changeSet);
  }

  private void CuaArticleRemoved(IGraph graph, GraphChangeSet changeSet)
  {
    // Selects inverter containers whose HasConfiguredCuaAdapter change left the property null; a
    // change to "False" is not selected. The result is materialized before any Move.
    var readOnlyArticleContainerArray = changeSet.ArticleContainerChanges.Where<ArticleContainerChange>((Func<ArticleContainerChange, bool>) (x => x.ArticleContainer.ContainerType == "Inverter")).Where<ArticleContainerChange>((Func<ArticleContainerChange, bool>) (x => x.PropertyName == "HasConfiguredCuaAdapter")).Where<ArticleContainerChange>((Func<ArticleContainerChange, bool>) (x => x.ArticleContainer.GetProperty("HasConfiguredCuaAdapter") == null)).Select<ArticleContainerChange, IReadOnlyArticleContainer>((Func<ArticleContainerChange, IReadOnlyArticleContainer>) (x => x.ArticleContainer)).ToArray<IReadOnlyArticleContainer>();
    foreach (var readOnlyArticleContainer in readOnlyArticleContainerArray)
    {
      var group = readOnlyArticleContainer.GetDevice().GetGroup();
      var parent = group.GetParent();
      // Only an axis whose parent is a multi-axis group is moved; any other axis stays where it
      // is.
      if (this.IsMultiAxis(axisParent: parent))
        graph.Move((IReadOnlyAccessor) group, (IReadOnlyGroup) graph.GetProject());
    }
  }

  private void DeviceDeleted(IGraph graph, GraphChangeSet changeSet)
  {
    var deviceTypeId = Guids4Plugin.FrequencyConverterDeviceTypeId.ToString();
    var readOnlyDevice1 = changeSet.RemovedDevices.Where<DeviceRemoval>((Func<DeviceRemoval, bool>) (x => x.Device.DeviceType.DeviceTypeId == deviceTypeId));
    foreach (var tuple in readOnlyDevice1.Select<DeviceRemoval, (IReadOnlyDevice, IReadOnlyGroup)>(x => (x.Device, x.Group)).ToArray<(IReadOnlyDevice, IReadOnlyGroup)>())
    {
      var readOnlyDevice2 = tuple.Item1;
      var readOnlyGroup1 = tuple.Item2;
      // A null group means the axis is gone, so there is nothing to move. Otherwise, one of the
      // converter's removed containers must have carried the adapter flag.
      if (!this.IsAxisDeleted(axis: readOnlyGroup1) && this.FreqConvHadCua(changeSet: changeSet, freqConvId: readOnlyDevice2.Id))
      {
        var readOnlyGroup2 = readOnlyGroup1.GetParent();
        if (this.IsMultiAxis(axisParent: readOnlyGroup2))
          graph.Move((IReadOnlyAccessor) readOnlyGroup1, (IReadOnlyGroup) graph.GetProject());
      }
    }
  }

  private bool IsAxisDeleted(IReadOnlyGroup? axis) => axis == null;

  private bool FreqConvHadCua(GraphChangeSet changeSet, string freqConvId)
  {
    var @true = true.ToString();
    // Null-conditional access lets removal records that lack a device or a container fail to match
    // instead of throwing.
    return changeSet.RemovedArticleContainers.Where<ArticleContainerRemoval>((Func<ArticleContainerRemoval, bool>) (x => x?.Device?.Id == freqConvId)).Any<ArticleContainerRemoval>((Func<ArticleContainerRemoval, bool>) (x => x?.ArticleContainer?.GetProperty("HasConfiguredCuaAdapter") == @true));
  }

  private bool IsMultiAxis(IReadOnlyGroup? axisParent)
  {
    // A null parent, or one that is not an extensible group, yields false.
    return (axisParent as IReadOnlyExtensibleGroup)?.Type is MultiAxisGroupType;
  }
}
