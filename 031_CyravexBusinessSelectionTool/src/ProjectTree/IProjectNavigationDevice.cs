/*
 * Navigation object variant that also exposes a Device through a get-only property.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.ProjectTree
{
    public interface IProjectNavigationDevice : IProjectNavigationObject
    {
        Device Device { get; }
    }
}
