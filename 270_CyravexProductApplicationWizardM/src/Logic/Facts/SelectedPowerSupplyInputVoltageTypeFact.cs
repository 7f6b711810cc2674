/*
 * Holds the power supply input voltage type selected for one controller. Identity is the
 * controller id alone, not the voltage type.
 */
using System;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;

// Fact that represents the selected inputVoltageType of a controller
internal class SelectedPowerSupplyInputVoltageTypeFact : Fact
{
	public Guid ControllerId { get; set; }

	public PowerSupplyInputVoltageType InputVoltageType { get; set; }

	protected override IComparable GetId() => ControllerId;
}
