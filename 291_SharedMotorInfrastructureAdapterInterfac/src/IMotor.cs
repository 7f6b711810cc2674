namespace Shared.Motor.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read and write access to the motor of an axis.
/// </summary>
public interface IMotor : IReadOnlyMotor
{
}
