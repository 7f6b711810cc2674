/*
 * Puts a warning status on frequency converter devices in multi-axis groups when one of the
 * converter's article containers records a configured CUA adapter. When limits this to change sets
 * that touch a multi-axis group or come from project loading. Then walks each affected group's
 * member groups and uses GetReadOnlyDevice to pick the device that gets the warning.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Multiaxis.Plugin.Types.MultiAxisGroup;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.Multiaxis.Rules;

internal sealed class CuaInfoRule : IGraphTriggeredRule, IStatusRuleBase, IRuleBase
{
  public Guid RuleId => Guid.Parse(input: "5F9D189B-BB92-4A75-B54B-6891B8A321BA");

  public string Name => "CuaInfoRule";

  public void Then(
    IStatusCalculationService statusCalculationService,
    IReadOnlyGraph graph,
    GraphChangeSet changeSet)
  {
    var multiAxisGroups = changeSet.GetChangedExtensibleGroups<MultiAxisGroupType>().ToArray();
    // Created groups are checked only when no multi-axis group changed, so a change set holding
    // both kinds reports on the changed ones alone.
    if (!multiAxisGroups.Any<IReadOnlyExtensibleGroup>())
      multiAxisGroups = changeSet.GetCreatedExtensibleGroups<MultiAxisGroupType>().ToArray();
    foreach (var readOnlyExtensibleGroup in multiAxisGroups)
    {
      foreach (var readOnlyGroup in readOnlyExtensibleGroup.GetGroups())
      {
        var readOnlyDevice = GetReadOnlyDevice(axis: readOnlyGroup, containers: changeSet.CreatedArticleContainers);
        if (readOnlyDevice != null)
        {
          var tstCalculationResult = new TstCalculationResult("Sizer_ID_MultiAxis_CuaInfo_Title", "Sizer_ID_MultiAxis_CuaInfo_Message", CalculationResultType.Warning);
          // The result is keyed by the converter's id together with this rule's fixed RuleId.
          statusCalculationService.UpdateResult(readOnlyDevice.Id, this.RuleId, tstCalculationResult);
        }
      }
    }
  }

  public bool When(GraphChangeSet? changeSet)
  {
    return !(changeSet == null) && (changeSet.IsExtensibleGroupChanged<MultiAxisGroupType>() || changeSet.IsProjectLoading());
  }

  internal static IReadOnlyDevice? GetReadOnlyDevice(
    IReadOnlyGroup? axis,
    IReadOnlyList<IReadOnlyArticleContainer> containers)
  {
    if (axis == null)
      return null;
    // Only the first frequency converter in the group is considered; a second one in the same
    // group is never checked.
    var readOnlyDevice = axis.GetDevices().FirstOrDefault<IReadOnlyDevice>(d => d.DeviceType.DeviceTypeId == Guids4Plugin.FrequencyConverterDeviceTypeId.ToString());
    if (readOnlyDevice != null)
    {
      // The property is stored as text and compared with bool's string form "True", so a null or
      // "False" value does not match.
      if (readOnlyDevice.GetContainers().Any<IReadOnlyArticleContainer>(x => x.GetProperty("HasConfiguredCuaAdapter") == true.ToString()))
        return readOnlyDevice;
    }
    return null;
  }
}
