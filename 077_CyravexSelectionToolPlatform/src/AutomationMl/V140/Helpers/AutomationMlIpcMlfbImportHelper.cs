/*
 * Turns a wildcard MLFB back into a concrete order number on import. ReplaceMlfbWildcards
 * dispatches on the class id: the panel variants parse the display size out of the type identifier
 * and look up the replacement character in the AutomationMlIpcConstants tables, while the 547J and
 * 277G variants read the wildcard straight from the MLFB. Unlisted classes come back unchanged; a
 * size or wildcard absent from a table makes First throw InvalidOperationException.
 */
namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers
{
    using Cyravex.SelectionTool.Platform.AutomationMl.V140.Constants;
    using System;
    using System.Linq;

    public static class AutomationMlIpcMlfbImportHelper
    {
        /// <summary>
        /// Matched as a substring, so identifiers containing "MultiTouch" also count as touch.
        /// </summary>
        private const string TouchIdentifier = "Touch";

        public static string ReplaceMlfbWildcards(string deviceTypeId, string wildcardMlfb, string typeIdentifier)
        {
            return deviceTypeId switch
            {
                IpcClassId.RackIpc547J => ReplaceWildcardsForIpc547J(wildcardMlfb),
                IpcClassId.PanelIpc277E => ReplaceWildcardsForIpc277E(wildcardMlfb, typeIdentifier),
                IpcClassId.PanelIpc477E => ReplaceWildcardsForIpc477E(wildcardMlfb, typeIdentifier),
                IpcClassId.PanelIpc477EPro => ReplaceWildcardsForIpc477EPro(wildcardMlfb, typeIdentifier),
                IpcClassId.PanelIpc677E => ReplaceWildcardsForIpc677E(wildcardMlfb, typeIdentifier),
                IpcClassId.PanelIpc277G => ReplaceWildcardsForIpc277G(wildcardMlfb),
                _ => wildcardMlfb
            };
        }

        private static string ReplaceWildcardsForIpc547J(string wildcardMlfb)
        {
            var wildcard = ExtractWildcardFromMlfb(wildcardMlfb, 9);
            // Index 9 is absolute, so the string needs at least ten characters; only "x" at that
            // position maps to C, and any other character, including "y", maps to G.
            return wildcard switch
            {
                "x" => wildcardMlfb.ReplaceFirst(wildcard, "C"),
                _ => wildcardMlfb.ReplaceFirst(wildcard, "G")
            };
        }

        private static string ReplaceWildcardsForIpc277E(string wildcardMlfb, string typeIdentifier)
        {
            var displaySize = int.Parse(ExtractInchSizeFromTypeIdentifier(typeIdentifier));
            var replacements = AutomationMlIpcConstants.PanelIpc277EDisplaySizeMappings.First(map => map.Key == displaySize).Value;
            // The size entry holds several candidate characters; a touch identifier takes the
            // first one listed in PanelIpc277ETouchIdentifiers, and any other identifier takes the
            // first one not listed there.
            var replacement = typeIdentifier.Contains(TouchIdentifier)
                ? replacements
                    .First(rep => AutomationMlIpcConstants.PanelIpc277ETouchIdentifiers.Contains(rep))
                    .ToString()
                : replacements
                    .First(rep => !AutomationMlIpcConstants.PanelIpc277ETouchIdentifiers.Contains(rep))
                    .ToString();

            return wildcardMlfb.ReplaceFirst("x", replacement);
        }

        private static string ReplaceWildcardsForIpc477E(string wildcardMlfb, string typeIdentifier)
        {
            var displaySize = int.Parse(ExtractInchSizeFromTypeIdentifier(typeIdentifier));
            var availableLetters = AutomationMlIpcConstants.PanelIpc477EDisplaySizeMappings
                .First(map => map.Key == displaySize).Value;
            // MultiTouch selects the touch-mapping entry whose key is not "Touch"; every other
            // identifier, touch or not, uses the entry keyed "Touch".
            var availableTouchLetters = typeIdentifier.Contains("MultiTouch")
                ? AutomationMlIpcConstants.PanelIpc477ETouchMappings.First(map => map.Key != TouchIdentifier).Value
                : AutomationMlIpcConstants.PanelIpc477ETouchMappings.First(map => map.Key == TouchIdentifier).Value;
            // Picks the first size letter, in table order, that also belongs to the chosen touch
            // set; if none does, the MLFB is returned with its wildcard still in place.
            foreach (var letter in availableLetters)
            {
                if (availableTouchLetters.Contains(letter))
                {
                    return wildcardMlfb.ReplaceFirst("x", letter.ToString());
                }
            }

            return wildcardMlfb;
        }

        private static string ReplaceWildcardsForIpc477EPro(string wildcardMlfb, string typeIdentifier)
        {
            var displaySize = int.Parse(ExtractInchSizeFromTypeIdentifier(typeIdentifier));
            var availableLetters = AutomationMlIpcConstants.PanelIpc477EProDisplaySizeMappings
                .First(map => map.Key == displaySize).Value.First();

            return wildcardMlfb.ReplaceFirst("x", availableLetters.ToString());
        }

        private static string ReplaceWildcardsForIpc677E(string wildcardMlfb, string typeIdentifier)
        {
            var displaySize = int.Parse(ExtractInchSizeFromTypeIdentifier(typeIdentifier));
            // Inverse of the export mapping: the tuple is found by its inch size (Item2), and its
            // letter (Item3) in the MLFB is replaced by its digit (Item1).
            var mlfbReplacement = AutomationMlIpcConstants.PanelIpc677EDisplaySizeMapping.First(map => map.Item2 == displaySize);
            var digit = mlfbReplacement.Item1;
            var letter = mlfbReplacement.Item3;

            return wildcardMlfb.ReplaceFirst(letter.ToString(), digit.ToString());
        }

        private static string ReplaceWildcardsForIpc277G(string wildcardMlfb)
        {
            // The two characters from absolute index 8 are the wildcard; the matching tuple's
            // Item1 is prefixed with 0, so an Item1 of 7 yields the text 07.
            var wildcard = ExtractWildcardFromMlfb(wildcardMlfb, 8, 2);
            var wildcardDigit = AutomationMlIpcConstants.PanelIpc277GWildcardMappings.First(mapping => mapping.Item3 == wildcard).Item1;

            return wildcardMlfb.ReplaceFirst(wildcard, $"0{wildcardDigit}");
        }

        private static string ExtractWildcardFromMlfb(string wildcardMlfb, int index, int length = 1)
        {
            return wildcardMlfb.Substring(index, length);
        }

        /// <summary>
        /// Expects the form prefix//Device.12inch.Suffix: the segment after the first "//" is split
        /// on ".", and its second piece "12inch" loses "inch", giving "12". Too few pieces throw
        /// IndexOutOfRangeException, and a non-numeric result makes the callers' int.Parse throw.
        /// </summary>
        private static string ExtractInchSizeFromTypeIdentifier(string typeIdentifier)
        {
            return typeIdentifier.Split("//", StringSplitOptions.None)[1]
                                 .Split(".", StringSplitOptions.None)[1]
                                 .Replace("inch", string.Empty);
        }
    }
}
