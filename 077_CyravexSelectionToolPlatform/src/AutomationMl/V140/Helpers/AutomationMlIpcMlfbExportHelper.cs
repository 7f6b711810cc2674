using Cyravex.SelectionTool.Platform.AutomationMl.V140.Constants;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers
{
    /// <summary>
    /// Rewrites wildcard order numbers on export so they carry the device-specific characters;
    /// positions are offsets counted from the colon in the wildcard and plain indexes into the
    /// device number.
    /// </summary>
    public static class AutomationMlIpcMlfbExportHelper
    {
        public static string CustomizeWildcardMlfb(string deviceTypeId, string wildcardMlfb, string deviceMlfb)
        {
            // Unlisted device types pass the wildcard through unchanged.
            return deviceTypeId switch
            {
                IpcClassId.BoxIpc127E => CustomizeMlfbForBoxIpc127E(wildcardMlfb, deviceMlfb),
                IpcClassId.BoxIpc427E => CustomizeMlfbForBoxIpc427E(wildcardMlfb, deviceMlfb),
                IpcClassId.RackIpc547J => CustomizeMlfbForRackIpc547J(wildcardMlfb, deviceMlfb),
                IpcClassId.PanelIpc677E => CustomizeMlfbForPanelIpc677E(wildcardMlfb, deviceMlfb),
                IpcClassId.PanelIpc277G => CustomizeMlfbForPanelIpc227G(wildcardMlfb, deviceMlfb),
                _ => wildcardMlfb,
            };
        }

        /// <summary>
        /// Replaces the two characters at colon + 9 with the mapping whose first item equals device
        /// character 9; First throws if no mapping matches.
        /// </summary>
        private static string CustomizeMlfbForPanelIpc227G(string wildcardMlfb, string deviceMlfb)
        {
            // check if the device mlfb is shorter than the supported wildcard at this index, that means that it is deprecated
            if (CheckDeviceAndWildcardMlfbByIndex(wildcardMlfb, deviceMlfb, 9))
            {
                return wildcardMlfb;
            }

            // Both Remove and Insert use the same offset, so the two-character replacement lands
            // exactly where the old pair was.
            return wildcardMlfb
                .Remove(GetColonIndex(wildcardMlfb) + 9, 2)
                .Insert(GetColonIndex(wildcardMlfb) + 9, AutomationMlIpcConstants.PanelIpc277GWildcardMappings.First(mapping => mapping.Item1 == deviceMlfb[9]).Item3);
        }

        /// <summary>
        /// This path has no length check, so a device number shorter than 9 characters or a
        /// non-digit at index 8 throws.
        /// </summary>
        private static string CustomizeMlfbForPanelIpc677E(string wildcardMlfb, string deviceMlfb)
        {
            // Swaps the single character at colon + 9 for the mapped letter of the display-size
            // digit at device index 8.
            var afterReplacement = wildcardMlfb
                .Remove(GetColonIndex(wildcardMlfb) + 8 + 1, 1);
            var index = GetColonIndex(wildcardMlfb) + 8 + 1;
            // Convert.ToInt32 on the single character parses the digit itself, e.g. '2' becomes 2,
            // not its character code.
            var map = AutomationMlIpcConstants.PanelIpc677EDisplaySizeMapping.First(mapping => mapping.Item1.Equals(Convert.ToInt32(deviceMlfb[8].ToString())));

            return afterReplacement.Insert(index, map.Item3.ToString());
        }

        private static string CustomizeMlfbForRackIpc547J(string wildcardMlfb, string deviceMlfb)
        {
            // check if the device mlp is shorter than the index, that means that it is deprecated
            if (CheckDeviceAndWildcardMlfbByIndex(wildcardMlfb, deviceMlfb, 9))
            {
                return wildcardMlfb;
            }

            var characterAtIndexOne = deviceMlfb[9];

            // Device characters 'C' through 'F' at index 9 export as 'x', every other character as
            // 'y'; import reverses 'x' to 'C' and anything else to 'G'.
            if (characterAtIndexOne is >= 'C' and <= 'F')
            {
                return wildcardMlfb
                    .Remove(GetColonIndex(wildcardMlfb) + 9 + 1, 1)
                    .Insert(GetColonIndex(wildcardMlfb) + 9 + 1, 'x'.ToString());
            }


            return wildcardMlfb
                .Remove(GetColonIndex(wildcardMlfb) + 9 + 1, 1)
                .Insert(GetColonIndex(wildcardMlfb) + 9 + 1, 'y'.ToString());
        }

        /// <summary>
        /// BoxIpc427E has a hardware platform specification with older variants which we don't support and shifts the index by one to the right
        /// </summary>
        /// <param name="wildcardMlfb"></param>
        /// <param name="deviceMlfb"></param>
        /// <returns></returns>
        private static string CustomizeMlfbForBoxIpc427E(string wildcardMlfb, string deviceMlfb)
        {
            // check if the device mlp is shorter than the index, that means that it is deprecated
            if (CheckDeviceAndWildcardMlfbByIndex(wildcardMlfb, deviceMlfb, 8))
            {
                return wildcardMlfb;
            }

            var characterAtIndexZero = deviceMlfb[8].ToString();
            // Only a '0' at device index 8 is copied into the wildcard; any other value leaves the
            // wildcard untouched.
            if (characterAtIndexZero != "0")
            {
                return wildcardMlfb;
            }

            return wildcardMlfb
                .Remove(GetColonIndex(wildcardMlfb) + 8 + 1, 1)
                .Insert(GetColonIndex(wildcardMlfb) + 8 + 1, characterAtIndexZero);
        }

        /// <summary>
        /// BoxIpc127E has the portability feature, which presentes itself as the character 'K' in the mlfb it is the second 'K' in the mlfb
        /// This exists for both <see cref="IpcClassId.BoxIpc127E"/> and <see cref="IpcClassId.BoxIpc127E_UL"/>/>
        /// </summary>
        /// <param name="wildcardMlfb"></param>
        /// <param name="deviceMlfb"></param>
        /// <returns></returns>
        private static string CustomizeMlfbForBoxIpc127E(string wildcardMlfb, string deviceMlfb)
        {
            // Guards the index 12 read below, though a length of exactly 12 still passes and would
            // throw.
            if (CheckDeviceAndWildcardMlfbByIndex(wildcardMlfb, deviceMlfb, 12))
            {
                return wildcardMlfb;
            }

            // Copies device character 12 into the wildcard at colon + 13.
            return wildcardMlfb
                .Remove(GetColonIndex(wildcardMlfb) + 12 + 1, 1)
                    .Insert(GetColonIndex(wildcardMlfb) + 12 + 1, deviceMlfb[12].ToString());
        }

        /// <summary>
        /// Returns -1 when there is no colon, which makes every offset fall back to an absolute
        /// index one lower.
        /// </summary>
        private static int GetColonIndex(string wildcardMlfb)
        {
            return wildcardMlfb.IndexOf(":", System.StringComparison.InvariantCulture);
        }

        /// <summary>
        /// some devices are deprecated, by checking the index, we can say if a device is deprecated
        /// </summary>
        /// <param name="wildcardMlfb"></param>
        /// <param name="deviceMlfb"></param>
        /// <param name="index">index where the different mlfbs are located</param>
        /// <returns></returns>
        private static bool CheckDeviceAndWildcardMlfbByIndex(string wildcardMlfb, string deviceMlfb, int index)
        {
            // Uses a strict "less than", so a string whose length equals the index is not treated
            // as deprecated.
            return deviceMlfb.Length < index || wildcardMlfb.Length < index;
        }
    }
}
