using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.Infrastructure.Factories.Interfaces;

/// <summary>
/// Builds the DRIVE-CLiQ topology availability provider of a frequency converter (null when the device has none).
/// </summary>
public interface IFreqConvTopologyAvailabilityProviderFactory
{
    ITopologyAvailabilityProviderForDQ Create(string deviceId);
}
