/*
 * Warns about axis groups that hold neither devices nor subgroups. When fires if any created,
 * changed or removed group in the change set is an axis group or a load container group. Then is
 * not limited to the changed groups: it re-evaluates every axis group in the graph. It posts
 * either Ok or Warning for each group under one RuleId.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Load.PlugIn.Types.LoadContainerGroup;
using Cyravex.Plugin;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Desktop.Axis.Infrastructure.Rules
{
    public class WarnEmptyAxisRule : IGraphTriggeredRule
    {
        public Guid RuleId 
        {
            get 
            {
                // Parsed on each read; this ID keys the rule's result on every axis group.
                return Guid.Parse("FD86F729-E007-4302-B667-50C8418D0AE7");
            }
        }

        public string Name
        {
            get
            {
                // Returns a text key rather than the type name, and the same key is the title of
                // every result this rule posts.
                return "ID_WarningEmptyAxis_Name";                
            }
        }

        public bool When(GraphChangeSet changeSet)
        {
            // With no change set the rule never fires.
            if (changeSet != null)
            {
                var addedAxisGroup = changeSet.CreatedGroups.OfType<IReadOnlyExtensibleGroup>()
                                   .Any(g => g.Type is AxisGroupType ||
                                             g.Type is LoadContainerGroupType);

                // Group changes are checked in addition to created and removed groups, so adding
                // or removing content in an existing axis group also triggers a re-evaluation.
                var changedAxisGroup = changeSet.GroupChanges.Select(g => g.Group)
                                                    .OfType<IReadOnlyExtensibleGroup>()
                                                    .Any(g => g.Type is AxisGroupType ||
                                                              g.Type is LoadContainerGroupType);
                var removedAxisGroup = changeSet.RemovedGroups.Select(g => g.Group)
                                                    .OfType<IReadOnlyExtensibleGroup>()
                                                    .Any(g => g.Type is AxisGroupType ||
                                                              g.Type is LoadContainerGroupType);

                return addedAxisGroup ||
                       changedAxisGroup ||
                       removedAxisGroup;
            }
            return false;
        }

        public void Then(IStatusCalculationService statusCalculationService,
                         IReadOnlyGraph graph, 
                         GraphChangeSet changeSet)
        {
            // Get all Axis groups in the graph
            IEnumerable<IReadOnlyExtensibleGroup> axisGroups = graph.GetGroups().OfType<IReadOnlyExtensibleGroup>()
                               .Where(g => g.Type is AxisGroupType);                                                            

            // For all groups
            foreach (var group in axisGroups)
            {                
                // Starts as Ok so that every axis group gets a result on each run, not only the
                // empty ones.
                var currentResult = new TstCalculationResult("ID_WarningEmptyAxis_Name",
                                                             "ID_WarningEmptyAxis_Message",
                                                             CalculationResultType.Ok);
                // If,
                // There are no devices in group
                // There are no subgroups
                if (!group.GetDevices().Any() &&
                    !group.GetGroups().Any())
                {
                    // Create warning
                    currentResult = new TstCalculationResult("ID_WarningEmptyAxis_Name",
                                                             "ID_WarningEmptyAxis_Message",
                                                             CalculationResultType.Warning);
                }

                // The result is posted on the group itself rather than on any of its devices, so
                // an empty group still has a place to show the warning.
                statusCalculationService.UpdateResult(group, RuleId, currentResult);
            }
        }
    }
}
