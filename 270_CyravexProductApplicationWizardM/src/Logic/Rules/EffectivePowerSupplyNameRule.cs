/*
 * Gives each existing controller an effective power supply name. It uses the name selected for
 * that controller id, or otherwise RuleData's default power supply name.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Rules;

/// <summary>
/// If no name is selected, we use the default value
/// </summary>
internal class EffectivePowerSupplyNameRule : Rule<RuleData>
{
    private void Create(EffectivePowerSupplyNameFact fact, ControllerExistsFact controller,
        IEnumerable<SelectedPowerSupplyNameFact> selected)
    {
        // The default takes no sorting index, unlike controller names, so every controller without
        // a selection gets the same default name.
        var user = selected.SingleOrDefault(f => f.ControllerId == controller.Id);

        fact.ControllerId = controller.Id;
        fact.Name = user?.Name ?? Data.DefaultPowerSupplyName();
    }

    protected override Evaluator GetEval()
    {
        return For<ControllerExistsFact>()
            .AndForAll<SelectedPowerSupplyNameFact>()
            .Assert<EffectivePowerSupplyNameFact>(
                Create);
    }
}
