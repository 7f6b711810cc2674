/*
 * Produces the effective controller count from the default count fact, replaced by the user's
 * selected count when one exists.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Rules;

/// <summary>
/// If no controller count is selected, we use the default value
/// </summary>
internal class EffectiveControllerCountRule : Rule<RuleData>
{
    protected override Evaluator GetEval()
    {
        return For<DefaultControllerCountFact>()
            .AndForAll<SelectedControllerCountFact>()
            .Assert<EffectiveControllerCountFact>(
                Create);
    }

    private static void Create(
        EffectiveControllerCountFact fact,
        DefaultControllerCountFact defaultCount,
        IEnumerable<SelectedControllerCountFact> selectedCounts)
    {
        // There is no controller filter here because the selected count is not tied to a
        // controller id. SingleOrDefault throws if more than one selected count fact exists.
        var user = selectedCounts.SingleOrDefault();
        fact.Count = user?.Count ?? defaultCount.Count;
    }
}
