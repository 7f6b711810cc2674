/*
 * For each effective controller type fact, asks RuleData for the CPUs of that type. It asserts one
 * AvailableCpuMlfbFact per CPU under the fact's controller id, and Create copies that pair plus
 * the sorting number the engine passes.
 */
using System.Linq;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Rules;

internal class AvailableCpuMlfbsRule : Rule<RuleData>
{
    protected override Evaluator GetEval()
    {
        return For<EffectiveControllerTypeFact>()
            .SelectMany(f =>
                Data.Cpus(f.ControllerType).Select(mlfb => new AvailableMlfb(f.ControllerId, mlfb))
            )
            .Assert<AvailableCpuMlfbFact>(Create);
    }

    private static void Create(
        AvailableCpuMlfbFact fact,
        AvailableMlfb availableCpu,
        int sorting
    )
    {
        fact.Mlfb = availableCpu.Mlfb;
        fact.ControllerId = availableCpu.ControllerId;
        fact.Sorting = sorting;
    }
}
