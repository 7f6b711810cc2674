using System;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the configuration done by the current user before any
// controller was created.
internal class DefaultPowerSupplyProductLineFact : Fact
{
	/// <summary>
	/// Always SitopSmart, and that value is also the identity.
	/// </summary>
	public PowerSupplyProductLine ProductLine => PowerSupplyProductLine.SitopSmart;

	protected override IComparable GetId() => ProductLine;
}
