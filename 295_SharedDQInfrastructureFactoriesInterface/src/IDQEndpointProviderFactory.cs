using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.Infrastructure.Factories.Interfaces;

/// <summary>
/// Builds the DRIVE-CLiQ endpoint provider of a device (null for a device without DRIVE-CLiQ adapter).
/// </summary>
public interface IDQEndpointProviderFactory
{
    IEndpointProvider Create(string deviceId, IDQArrangementInfoProvider arrangementInfoProvider);
}
