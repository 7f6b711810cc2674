/*
 * Navigation object that carries an ITstCommand, a settable command parameter and a get-only array
 * of module ids.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.ProjectTree
{
    public interface IProjectNavigationCommand : IProjectNavigationObject
    {
        ITstCommand Command { get; }

        object CommandParameter { get; set; }

        string[] ModuleIds { get; }
    }
}
