/*
 * Builds the type identifier of a panel IPC by appending size and touch suffixes to a wildcard
 * string, using code characters read from the device MLFB. It works only when the wildcard
 * contains "//Device" and the device MLFB contains the 7-5-4 pattern; otherwise the input comes
 * back as is. Each panel rule reads one character, usually at index 9, and looks it up in the
 * shared constant tables to get the inch size and, where mapped, the touch mode.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers
{
    /// <summary>
    /// Provides all methods for customizing IPC Type Identifiers - in imports.
    /// </summary>
    public static class AutomationMlIpcTypeIdentifierHelper
    {
        /// <summary>
        /// Not anchored, so a matching segment anywhere in the device MLFB satisfies the check.
        /// </summary>
        private const string MlfbRegex = @"\w{7}-\w{5}-\w{4}";
        private const string Device = "//Device";
        private const int DisplaySizeIndex = 9;

        /// <summary>
        /// Build's the type identifier for the respective device.
        /// </summary>
        /// <param name="deviceTypeId">The technical type ID of the respective IPC.</param>
        /// <param name="wildcardMlfb">The wildcard MLFB.</param>
        /// <param name="deviceMlfb">The MLFB of the device.</param>
        /// <returns>The full Type Identifier.</returns>
        public static string BuildTypeIdentifier(string deviceTypeId, string wildcardMlfb, string deviceMlfb)
        {
            return !wildcardMlfb.Contains(Device) || !Regex.IsMatch(deviceMlfb, MlfbRegex)
                ? wildcardMlfb
                : deviceTypeId switch
            {
                "PanelIpc277E" => BuildTypeIdentifierForPanelIpc277E(wildcardMlfb, deviceMlfb),
                "PanelIpc477E" => BuildTypeIdentifierForPanelIpc447E(wildcardMlfb, deviceMlfb),
                "PanelIpc477EPro" => BuildTypeIdentifierForPanelIpc447EPro(wildcardMlfb, deviceMlfb),
                "PanelIpc677E" => BuildTypeIdentifierForPanelIpc677E(wildcardMlfb, deviceMlfb),
                "PanelIpc277G" => BuildTypeIdentifierForPanelIpc277G(wildcardMlfb, deviceMlfb),
                _ => wildcardMlfb
            };
        }

        /// <summary>
        /// Device letter 'C' gives the suffix ".12inch".
        /// </summary>
        private static string BuildTypeIdentifierForPanelIpc277G(string wildcardMlfb, string deviceMlfb)
        {
            var displaySize = AutomationMlIpcConstants.PanelIpc277GWildcardMappings.First(mapping => mapping.Item1 == GetMlfbKeyPosition(deviceMlfb)).Item2;
            return $"{wildcardMlfb}.{displaySize}inch";
        }

        private static string BuildTypeIdentifierForPanelIpc677E(string wildcardMlfb, string deviceMlfb)
        {
            // Reads the digit at index 8 instead of 9; '2' gives ".24inch.MultiTouch".
            var displaySize = AutomationMlIpcConstants.PanelIpc677EDisplaySizeMapping.First(mapping => mapping.Item1 == Convert.ToInt32(GetMlfbKeyPosition(deviceMlfb, 8).ToString())).Item2;
            return $"{wildcardMlfb}.{displaySize}inch.MultiTouch";
        }

        private static string BuildTypeIdentifierForPanelIpc447EPro(string wildcardMlfb, string deviceMlfb)
        {
            var displaySizeIdentifier = GetMlfbKeyPosition(deviceMlfb);
            if (string.IsNullOrEmpty(displaySizeIdentifier.ToString()) || !wildcardMlfb.Contains(Device)) { return wildcardMlfb; }

            // The suffix is fixed to ProMultiTouch; for example, 'Q' gives
            // ".19inch.ProMultiTouch".
            var displaySize = AutomationMlIpcConstants.PanelIpc477EProDisplaySizeMappings.First(mapping => mapping.Value.Contains(displaySizeIdentifier)).Key;
            return $"{wildcardMlfb}.{displaySize}inch.ProMultiTouch";
        }

        private static string BuildTypeIdentifierForPanelIpc447E(string wildcardMlfb, string deviceMlfb)
        {
            var displaySizeIdentifier = GetMlfbKeyPosition(deviceMlfb);
            if (string.IsNullOrEmpty(displaySizeIdentifier.ToString()) || !wildcardMlfb.Contains(Device)) { return wildcardMlfb; }

            var displaySize = AutomationMlIpcConstants.PanelIpc477EDisplaySizeMappings.First(mapping => mapping.Value.Contains(displaySizeIdentifier)).Key;
            // Also finds the touch mode from the same letter: 'K' gives ".19inch.MultiTouch", and
            // 'E' gives ".22inch.Touch".
            var multiTouchState = AutomationMlIpcConstants.PanelIpc477ETouchMappings.First(mapping => mapping.Value.Contains(displaySizeIdentifier)).Key;
            return $"{wildcardMlfb}.{displaySize}inch.{multiTouchState}";
        }

        private static string BuildTypeIdentifierForPanelIpc277E(string wildcardMlfb, string deviceMlfb)
        {
            var displaySizeIdentifier = GetMlfbKeyPosition(deviceMlfb);
            if (string.IsNullOrEmpty(displaySizeIdentifier.ToString()) || !wildcardMlfb.Contains(Device)) { return wildcardMlfb; }

            var displaySize = AutomationMlIpcConstants.PanelIpc277EDisplaySizeMappings.First(mapping => mapping.Value.Contains(displaySizeIdentifier)).Key;
            // 'D' gives ".15inch.Touch", while 'J', which is not a touch letter, gives just
            // ".15inch".
            return AutomationMlIpcConstants.PanelIpc277ETouchIdentifiers.Any(identifier => identifier == displaySizeIdentifier)
                ? $"{wildcardMlfb}.{displaySize}inch.Touch"
                : $"{wildcardMlfb}.{displaySize}inch";
        }

        private static char GetMlfbKeyPosition(string wildcardMlfb, int index = 0)
        {
            // Index 0 stands for the default display-size position 9, so the character at index 0
            // can never be requested.
            if (index == 0) { index = DisplaySizeIndex; }
            // Returns a space when the string is shorter than the index. A space matches no table
            // entry, so the lookups that follow throw.
            return wildcardMlfb.Length < index ? ' ' : wildcardMlfb[index];
        }
    }
}
