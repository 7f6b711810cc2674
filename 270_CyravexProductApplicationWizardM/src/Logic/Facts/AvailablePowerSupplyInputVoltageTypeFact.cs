using System;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents a InputVoltageType that can currently
// be selected. There might be multiple of
// these facts at any given time, where each of them represents
// one selectable option.
internal class AvailablePowerSupplyInputVoltageTypeFact : Fact
{
	public PowerSupplyInputVoltageType InputVoltageType { get; set; }

	/// <summary>
	/// The voltage type itself is the identity, so each type appears at most once.
	/// </summary>
	protected override IComparable GetId() => InputVoltageType;
}
