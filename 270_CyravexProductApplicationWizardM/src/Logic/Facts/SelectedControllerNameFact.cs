using System;
using Cyravex.Business.InferenceEngine;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the selected Name of a controller
internal class SelectedControllerNameFact : Fact
{
	public Guid ControllerId { get; set; }

	public string Name { get; set; }

	/// <summary>
	/// Keyed by controller id, so each controller has one selected name.
	/// </summary>
	protected override IComparable GetId() => ControllerId;
}
