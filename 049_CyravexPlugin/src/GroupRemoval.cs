using Cyravex.Shared;
using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Represents a group removal
/// </summary>
[PublicAPI]
public class GroupRemoval : GraphElementRemoval
{
    /// <inheritdoc />
    internal GroupRemoval(IReadOnlyGroup element, IReadOnlyGroup parent) : base(element, parent)
    {
    }

    /// <summary>
    /// Returns the removed group
    /// </summary>
    public IReadOnlyGroup? Group => Element as IReadOnlyGroup;

    /// <summary>
    /// Returns the parent group the group was removed from
    /// </summary>
    public IReadOnlyGroup? ParentGroup => Parent as IReadOnlyGroup;
}
