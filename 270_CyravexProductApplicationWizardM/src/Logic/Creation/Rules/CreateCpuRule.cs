/*
 * Copies each SelectedCpuMlfbFact's controller id and MLFB into a new CreateCpuFact, one to one,
 * with no lookups or checks.
 */
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Creation.Facts;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Creation.Rules;

// Builtin Rule: Take SelectedCpuMlfb and map it to the respective CreateCpu fact
internal class CreateCpuRule : Rule<RuleData>
{
	/// <summary>
	/// Setting ControllerId matters, since it is the new fact's whole identity.
	/// </summary>
	private void Create(CreateCpuFact fact, SelectedCpuMlfbFact selected)
	{
		fact.ControllerId = selected.ControllerId;
		fact.Mlfb = selected.Mlfb;
	}

	protected override Evaluator GetEval() =>
		For<SelectedCpuMlfbFact>()
			.Assert<CreateCpuFact>(Create);
}
