/*
 * Sets the empty-DC-link status on DC link groups after graph changes. When fires if the helper
 * reports any created or modified DC link ids. Then first marks every created link as an error,
 * then re-evaluates each modified link against the current graph, writing either that error or an
 * Ok result with empty texts. Because the modified pass runs second, an id that appears in both
 * lists receives its re-evaluated update last.
 */
using System;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.DCLink.Infrastructure.Rules.Helpers;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.DCLink.Infrastructure.Rules;

public class EmptyDCLinkAssignmentWarningRule :
    IGraphTriggeredRule
{
    public string Name => GetType().Name;

    public Guid RuleId => Guid.Parse("6c3a96e2-66f1-11e7-9598-0800200c9a66");

    public bool When(GraphChangeSet changeSet)
    {
        if (changeSet == null)
        {
            return false;
        }

        var modifiedDcLinkIds = DcLinkRulesHelper.GetModifiedDcLinkIds(changeSet);
        var createdDcLinkIds = DcLinkRulesHelper.GetCreatedDcLinkIds(changeSet);
        return modifiedDcLinkIds.Any() || createdDcLinkIds.Any();
    }

    public void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
    {
        if (changeSet == null)
        {
            return;
        }

        SetResultIfDcLinkCreated(statusCalculationService, changeSet);
        SetResultIfAssignmentChanged(statusCalculationService, graph, changeSet);
    }

    private void SetResultIfDcLinkCreated(IStatusCalculationService statusCalculationService, GraphChangeSet changeSet)
    {
        var createdDcLinkIds = DcLinkRulesHelper.GetCreatedDcLinkIds(changeSet);
        foreach (var createdDcLinkId in createdDcLinkIds)
        {
            // Created links are flagged as errors without looking at their connections.
            statusCalculationService.UpdateResult(createdDcLinkId, RuleId, new TstCalculationResult("Sizer_ID_ValidationOfDcLink_Rule_Title", "Sizer_ID_ValidationOfEmptyDcLink_Rule_Message", CalculationResultType.Error));
        }
    }

    private void SetResultIfAssignmentChanged(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
    {
        var modifiedDcLinkIds = DcLinkRulesHelper.GetModifiedDcLinkIds(changeSet);
        foreach (var modifiedDcLinkId in modifiedDcLinkIds)
        {
            IReadOnlyGroup? dcLinkGroup = graph.GetGroup(modifiedDcLinkId);
            // Links no longer found in the graph, and links that are themselves gantry or main sub
            // groups, get no update in this pass.
            if (dcLinkGroup is null || dcLinkGroup.IsGantryGroup() || dcLinkGroup.IsMainSubGroup())
            {
                continue;
            }
            var hasDcLinkAxisConnection = dcLinkGroup.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection).Any();
            // A link counts as empty only if it has no DC link axis connection and none of its
            // child groups is a gantry or main sub group; either one is enough to pass. For
            // example, a link without axis connections but with a gantry child resolves to Ok.
            var hasEmptyDcLinkOrInvalidDcLinkLocation = !hasDcLinkAxisConnection && !dcLinkGroup.GetGroups().Any(g => g.IsGantryGroup() || g.IsMainSubGroup());

            if (hasEmptyDcLinkOrInvalidDcLinkLocation)
            {
                statusCalculationService.UpdateResult(modifiedDcLinkId, RuleId, new TstCalculationResult("Sizer_ID_ValidationOfDcLink_Rule_Title", "Sizer_ID_ValidationOfEmptyDcLink_Rule_Message", CalculationResultType.Error));
            }

            // The two conditions are complementary, so each link that reaches this point gets
            // exactly one update.
            if (!hasEmptyDcLinkOrInvalidDcLinkLocation)
            {
                statusCalculationService.UpdateResult(modifiedDcLinkId, RuleId, new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.Ok));
            }
        }
    }
}
