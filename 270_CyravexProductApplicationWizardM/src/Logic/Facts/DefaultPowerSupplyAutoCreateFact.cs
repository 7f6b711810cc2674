using System;
using Cyravex.Business.InferenceEngine;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the configuration done by the current user before any
// controller was created OR with selected controller type unit mode.
internal class DefaultPowerSupplyAutoCreateFact : Fact
{
	public bool AutoCreate { get; set; }

	/// <summary>
	/// A fixed Guid identity makes this a singleton fact regardless of the AutoCreate value.
	/// </summary>
	protected override IComparable GetId() => Id;

	private static readonly Guid Id = new Guid("6686B92D-DB03-4FC0-9626-C0A966D1FAC1");
}
