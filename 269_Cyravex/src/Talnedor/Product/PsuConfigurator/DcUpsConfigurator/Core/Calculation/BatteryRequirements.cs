/*
 * Holds the inputs for battery selection: the required current and duration, the minimum buffer
 * voltage, the target lifetime and the ambient temperature, along with a category and a suitable
 * main module identifier.
 */
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation;
/// <summary>
/// Model for battery requirements
/// </summary>
class BatteryRequirements
{
	public ConfigurationType Category { get; set; }
	public string SuitableForMainModuleMlfb { get; set; } = string.Empty;
	public ValueWithUnit Current { get; set; }
	public ValueWithUnit Duration { get; set; }
	public ValueWithUnit MinimumBufferVoltage { get; set; }
	public ValueWithUnit TargetLifeTime { get; set; }
	public ValueWithUnit AmbientTemperature { get; set; }
}
