using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.Infrastructure.Factories.Interfaces;

/// <summary>
/// Builds the provider of the DC links of the project with their arrangement, for DRIVE-CLiQ.
/// </summary>
public interface IDcLinkProviderForDQFactory
{
    IDcLinkProviderForDQ CreateDcLinkProviderForDQ();
}
