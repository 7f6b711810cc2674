using Shared.DCLink.DomainServices;

namespace Desktop.DCLink.Infrastructure.Factories;

/// <summary>
/// Builds the input of the CSM data provider for a control supply module of a DC link.
/// </summary>
public interface ICsmDataProviderInputFactory
{
    CsmDataProviderInput Create(string dcLinkId, string csmId);
}
