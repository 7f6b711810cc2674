/*
 * Exposes a program module's ModuleId through a GetId extension method.
 */
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

public static class ProgramModuleExtensions
{
    public static string GetId(this ProgramModule programModule)
    {
        return programModule.ModuleId;
    }
}
