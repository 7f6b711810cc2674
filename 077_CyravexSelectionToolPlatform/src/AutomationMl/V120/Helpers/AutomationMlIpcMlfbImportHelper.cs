/*
 * Turns a wildcard MLFB back into a concrete one, choosing the rule by device type id and
 * returning the input unchanged for any other type. Most panel rules read the inch size from a
 * type identifier built by the type-identifier helper, look it up in the constants, and hand the
 * chosen character and the text to replace to ReplaceFirst. The 547J and 277G rules need no type
 * identifier and read the placeholder at a fixed absolute position.
 */
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;

public static class AutomationMlIpcMlfbImportHelper
{
    private const string TouchIdentifier = "Touch";

    public static string ReplaceMlfbWildcards(string deviceTypeId, string wildcardMlfb, string typeIdentifier)
    {
        return deviceTypeId switch
        {
            "RackIpc547J" =>
                ReplaceWildcardsForIpc547J(wildcardMlfb),
            "PanelIpc277E" =>
                ReplaceWildcardsForIpc277E(wildcardMlfb, typeIdentifier),
            "PanelIpc477E" =>
                ReplaceWildcardsForIpc477E(wildcardMlfb, typeIdentifier),
            "PanelIpc477EPro" =>
                ReplaceWildcardsForIpc477EPro(wildcardMlfb, typeIdentifier),
            "PanelIpc677E" =>
                ReplaceWildcardsForIpc677E(wildcardMlfb, typeIdentifier),
            "PanelIpc277G" =>
                ReplaceWildcardsForIpc277G(wildcardMlfb),
            _ => wildcardMlfb
        };
    }

    private static string ReplaceWildcardsForIpc547J(string wildcardMlfb)
    {
        // The one character at absolute index 9 is the text to replace: "x" becomes "C", anything
        // else "G".
        var wildcard = ExtractWildcardFromMlfb(wildcardMlfb, 9);
        const string firstWildcardToReplace = "x";

        return wildcard == firstWildcardToReplace
            ? wildcardMlfb.ReplaceFirst(wildcard, "C")
            : wildcardMlfb.ReplaceFirst(wildcard, "G");
    }

    private static string ReplaceWildcardsForIpc277E(string wildcardMlfb, string typeIdentifier)
    {
        var substitutions = string.Empty;
        // int.Parse throws if the inch segment is not a number, and First throws if the size is
        // not 7, 9, 12, 15 or 19.
        var displaySize = int.Parse(ExtractInchSizeFromTypeIdentifier(typeIdentifier));
        var possibleReplacements = AutomationMlIpcConstants.PanelIpc277EDisplaySizeMappings.First(map =>
                map.Key == displaySize)
            .Value;
        // Contains("Touch") is also true for "MultiTouch". With it the first touch letter for the
        // size is used, otherwise the first other letter: 15 gives 'D' with Touch and 'F' without,
        // while 7 and 9 have no other letter, so First throws.
        substitutions = typeIdentifier.Contains(TouchIdentifier)
            ? possibleReplacements
                .First(rep => AutomationMlIpcConstants.PanelIpc277ETouchIdentifiers.Contains(rep))
                .ToString()
            : possibleReplacements
                .First(rep => !AutomationMlIpcConstants.PanelIpc277ETouchIdentifiers.Contains(rep))
                .ToString();

        return wildcardMlfb.ReplaceFirst("x", substitutions);
    }

    private static string ReplaceWildcardsForIpc477E(string wildcardMlfb, string typeIdentifier)
    {
        var displaySize = int.Parse(ExtractInchSizeFromTypeIdentifier(typeIdentifier));
        var possibleReplacements =
            AutomationMlIpcConstants.PanelIpc477EDisplaySizeMappings.First(map => map.Key == displaySize)
                .Value;

        // Only "MultiTouch" selects the MultiTouch list; every other identifier, including one
        // with no touch segment, uses the Touch list.
        var touchMapping = typeIdentifier.Contains("MultiTouch")
            ? AutomationMlIpcConstants.PanelIpc477ETouchMappings.First(map => map.Key != TouchIdentifier).Value
            : AutomationMlIpcConstants.PanelIpc477ETouchMappings.First(map => map.Key == TouchIdentifier).Value;

        // Candidates are tried in table order: 19 with MultiTouch tries 'D', then 'G', and
        // substitutes 'G'. If no candidate is in the list, as for 24 with Touch, the wildcard
        // comes back unchanged.
        foreach (var possibleReplacement in possibleReplacements)
        {
            if (touchMapping.Contains(possibleReplacement))
            {
                return wildcardMlfb.ReplaceFirst("x", possibleReplacement.ToString());
            }
        }

        return wildcardMlfb;
    }

    private static string ReplaceWildcardsForIpc477EPro(string wildcardMlfb, string typeIdentifier)
    {
        var displaySize = int.Parse(ExtractInchSizeFromTypeIdentifier(typeIdentifier));
        var possibleReplacements =
            AutomationMlIpcConstants.PanelIpc477EProDisplaySizeMappings.First(map => map.Key == displaySize)
                .Value;
        // Ignores any touch segment and takes the first letter listed for the size: 15 gives 'B',
        // 19 'E', 22 'H', 24 'X'.
        var substitution = possibleReplacements.First().ToString();
        return wildcardMlfb.ReplaceFirst("x", substitution);
    }

    private static string ReplaceWildcardsForIpc677E(string wildcardMlfb, string typeIdentifier)
    {
        var displaySize = int.Parse(ExtractInchSizeFromTypeIdentifier(typeIdentifier));
        var mapping = AutomationMlIpcConstants.PanelIpc677EDisplaySizeMapping.First(map =>
            map.DisplaySize == displaySize);
        var wildcard = mapping.Index;
        var wildcardToReplace = mapping.DisplaySizeIdentifier;
        // Reverses the export rule by replacing the placeholder letter with its index digit, so 22
        // inch replaces "y" with "1".
        return wildcardMlfb.ReplaceFirst(wildcardToReplace.ToString(),
            wildcard.ToString());
    }

    private static string ReplaceWildcardsForIpc277G(string wildcardMlfb)
    {
        const int index = 8;
        const int length = 2;

        // Two characters at absolute index 8, e.g. "vv", become "0" plus the matching letter,
        // "0C"; an unknown placeholder makes First throw.
        var wildcard = ExtractWildcardFromMlfb(wildcardMlfb, index, length);
        var wildcardToReplace = AutomationMlIpcConstants.PanelIpc277GWildcardMappings.First(mapping =>
                mapping.Wildcard == wildcard)
            .DisplaySizeIdentifier;
        return wildcardMlfb.ReplaceFirst(wildcard, $"0{wildcardToReplace}");
    }

    private static string ExtractWildcardFromMlfb(string wildcardMlfb, int index, int length = 1)
    {
        var wildcard = wildcardMlfb.Substring(index, length);
        return wildcard;
    }

    private static string ExtractInchSizeFromTypeIdentifier(string typeIdentifier)
    {
        // Takes the second dot-separated segment after the first "//" and strips "inch", so
        // "X//Device.15inch.Touch" gives "15"; without "//" or a second segment the array index
        // throws IndexOutOfRangeException.
        return typeIdentifier.Split("//")[1].Split(".")[1].Replace("inch", string.Empty);
    }
}
