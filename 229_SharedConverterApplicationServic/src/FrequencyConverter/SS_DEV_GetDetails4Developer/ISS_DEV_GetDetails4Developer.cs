using Shared.Common.ApplicationServices.Commons;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_DEV_GetDetails4Developer;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_DEV_GetDetails4Developer : IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult>
{
}
