/*
 * Reports an Error status on an axis when its stored gearbox, motor and frequency-converter option
 * lists are all present and all empty, using the axis selection and option reading from
 * PossibleSolutionRuleBase.
 */
using System;
using Desktop.Common.Infrastructure.Commons;
using Cyravex.Plugin;

namespace Desktop.Axis.Infrastructure.Rules;

public class NoPossibleSolutionsRule : PossibleSolutionRuleBase
{
    public override Guid RuleId => Guid.Parse("b51dec1e-87bf-4cb6-b142-e601e46e3d56");

    public override string Name => GetType().Name;

    public override void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet? changeSet)
    {
        // Ids come from newly created axis groups or from axes whose option properties changed;
        // ids that are no longer in the graph are skipped.
        foreach (var axisId in GetAxisIds(changeSet!))
        {
            var axis = graph.GetExtensibleGroup(axisId);
            if(axis is null)
                continue;

            var success = TryGetAllPossibleOptions(axis, out var gearBoxes,
                out var motors, out var frequencyConverters);

            var messageTextId = string.Empty;
            var resultType = CalculationResultType.None;
            // Error only when all three option lists were stored and all are empty; otherwise a
            // None result is still written, which clears an earlier error.
            if (success && gearBoxes.Count == 0 && motors.Count == 0 && frequencyConverters.Count == 0)
            {
                messageTextId = "ID_MsgNoSuitableProducts";
                resultType = CalculationResultType.Error;
            }

            // A result is always written against the axis under this RuleId.
            var result = new TstCalculationResult("ID_PortfolioValidation", messageTextId, resultType);
            statusCalculationService.UpdateResult(axis, RuleId, result);
        }
    }
}
