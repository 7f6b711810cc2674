using Cyravex.Shared;
using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Represents a device removal
/// </summary>
[PublicAPI]
public class DeviceRemoval : GraphElementRemoval
{
    /// <inheritdoc />
    internal DeviceRemoval(IReadOnlyDevice element, IReadOnlyGroup parent) : base(element, parent)
    {
    }

    /// <summary>
    /// Returns the removed device
    /// </summary>
    public IReadOnlyDevice? Device => Element as IReadOnlyDevice;

    /// <summary>
    /// Returns the group the device was removed from
    /// </summary>
    public IReadOnlyGroup? Group => Parent as IReadOnlyGroup;
}
