/*
 * Appends a display-size segment, and for some families a touch segment, to a wildcard MLFB that
 * contains "//Device", reading a key character from the device MLFB and looking it up in the
 * shared constants. The result has the form "<wildcard>.<size>inch[.<variant>]", which the import
 * helper later splits to recover the size. Inputs that fail the gate or belong to another device
 * type come back unchanged.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;

public static class AutomationMlIpcTypeIdentifierHelper
{
    /// <summary>
    /// Unanchored, so the pattern may match anywhere inside the device MLFB, for example
    /// "1234567-ABCDE-1234".
    /// </summary>
    private const string MlfbRegex = @"\w{7}-\w{5}-\w{4}";
    private const string Device = "//Device";
    private const int DisplaySizeIndex = 9;

    public static string BuildTypeIdentifier(string deviceTypeId, string wildcardMlfb, string deviceMlfb)
    {
        // Both the "//Device" marker and an MLFB-shaped device string are required before any
        // character is read.
        if (!wildcardMlfb.Contains(Device) || !Regex.IsMatch(deviceMlfb, MlfbRegex))
        {
            return wildcardMlfb;
        }

        return deviceTypeId switch
        {
            "PanelIpc277E" =>
                BuildTypeIdentifierForPanelIpc277E(wildcardMlfb, deviceMlfb),
            "PanelIpc477E" =>
                BuildTypeIdentifierForPanelIpc447E(wildcardMlfb, deviceMlfb),
            "PanelIpc477EPro" =>
                BuildTypeIdentifierForPanelIpc447EPro(wildcardMlfb, deviceMlfb),
            "PanelIpc677E" =>
                BuildTypeIdentifierForPanelIpc677E(wildcardMlfb, deviceMlfb),
            "PanelIpc277G" =>
                BuildTypeIdentifierForPanelIpc277G(wildcardMlfb, deviceMlfb),
            _ => wildcardMlfb
        };
    }

    private static string BuildTypeIdentifierForPanelIpc277G(string wildcardMlfb, string deviceMlfb)
    {
        // The letter at device position 9, e.g. 'C', gives ".12inch"; no touch segment is added,
        // and a letter outside A–G makes First throw.
        var inchSize = AutomationMlIpcConstants.PanelIpc277GWildcardMappings.First(mapping =>
                mapping.DisplaySizeIdentifier == GetMlfbKeyPosition(deviceMlfb))
            .InchSize;
        return $"{wildcardMlfb}." + inchSize + "inch";
    }

    private static string BuildTypeIdentifierForPanelIpc677E(string wildcardMlfb, string deviceMlfb)
    {
        // The digit at position 8 selects the size, so '2' gives ".24inch.MultiTouch".
        var displaySize = AutomationMlIpcConstants.PanelIpc677EDisplaySizeMapping.First(mapping =>
                mapping.Index == Convert.ToInt32(GetMlfbKeyPosition(deviceMlfb, 8).ToString()))
            .DisplaySize;
        return $"{wildcardMlfb}.{displaySize}inch.MultiTouch";
    }

    private static string BuildTypeIdentifierForPanelIpc447EPro(string wildcardMlfb, string deviceMlfb)
    {
        var displaySizeIdentifier = GetMlfbKeyPosition(deviceMlfb);
        if (string.IsNullOrEmpty(displaySizeIdentifier.ToString()) || !wildcardMlfb.Contains(Device))
        {
            return wildcardMlfb;
        }

        // Uses the key whose list holds the letter, so 'Q' gives ".19inch.ProMultiTouch"; an
        // unlisted letter makes First throw.
        var displaySize = AutomationMlIpcConstants.PanelIpc477EProDisplaySizeMappings.First(mapping =>
            mapping.Value.Contains(displaySizeIdentifier)).Key;
        return $"{wildcardMlfb}.{displaySize}inch.ProMultiTouch";
    }

    private static string BuildTypeIdentifierForPanelIpc447E(string wildcardMlfb, string deviceMlfb)
    {
        var displaySizeIdentifier = GetMlfbKeyPosition(deviceMlfb);
        if (string.IsNullOrEmpty(displaySizeIdentifier.ToString()) || !wildcardMlfb.Contains(Device))
        {
            return wildcardMlfb;
        }

        // Size and touch variant come from the same letter: 'K' gives ".19inch.MultiTouch", 'B'
        // gives ".15inch.Touch".
        var displaySize = AutomationMlIpcConstants.PanelIpc477EDisplaySizeMappings.First(mapping =>
            mapping.Value.Contains(displaySizeIdentifier)).Key;

        var touchIdentifier = AutomationMlIpcConstants.PanelIpc477ETouchMappings.First(mapping =>
            mapping.Value.Contains(displaySizeIdentifier)).Key;

        return $"{wildcardMlfb}.{displaySize}inch.{touchIdentifier}";
    }

    private static string BuildTypeIdentifierForPanelIpc277E(string wildcardMlfb, string deviceMlfb)
    {
        var displaySizeIdentifier = GetMlfbKeyPosition(deviceMlfb);
        if (string.IsNullOrEmpty(displaySizeIdentifier.ToString()) || !wildcardMlfb.Contains(Device))
        {
            return wildcardMlfb;
        }

        var displaySize = AutomationMlIpcConstants.PanelIpc277EDisplaySizeMappings.First(mapping =>
            mapping.Value.Contains(displaySizeIdentifier)).Key;
        // 'A' gives ".7inch.Touch", while 'J' is not a touch letter and gives ".15inch".
        var isTouch = AutomationMlIpcConstants.PanelIpc277ETouchIdentifiers.Any(identifier =>
            identifier == displaySizeIdentifier);

        return !isTouch
            ? $"{wildcardMlfb}.{displaySize}inch"
            : $"{wildcardMlfb}.{displaySize}inch.Touch";
    }

    private static char GetMlfbKeyPosition(string wildcardMlfb, int index = 0)
    {
        // Zero doubles as "use the default", so position 0 itself cannot be requested, and callers
        // without an index get position 9.
        if (index == 0)
        {
            index = DisplaySizeIndex;
        }

        // A string shorter than index yields a space, which no table lists, so the later lookup
        // finds no match.
        return wildcardMlfb.Length < index ? ' ' : wildcardMlfb[index];
    }
}
