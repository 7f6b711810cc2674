using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

namespace Shared.Load.Infrastructure.Adapter.Interfaces;

/// <summary>
/// The load that motor and drive dimensioning work on; its id is the one to register for load notifications.
/// </summary>
public interface IReadOnlyLoad4Dimensioning : IReadOnlyIdentifiable
{
}
