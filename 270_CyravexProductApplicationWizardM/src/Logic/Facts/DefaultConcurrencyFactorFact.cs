using System;
using Cyravex.Business.InferenceEngine;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the configuration done by the current user before any
// controller was created OR with selected controller type unit mode.
internal class DefaultConcurrencyFactorFact : Fact
{
	/// <summary>
	/// Fixed at 80; the setter-free property means every instance carries the same value.
	/// </summary>
	public int Value => 80;

	protected override IComparable GetId() => Value;
}
