/*
 * For each ControllerExistsFact, the rule also receives the full sets of effective name and type
 * facts. It asserts a CreateControllerFact filled with the name and type whose controller id
 * matches that controller.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Creation.Facts;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Creation.Rules;

// Builtin Rule: Take ControllerExists and map it to the respective CreateController fact
internal class CreateControllerRule : Rule<RuleData>
{
	private void Create(CreateControllerFact fact, ControllerExistsFact controller, IEnumerable<EffectiveControllerNameFact> names, IEnumerable<EffectiveControllerTypeFact> types)
	{
		// Single throws unless exactly one fact carries this controller's id, so a missing or
		// duplicated effective name or type stops the rule.
		var name = names.Single(f => f.ControllerId == controller.Id);
		var type = types.Single(f => f.ControllerId == controller.Id);
		fact.ControllerId = controller.Id;
		fact.Name = name.Name;
		fact.Type = type.ControllerType;
	}

	protected override Evaluator GetEval() =>
		For<ControllerExistsFact>()
			.AndForAll<EffectiveControllerNameFact>()
			.AndForAll<EffectiveControllerTypeFact>()
			.Assert<CreateControllerFact>(Create);
}
