/*
 * Navigation object variant that also exposes a Project through a get-only property.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.ProjectTree
{
    public interface IProjectNavigationProject : IProjectNavigationObject
    {
        Project Project { get; }
    }
}
