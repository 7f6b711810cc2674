/*
 * A rule marks a load distribution group as Error when any of its axis subgroups stores the
 * configured unsupported MotorSolution, and as Ok otherwise. When fires if a created group, or the
 * parent of a group whose MotorSolution property changed, is of the configured load distribution
 * type. Then evaluates each such group and writes the result under RuleId.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types.Extensions;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Axis.Infrastructure.Rules.LoadDistribution;

public abstract class LoadDistributionMotorSolutionUnsupportedRuleBase : IGraphTriggeredRule
{
    public abstract Guid RuleId { get; }

    public abstract string Name { get; }

    public abstract Guid LoadDistributionGroupTypeId { get; }
    public abstract MotorSolution UnsupportedMotorSolution { get; }

    public abstract string TitleTextId { get; }

    public abstract string MessageTextId { get; }

    public bool When(GraphChangeSet? changeSet)
    {
        if (changeSet is null)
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

        foreach (var ldGroup in GetAffectedLoadDistributionGroups(changeSet))
        {
            var res = new TstCalculationResult(
                    name: TitleTextId,
                    message: MessageTextId,
                    result: IsUnsupportedMotorOnLoadDistribution(ldGroup) ? CalculationResultType.Error : CalculationResultType.Ok);

            statusCalculationService.UpdateResult(ldGroup, RuleId, res);
        }
    }

    private IEnumerable<IReadOnlyGroup> GetAffectedLoadDistributionGroups(GraphChangeSet changeSet)
    {
        List<IReadOnlyGroup?> affectedGroups = [];
        // Created groups are taken as they are, so only a newly created load distribution group
        // itself matches.
        affectedGroups.AddRange(changeSet.CreatedGroups);
        // A MotorSolution change is recorded on an axis group, so its parent is the candidate load
        // distribution group.
        affectedGroups.AddRange(changeSet.GroupChanges.Where(x => x.PropertyName == "MotorSolution").Select(x => x.Group?.GetParent()));

        // Null parents and groups of other types are filtered out; duplicates are not removed.
        return affectedGroups.Where(x => x?.GetProperty("GroupTypeId") == LoadDistributionGroupTypeId.ToString())!;
    }

    private bool IsUnsupportedMotorOnLoadDistribution(IReadOnlyGroup loadDistributionGroup)
    {
        // Axes with no stored MotorSolution give a null value and count as supported.
        return loadDistributionGroup.GetGroups()
                                    .Where(x => x.IsAxis())
                                    .Select(axis => axis.RestoreEnum<MotorSolution>("MotorSolution"))
                                    .Any(x => x.HasValue && x.Value == UnsupportedMotorSolution);
    }
}
