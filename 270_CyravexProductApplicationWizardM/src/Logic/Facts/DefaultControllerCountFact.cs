using System;
using Cyravex.Business.InferenceEngine;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the configuration done by the current user before any
// controller was created.
internal class DefaultControllerCountFact : Fact
{
	public int Count { get; set; }

	/// <summary>
	/// A fixed Guid identity makes this a singleton fact; a second one shares its id.
	/// </summary>
	protected override IComparable GetId() => Id;

	private static readonly Guid Id = new Guid("4536EB1D-8790-4B0B-A31E-BA2E9BD34345");
}
