using System.Diagnostics.CodeAnalysis;
using Cyravex.Plugin;

namespace Desktop.Common.PlugIn.Types.ProjectTree;

/// <summary>
/// Base class for all <see cref="ExtensibleGroup"/> plugins
/// </summary>
[ExcludeFromCodeCoverage]
// The old project tree implementation is not used anymore. It has been replaced by the complicated sub trees.
// Since it behaves complicated in selected cases, the code coverage is excluded.
public abstract class ExtensibleGroupTypeBase : ExtensibleGroupType
{
    private bool _forceDefaultSubTreeCreation;

    /// <summary>
    /// Gets or sets the values project tree to be used for project tree customizing.
    /// </summary>
    public IProjectTree? ProjectTree { get; set; }

    /// <inheritdoc />
    public sealed override ProjectTreeInfo GetProjectSubTree(IReadOnlyExtensibleGroup group, IReadOnlyGraph graph)
    {
        // ListChildren on the project tree calls back into this method for the same group; the
        // flag makes that nested call return the base tree instead of recursing endlessly.
        if (_forceDefaultSubTreeCreation)
        {
            return base.GetProjectSubTree(group, graph);
        }

        // The flag is instance-wide, so it is only correct while calls for different groups do not
        // overlap; an exception in ListChildren leaves it set and all later calls then return the
        // base tree.
        _forceDefaultSubTreeCreation = true;
        // Without a project tree the customization starts from an empty default tree rather than
        // failing.
        IProjectTreeItem[] defaultTreeItems = ProjectTree?.ListChildren(group).ToArray() ?? [];
        _forceDefaultSubTreeCreation = false;

        return new ProjectTreeInfo(CustomizeSubTree(group, graph, defaultTreeItems));
    }

    /// <summary>
    /// This method allows changing the project tree (e.g. re-order, insert/remove devices, change the appearance of the device,
    /// or even remove the default item because an overloaded <see cref="ExtensibleGroupType"/> creates nodes differently).
    /// </summary>
    /// <param name="group">The target <see cref="IReadOnlyGroup"/>.</param>
    /// <param name="graph">The current solution graph.</param>
    /// <param name="defaultSubTree">The default tree produced by Sizer</param>
    /// <returns>An enumerable consisting of the tree items to be used for the given devices group.</returns>
    /// <remarks>
    /// It is technically possible to access the graph in a non-read only way and change a projects data.
    /// It is NOT ALLOWED to do that.
    /// </remarks>
    protected virtual IEnumerable<IProjectTreeItem> CustomizeSubTree(IReadOnlyExtensibleGroup group, IReadOnlyGraph graph, IEnumerable<IProjectTreeItem> defaultSubTree)
    {
        // Returning the default unchanged keeps the tree exactly as the base type builds it.
        return defaultSubTree;
    }

    /// <inheritdoc />
    public override IProjectTreeExecuteHandler GetChildTreeExecuteHandler(IReadOnlyExtensibleGroup group, IProjectTreeItem child)
    {
        // Every child gets the same rules: cut and remove always, move and paste only for items
        // fitting the current version.
        return new DefaultTreeExecuteHandler();
    }
}
