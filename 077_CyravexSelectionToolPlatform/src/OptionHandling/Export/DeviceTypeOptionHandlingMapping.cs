// Written for this build: the record version and sub-version of the option-handling data record (196) per device type
// (OptionHandlingExport writes them into the block). The tree holds no such table and none is made up: a device type
// gets a version only once it is entered here; until then its export stops with an error that names it.
using System;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Platform.OptionHandling.Export;

internal static class DeviceTypeOptionHandlingMapping
{
    /// <summary>
    /// Device type id -> (version, sub-version) of its option-handling data record.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, (int Version, int SubVersion)> RecordVersions =
        new Dictionary<string, (int Version, int SubVersion)>(StringComparer.Ordinal);

    public static int GetVersion(string deviceTypeId) => Get(deviceTypeId).Version;

    public static int GetSubVersion(string deviceTypeId) => Get(deviceTypeId).SubVersion;

    private static (int Version, int SubVersion) Get(string deviceTypeId)
    {
        if (deviceTypeId != null && RecordVersions.TryGetValue(deviceTypeId, out var recordVersion))
        {
            return recordVersion;
        }

        throw new InvalidOperationException($"No option-handling record version is known for device type '{deviceTypeId}'.");
    }
}
