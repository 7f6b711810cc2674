using System;
using Cyravex.Business.InferenceEngine;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents a controller that was already created
// in a previous iteration
internal class ControllerExistsFact : Fact
{
	public Guid Id { get; set; }
	public int Sorting { get; set; }

	/// <summary>
	/// Identity is the controller id, so each controller exists at most once.
	/// </summary>
	protected override IComparable GetId() => Id;
}
