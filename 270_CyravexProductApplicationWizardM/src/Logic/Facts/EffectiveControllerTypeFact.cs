using System;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the final ControllerType that will be configured
internal class EffectiveControllerTypeFact : Fact
{
	public ControllerType ControllerType { get; set; }
	public Guid ControllerId { get; set; }

	/// <summary>
	/// Keyed by controller id, so there is one effective type per controller.
	/// </summary>
	protected override IComparable GetId() => ControllerId;
}
