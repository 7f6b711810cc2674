using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Axis.DomainServices.Interfaces;

/// <summary>
/// Gives the function modules the axis' motor module does not support.
/// </summary>
public interface IFunctionModuleProvider
{
    IEnumerable<FunctionModule> GetNonSupportedFunctionModules();
}
