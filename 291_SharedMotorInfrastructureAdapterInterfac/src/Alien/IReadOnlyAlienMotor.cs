using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

namespace Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;

/// <summary>
/// Read access to a third-party (alien) motor of an axis.
/// </summary>
public interface IReadOnlyAlienMotor : IReadOnlyIdentifiable
{
}

/// <summary>
/// Read and write access to a third-party (alien) motor of an axis.
/// </summary>
public interface IAlienMotor : IReadOnlyAlienMotor
{
}
