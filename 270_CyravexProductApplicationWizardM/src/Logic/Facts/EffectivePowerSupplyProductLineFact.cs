using System;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the resulting ProductLine of a power supply
// after all rules were evaluated and the inference engine settled.
internal class EffectivePowerSupplyProductLineFact : Fact
{
	public Guid ControllerId { get; set; }

	public PowerSupplyProductLine ProductLine { get; set; }

	/// <summary>
	/// Keyed by controller id, so there is one effective product line per controller.
	/// </summary>
	protected override IComparable GetId() => ControllerId;
}
