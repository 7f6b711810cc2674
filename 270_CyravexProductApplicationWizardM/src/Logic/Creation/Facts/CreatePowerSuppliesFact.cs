/*
 * Holds the settings a controller's power supply is created with: concurrency factor, input
 * voltage type, product line and name. The fact is identified by the controller id alone.
 */
using System;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Creation.Facts;

internal class CreatePowerSuppliesFact : Fact
{
	public int ConcurrencyFactor { get; set; }
	public Guid ControllerId { get; set; }
	public PowerSupplyInputVoltageType InputVoltageType { get; set; }
	public string Name { get; set; }
	public PowerSupplyProductLine ProductLine { get; set; }

	protected override IComparable GetId() => ControllerId;
}
