using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Converter.DomainServices.LineModule;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IDCLinkForLineModuleFactory
{
    /// <summary>
    /// Return the required data dependent on the <see cref="IDCLink"/> for the module axes.
    /// The DC-Link shall not be part of the given/selected configuration tree.
    /// </summary>
    IDclinkDataForLineModule GetDclinkDataForLineModule(string dcLinkId);

    /// <summary>
    /// Returns the DC link input data for the DC link id.
    /// </summary>
    DcLinkDataInput GetDcLinkDataInput(string dcLinkId);

    /// <summary>
    /// Returns the dimensioning specification provider for line modules on that DC link.
    /// </summary>
    IDcLinkDimSpecProviderForLineModule GetDimSpecProvider(string dcLinkId);
}
