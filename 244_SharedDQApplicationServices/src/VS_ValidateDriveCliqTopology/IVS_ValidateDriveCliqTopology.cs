using Shared.Common.ApplicationServices.Commons;

namespace Shared.DQ.ApplicationServices.VS_ValidateDriveCliqTopology;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface IVS_ValidateDriveCliqTopology : IServiceBase<ValidateDriveCliqTopologyInput, ValidateDriveCliqTopologyResult>
{
}
