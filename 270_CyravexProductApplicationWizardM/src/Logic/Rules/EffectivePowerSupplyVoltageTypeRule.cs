/*
 * Resolves each existing controller's power supply input voltage type from its selection or from
 * the default voltage type fact. The resulting facts feed AvailablePowerSupplyProductLinesRule,
 * which looks up product lines by this voltage type.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Rules;

/// <summary>
/// Determines the input voltage type of the power supply depending on whether it is set by the user or the default value
/// </summary>
internal class EffectivePowerSupplyVoltageTypeRule : Rule<RuleData>
{
    protected override Evaluator GetEval()
    {
        return For<ControllerExistsFact>()
            .AndFor<DefaultPowerSupplyInputVoltageTypeFact>()
            .AndForAll<SelectedPowerSupplyInputVoltageTypeFact>()
            .Assert<EffectivePowerSupplyInputVoltageTypeFact>(Create);
    }

    private static void Create(
        EffectivePowerSupplyInputVoltageTypeFact typeFact,
        ControllerExistsFact controller,
        DefaultPowerSupplyInputVoltageTypeFact defaultFact,
        IEnumerable<SelectedPowerSupplyInputVoltageTypeFact> selected)
    {
        // At most one selection per controller id is expected, since a duplicate makes
        // SingleOrDefault throw.
        var user = selected.SingleOrDefault(f => f.ControllerId == controller.Id);

        typeFact.ControllerId = controller.Id;
        // The null-conditional gives null when no selection matched, so ?? falls back to the
        // default, while a matching selection always wins.
        typeFact.InputVoltageType = user?.InputVoltageType ?? defaultFact.InputVoltageType;
    }
}
