/*
 * Builds the entries shown in a properties view for one group in the graph. The group's extensible
 * child groups are listed first, then its devices, each with an id, name, type id and icon.
 * SetDependencies must be called before GetPropertiesItems, because the graph and the icon lookup
 * both start out null.
 */
namespace Desktop.Plugin;

using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.Models;
using Cyravex.Plugin;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Reflection;

internal sealed class PropertiesItemProvider : IPropertiesItemProvider
{
    /// <summary>
    /// Looked up once when the type is first used, then reused by GetId to read the non-public Id
    /// of each extensible group type.
    /// </summary>
    private static PropertyInfo _extensibleGroupIdAccessor = typeof(ExtensibleGroupType).GetProperty("Id", BindingFlags.Instance | BindingFlags.NonPublic)!;

    private IReadOnlyGraph _graph = null!;
    private Dictionary<string, object?> _deviceTypeIcons = null!;


    public void SetDependencies(IReadOnlyGraph graph, IEnumerable<PluginDeviceType> deviceTypes)
    {
        // ToDictionary throws if two device types share a DeviceTypeId.
        this._deviceTypeIcons = deviceTypes.ToDictionary(x => x.DeviceTypeId, x => x.Graphic);
        this._graph = graph ?? throw new ArgumentNullException(nameof(graph));
    }

    public IEnumerable<GroupPropertiesItem> GetPropertiesItems(string id)
    {
        var group = this._graph.GetExtensibleGroup(id);
        // Because this is an iterator, the lookup runs only when the result is enumerated. An
        // unknown id yields an empty sequence.
        if (group is null) yield break;
        foreach (var childGroup in group.GetGroups())
        {
            // Child groups that are not extensible groups are skipped.
            if (childGroup is not IReadOnlyExtensibleGroup extensibleGroup) continue;
            yield return new GroupPropertiesItem
            {
                Id = extensibleGroup.Id,
                Name = extensibleGroup.GetName(),
                IsExtensibleGroup = true,
                TypeId = this.GetId(extensibleGroup.Type),
                IconData = extensibleGroup.Type.GetIcon(extensibleGroup),
            };
        }
        foreach (var device in group.GetDevices())
        {
            yield return new GroupPropertiesItem
            {
                Id = device.Id,
                Name = device.GetName(),
                IsExtensibleGroup = false,
                TypeId = device.DeviceType.DeviceTypeId,
                IconData = this.GetIcon(device.DeviceType.DeviceTypeId),
            };
        }
    }

    private string GetId(ExtensibleGroupType? type)
    {
        // A null type gives an empty type id.
        return type is not null ? _extensibleGroupIdAccessor.GetValue(type)!.ToString()! : string.Empty;
    }

    private object? GetIcon(string deviceTypeId)
    {
        // A device type that was not passed to SetDependencies gets a null icon.
        return this._deviceTypeIcons.TryGetValue(deviceTypeId, out var icon) ? icon : null;
    }
}
