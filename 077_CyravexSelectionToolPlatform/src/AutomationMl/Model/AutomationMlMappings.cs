// AutomationML type mappings shared by the V110-V140 exchange (written from its callers): selection-tool device type ids to AML type names.
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.Model;

/// <summary>
/// Key: the selection tool's device type id; Value: the AML type name (a device type identifier is
/// "System:Device." + Value). The engineering tool's own type names are not in this source tree, so
/// each device type is written under its own id, which keeps export and import of this program
/// symmetric; IPC entries name the device type followed by "//Device", the part that the IPC
/// type-identifier helpers look for.
/// </summary>
public static class AutomationMlMappings
{
    private static readonly string[] CommonDeviceTypeIds =
    {
        "S7_1200", "S7_1200_StarterKits", "S7_1500", "S7_1500_StarterKits", "S7_1500_Software_Controller",
        "S7_300", "S7_400", "ET200_S", "ET200_SP", "ET200_MP", "ET200_AL", "ET200_ISP", "ET200_M", "ET200_ECOPN",
        "ET200_PRO", "NetworkSecurity", "ScalanceXR300WG", "ScalanceXB000", "ScalanceXB200", "ScalanceXC200",
        "ScalanceXP200", "ScalanceX200", "ScalanceX300", "ScalanceXF200", "ScalanceXM400", "ScalanceXR300",
        "ScalanceX500", "RfidSystems", "CodeReadingSystems", "IdentCommunication", "3RW50", "3RW52", "3RW55",
        "IWLAN", "SitopPsu8600", "NetworkTransitions", "KeyPanel", "SimocodeProV", "SimocodeProS", "OtherDevice",
    };

    private static readonly string[] V20OnlyDeviceTypeIds = { "S7_1200_G2", "ET200_CLEAN", "SimocodeMCP" };

    private static readonly string[] IpcDeviceTypeIds =
    {
        "BoxIpc127E", "BoxIpc227E", "BoxIpc227G", "BoxIpc327G", "BoxIpc427E", "BoxIpc527G", "BoxIpc627E",
        "RackIpc3000", "RackIpc347G", "RackIpc547J", "RackIpc647E", "RackIpc847E", "RackIpc1047E", "RackIpc1047-X",
        "PanelIpc277E", "PanelIpc277G", "PanelIpc477E", "PanelIpc477EPro", "PanelIpc677E", "IndustrialFlatPanel",
        "IndustrialFlatPanelBasic", "IndustrialFlatPanelPro", "Ipc277EproINOX", "IndustrialThinClients",
    };

    public static readonly IReadOnlyList<KeyValuePair<string, string>> DeviceTypes =
        CommonDeviceTypeIds.Select(id => new KeyValuePair<string, string>(id, id)).ToList();

    /// <summary>Types that only the newest export selection (TIA Portal V20) knows.</summary>
    public static readonly IReadOnlyList<KeyValuePair<string, string>> DeviceTypesV20Only =
        V20OnlyDeviceTypeIds.Select(id => new KeyValuePair<string, string>(id, id)).ToList();

    public static readonly IReadOnlyList<KeyValuePair<string, string>> IpcExportTypes =
        IpcDeviceTypeIds.Select(id => new KeyValuePair<string, string>(id, id + "//Device")).ToList();

    /// <summary>An imported IPC type identifier matches when it contains the value.</summary>
    public static readonly IReadOnlyList<KeyValuePair<string, string>> IpcImportTypes =
        IpcDeviceTypeIds.Select(id => new KeyValuePair<string, string>(id, id + "//Device")).ToList();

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
