using Shared.Common.ApplicationServices.Commons;

namespace Shared.DQ.ApplicationServices.SS_GenerateDriveCliqTopology;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_GenerateDriveCliqTopology : IServiceBase<GenerateDriveCliqTopologyInput, GenerateDriveCliqTopologyResult>
{
}
