namespace Shared.Common.DomainModel.Commons.Enums;

/// <summary>
/// Enum representing the product type of a component.
/// </summary>
public enum ProductType
{
#pragma warning disable SA1602
	/// <summary>
	/// __Unknown__ is value 0, so an unset product type reads as unknown.
	/// </summary>
	__Unknown__,
	RotaryMotor,
	FrequencyConverter,
	MotorModule,
	LineModule,
	// The names the axis adapter's GetProduct uses (100): converter and motor module are the same products as above.
	FreqConv = FrequencyConverter,
	MoMo = MotorModule,
	Motor = LineModule + 1,
#pragma warning restore SA1602
}
