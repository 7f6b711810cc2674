using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainServices.Interfaces;

/// <summary>
/// Provides the DRIVE-CLiQ endpoints of a device, arranged.
/// </summary>
public interface IEndpointProvider : ICloneable<IEndpointProvider>
{
    IReadOnlyList<DriveCliqEndpoint> ProvideEndpoints(CancellationToken cancelToken);
}
