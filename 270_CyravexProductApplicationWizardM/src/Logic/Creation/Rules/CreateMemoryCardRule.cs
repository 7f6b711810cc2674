/*
 * Copies each SelectedMemoryCardMlfbFact's controller id and MLFB into a new CreateMemoryCardFact,
 * one to one, with no lookups or checks.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Creation.Facts;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Creation.Rules;

// Builtin Rule: Take SelectedMemoryCardMlfb and map it to the respective CreateMemoryCard fact
internal class CreateMemoryCardRule : Rule<RuleData>
{
    /// <summary>
    /// ControllerId must be set because it is the created fact's identity.
    /// </summary>
    private void Create(CreateMemoryCardFact fact, SelectedMemoryCardMlfbFact selected)
    {
		fact.ControllerId = selected.ControllerId;
		fact.Mlfb = selected.Mlfb;
	}

	protected override Evaluator GetEval() =>
		For<SelectedMemoryCardMlfbFact>()
			.Assert<CreateMemoryCardFact>(Create);
}
