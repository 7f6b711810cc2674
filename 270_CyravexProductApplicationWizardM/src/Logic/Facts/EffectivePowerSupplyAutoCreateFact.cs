using System;
using Cyravex.Business.InferenceEngine;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the resulting value of autocreate power supply
// after all rules were evaluated and the inference engine settled.
internal class EffectivePowerSupplyAutoCreateFact : Fact
{
	public Guid ControllerId { get; set; }

	public bool AutoCreate { get; set; }

	/// <summary>
	/// Keyed by controller id, so there is one effective auto-create value per controller.
	/// </summary>
	protected override IComparable GetId() => ControllerId;
}
