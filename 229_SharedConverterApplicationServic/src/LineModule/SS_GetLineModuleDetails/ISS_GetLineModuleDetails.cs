using Shared.Common.ApplicationServices.Commons;

namespace Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_GetLineModuleDetails : IServiceBase<GetLineModuleDetailsInput, GetLineModuleDetailsResult>
{
}
