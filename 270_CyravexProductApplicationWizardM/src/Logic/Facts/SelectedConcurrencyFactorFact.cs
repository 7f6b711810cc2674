using System;
using Cyravex.Business.InferenceEngine;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the selected concurrency factor of a controller
internal class SelectedConcurrencyFactorFact : Fact
{
	public Guid ControllerId { get; set; }

	public int Value { get; set; }

	/// <summary>
	/// Keyed by controller id, so each controller has one selected factor.
	/// </summary>
	protected override IComparable GetId() => ControllerId;
}
