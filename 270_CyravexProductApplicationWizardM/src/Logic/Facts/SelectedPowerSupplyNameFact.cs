using System;
using Cyravex.Business.InferenceEngine;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the selected name of a power supply
internal class SelectedPowerSupplyNameFact : Fact
{
	public Guid ControllerId { get; set; }

	public string Name { get; set; }

	/// <summary>
	/// Keyed by controller id, so each controller has one selected power supply name.
	/// </summary>
	protected override IComparable GetId() => ControllerId;
}
