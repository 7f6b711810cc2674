using System;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the selected ControllerType of a controller
internal class SelectedControllerTypeFact : Fact
{
	public ControllerType ControllerType { get; set; }
	public Guid ControllerId { get; set; }

	/// <summary>
	/// Keyed by controller id, so each controller has one selected type, not one per type.
	/// </summary>
	protected override IComparable GetId() => ControllerId;
}
