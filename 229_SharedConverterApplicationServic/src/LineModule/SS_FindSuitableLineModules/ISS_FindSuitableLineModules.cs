using Shared.Common.ApplicationServices.Commons;

namespace Shared.Converter.ApplicationServices.LineModule.SS_FindSuitableLineModules;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_FindSuitableLineModules : IServiceBase<FindSuitableLineModulesInput, FindSuitableLineModulesResult>
{
}
