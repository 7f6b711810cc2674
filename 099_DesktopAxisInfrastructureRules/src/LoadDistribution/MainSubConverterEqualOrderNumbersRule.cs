/*
 * This rule feeds the converter order-number comparison for main/sub groups. It provides the
 * converter devices on each main/sub group's leading and following axes as pairs, and the
 * converters on axes that lost their IsMainAxis marking. It also sets the rule id and warning text
 * ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Desktop.Common.PlugIn.Types.Extensions;
using Shared.Base.GuidPool;

namespace Desktop.Axis.Infrastructure.Rules.LoadDistribution
{
    public class MainSubConverterEqualOrderNumbersRule: LoadDistributionConverterEqualOrderNumbersRuleBase
    {
        public override Guid RuleId => Guid.Parse("D947258D-4CC4-4F85-B63E-E211C97F510A");
        public override string Name => "MainSubConverterEqualOrderNumbersRule";
        public override string TitleTextId => "Sizer_ID_MainSubConverterEqualOrderNumbers_Warning_Title";
        public override string MessageTextId => "Sizer_ID_MainSubConverterEqualOrderNumbers_Warning_Message";

        protected override IEnumerable<(IReadOnlyDevice? Leading, IReadOnlyDevice? Following)> GetAffectedDevices(GraphChangeSet changeSet)
        {
            // A null change set throws instead of yielding an empty sequence.
            ArgumentNullException.ThrowIfNull(changeSet, nameof(changeSet));

            List<IReadOnlyGroup?> affectedGroups = [];
            affectedGroups.AddRange(changeSet.CreatedGroups);
            // Both the changed group and its parent are gathered, so a change on an axis or on the
            // main/sub group itself reaches the main/sub group.
            affectedGroups.AddRange(changeSet.GroupChanges.Select(x => x.Group));
            affectedGroups.AddRange(changeSet.GroupChanges.Select(x => x.Group?.GetParent()));

            // The == true comparison drops nulls and non-main/sub groups; the same group can
            // appear more than once and then yields repeated pairs.
            return affectedGroups.Where(x => x?.IsMainSubGroup() == true)
                                 .Select(x =>
                                                {
                                                    var (leadingAxis, followingAxis) = x!.GetMainSubAxes();
                                                    return (GetConverterDeviceFromGroup(leadingAxis),
                                                            GetConverterDeviceFromGroup(followingAxis));
                                                });
        }

        protected override IEnumerable<IReadOnlyDevice?> GetNoLongerLeadingFollowingDevices(GraphChangeSet changeSet)
        {
            ArgumentNullException.ThrowIfNull(changeSet, nameof(changeSet));

            // Only IsMainAxis changes where the property now reads null are kept, and axes without
            // a converter device are filtered out.
            return changeSet.GroupChanges.Where(x => x.PropertyName == "IsMainAxis")
                                         .Where(x => x.Group.GetProperty("IsMainAxis") == null)
                                         .Select(x => GetConverterDeviceFromGroup(x.Group))
                                         .Where(x => x is not null);
        }
    }
}
