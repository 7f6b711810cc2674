/*
 * Gives the base motor order-number rule its data for gantries. For each created or changed group,
 * and each parent of a changed group, that passes IsGantryGroup, it pairs the motor devices of the
 * axes returned by GetGantryAxes. It also returns the motors of groups that lost their
 * IsLeadingAxis property.
 */
namespace Desktop.Axis.Infrastructure.Rules.LoadDistribution;

using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.PlugIn.Types.Extensions;
using Cyravex.Plugin;

public class GantryMotorEqualOrderNumbersRule : LoadDistributionMotorEqualOrderNumberRule
{
    public override Guid RuleId => Guid.Parse("3F47C87F-65BC-4C52-A1DA-A142D94A67A6");

    public override string Name => nameof(GantryMotorEqualOrderNumbersRule);

    public override string TitleTextId => "Sizer_ID_GantryMotorEqualOrderNumbers_Warning_Title";

    public override string MessageTextId => "Sizer_ID_GantryMotorEqualOrderNumbers_Warning_Message";

    protected override IEnumerable<(IReadOnlyDevice? devOnAxis1, IReadOnlyDevice? devOnAxis2)> GetAffectedDevices(GraphChangeSet changeSet)
    {
        // A changed axis group is matched through its parent, so editing one axis re-evaluates the
        // whole gantry.
        List<IReadOnlyGroup?> gantryParentGroups =
        [
            .. changeSet.CreatedGroups,
            .. changeSet.GroupChanges.Select(x => x.Group),
            .. changeSet.GroupChanges.Select(x => x.Group?.GetParent())
        ];

        return gantryParentGroups.Where(x => x?.IsGantryGroup() ?? false)
            .Select(x =>
            {
                var (leadingGroup, followingGroup) = x.GetGantryAxes();

                return (statusRelevantGroup1: GetMotorDeviceFromGroup(leadingGroup),
                    statusRelevantDevice2: GetMotorDeviceFromGroup(followingGroup));
            });
    }

    /// <summary>
    /// Selects groups whose IsLeadingAxis change left the property null, then drops groups that
    /// have no motor device.
    /// </summary>
    protected override IEnumerable<IReadOnlyDevice?> GetNoLongerNecessaryMotors(GraphChangeSet changeSet) =>
        changeSet.GroupChanges.Where(x => x.PropertyName == "IsLeadingAxis")
            .Where(x => x.Group.GetProperty("IsLeadingAxis") == null)
            .Select(x => GetMotorDeviceFromGroup(x.Group))
            .Where(x => x != null);
}
