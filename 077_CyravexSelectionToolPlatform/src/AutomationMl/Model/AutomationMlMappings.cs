// AutomationML type mappings shared by the V110-V140 exchange (written from its callers): selection-tool device type ids to AML type names.
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.Model;

/// <summary>
/// Key: the selection tool's device type id; Value: the AML type name (a device type identifier is
/// "System:Device." + Value). Where the converters name the type themselves (KP8, Simocode,
/// SimocodeM, DSStarter3RW5) that name is the value; the engineering tool's other type names are not
/// in this source tree, so those device types are written under their own id, which keeps export and
/// import of this program symmetric. The IPC tables hold the wildcard order numbers of the IPC
/// types ("OrderNumber:...//Device"), product data that this source tree does not hold either: they
/// are empty, so IPCs are left out of an export and an imported IPC is an unknown device, rather
/// than carrying a made-up order number.
/// </summary>
public static class AutomationMlMappings
{
    private static readonly string[] CommonDeviceTypeIds =
    {
        "S7_1200", "S7_1200_StarterKits", "S7_1500", "S7_1500_StarterKits", "S7_1500_Software_Controller",
        "S7_300", "S7_400", "ET200_S", "ET200_SP", "ET200_MP", "ET200_AL", "ET200_ISP", "ET200_M", "ET200_ECOPN",
        "ET200_PRO", "NetworkSecurity", "ScalanceXR300WG", "ScalanceXB000", "ScalanceXB200", "ScalanceXC200",
        "ScalanceXP200", "ScalanceX200", "ScalanceX300", "ScalanceXF200", "ScalanceXM400", "ScalanceXR300",
        "ScalanceX500", "RfidSystems", "CodeReadingSystems", "IdentCommunication", "IWLAN", "SitopPsu8600",
        "NetworkTransitions", "OtherDevice",
    };

    /// <summary>The type names that the converters write for these device types.</summary>
    private static readonly KeyValuePair<string, string>[] NamedDeviceTypes =
    {
        new("KeyPanel", "KP8"), new("SimocodeProV", "Simocode"), new("SimocodeProS", "Simocode"),
        new("3RW50", "DSStarter3RW5"), new("3RW52", "DSStarter3RW5"), new("3RW55", "DSStarter3RW5"),
    };

    private static readonly string[] V20OnlyDeviceTypeIds = { "S7_1200_G2", "ET200_CLEAN" };

    public static readonly IReadOnlyList<KeyValuePair<string, string>> DeviceTypes =
        CommonDeviceTypeIds.Select(id => new KeyValuePair<string, string>(id, id)).Concat(NamedDeviceTypes).ToList();

    /// <summary>Types that only the newest export selection (TIA Portal V20) knows.</summary>
    public static readonly IReadOnlyList<KeyValuePair<string, string>> DeviceTypesV20Only =
        V20OnlyDeviceTypeIds.Select(id => new KeyValuePair<string, string>(id, id))
            .Append(new KeyValuePair<string, string>("SimocodeMCP", "SimocodeM")).ToList();

    /// <summary>IPC device type id to the wildcard order number that the export writes.</summary>
    public static readonly IReadOnlyList<KeyValuePair<string, string>> IpcExportTypes = [];

    /// <summary>An imported IPC type identifier matches when it contains the value.</summary>
    public static readonly IReadOnlyList<KeyValuePair<string, string>> IpcImportTypes = [];

    /// <summary>Thin-client type name to (identifier, firmware version).</summary>
    public static readonly ThinClientMapping ThinClientMappings = new();
}

/// <summary>
/// Identifier and firmware version of each thin-client type name; a type without an entry gives
/// (null, null), which the export treats as "not set". The entries are product data that this
/// source tree does not hold, so the table is empty until they are entered here.
/// </summary>
public class ThinClientMapping
{
    private readonly Dictionary<string, (string? Identifier, string? FirmwareVersion)> _entries = new();

    public (string? Item1, string? Item2) GetKeyValue(string? typeName) =>
        typeName != null && _entries.TryGetValue(typeName, out var entry) ? entry : (null, null);
}

public static class KeyValuePairExtensions
{
    /// <summary>True for the default pair that FirstOrDefault gives when nothing matched.</summary>
    public static bool IsEmpty(this KeyValuePair<string, string> pair) => pair.Key == null && pair.Value == null;
}
