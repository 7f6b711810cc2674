using System.Text.RegularExpressions;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Specific.IPC;

/// <summary>
/// Helper for checking whether the IPC's MLFBs support control elements.
/// </summary>
public static class IpcMlfbsForControlElementsHelper
{
    /// <summary>
    /// Only IPCs matching this pattern can support control elements
    /// </summary>
    /// <param name="ipcMlfb">The MLFB of the IPC</param>
    /// <returns>True if the IPC can support control elements. False otherwise</returns>
    public static bool DoesIpcNeedControlElements(string ipcMlfb) => Regex.IsMatch(ipcMlfb,
        @"(?:6AV7250-.(?:D|G|K).{3}-.{4})|(?:6AV7251-.(?:D|G|K|N|R|U).{3}-.{4})|(?:6AV7863-(?:3|4)MA16-0AA0)$",
        RegexOptions.Multiline);

    /// <summary>
    /// Returns whether the IPC supports control elements for its visualization
    /// </summary>
    /// <param name="ipcMlfb">MLFB of the IPC</param>
    /// <param name="device">IPC</param>
    /// <returns>True if the IPC supports control elements. False otherwise</returns>
    public static bool DoesIpcSupportControlElements(string ipcMlfb, Device device)
    {
        // Device types without a pattern get an empty string, so they never count as supporting
        // control elements.
        var regEx = GetControlElementsPattern(device);

        if (string.IsNullOrEmpty(regEx)) 
            return false;

        // The pattern matches MLFBs without control elements, so a match means no support. The
        // "IndustrialFlatPanelPro" pattern is a lookahead at the start, so it matches any MLFB
        // that does not begin with "6AV7466-".
        return !Regex.IsMatch(ipcMlfb, regEx, RegexOptions.Multiline);
    }

    /// <summary>
    /// Returns the RegEx pattern that matches with MLFBs which do NOT support
    /// control elements depending on the given device type
    /// </summary>
    /// <param name="device">The device to check</param>
    /// <returns>The matching Regex pattern</returns>
    private static string? GetControlElementsPattern(Device device) => device.DeviceTypeId switch
    {
        "PanelIpc477DPro" => @"(?:6AV7250-.(?:B|E|H).{3}-.{4})|(?:6AV7863-(?:3|4)MA15-0AA0)$",
        "PanelIpc477EPro" => @"6AV7251-.(B|E|H|L|P|S).{3}-.{4}",
        "PanelIpcPX-39APro" or "PanelIpc277Gpro" => @"6AV7252-.{5}-.C.{2}",
        "IndustrialFlatPanelPro" => @"^(?!6AV7466-)",
        _ => string.Empty
    };
}
