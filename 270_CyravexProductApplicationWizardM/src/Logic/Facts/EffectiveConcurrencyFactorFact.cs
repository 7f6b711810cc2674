using System;
using Cyravex.Business.InferenceEngine;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the resulting concurrency factor after all rules
// were evaluated and the inference engine settled.
internal class EffectiveConcurrencyFactorFact : Fact
{
	public Guid ControllerId { get; set; }

	public int Value { get; set; }

	/// <summary>
	/// Keyed by controller id, so there is one effective factor per controller.
	/// </summary>
	protected override IComparable GetId() => ControllerId;
}
