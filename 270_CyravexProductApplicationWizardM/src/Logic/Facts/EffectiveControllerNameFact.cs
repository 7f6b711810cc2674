using System;
using Cyravex.Business.InferenceEngine;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the resulting name of a controller
// after all rules were evaluated and the inference engine settled.
internal class EffectiveControllerNameFact : Fact
{
	public Guid ControllerId { get; set; }

	public string Name { get; set; }

	/// <summary>
	/// Keyed by controller id, so there is one effective name per controller.
	/// </summary>
	protected override IComparable GetId() => ControllerId;
}
