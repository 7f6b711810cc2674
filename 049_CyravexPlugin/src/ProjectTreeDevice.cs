// The host's project-tree node of a device, which plug-ins build for their subtrees (written from its callers).
using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// A device shown in the project tree. The host draws the device with the icon of its device type, so the node holds none.
/// </summary>
[PublicAPI]
public class ProjectTreeDevice : IProjectTreeDevice
{
    public ProjectTreeDevice(IReadOnlyDevice device)
    {
        Device = device;
    }

    public IReadOnlyDevice Device { get; }

    public object Icon => null;

    public object LargeIcon => null;

    /// <summary>
    /// The device's name (its own or the text of its type).
    /// </summary>
    public string TextId => Device?.GetName();

    public string Id => Device?.Id;

    public bool IsVisible(IReadOnlyExtensibleGroup group) => true;
}
