using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.Infrastructure.Factories.Interfaces;

/// <summary>
/// Builds the full DRIVE-CLiQ topology provider of a device (null when the device has no topology).
/// </summary>
public interface IDQTopologyProviderFactory
{
    ITopologyProvider Create(string deviceId);
}
