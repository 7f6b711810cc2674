using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainServices.Interfaces;

/// <summary>
/// Tells whether a DRIVE-CLiQ topology can be shown for a device, and why not.
/// </summary>
public interface ITopologyAvailabilityProviderForDQ : ICloneable<ITopologyAvailabilityProviderForDQ>
{
    DqTopologyAvailabilityData ProvideAvailability();
}
