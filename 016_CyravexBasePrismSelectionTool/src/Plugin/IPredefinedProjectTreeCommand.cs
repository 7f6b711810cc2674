/*
 * A project tree command that also exposes a read-only Text string.
 */
using Cyravex.Plugin;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    public interface IPredefinedProjectTreeCommand : IProjectTreeCommand
    {
        string Text { get; }
    }
}
