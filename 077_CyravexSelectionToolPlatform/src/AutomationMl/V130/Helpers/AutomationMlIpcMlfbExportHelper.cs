/*
 * Rewrites an MLFB that holds wildcards so that it matches one concrete device MLFB, choosing the
 * rule by device type ID. Each rule computes a position relative to the first ':' in the wildcard
 * string. It removes one or two characters there and inserts a token derived from a fixed position
 * of the device MLFB, often via the shared constant tables. Types with no rule get the wildcard
 * back unchanged.
 */
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers
{
    /// <summary>
    /// Provides all methods for customizing IPC MLFBs - to export them.
    /// </summary>
    public static class AutomationMlIpcMlfbExportHelper
    {
        /// <summary>
        /// Customize MLFBs for each IPC with wildcards.
        /// </summary>
        /// <param name="deviceTypeId">The technical type ID of the respective IPC.</param>
        /// <param name="wildcardMlfb">The MLFB with wildcards.</param>
        /// <param name="deviceMlfb">The MLFB of the device.</param>
        /// <returns>The properly customized MLFB (to match the specific device).</returns>
        public static string CustomizeWildcardMlfb(string deviceTypeId, string wildcardMlfb, string deviceMlfb)
        {
            // Device type IDs not listed here, including PanelIpc277E and both PanelIpc477E types,
            // fall through and return the input unchanged.
            return deviceTypeId switch
            {
                "BoxIpc127E" => CustomizeMlfbForBoxIpc127E(wildcardMlfb, deviceMlfb),
                "BoxIpc427E" => CustomizeMlfbForBoxIpc427E(wildcardMlfb, deviceMlfb),
                "RackIpc547J" => CustomizeMlfbForRackIpc547J(wildcardMlfb, deviceMlfb),
                "PanelIpc677E" => CustomizeMlfbForPanelIpc677E(wildcardMlfb, deviceMlfb),
                "PanelIpc277G" => CustomizeMlfbForPanelIpc227G(wildcardMlfb, deviceMlfb),
                _ => wildcardMlfb
            };
        }

        private static string CustomizeMlfbForPanelIpc227G(string wildcardMlfb, string deviceMlfb)
        {
            // Unchanged output when either MLFB is shorter than 9 characters.
            if (CheckDeviceAndWildcardMlfbByIndex(wildcardMlfb, deviceMlfb, 9)) { return wildcardMlfb; }

            // Replaces the two characters starting 9 after the colon with the token for the device
            // letter at index 9; for example, device letter 'C' gives "vv". A letter absent from
            // the table makes First throw.
            return wildcardMlfb.Remove(GetColonIndex(wildcardMlfb) + 9, 2)
                                .Insert(GetColonIndex(wildcardMlfb) + 9, AutomationMlIpcConstants.PanelIpc277GWildcardMappings.First(mapping => mapping.Item1 == deviceMlfb[9]).Item3);
        }

        private static string CustomizeMlfbForPanelIpc677E(string wildcardMlfb, string deviceMlfb)
        {
            // Drops the character at colon+9, and the same position then receives the mapped
            // letter.
            var wildcardWithoutReplacedPosition = wildcardMlfb.Remove(GetColonIndex(wildcardMlfb) + 8 + 1, 1);
            var wildcardPosition = GetColonIndex(wildcardMlfb) + 8 + 1;
            // The device character at index 8 is parsed as a digit, so '1' maps to 'y'; a
            // non-digit fails to convert and a digit outside 0–2 makes First throw.
            var mapping = AutomationMlIpcConstants.PanelIpc677EDisplaySizeMapping.First(mapping => mapping.Item1.Equals(Convert.ToInt32(deviceMlfb[8].ToString())));
            return wildcardWithoutReplacedPosition.Insert(wildcardPosition, mapping.Item3.ToString());
        }

        private static string CustomizeMlfbForRackIpc547J(string wildcardMlfb, string deviceMlfb)
        {
            if (CheckDeviceAndWildcardMlfbByIndex(wildcardMlfb, deviceMlfb, 9)) { return wildcardMlfb; }

            // Device letters C to F write 'x' at colon+10; any other letter writes 'y'. The import
            // helper maps these back to 'C' and 'G'.
            return deviceMlfb[9] switch
            {
                >= 'C' and <= 'F' => wildcardMlfb.Remove(GetColonIndex(wildcardMlfb) + 9 + 1, 1)
                                             .Insert(GetColonIndex(wildcardMlfb) + 9 + 1, 'x'.ToString()),
                _ => wildcardMlfb.Remove(GetColonIndex(wildcardMlfb) + 9 + 1, 1)
                                             .Insert(GetColonIndex(wildcardMlfb) + 9 + 1, 'y'.ToString())
            };
        }

        private static string CustomizeMlfbForBoxIpc427E(string wildcardMlfb, string deviceMlfb)
        {
            if (CheckDeviceAndWildcardMlfbByIndex(wildcardMlfb, deviceMlfb, 8)) { return wildcardMlfb; }

            var deviceMlfbPosition = deviceMlfb[8];
            // Only a device character '0' at index 8 is copied into colon+9; any other value
            // leaves the wildcard as it is.
            return deviceMlfbPosition switch
            {
                '0' => wildcardMlfb.Remove(GetColonIndex(wildcardMlfb) + 8 + 1, 1)
                                   .Insert(GetColonIndex(wildcardMlfb) + 8 + 1, deviceMlfbPosition.ToString()),
                _ => wildcardMlfb,
            };
        }

        private static string CustomizeMlfbForBoxIpc127E(string wildcardMlfb, string deviceMlfb)
        {
            // Copies device character 12 into colon+13 unless either string is shorter than 12.
            return CheckDeviceAndWildcardMlfbByIndex(wildcardMlfb, deviceMlfb, 12)
                        ? wildcardMlfb
                        : wildcardMlfb.Remove(GetColonIndex(wildcardMlfb) + 12 + 1, 1)
                                                 .Insert(GetColonIndex(wildcardMlfb) + 12 + 1, deviceMlfb[12].ToString());
        }

        /// <summary>
        /// Returns -1 when there is no colon, and every offset above is added to this value.
        /// </summary>
        private static int GetColonIndex(string wildcardMlfb)
        {
            return wildcardMlfb.IndexOf(":", StringComparison.InvariantCulture);
        }

        private static bool CheckDeviceAndWildcardMlfbByIndex(string wildcardMlfb, string deviceMlfb, int index)
        {
            // True means "too short to customize"; callers then return the wildcard untouched.
            return deviceMlfb.Length < index || wildcardMlfb.Length < index;
        }
    }
}
