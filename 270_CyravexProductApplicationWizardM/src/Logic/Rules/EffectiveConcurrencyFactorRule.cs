/*
 * Pairs each existing controller with the default concurrency factor fact and asserts one
 * effective factor per controller. The controller's own selected factor is used when there is one,
 * and the default value otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Rules;

/// <summary>
/// If no concurrency factor is selected, we use the default value
/// </summary>
internal class EffectiveConcurrencyFactorRule : Rule<RuleData>
{
    protected override Evaluator GetEval()
    {
        return For<DefaultConcurrencyFactorFact>()
            .AndFor<ControllerExistsFact>()
            .AndForAll<SelectedConcurrencyFactorFact>()
            .Assert<EffectiveConcurrencyFactorFact>(Create);
    }

    private static void Create(
        EffectiveConcurrencyFactorFact effectiveConcurrency,
        DefaultConcurrencyFactorFact defaultConcurrency,
        ControllerExistsFact controller,
        IEnumerable<SelectedConcurrencyFactorFact> selectedConcurrency)
    {
        // Matches on controller id, and SingleOrDefault throws if two selected factors share an
        // id. Example: with no selection for controller A, A's effective value is the default
        // value.
        var selected = selectedConcurrency.SingleOrDefault(c => c.ControllerId == controller.Id);
        effectiveConcurrency.ControllerId = controller.Id;
        effectiveConcurrency.Value = selected?.Value ?? defaultConcurrency.Value;
    }
}
