/*
 * Adds no keys or members beyond the module-selected state; only its type tells it apart.
 */
namespace Cyravex.Base.SelectionTool.States
{
    public class ModuleInPortalSelectedState : ApplicationModuleSelectedState
    {
    }
}
