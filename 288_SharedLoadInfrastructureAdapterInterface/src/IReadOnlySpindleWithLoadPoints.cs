using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

namespace Shared.Load.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to a spindle-with-load-points device.
/// </summary>
public interface IReadOnlySpindleWithLoadPoints : IReadOnlyNamedIdentifiable
{
}
