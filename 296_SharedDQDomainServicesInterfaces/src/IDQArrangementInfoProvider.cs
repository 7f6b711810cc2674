using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;

namespace Shared.DQ.DomainServices.Interfaces;

/// <summary>
/// Tells how the endpoints of a multi-axis device are placed (rows, distances).
/// </summary>
public interface IDQArrangementInfoProvider : ICloneable<IDQArrangementInfoProvider>
{
    IEnumerable<DcLinkForDQ> DcLinkInfos { get; }

    IEnumerable<TerminalModuleForDQ> TerminalModuleInfos { get; }

    bool AreInSameRow(DriveCliqEndpoint? endpoint1, DriveCliqEndpoint? endpoint2);

    double? GetDistance(DriveCliqEndpoint? endpoint1, DriveCliqEndpoint? endpoint2);
}
