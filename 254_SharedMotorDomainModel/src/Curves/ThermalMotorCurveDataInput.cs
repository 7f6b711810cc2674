using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.DomainModel.Curves;

/// <summary>
/// Input for thermally dependent curves: the motor with its thermal parameters, the gearbox,
/// ambient temperature, terminal voltage and supply system.
/// </summary>
public class ThermalMotorCurveDataInput(
	MotorProductDataWithThermalParameter motorProductDataWithThermalParameter,
	GearBoxProductData gearBoxProductData,
	double ambientTemperature,
	double terminalVoltage,
	StandardSupplySystem stdSupplySystem)
{
	public MotorProductDataWithThermalParameter MotorProductDataWithThermalParameter { get; } = motorProductDataWithThermalParameter;
	public GearBoxProductData GearBoxProductData { get; } = gearBoxProductData;
	public double AmbientTemperature { get; } = ambientTemperature;
	public double TerminalVoltage { get; } = terminalVoltage;
	public StandardSupplySystem StdSupplySystem { get; } = stdSupplySystem;
}
