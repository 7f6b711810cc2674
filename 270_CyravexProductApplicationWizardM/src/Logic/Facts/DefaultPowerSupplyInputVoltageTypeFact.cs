using System;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the configuration done by the current user before any
// controller was created.
internal class DefaultPowerSupplyInputVoltageTypeFact : Fact
{
	/// <summary>
	/// Getter only, so it keeps the enum default of its type.
	/// </summary>
	public PowerSupplyInputVoltageType InputVoltageType { get; }
	protected override IComparable GetId() => InputVoltageType;
}
