/*
 * Writes characters taken from a concrete device MLFB into a wildcard MLFB, choosing the rule by
 * device type id and returning the wildcard unchanged for any other type. Positions in the
 * wildcard are counted from its first colon, while positions in the device MLFB are absolute. Most
 * rules first check that both strings reach the needed index, and the single-letter placeholders
 * written here are the ones the import helper turns back into characters.
 */
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;

public static class AutomationMlIpcMlfbExportHelper
{
    public static string CustomizeWildcardMlfb(string deviceTypeId, string wildcardMlfb, string deviceMlfb)
    {
        return deviceTypeId switch
        {
            "BoxIpc127E" =>
                CustomizeMlfbForBoxIpc127E(wildcardMlfb, deviceMlfb),
            "BoxIpc427E" =>
                CustomizeMlfbForBoxIpc427E(wildcardMlfb, deviceMlfb),
            "RackIpc547J" =>
                CustomizeMlfbForRackIpc547J(wildcardMlfb, deviceMlfb),
            "PanelIpc677E" =>
                CustomizeMlfbForPanelIpc677E(wildcardMlfb, deviceMlfb),
            "PanelIpc277G" =>
                CustomizeMlfbForPanelIpc227G(wildcardMlfb, deviceMlfb),
            _ => wildcardMlfb
        };
    }

    private static string CustomizeMlfbForPanelIpc227G(string wildcardMlfb, string deviceMlfb)
    {
        if (CheckDeviceAndWildcardMlfbByIndex(wildcardMlfb, deviceMlfb, 9))
        {
            return wildcardMlfb;
        }

        const int length = 2;
        // The two-letter placeholder for the device letter at position 9 replaces two characters
        // after the colon: with the colon at index 3 and device letter 'C', characters 12 and 13
        // become "vv".
        var replacedMlfb =
            wildcardMlfb.Remove(GetColonIndex(wildcardMlfb) + 9, length)
                .Insert(GetColonIndex(wildcardMlfb) + 9,
                    AutomationMlIpcConstants.PanelIpc277GWildcardMappings.First(mapping =>
                        mapping.DisplaySizeIdentifier == deviceMlfb[9]).Wildcard);
        return replacedMlfb;
    }

    private static string CustomizeMlfbForPanelIpc677E(string wildcardMlfb, string deviceMlfb)
    {
        // No length check here; the digit at device position 8 picks the letter, so '2' writes 'z'
        // at colon + 9, and a non-digit makes Convert throw FormatException.
        const int length = 1;
        var replacedMlfb =
            wildcardMlfb.Remove(GetColonIndex(wildcardMlfb) + 8 + 1, length);
        // Computing this from the original string is correct because the removed character lies
        // after the colon, so the colon's index does not move.
        var startIndex = GetColonIndex(wildcardMlfb) + 8 + 1;
        var mapping = AutomationMlIpcConstants.PanelIpc677EDisplaySizeMapping.First(mapping =>
            mapping.Index.Equals(Convert.ToInt32(deviceMlfb[8].ToString())));
        replacedMlfb =
            replacedMlfb.Insert(startIndex, mapping.DisplaySizeIdentifier.ToString());
        return replacedMlfb;
    }

    private static string CustomizeMlfbForRackIpc547J(string wildcardMlfb, string deviceMlfb)
    {
        if (CheckDeviceAndWildcardMlfbByIndex(wildcardMlfb, deviceMlfb, 9))
        {
            return wildcardMlfb;
        }

        const int length = 1;
        const string subDisplaySizeIdentifier = "x";
        const string subDisplaySizeIdentifierWithoutCpu = "y";
        var deviceIdentifier = deviceMlfb[9];
        const char subDisplaySizeIdentifierAsChar = 'C';
        // Device letters C to F write "x" at colon + 10, one place further than the other rules,
        // and all other letters write "y": 'D' gives "x", 'G' gives "y". The import helper maps
        // "x" back to 'C' and anything else to 'G'.
        return deviceIdentifier >= subDisplaySizeIdentifierAsChar && deviceIdentifier <= 'F'
            ? wildcardMlfb.Remove(GetColonIndex(wildcardMlfb) + 9 + 1, length).Insert(
                GetColonIndex(wildcardMlfb) + 9 + 1, subDisplaySizeIdentifier)
            : wildcardMlfb.Remove(GetColonIndex(wildcardMlfb) + 9 + 1, length).Insert(
                GetColonIndex(wildcardMlfb) + 9 + 1, subDisplaySizeIdentifierWithoutCpu);
    }

    private static string CustomizeMlfbForBoxIpc427E(string wildcardMlfb, string deviceMlfb)
    {
        if (CheckDeviceAndWildcardMlfbByIndex(wildcardMlfb, deviceMlfb, 8))
        {
            return wildcardMlfb;
        }

        const int length = 1;
        var cpuIdentifier = deviceMlfb[8].ToString();
        // Only a '0' at device position 8 is written into the wildcard; any other character leaves
        // it unchanged.
        if (cpuIdentifier != "0")
        {
            return wildcardMlfb;
        }

        var replacedMlfb = wildcardMlfb.Remove(GetColonIndex(wildcardMlfb) + 8 + 1, length)
            .Insert(GetColonIndex(wildcardMlfb) + 8 + 1, cpuIdentifier);
        return replacedMlfb;
    }

    private static string CustomizeMlfbForBoxIpc127E(string wildcardMlfb, string deviceMlfb)
    {
        if (CheckDeviceAndWildcardMlfbByIndex(wildcardMlfb, deviceMlfb, 12))
        {
            return wildcardMlfb;
        }

        const int length = 1;
        // Copies the device character at position 12 to colon + 13.
        var replacedMlfb =
            wildcardMlfb.Remove(GetColonIndex(wildcardMlfb) + 12 + 1, length)
                .Insert(GetColonIndex(wildcardMlfb) + 12 + 1, deviceMlfb[12].ToString());

        return replacedMlfb;
    }

    private static int GetColonIndex(string wildcardMlfb)
    {
        // Returns -1 when there is no colon, so colon + 9 then addresses absolute index 8.
        return wildcardMlfb.IndexOf(":", StringComparison.InvariantCulture);
    }

    private static bool CheckDeviceAndWildcardMlfbByIndex(string wildcardMlfb, string deviceMlfb, int index)
    {
        // True when either string is shorter than index; callers then return the wildcard
        // unchanged.
        return deviceMlfb.Length < index || wildcardMlfb.Length < index;
    }
}
