using Shared.Common.ApplicationServices.Commons;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqTopology;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_GetDriveCliqTopology : IServiceBase<GetDriveCliqTopologyInput, GetDriveCliqTopologyResult>
{
}
