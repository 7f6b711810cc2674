/*
 * Gives each existing controller an effective name. It uses the name selected for that controller
 * id, or else a default name that RuleData supplies for the controller's sorting position.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Rules;

/// <summary>
/// If no name is selected, we use the default value
/// </summary>
internal class EffectiveControllerNameRule : Rule<RuleData>
{
    private void Create(EffectiveControllerNameFact fact, ControllerExistsFact controller,
        IEnumerable<SelectedControllerNameFact> names)
    {
        var name = names.SingleOrDefault(c => c.ControllerId == controller.Id);
        fact.ControllerId = controller.Id;
        // Create is an instance method because it reads Data, and the default depends on Sorting.
        // For example, an unnamed controller at sorting 2 gets DefaultControllerName(2).
        fact.Name = name?.Name ?? Data.DefaultControllerName(controller.Sorting);
    }

    protected override Evaluator GetEval()
    {
        return For<ControllerExistsFact>()
            .AndForAll<SelectedControllerNameFact>()
            .Assert<EffectiveControllerNameFact>(Create);
    }
}
