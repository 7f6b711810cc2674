/*
 * A reusable rule reports an Error on load distribution groups whose leading or main axis holds an
 * unsupported load device or an unsupported mechanical system. When first checks whether any
 * created or removed device has an unsupported load type or is a mechanical system. It then checks
 * whether the change touches a group of the configured load distribution type. Then rechecks each
 * such group and writes Error or Ok under RuleId. Derived classes supply the group type, the
 * forbidden type ids and system names, and the text ids.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Load.PlugIn.Types.LoadContainerGroup;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Axis.Infrastructure.Rules.LoadDistribution;

public abstract class LoadDistributionLoadTypeUnsupportedRuleBase: IGraphTriggeredRule
{
    public abstract Guid RuleId { get; }
    public abstract string Name { get; }

    /// <summary>
    /// Device type ids are compared as strings throughout, so the mechanical system id is converted
    /// once here.
    /// </summary>
    private readonly string _mechanicalSystemTypeId = Guids4Plugin.MechanicalSystemDeviceTypeId.ToString();
    public abstract Guid LoadDistributionGroupTypeId { get; }
    public abstract IEnumerable<string> UnsupportedLoadTypeIds { get; }
    public abstract IEnumerable<string> UnsupportedMechanicalSystemNames { get; }

    public abstract string TitleTextId { get; }
    public abstract string MessageTextId { get; }

    public bool When(GraphChangeSet? changeSet)
    {
        if (changeSet is null)
        {
            return false;
        }

        List<IReadOnlyDevice> devices = [];
        devices.AddRange(changeSet.CreatedDevices);
        // Removed devices are included so that deleting an unsupported load can trigger the rule
        // and clear an earlier error.
        devices.AddRange(changeSet.RemovedDevices.Select(x => x.Device));

        // This cheap device filter runs before the group hierarchy is walked; changes with no
        // relevant device end here.
        if (!devices.Any(x => UnsupportedLoadTypeIds.Contains(x.DeviceType.DeviceTypeId) || x.DeviceType.DeviceTypeId == _mechanicalSystemTypeId))
        {
            return false;
        }

        var affectedLdGroups = GetAffectedLoadDistributionGroups(changeSet);
        return affectedLdGroups.Any();
    }

    public void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
    {
        if (statusCalculationService is null || graph is null || changeSet is null)
        {
            return;
        }

        foreach (var axGroup in GetAffectedLoadDistributionGroups(changeSet))
        {
            // Only one axis is inspected: the leading axis if there is one, otherwise the main
            // axis.
            var rxGroup = axGroup.GetLeadingAxis() ?? axGroup.GetMainAxis()!;
            // Either condition gives Error; otherwise Ok is written, which replaces an earlier
            // Error for the same group and RuleId.
            var isError = IsUnsupportedLoadOnAxis(rxGroup) || IsUnsupportedMechanicsOnAxis(rxGroup);

            var res = new TstCalculationResult(
                name: TitleTextId,
                message: MessageTextId,
                result: isError ? CalculationResultType.Error : CalculationResultType.Ok);

            statusCalculationService.UpdateResult(axGroup, RuleId, res);
        }
    }

    private bool IsUnsupportedMechanicsOnAxis(IReadOnlyGroup axis)
    {
        // Looks in the first child group whose GroupTypeId is the load container sizer type; with
        // none, mechDevice is null.
        var axisGroup = axis.GetGroups().FirstOrDefault(x => x.GetProperty("GroupTypeId") == LoadContainerGroupType.SizerGroupTypeId.ToString());
        var mechDevice = axisGroup?.GetDevices()?.FirstOrDefault(x => x.DeviceType.DeviceTypeId == _mechanicalSystemTypeId);
        // When no mechanical system device or no name is found, Contains receives null and is
        // false for a list of real names.
        return UnsupportedMechanicalSystemNames.Contains(mechDevice?.GetProperty("MechSysDefinitionName"));
    }

    private bool IsUnsupportedLoadOnAxis(IReadOnlyGroup axis)
    {
        var axisGroup = axis.GetGroups().FirstOrDefault(x => x.GetProperty("GroupTypeId") == LoadContainerGroupType.SizerGroupTypeId.ToString());
        var device = axisGroup?.GetDevices()?.FirstOrDefault(x => UnsupportedLoadTypeIds.Contains(x.DeviceType.DeviceTypeId));
        return device is not null;
    }

    private IEnumerable<IReadOnlyGroup> GetAffectedLoadDistributionGroups(GraphChangeSet changeSet)
    {
        List<IReadOnlyGroup?> affectedGroups = [];
        // A created group counts through its grandparent, so only groups created two levels below
        // a load distribution group are picked up.
        affectedGroups.AddRange(changeSet.CreatedGroups.Select(x => x.GetParent()?.GetParent()));
        // Removed groups are traced through their recorded ParentGroup and then its parent.
        affectedGroups.AddRange(changeSet.RemovedGroups.Select(x => x.ParentGroup?.GetParent()));

        // Nulls drop out because their property lookup yields null, which never equals the id
        // string; duplicates are kept, so a group may be updated twice.
        return affectedGroups.Where(x => x?.GetProperty("GroupTypeId") == LoadDistributionGroupTypeId.ToString())!;
    }
}
