/*
 * Decides per existing controller whether a power supply is created automatically. It combines the
 * default auto-create fact with any selection made for that controller, and a selection overrides
 * the default.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Rules;

/// <summary>
/// Determines if a power supply should be added to a controller or not
/// </summary>
internal class EffectivePowerSupplyAutoCreateRule : Rule<RuleData>
{
    private static void Create(
        EffectivePowerSupplyAutoCreateFact fact,
        DefaultPowerSupplyAutoCreateFact defaultRule,
        ControllerExistsFact controller,
        IEnumerable<SelectedPowerSupplyAutoCreateFact> selected)
    {
        var user = selected.SingleOrDefault(u => u.ControllerId == controller.Id);
        // With no selection for this controller, the default flag is copied and the method returns
        // early.
        if (user is null)
        {
            fact.ControllerId = controller.Id;
            fact.AutoCreate = defaultRule.AutoCreate;
            return;
        }

        // user.ControllerId equals controller.Id because of the filter above, so both branches set
        // the same id.
        fact.ControllerId = user.ControllerId;
        fact.AutoCreate = user.AutoCreate;
    }

    protected override Evaluator GetEval()
    {
        return For<DefaultPowerSupplyAutoCreateFact>()
            .AndFor<ControllerExistsFact>()
            .AndForAll<SelectedPowerSupplyAutoCreateFact>()
            .Assert<EffectivePowerSupplyAutoCreateFact>(Create);
    }
}
