using Shared.DCLink.DomainServices;
using Shared.DCLink.DomainServices.Interfaces;

namespace Desktop.DCLink.Infrastructure.Factories;

/// <summary>
/// Builds the dimensioning-specification provider of a DC link.
/// </summary>
public interface IDimSpecProviderFactory
{
    IDcLinkDimSpecProvider Create(string dcLinkId);
}
