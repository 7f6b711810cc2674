using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// The plugin's representation of a group.
/// </summary>
[PublicAPI]
public interface IGroup : IReadOnlyGroup, IAccessor, IPropertyContainer, ILogicalConnectable
{
    /// <inheritdoc cref="IReadOnlyGroup.GetDevices()"/>
    new IEnumerable<IDevice> GetDevices();

    /// <inheritdoc cref="IReadOnlyGroup.GetGroups()"/>
    new IEnumerable<IGroup> GetGroups();

    /// <inheritdoc cref="IReadOnlyGroup.GetParent()"/>
    new IGroup GetParent();

    /// <summary>
    /// Creates a child device.
    /// </summary>
    /// <param name="deviceType">The type of device to create.</param>
    /// <param name="name">The name for the new device.</param>
    IDevice CreateDevice(PluginDeviceType deviceType, string name);

    /// <summary>
    /// Creates a child device.
    /// </summary>
    /// <param name="deviceTypeId">The identifier as defined by the provider.</param>
    /// <param name="name">The name for the new device.</param>
    IDevice CreateDevice(string deviceTypeId, string name);

    /// <summary>
    /// Creates a child group.
    /// </summary>
    /// <param name="name">The name for the new group.</param>
    IGroup CreateGroup(string name);

    /// <summary>
    /// Creates a custom group.
    /// </summary>
    /// <param name="name">The name for the new group.</param>
    /// <param name="groupType">The new groups type.</param>
    IExtensibleGroup CreateGroup(string name, ExtensibleGroupType groupType);

    /// <summary>
    /// Creates a custom group.
    /// </summary>
    /// <param name="name">The name for the new group.</param>
    /// <param name="groupTypeId">The new groups type.</param>
    IExtensibleGroup CreateGroup(string name, string groupTypeId);

    /// <summary>
    /// Removes one or more child devices.
    /// </summary>
    void Remove(params IReadOnlyDevice[] devices);

    /// <summary>
    /// Removes one or more child groups.
    /// </summary>
    void Remove(params IReadOnlyGroup[] groups);
}
