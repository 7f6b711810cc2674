namespace Cyravex.Plugin;

/// <summary>
///   Represents a type that was defined by a plugin (See <see cref="ProgramModule.ExtensionGroupTypes"/>).
///   This type will be used as <see cref="IAffiliatedAccessor.AffiliatedToItem"/> for all groups of this type.
/// </summary>
/// <example>
/// <code>
/// public class MyGroupType : ExtensibleGroupType
/// {
///     protected override Guid Id => ...; // unique id for your group type
/// 
///     // sets the icon for your group type
///     public override object GetIcon(IReadOnlyExtensibleGroup group) => ...;
///     // defines the program modules of the group type
///     public override IEnumerable&lt;ProgramModule&gt; ProgramModules
///         => ...;
/// }
/// </code>
/// </example>
/// <seealso cref="ProgramModule.ExtensionGroupTypes"/>
[PublicAPI]
public abstract class ExtensibleGroupType
{
    /// <summary>
    ///   Gets an ID for your group type
    /// </summary>
    protected abstract Guid Id { get; }

    /// <summary>
    ///   Gets the icon for this type of group to display in the frontend
    /// </summary>
    /// <param name="group">The group to get the icon for</param>
    /// <returns>A <see cref="ImageSource" /> as an icon or a string matching one of the possible Material ICON values</returns>
    public abstract object GetIcon(IReadOnlyExtensibleGroup group);

    /// <summary>
    ///   Holds the possible program modules for this group type
    /// </summary>
    public abstract IEnumerable<ProgramModule> ProgramModules { get; }

    /// <summary>
    ///   The ID of the group type. Will be used by the system
    /// </summary>
    public string GroupTypeId => InternalId;

    /// <summary>
    /// GroupTypeId forwards to this value. It is the string form of Id in the default Guid format:
    /// 32 hex digits in groups of 8-4-4-4-12 with hyphens. Id is protected, so outside code only
    /// ever sees this string. Id must return the same Guid on every call. Otherwise each read of
    /// GroupTypeId gives a different value, and groups of this type no longer match their type.
    /// </summary>
    internal string InternalId => Id.ToString();

    /// <summary>
    ///   Holds the module selection strategy for the group type.
    /// </summary>
    public virtual IModuleSelectionStrategy SelectionStrategy => ModuleSelectionStrategies.Default;

    /// <summary>
    ///   Gets the project subtree for this group.
    /// </summary>
    /// <param name="group">The group for which to retrieve the project subtree.</param>
    /// <param name="graph">Gets the graph into which this group is scoped</param>
    /// <returns>The project subtree.</returns>
    public virtual ProjectTreeInfo GetProjectSubTree(IReadOnlyExtensibleGroup group, IReadOnlyGraph graph) => null;

    /// <summary>
    ///   Gets the execution handler for the project tree.
    /// </summary>
    /// <param name="group">The group for which to retrieve the execution handler.</param>
    /// <returns>The execution handler for the project tree.</returns>
    public virtual IProjectTreeExecuteHandler GetTreeExecuteHandler(IReadOnlyExtensibleGroup group) => new DefaultProjectTreeHandler();

    /// <summary>
    ///   Handles the execution of a child tree for the specified extensible group.
    /// </summary>
    /// <param name="group">The extensible group.</param>
    /// <param name="child">The child tree.</param>
    /// <returns>The execution handler for the child tree.</returns>
    public virtual IProjectTreeExecuteHandler GetChildTreeExecuteHandler(IReadOnlyExtensibleGroup group, IProjectTreeItem child) => new DefaultChildProjectTreeHandler(group);

    /// <summary>
    ///   Gets the project tree permissions for the specified <paramref name="group" />.
    /// </summary>
    /// <param name="group">The extensible group.</param>
    /// <returns>The project tree permissions.</returns>
    public virtual IExtensibleGroupPermission ProjectTreePermissions(IReadOnlyExtensibleGroup group) => new DefaultExtensibleGroupPermission();
}
