/*
 * Classifies the devices of a solution graph as plugin devices and checks whether the plugin
 * repository knows their types. A device counts as a plugin device when its type id or its
 * OriginalDeviceType entry parses as a GUID. Type lookups try the device type id first and fall
 * back to the original type key.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

public class PluginDeviceAnalyzer : IPluginDeviceAnalyzer
{
    private readonly IPluginRepository _pluginRepository;

    public PluginDeviceAnalyzer(IPluginRepository pluginRepository)
    {
        _pluginRepository = pluginRepository;
    }

    public bool ContainsAnyPluginDevices(ISolutionGraph solutionGraph)
    {
        return solutionGraph.GetDevices().Any(IsPluginDevice);
    }

    /// <summary>
    /// Returns true at the first plugin device whose type resolves under neither key; devices that
    /// are not plugin devices are skipped, and an empty graph yields false.
    /// </summary>
    public bool ContainsUnknownPluginDevices(ISolutionGraph solutionGraph)
    {
        foreach (var device in solutionGraph.GetDevices())
        {
            if (!IsPluginDevice(device))
            {
                continue;
            }

            var pluginDeviceType = GetPluginDeviceType(device);

            if (pluginDeviceType == null)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsPluginDevice(Device device)
    {
        var isLegacyGuid = Guid.TryParse(device.DeviceTypeId, out _);

        // && binds tighter than ||: a GUID type id is enough; otherwise the OriginalDeviceType
        // entry must be a string that parses as a GUID, and a non-string value fails the parse.
        var isPluginDevice = isLegacyGuid || device["OriginalDeviceType"] is not null && Guid.TryParse(device["OriginalDeviceType"] as string, out _);

        return isPluginDevice;
    }

    private BasePluginDeviceType? GetPluginDeviceType(Device device)
    {
        var originKey = device["OriginalDeviceType"] as string;

        var deviceType = _pluginRepository.GetPluginDeviceType(device.DeviceTypeId);

        // The original type key is tried only when the direct lookup finds nothing and the key is
        // a non-empty string.
        if (deviceType is null && !string.IsNullOrEmpty(originKey))
        {
            deviceType = _pluginRepository.GetPluginDeviceType(originKey);
        }

        return deviceType;
    }
}
