/*
 * Factory contract that returns a mechanical system data provider for one DC-link ID.
 */
using Shared.DCLink.DomainServices.Interfaces;

namespace Shared.DCLink.Infrastructure.Factories.Interfaces;

public interface IMechanicalSystemDataForDcLinkFactory
{
    IMechanicalSystemDataProviderForDcLink GetMechanicalSystemDataProviderForDcLink(string dcLinkId);
}
