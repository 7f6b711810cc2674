using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.Infrastructure.Factories.Interfaces;

/// <summary>
/// Builds the predefined DRIVE-CLiQ connections provider of a device (null unless it is a converter topology).
/// </summary>
public interface IPredefinedConnectionsProviderFactory
{
    IPredefinedConnectionsProvider Create(string deviceId);
}
