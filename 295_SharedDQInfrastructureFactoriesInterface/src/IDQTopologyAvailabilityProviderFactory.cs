using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.Infrastructure.Factories.Interfaces;

/// <summary>
/// Builds the DRIVE-CLiQ topology availability provider of a device, chosen by its topology type.
/// </summary>
public interface IDQTopologyAvailabilityProviderFactory
{
    ITopologyAvailabilityProviderForDQ Create(string deviceId);
}
