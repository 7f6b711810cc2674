namespace Shared.Motor.Infrastructure.Interfaces;

/// <summary>
/// Control modes supported by the motor series selected on an axis.
/// </summary>
public interface IMotorSupportedControlModesProvider : ISupportedControlModesProvider
{
}
