using System;
using System.Collections.Generic;
using Cyravex.Plugin.DeviceCreation;

namespace Cyravex.Plugin;

/// <summary>
/// Represents the root item of a device. Containers and further articles are nested in an instance of this type.
/// </summary>
[PublicAPI]
public interface IReadOnlyDevice : IReadOnlyPropertyContainer, IReadOnlyAccessor, IReadOnlyLogicalConnectable, IReadOnlyNetworkConnectable
{
    /// <summary>
    /// Gets the time this device was created.
    /// </summary>
    DateTime CreationTime { get; }

    /// <summary>
    /// Gets the type of this device. The type determines which kind of article can be attached to this device.
    /// If the type is <see cref="DeviceType.Core"/> or <see cref="DeviceType.DecentralPeriphery"/> only devices of the same type can be attached to this one.
    /// </summary>
    DeviceType DeviceType { get; }

    /// <summary>
    /// Gets a generic name of the editor which is used to create this device.
    /// </summary>
    string EditorName { get; }

    /// <summary>
    /// Gets by the user configured notes for this article.
    /// </summary>
    string ItemNotes { get; }

    /// <summary>
    /// Gets the time this device was changed.
    /// </summary>
    DateTime LastWriteTime { get; }

    /// <summary>
    /// Returns false when the device is left out of the device order. IDevice makes this writable.
    /// </summary>
    bool IsOrderable { get; }

    /// <summary>
    /// Gets all articles including on containers inside this device.
    /// </summary>
    /// <returns>All articles.</returns>
    IEnumerable<IReadOnlyArticle> GetArticles();

    /// <summary>
    /// These containers are reached through connections rather than nested in this device.
    /// GetContainers lists the nested ones.
    /// </summary>
    IEnumerable<IReadOnlyArticleContainer> GetConnectedArticleContainers();

    IEnumerable<IReadOnlyArticleContainer> GetContainers();

    /// <summary>
    /// Gets the group the device its root container has been configured into.
    /// Note that this operation executes an external network request, however the result of this operation will be cached.
    /// </summary>
    /// <returns>The device group instance.</returns>
    IReadOnlyGroup GetGroup();

    /// <summary>
    /// Lists the network interfaces that belong directly to this device.
    /// </summary>
    IEnumerable<IReadOnlyNetworkInterface> GetNetworkInterfaces();

    /// <summary>
    /// Gets all device order deltas.
    /// </summary>
    /// <returns> All added devices order deltas.</returns>
    IEnumerable<IReadOnlyOrderDelta> GetOrderDeltas();

    /// <summary>
    /// The object returned here is the only valid input to IDevice.SetProperty. Building a
    /// PropertyInfo any other way is undefined.
    /// </summary>
    PropertyInfo GetPropertyInfo(string propertyInfoId);

    /// <summary>
    /// Gets all containers and articles in this device
    /// ATTENTION: The root device is not contained in this list
    /// </summary>
    public IEnumerable<IReadOnlyArticle> GetAllArticles()
    {
        // The default body yields an empty sequence. Implementations that override it still leave
        // out the root device.
        return [];
    }
}
