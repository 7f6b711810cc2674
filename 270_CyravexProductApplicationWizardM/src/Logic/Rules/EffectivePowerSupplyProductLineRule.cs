using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Rules;

/// <summary>
/// <para>If no choice selected, load the default</para>
/// <para>If a choice selected, check if this choice is available for this controller</para>
/// <para>If a choice selected and this choice is not availabe use default one</para>
/// </summary>
internal class EffectivePowerSupplyProductLineRule : Rule<RuleData>
{
    protected override Evaluator GetEval()
    {
        // The available product lines depend on the effective voltage, so this rule re-checks a
        // selection after a voltage change.
        return For<ControllerExistsFact>()
            .AndFor<DefaultPowerSupplyProductLineFact>()
            .AndForAll<SelectedPowerSupplyProductLineFact>()
            .AndForAll<AvailablePowerSupplyProductLineFact>()
            .Assert<EffectivePowerSupplyProductLineFact>(
                Create);
    }

    private static void Create(
        EffectivePowerSupplyProductLineFact fact,
        ControllerExistsFact controller,
        DefaultPowerSupplyProductLineFact defaultFact,
        IEnumerable<SelectedPowerSupplyProductLineFact> selected,
        IEnumerable<AvailablePowerSupplyProductLineFact> availables)
    {
        // This throws if one controller has more than one selected product line.
        var userSelected = selected.SingleOrDefault(f => f.ControllerId == controller.Id);
        if (userSelected is not null)
        {
            var availablePowerSupplyProductLines = availables.Where(f => f.ControllerId == controller.Id);
            // A selection that no longer appears among this controller's available lines falls
            // back to the default. For example, if the user picked a line and then switched
            // voltage, and the new voltage does not offer that line, the default is used.
            var hasProductLine = availablePowerSupplyProductLines.Any(a => a.Value == userSelected.ProductLine);
            // The default itself is not checked against the available lines.
            fact.ProductLine = hasProductLine ? userSelected.ProductLine : defaultFact.ProductLine;
        }
        else
        {
            fact.ProductLine = defaultFact.ProductLine;
        }

        fact.ControllerId = controller.Id;
    }
}
