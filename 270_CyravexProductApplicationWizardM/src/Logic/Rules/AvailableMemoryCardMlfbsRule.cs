/*
 * Works like the CPU rule one step later. Each selected CPU fact's Mlfb is used to look up memory
 * cards, and each card becomes an AvailableMemoryCardMlfbFact for the same controller with the
 * engine's sorting number.
 */
using System.Linq;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Rules;

internal class AvailableMemoryCardMlfbsRule : Rule<RuleData>
{
    protected override Evaluator GetEval()
    {
        return For<SelectedCpuMlfbFact>()
            .SelectMany(f => Data.MemoryCards(f.Mlfb)
                .Select(mlfb => new AvailableMlfb(f.ControllerId, mlfb)))
            .Assert<AvailableMemoryCardMlfbFact>(Create);
    }

    private static void Create(AvailableMemoryCardMlfbFact fact, AvailableMlfb availableCpu, int sorting)
    {
        fact.Mlfb = availableCpu.Mlfb;
        fact.ControllerId = availableCpu.ControllerId;
        fact.Sorting = sorting;
    }
}
