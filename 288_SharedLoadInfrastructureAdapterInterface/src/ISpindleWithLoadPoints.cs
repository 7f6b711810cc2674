namespace Shared.Load.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read and write access to a spindle-with-load-points device and its mechanical system.
/// </summary>
public interface ISpindleWithLoadPoints : IReadOnlySpindleWithLoadPoints
{
    IMechanicalSystem GetMechanicalSystem();
}
