using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;

namespace Shared.DQ.DomainServices.Interfaces;

/// <summary>
/// Provides the DC links of a device for the DRIVE-CLiQ arrangement.
/// </summary>
public interface IDcLinkProviderForDQ : ICloneable<IDcLinkProviderForDQ>
{
    IEnumerable<DcLinkForDQ> ProvideDcLinks();
}
