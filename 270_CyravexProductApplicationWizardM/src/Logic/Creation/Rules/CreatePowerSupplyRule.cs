/*
 * For each SelectedPowerSupplyAutoCreateFact, the rule receives every effective concurrency
 * factor, input voltage type, product line and name fact. It keeps the ones sharing the trigger's
 * controller id and asserts a CreatePowerSuppliesFact carrying those four values.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Creation.Facts;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Creation.Rules;

// Builtin Rule: Take *Effective*PowerSupply* facts and create the respective CreatePowerSupply fact
internal class CreatePowerSupplyRule : Rule<RuleData>
{
	protected override Evaluator GetEval() =>
		For<SelectedPowerSupplyAutoCreateFact>()
			.AndForAll<EffectiveConcurrencyFactorFact>()
			.AndForAll<EffectivePowerSupplyInputVoltageTypeFact>()
			.AndForAll<EffectivePowerSupplyProductLineFact>()
			.AndForAll<EffectivePowerSupplyNameFact>()
			.Assert<CreatePowerSuppliesFact>(Create);

	private void Create(CreatePowerSuppliesFact fact,
		SelectedPowerSupplyAutoCreateFact create,
		IEnumerable<EffectiveConcurrencyFactorFact> factors,
		IEnumerable<EffectivePowerSupplyInputVoltageTypeFact> inputVoltageTypes,
		IEnumerable<EffectivePowerSupplyProductLineFact> productLines,
		IEnumerable<EffectivePowerSupplyNameFact> names)
	{
		// Each lookup uses Single, so all four effective facts must exist exactly once for this
		// controller. A missing or repeated one makes the rule throw.
		var factor = factors.Single(f => f.ControllerId == create.ControllerId);
		var voltageType = inputVoltageTypes.Single(f => f.ControllerId == create.ControllerId);
		var productLine = productLines.Single(f => f.ControllerId == create.ControllerId);
		var name = names.Single(f => f.ControllerId == create.ControllerId);

		// The controller id comes from the trigger fact and also becomes the created fact's
		// identity.
		fact.ControllerId = create.ControllerId;
		fact.ConcurrencyFactor = factor.Value;
		fact.InputVoltageType = voltageType.InputVoltageType;
		fact.ProductLine = productLine.ProductLine;
		fact.Name = name.Name;
	}
}
