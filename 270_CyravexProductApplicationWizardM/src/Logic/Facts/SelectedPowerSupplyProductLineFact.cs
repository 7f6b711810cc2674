using System;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the selected ProductLine of a controller
internal class SelectedPowerSupplyProductLineFact : Fact
{
	public Guid ControllerId { get; set; }

	public PowerSupplyProductLine ProductLine { get; set; }

	/// <summary>
	/// Keyed by controller id, so each controller has one selected product line.
	/// </summary>
	protected override IComparable GetId() => ControllerId;
}
