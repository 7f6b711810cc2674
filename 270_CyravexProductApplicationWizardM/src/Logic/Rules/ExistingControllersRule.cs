/*
 * From the effective controller count, builds the indices 0 to Count-1 and maps each index to an
 * id through Data.GetControllerId. Each id gets a ControllerExistsFact, which is given that id and
 * a sorting value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Rules;

// Built-in Rule: Creates a ControllerExistsFact for every controller that was already created
internal class ExistingControllersRule : Rule<RuleData>
{
	protected override Evaluator GetEval() =>
		For<EffectiveControllerCountFact>()
			.SelectMany(ControllerIds)
			.Assert<ControllerExistsFact>(Create);

	private static void Create(ControllerExistsFact fact, Guid id, int sorting)
	{
		fact.Id = id;
		fact.Sorting = sorting;
	}

	/// <summary>
	/// A count of 3 gives indices 0, 1 and 2, and a count of 0 gives no facts.
	/// </summary>
	private IEnumerable<Guid> ControllerIds(EffectiveControllerCountFact targetCount) => Enumerable.Range(0, targetCount.Count).Select(c => Data.GetControllerId(c));
}
