/*
 * Turns a graph change set into two inputs for the inherited
 * LoadDistributionMotorEqualOrderNumberRule logic. The first is the motor pairs of main/sub groups
 * touched by the change, and the second is the motors whose group lost its IsMainAxis value. Both
 * methods return an empty sequence when the change set is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Extensions;
using Cyravex.Plugin;
using Shared.Base.GuidPool;

namespace Desktop.Axis.Infrastructure.Rules.LoadDistribution
{
    /// <summary>
    /// Class implementation for 'MAIN_SUB_MOTOR_EQUAL_ORDER_NUMBERS' rule.
    /// </summary>
    public class MainSubMotorEqualOrderNumbersRule : LoadDistributionMotorEqualOrderNumberRule
    {
        /// <summary>
        /// The rule GUID.
        /// </summary>
        public override Guid RuleId => Guid.Parse("FA9EA97D-55A0-4366-92DC-8B0B79F1086F");

        /// <summary>
        /// The rule name.
        /// </summary>
        public override string Name => "MainSubMotorEqualOrderNumbersRule";

        /// <summary>
        /// Text ID for the notification title.
        /// </summary>
        public override string TitleTextId => "Sizer_ID_MainSubMotorEqualOrderNumbers_Warning_Title";

        /// <summary>
        /// Text ID for the notification message.
        /// </summary>
        public override string MessageTextId => "Sizer_ID_MainSubMotorEqualOrderNumbers_Warning_Message";

        /// <inheritdoc />
        protected override IEnumerable<(IReadOnlyDevice devOnAxis1, IReadOnlyDevice devOnAxis2)> GetAffectedDevices(GraphChangeSet changeSet)
        {
            if (changeSet is not null)
            {
                // Groups are pooled without de-duplication, so a group that is both created and
                // changed, or that is the parent of several changed groups, yields the same pair
                // more than once.
                var changes = new List<IReadOnlyGroup>();
                changes.AddRange(changeSet.CreatedGroups);
                changes.AddRange(changeSet.GroupChanges.Select(x => x.Group));
                // Parents are included so that a change on an axis inside a main/sub group still
                // reaches the pair. A change with a null group adds a null entry here.
                changes.AddRange(changeSet.GroupChanges.Select(x => x.Group?.GetParent()!));

                // The null-conditional test drops null entries and non-main/sub groups in one
                // step. The projection is deferred, and motors that come back null are not
                // filtered out of the pairs.
                return changes.Where(x => x?.IsMainSubGroup() == true).Select(x =>
                {
                    var dualAxis = x.GetMainSubAxes();
                    var main = dualAxis.Main;
                    var sub = dualAxis.Sub;
                    return (first: GetMotorDeviceFromGroup(main), second: GetMotorDeviceFromGroup(sub));
                });
            }

            return Enumerable.Empty<(IReadOnlyDevice first, IReadOnlyDevice second)>();
        }

        /// <inheritdoc />
        protected override IEnumerable<IReadOnlyDevice> GetNoLongerNecessaryMotors(GraphChangeSet changeSet)
        {
            if (changeSet is not null)
            {
                // Keeps only IsMainAxis changes whose group now has no IsMainAxis value. For
                // example, an axis whose flag was removed yields its motor, while a change to any
                // non-null value does not. Groups without a motor are dropped.
                return changeSet.GroupChanges.Where(x => x.PropertyName == "IsMainAxis")
                                .Where(x => x.Group.GetProperty("IsMainAxis") is null)
                                .Select(x => GetMotorDeviceFromGroup(x.Group))
                                .Where(x => x is not null);
            }

            return Enumerable.Empty<IReadOnlyDevice>();
        }
    }
}
