using System;
using Cyravex.Business.InferenceEngine;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the selected autocreate power supply
internal class SelectedPowerSupplyAutoCreateFact : Fact
{
	public Guid ControllerId { get; set; }

	public bool AutoCreate { get; set; }

	/// <summary>
	/// Keyed by controller id, so each controller has one auto-create choice.
	/// </summary>
	protected override IComparable GetId() => ControllerId;
}
