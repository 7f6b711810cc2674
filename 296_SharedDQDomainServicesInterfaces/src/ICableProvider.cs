using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;

namespace Shared.DQ.DomainServices.Interfaces;

/// <summary>
/// Chooses DRIVE-CLiQ cables and their lengths for connections (implemented by the cable providers of Shared.DQ.DomainServices).
/// </summary>
public interface ICableProvider : ICloneable<ICableProvider>
{
    double GetDefaultCableLength(DriveCliqEndpoint moduleEnd, DriveCliqEndpoint motorEnd);

    double? GetRecommendedCableLength(DriveCliqEndpoint moduleEnd, DriveCliqEndpoint motorEnd);

    IEnumerable<DriveCliqConnection> SelectRecommendedCables(IEnumerable<DriveCliqConnection> connectionsToUpdate,
        IEnumerable<DriveCliqEndpoint> endpoints, IEnumerable<DriveCliqConnection> allConnections, CancellationToken cancelToken);

    DriveCliqCable GetDriveCliqCableByOrderNumber(string orderNumber);
}
