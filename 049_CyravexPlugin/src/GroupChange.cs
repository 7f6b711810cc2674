using Cyravex.Shared;
using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Represents a modified property value on a group
/// </summary>
[PublicAPI]
public class GroupChange : GraphElementChange
{
    /// <inheritdoc />
    internal GroupChange(IReadOnlyAccessor element, string propertyName) : base(element, propertyName)
    {
    }

    /// <summary>
    /// Returns the changed group
    /// </summary>
    public IReadOnlyGroup? Group => Element as IReadOnlyGroup;
}
