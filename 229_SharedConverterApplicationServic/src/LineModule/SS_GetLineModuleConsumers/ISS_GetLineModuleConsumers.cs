using Shared.Common.ApplicationServices.Commons;

namespace Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleConsumers;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_GetLineModuleConsumers : IServiceBase<GetLineModuleConsumersInput, GetLineModuleConsumersResult>
{
}
