/*
 * Builds the type identifier of a panel IPC by appending its display size, and for some classes a
 * touch suffix, to the wildcard MLFB, producing text such as prefix//Device.12inch.Touch that the
 * import helper's inch-size parser reads back. BuildTypeIdentifier checks the input and dispatches
 * on the class id; each builder reads one character of the device MLFB through GetMlfbKeyPosition
 * and resolves it in the AutomationMlIpcConstants tables. Unlisted classes and inputs failing the
 * checks come back unchanged.
 */
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Constants;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers
{
    public static class AutomationMlIpcTypeIdentifierHelper
    {
        // the "\w{7}-\w{5}-\w{4}" represent the regex that a mlfb is has
        private const string MlfbRegex = @"\w{7}-\w{5}-\w{4}";
        private const string Device = "//Device";
        /// <summary>
        /// Absolute position in the device MLFB that holds the display-size key; used whenever
        /// GetMlfbKeyPosition gets index 0.
        /// </summary>
        private const int DisplaySizeIndex = 9;

        public static string BuildTypeIdentifier(string deviceTypeId, string wildcardMlfb, string deviceMlfb)
        {
            // Both conditions are required: the wildcard must contain "//Device", and the device
            // MLFB must contain a 7-5-4 word-character group anywhere, since the pattern is
            // unanchored.
            if (!wildcardMlfb.Contains(Device) || !Regex.IsMatch(deviceMlfb, MlfbRegex))
            {
                return wildcardMlfb;
            }

            return deviceTypeId switch
            {
                IpcClassId.PanelIpc277E => BuildTypeIdentifierForPanelIpc277E(wildcardMlfb, deviceMlfb),
                IpcClassId.PanelIpc477E => BuildTypeIdentifierForPanelIpc447E(wildcardMlfb, deviceMlfb),
                IpcClassId.PanelIpc477EPro => BuildTypeIdentifierForPanelIpc447EPro(wildcardMlfb, deviceMlfb),
                IpcClassId.PanelIpc677E => BuildTypeIdentifierForPanelIpc677E(wildcardMlfb, deviceMlfb),
                IpcClassId.PanelIpc277G => BuildTypeIdentifierForPanelIpc277G(wildcardMlfb, deviceMlfb),
                _ => wildcardMlfb
            };
        }

        private static string BuildTypeIdentifierForPanelIpc277G(string wildcardMlfb, string deviceMlfb)
        {
            var typeIdentifier =
                $"{wildcardMlfb}.{AutomationMlIpcConstants.PanelIpc277GWildcardMappings.First(mapping => mapping.Item1 == GetMlfbKeyPosition(deviceMlfb)).Item2}inch";

            return typeIdentifier;
        }

        private static string BuildTypeIdentifierForPanelIpc677E(string wildcardMlfb, string deviceMlfb)
        {
            // Uses position 8 instead of the default; that character must be a digit or
            // Convert.ToInt32 throws FormatException, and the suffix is always .MultiTouch.
            var displaySize = AutomationMlIpcConstants.PanelIpc677EDisplaySizeMapping.First(mapping => mapping.Item1 == Convert.ToInt32(GetMlfbKeyPosition(deviceMlfb, 8).ToString())).Item2;

            return $"{wildcardMlfb}.{displaySize}inch.MultiTouch";
        }

        private static string BuildTypeIdentifierForPanelIpc447EPro(string wildcardMlfb, string deviceMlfb)
        {
            var displaySizeIdentifier = GetMlfbKeyPosition(deviceMlfb);
            if (string.IsNullOrEmpty(displaySizeIdentifier.ToString()) || !wildcardMlfb.Contains(Device))
            {
                return wildcardMlfb;
            }

            // The size is the key of the first entry whose character list contains the key
            // character; First throws if no entry does.
            var size = AutomationMlIpcConstants.PanelIpc477EProDisplaySizeMappings
                .First(mapping => mapping.Value.Contains(displaySizeIdentifier))
                .Key;

            return $"{wildcardMlfb}.{size}inch.ProMultiTouch";
        }

        private static string BuildTypeIdentifierForPanelIpc447E(string wildcardMlfb, string deviceMlfb)
        {
            var displaySizeIdentifier = GetMlfbKeyPosition(deviceMlfb);
            if (string.IsNullOrEmpty(displaySizeIdentifier.ToString()) || !wildcardMlfb.Contains(Device))
            {
                return wildcardMlfb;
            }

            var size = AutomationMlIpcConstants.PanelIpc477EDisplaySizeMappings
                .First(mapping => mapping.Value.Contains(displaySizeIdentifier))
                .Key;
            // The same character also picks the touch key, which becomes the last segment as it
            // stands.
            var touchIdentifierKey = AutomationMlIpcConstants.PanelIpc477ETouchMappings.First(mapping => mapping.Value.Contains(displaySizeIdentifier)).Key;

            return $"{wildcardMlfb}.{size}inch.{touchIdentifierKey}";
        }

        private static string BuildTypeIdentifierForPanelIpc277E(string wildcardMlfb, string deviceMlfb)
        {
            var displaySizeIdentifier = GetMlfbKeyPosition(deviceMlfb);
            if (string.IsNullOrEmpty(displaySizeIdentifier.ToString()) || !wildcardMlfb.Contains(Device))
            {
                return wildcardMlfb;
            }

            var size = AutomationMlIpcConstants.PanelIpc277EDisplaySizeMappings
                .First(mapping => mapping.Value.Contains(displaySizeIdentifier))
                .Key;

            // .Touch is appended only when the key character is one of
            // PanelIpc277ETouchIdentifiers; otherwise the identifier ends at the inch size.
            var isTouchDevice = AutomationMlIpcConstants.PanelIpc277ETouchIdentifiers.Any(identifier => identifier == displaySizeIdentifier);
            return $"{wildcardMlfb}.{size}inch{(isTouchDevice ? ".Touch" : string.Empty)}";
        }

        /// <summary>
        /// Index 0 stands for the default position 9, so position 0 itself can't be requested; a
        /// string shorter than the index yields a space.
        /// </summary>
        private static char GetMlfbKeyPosition(string wildcardMlfb, int index = 0)
        {
            if (index == 0)
            {
                index = DisplaySizeIndex;
            }

            return wildcardMlfb.Length < index ? ' ' : wildcardMlfb[index];
        }
    }
}
