/*
 * Turns an MLFB that holds wildcards back into a concrete MLFB during import, using a type
 * identifier string for size and touch details, with the rule chosen by device type ID. Rules for
 * panel types parse the inch size out of the type identifier and look up a code letter or digit in
 * the shared constant tables. StringExtensions.ReplaceFirst then puts that code in place of the
 * wildcard token. The 547J and 277G rules instead read the wildcard token at a fixed absolute
 * index. A size or token missing from the tables makes First throw rather than return the input.
 */
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers
{
    /// <summary>
    /// Provides all methods for importing IPC MLFBs.
    /// </summary>
    public static class AutomationMlIpcMlfbImportHelper
    {
        /// <summary>
        /// Substring test value; "MultiTouch" also contains it, so the touch checks below are
        /// order-sensitive.
        /// </summary>
        private const string TouchIdentifier = "Touch";

        /// <summary>
        /// Replaces the wildcards of an MLFB (with wildcards) with matching set of numbertoken.
        /// </summary>
        /// <param name="deviceTypeId">The technical type ID of the respective IPC.</param>
        /// <param name="wildcardMlfb">The MLFB with wildcards.</param>
        /// <param name="typeIdentifier">The type identifier.</param>
        /// <returns>The MLFB with replaced wildcards.</returns>
        public static string ReplaceMlfbWildcards(string deviceTypeId, string wildcardMlfb, string typeIdentifier)
        {
            // Unlisted types, including both Box IPCs, keep their wildcards.
            return deviceTypeId switch
            {
                "RackIpc547J" => ReplaceWildcardsForIpc547J(wildcardMlfb),
                "PanelIpc277E" => ReplaceWildcardsForIpc277E(wildcardMlfb, typeIdentifier),
                "PanelIpc477E" => ReplaceWildcardsForIpc477E(wildcardMlfb, typeIdentifier),
                "PanelIpc477EPro" => ReplaceWildcardsForIpc477EPro(wildcardMlfb, typeIdentifier),
                "PanelIpc677E" => ReplaceWildcardsForIpc677E(wildcardMlfb, typeIdentifier),
                "PanelIpc277G" => ReplaceWildcardsForIpc277G(wildcardMlfb),
                _ => wildcardMlfb
            };
        }

        private static string ReplaceWildcardsForIpc547J(string wildcardMlfb)
        {
            // Reads the single character at absolute index 9, not an offset from the colon used
            // during export.
            var wildcard = ExtractWildcardFromMlfb(wildcardMlfb, 9);

            // "x" becomes "C"; any other token becomes "G". This mirrors the export rule that
            // writes 'x' for C–F and 'y' otherwise.
            return wildcard == "x" ? StringExtensions.ReplaceFirst(wildcardMlfb, wildcard, "C") : StringExtensions.ReplaceFirst(wildcardMlfb, wildcard, "G");
        }

        private static string ReplaceWildcardsForIpc277E(string wildcardMlfb, string typeIdentifier)
        {
            var displaySize = int.Parse(ExtractInchSizeFromTypeIdentifier(typeIdentifier));
            // For example, 15 inches offers D, F and J.
            var offeredDisplaySizeIdentifiers = AutomationMlIpcConstants.PanelIpc277EDisplaySizeMappings.First(map => map.Key == displaySize).Value;

            // Any identifier containing "Touch" takes the first offered letter that is in the
            // touch list, and all others take the first letter that is not; with 15 inches, that
            // is 'D' for touch and 'F' for non-touch.
            var displaySizeIdentifier = typeIdentifier.Contains(TouchIdentifier)
                ? offeredDisplaySizeIdentifiers.First(rep => AutomationMlIpcConstants.PanelIpc277ETouchIdentifiers.Contains(rep)).ToString()
                : offeredDisplaySizeIdentifiers.First(rep => !AutomationMlIpcConstants.PanelIpc277ETouchIdentifiers.Contains(rep)).ToString();

            return StringExtensions.ReplaceFirst(wildcardMlfb, "x", displaySizeIdentifier);
        }

        private static string ReplaceWildcardsForIpc477E(string wildcardMlfb, string typeIdentifier)
        {
            var displaySize = int.Parse(ExtractInchSizeFromTypeIdentifier(typeIdentifier));
            // Picks the multi-touch letters G, J, K, L and R when "MultiTouch" appears; otherwise
            // it uses the plain touch letters B, D and E.
            var touchOperatingIdentifiers = typeIdentifier.Contains("MultiTouch") ? AutomationMlIpcConstants.PanelIpc477ETouchMappings.First(map => map.Key != TouchIdentifier).Value : AutomationMlIpcConstants.PanelIpc477ETouchMappings.First(map => map.Key == TouchIdentifier).Value;
            var displaySizes = AutomationMlIpcConstants.PanelIpc477EDisplaySizeMappings.First(map => map.Key == displaySize);
            var offeredDisplaySizeIdentifiers = displaySizes.Value;
            // Uses the first size letter in list order that also belongs to the chosen touch
            // group; 15 inches with MultiTouch gives 'J', and with Touch gives 'B'.
            foreach (var offeredDisplaySizeIdentifier in offeredDisplaySizeIdentifiers)
            {
                if (touchOperatingIdentifiers.Contains(offeredDisplaySizeIdentifier))
                {
                    return StringExtensions.ReplaceFirst(wildcardMlfb, "x", offeredDisplaySizeIdentifier.ToString());
                }
            }

            // Reached only when no size letter matches the touch group.
            return wildcardMlfb;
        }

        private static string ReplaceWildcardsForIpc477EPro(string wildcardMlfb, string typeIdentifier)
        {
            var displaySize = int.Parse(ExtractInchSizeFromTypeIdentifier(typeIdentifier));
            var offeredDisplaySizeIdentifiers = AutomationMlIpcConstants.PanelIpc477EProDisplaySizeMappings.First(map => map.Key == displaySize).Value;
            // Always takes the first listed letter, so 19 inches gives 'E'.
            var displaySizeIdentifier = offeredDisplaySizeIdentifiers.First();

            return StringExtensions.ReplaceFirst(wildcardMlfb, "x", displaySizeIdentifier.ToString());
        }

        private static string ReplaceWildcardsForIpc677E(string wildcardMlfb, string typeIdentifier)
        {
            var displaySize = int.Parse(ExtractInchSizeFromTypeIdentifier(typeIdentifier));
            // Matches on inch size and replaces the size's wildcard letter with its digit; 22
            // inches turns "y" into "1".
            var (displaySizeIdentifier, _, wildcardIdentifier) = AutomationMlIpcConstants.PanelIpc677EDisplaySizeMapping.First(map => map.Item2 == displaySize);

            return StringExtensions.ReplaceFirst(wildcardMlfb, wildcardIdentifier.ToString(), displaySizeIdentifier.ToString());
        }

        private static string ReplaceWildcardsForIpc277G(string wildcardMlfb)
        {
            // Reads two characters starting at absolute index 8.
            var wildcard = ExtractWildcardFromMlfb(wildcardMlfb, 8, 2);
            var displaySizeIdentifier = AutomationMlIpcConstants.PanelIpc277GWildcardMappings.First(mapping => mapping.Item3 == wildcard).Item1;
            // A token such as "ww" maps to 'D' and is written as "0D".
            return StringExtensions.ReplaceFirst(wildcardMlfb, wildcard, $"0{displaySizeIdentifier}");
        }

        private static string ExtractWildcardFromMlfb(string wildcardMlfb, int index, int length = 1)
        {
            return wildcardMlfb.Substring(index, length);
        }

        private static string ExtractInchSizeFromTypeIdentifier(string typeIdentifier)
        {
            // Takes the second dot-separated segment after the first "//" and strips "inch"; for
            // example, "X//Device.15inch.Touch" yields "15". An identifier without "//" or without
            // a second segment throws an IndexOutOfRangeException.
            return typeIdentifier.Split("//")[1].Split(".")[1].Replace("inch",string.Empty);
        }
    }
}
