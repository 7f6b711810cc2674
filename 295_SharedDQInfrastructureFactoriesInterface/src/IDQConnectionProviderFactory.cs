using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.Infrastructure.Factories.Interfaces;

/// <summary>
/// Builds the DRIVE-CLiQ connection provider of a device (null for a device without DRIVE-CLiQ adapter).
/// </summary>
public interface IDQConnectionProviderFactory
{
    IConnectionProvider Create(string deviceId, IDQArrangementInfoProvider arrangementInfoProvider);
}
