/*
 * Reports DQ topology as always available with an empty error list, whatever the input. The record
 * holds no state, so its clone via a with expression is an equal copy.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainServices.Interfaces;

namespace Shared.Converter.DomainServices.FrequencyConverter.IConverterDomainServicesImplementation;

public sealed record TopologyAvailabilityProviderForDQ : ITopologyAvailabilityProviderForDQ
{
    #region IDqTopologyAvailabilityProvider

    ITopologyAvailabilityProviderForDQ ICloneable<ITopologyAvailabilityProviderForDQ>.Clone()
    {
        return this with { };
    }

    public DqTopologyAvailabilityData ProvideAvailability()
    {
        return new DqTopologyAvailabilityData() { IsAvailable = true, ErrorMessages = [] };
    }

    #endregion IDqTopologyAvailabilityProvider
}
