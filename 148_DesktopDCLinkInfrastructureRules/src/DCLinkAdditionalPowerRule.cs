/*
 * Keeps an additional power error in step with a DC link group's stored settings. When fires for a
 * newly created DC link group or for any group change on the two additional power properties. Then
 * gathers the affected group ids, reloads each group from the read-only graph and writes one
 * result per group under this rule's id to the status calculation service. A group gets an error
 * only when it is set to consider additional powers and at least one stored power is invalid;
 * otherwise a None result with empty texts is written.
 */
using Desktop.Common.Infrastructure.Commons;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using System;
using System.Collections.Generic;
using Shared.DCLink.DomainModel;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.DCLink.Infrastructure.Rules.Helpers;
using Desktop.DCLink.PlugIn.Types;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.DCLink.Infrastructure.Rules;

/// <summary>
/// Add additional powers validation rule
/// </summary>
public sealed class DCLinkAdditionalPowerRule : IGraphTriggeredRule
{
    public Guid RuleId
    {
        get
        {
            return Guid.Parse("C3BCED21-1A72-4128-AC83-732D14F29EBB");
        }
    }

    public string Name
    {
        get { return GetType().Name; }
    }

    /// <param name="changeSet">graph change set</param>
    /// <returns>True: Device is created</returns>
    public bool When(GraphChangeSet changeSet)
    {
        if (changeSet == null)
        {
            return false;
        }

        return changeSet.IsExtensibleGroupCreated<DcLinkGroupType>()
               || GetRelevantChanges(changeSet).Any();
    }

    /// <param name="statusCalculationService">status calculation service</param>
    /// <param name="graph">graph</param>
    /// <param name="changeSet">graph change set</param>
    public void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
    {
        if (changeSet == null ||
            graph == null ||
            statusCalculationService == null)
        {
            return;
        }

        // Union drops duplicates, so a group that is both created and changed in the same change
        // set is evaluated once.
        foreach (var changedGroupId in GetRelevantChanges(changeSet)
                                       .Select(x => x.Group.Id)
                                       .Union(changeSet.GetCreatedDcLinkIds()))
        {
            var changedGroup = graph.GetGroup(changedGroupId);
            // Ids that no longer resolve to a group in the graph are skipped without writing a
            // result.
            if (changedGroup != null)
            {
                var additionalPowers = changedGroup.RestoreList<AdditionalPower>("DcLinkAdditionalPowers");
                // A missing flag counts as false, and All returns true on an empty list, so a
                // group with no stored powers, or one not set to consider them, gets the None
                // result.
                var shouldConsiderAdditionalPowers = changedGroup.RestoreBool("DcLinkShouldConsiderAdditionalPowers") ?? false;
                var isValid = additionalPowers.All(x => x.IsValid);
                if (shouldConsiderAdditionalPowers && !isValid)
                {
                    statusCalculationService.UpdateResult(changedGroup.Id, RuleId,
                        new TstCalculationResult("ID_Validation_DcLinkPowerSuitability_Title",
                                                 "ID_DcLink_AdditionalPowerRule_Message",
                                                 CalculationResultType.Error));
                }
                else
                {
                    statusCalculationService.UpdateResult(changedGroup.Id, RuleId,
                        new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.None));
                }
            }
        }
    }

    /// <summary>
    /// Matches by property name across all group changes, not by group type, so any group carrying
    /// these property names is picked up.
    /// </summary>
    private IEnumerable<GroupChange> GetRelevantChanges(GraphChangeSet changeSet)
    {
        return changeSet.GroupChanges.Where(x => x.PropertyName == "DcLinkAdditionalPowers" ||
                                                 x.PropertyName == "DcLinkShouldConsiderAdditionalPowers");
    }
}
