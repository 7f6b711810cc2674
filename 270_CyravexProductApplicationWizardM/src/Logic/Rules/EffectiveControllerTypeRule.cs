/*
 * Assigns each existing controller an effective controller type, preferring the type selected for
 * its id and falling back to RuleData's default type. The resulting facts drive the CPU lookup in
 * AvailableCpuMlfbsRule.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Rules;

/// <summary>
/// If no controller type is selected, we use the default controller type.
/// </summary>
internal class EffectiveControllerTypeRule : Rule<RuleData>
{
    protected override Evaluator GetEval()
    {
        return For<ControllerExistsFact>()
            .AndForAll<SelectedControllerTypeFact>()
            .Assert<EffectiveControllerTypeFact>(
                Create);
    }

    private void Create(EffectiveControllerTypeFact fact, ControllerExistsFact controller,
        IEnumerable<SelectedControllerTypeFact> controllerTypes)
    {
        // A second selected type with the same controller id makes SingleOrDefault throw. When
        // nothing matches, user is null and the default type applies.
        var user = controllerTypes.SingleOrDefault(f => f.ControllerId == controller.Id);
        fact.ControllerId = controller.Id;
        fact.ControllerType = user?.ControllerType ?? Data.DefaultControllerType();
    }
}
