using System;
using Cyravex.Business.InferenceEngine;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the configuration done by the current user.
// This is a resulting fact that is derived when all rules were evaluated.
internal class EffectiveControllerCountFact : Fact
{
	public int Count { get; set; }

	/// <summary>
	/// A fixed Guid identity makes this a singleton fact; only one effective count exists at a
	/// time.
	/// </summary>
	protected override IComparable GetId() => Id;

	private static readonly Guid Id = new Guid("A7D46E36-1A1D-41CA-B436-3CB458766101");
}
