/*
 * The enabled flag that every function module shares.
 */
namespace Shared.CE.DomainModel.FunctionModules;

public abstract class FunctionModuleBase
{
    public bool IsEnabled { get; set; }
}
