/*
 * Picks the accessor class that wraps a project for plugin code, in a read-only or a writable
 * form. The overloads taking a Project test its runtime type first, so a project that is really an
 * ExtensibleGroup gets the extensible accessor even when it arrives typed as a plain Project.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;

internal static class GroupAccessorFactory
{
    internal static IReadOnlyGroup ReadOnly(IGraphAccessorServices graphServices, Project project)
    {
        if (project is ExtensibleGroup extensibleGroup)
        {
            return ReadOnly(graphServices, extensibleGroup);
        }

        // Reached only when the project is not an ExtensibleGroup.
        return new ReadOnlyGroupAccessor(graphServices, project);
    }

    internal static IReadOnlyGroup ReadOnly(IGraphAccessorServices graphServices, ExtensibleGroup extensibleGroup)
    {
        return new ReadOnlyExtensibleGroupAccessor(graphServices, extensibleGroup);
    }

    internal static IGroup Writable(IGraphAccessorServices graphServices, ExtensibleGroup extensibleGroup)
    {
        return new ExtensibleGroupAccessor(graphServices, extensibleGroup);
    }

    /// <summary>
    /// Writable counterpart of the Project overload of ReadOnly, with the same type test.
    /// </summary>
    internal static IGroup Writable(IGraphAccessorServices graphServices, Project project)
    {
        if (project is ExtensibleGroup extensibleGroup)
        {
            return Writable(graphServices, extensibleGroup);
        }

        return new GroupAccessor(graphServices, project);
    }
}
