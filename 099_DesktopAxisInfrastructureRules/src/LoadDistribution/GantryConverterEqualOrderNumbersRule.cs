/*
 * Finds, in a graph change set, the pairs of converter devices on the two axes of a gantry whose
 * order numbers the base rule compares. It also finds converters whose status must be reset.
 * Candidates are the created groups, the changed groups and the parents of changed groups. Only
 * groups passing IsGantryGroup yield a pair, built from the two axis groups that GetGantryAxes
 * returns.
 */
namespace Desktop.Axis.Infrastructure.Rules.LoadDistribution;

using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.PlugIn.Types.Extensions;
using Cyravex.Plugin;

public class GantryConverterEqualOrderNumbersRule : LoadDistributionConverterEqualOrderNumbersRuleBase
{
    public override Guid RuleId => Guid.Parse("41AF816B-6900-4C02-877E-11004B1EC05C");

    public override string Name => nameof(GantryConverterEqualOrderNumbersRule);

    public override string TitleTextId => "Sizer_ID_GantryConverterEqualOrderNumbers_Warning_Title";

    public override string MessageTextId => "Sizer_ID_GantryConverterEqualOrderNumbers_Warning_Message";

    protected override IEnumerable<(IReadOnlyDevice? Leading, IReadOnlyDevice? Following)> GetAffectedDevices(GraphChangeSet changeSet)
    {
        ArgumentNullException.ThrowIfNull(changeSet);

        // Parents are added so that a change on an axis group still re-checks the gantry above it.
        // The list may hold nulls and repeats; the null-safe filter below drops nulls.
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

                return (statusRelevantGroup1: GetConverterDeviceFromGroup(leadingGroup),
                    statusRelevantDevice2: GetConverterDeviceFromGroup(followingGroup));
            });
    }

    protected override IEnumerable<IReadOnlyDevice?> GetNoLongerLeadingFollowingDevices(GraphChangeSet changeSet)
    {
        ArgumentNullException.ThrowIfNull(changeSet);

        // An IsLeadingAxis change whose property now reads null marks a group that left the
        // pairing, and its converter is returned if it has one.
        return changeSet.GroupChanges.Where(x => x.PropertyName == "IsLeadingAxis")
            .Where(x => x.Group.GetProperty("IsLeadingAxis") == null)
            .Select(x => GetConverterDeviceFromGroup(x.Group))
            .Where(x => x != null);
    }
}
