/*
 * Static lookup tables that tie panel display sizes in inches to the letter or digit codes found
 * at fixed MLFB positions, and to the wildcard tokens used in their place. The export helper reads
 * them to turn device codes into wildcard tokens. The import helper reads them to turn wildcards
 * back into codes. The type-identifier helper reads them to derive size and touch suffixes.
 * Editing an entry changes all three results together.
 */
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers
{
    /// <summary>
    /// Static Data that are needed to import and export IPCs properly. 
    /// </summary>
    public static class AutomationMlIpcConstants
    {
        /// <summary>
        /// Static initializers run in textual order, so these two lists must stay declared above
        /// every table that indexes into them, or those indexes would hit null.
        /// </summary>
        private static readonly IList<char> DisplaySizeIdentifiers = new List<char> { 'A', 'B', 'C', 'D', 'E', 'F', 'G' };
        /// <summary>
        /// Inch sizes aligned by position with the letters above, so 'C' pairs with 12.
        /// </summary>
        private static readonly IList<int> DisplaySizes = new List<int> { 7, 10, 12, 15, 19, 22, 24 };
        /// <summary>
        /// Each entry is (code letter, inch size, two-letter wildcard token); for example, 'D'
        /// pairs with 15 inches and "ww".
        /// </summary>
        public static readonly IEnumerable<(char, int, string)> PanelIpc277GWildcardMappings = new List<(char, int, string)>()
        {
            (DisplaySizeIdentifiers[0], DisplaySizes[0], "tt"),
            (DisplaySizeIdentifiers[1], DisplaySizes[1], "uu"),
            (DisplaySizeIdentifiers[2], DisplaySizes[2], "vv"),
            (DisplaySizeIdentifiers[3], DisplaySizes[3], "ww"),
            (DisplaySizeIdentifiers[4], DisplaySizes[4], "xx"),
            (DisplaySizeIdentifiers[5], DisplaySizes[5], "yy"),
            (DisplaySizeIdentifiers[6], DisplaySizes[6], "zz")
        };

        /// <summary>
        /// Inch size to every code letter that denotes it; the type-identifier helper searches the
        /// values by letter, and the import helper takes the first letter listed.
        /// </summary>
        public static readonly IDictionary<int, IEnumerable<char>> PanelIpc477EProDisplaySizeMappings = new Dictionary<int, IEnumerable<char>>
        {
            { DisplaySizes[3], new List<char> { 'B', 'C', 'D', 'L', 'M', 'N' } },
            { DisplaySizes[4], new List<char> { 'E','F', 'G', 'P', 'Q', 'R', 'V', 'W' } },
            { DisplaySizes[5], new List<char> { 'H', 'J', 'K', 'S', 'T', 'U' } },
            { DisplaySizes[6], new List<char> { 'X', 'Y', 'Z' } }
        };

        /// <summary>
        /// Inch size to code letters; each letter here also appears in one of the touch lists
        /// below, which the type-identifier helper relies on for its touch suffix.
        /// </summary>
        public static readonly IDictionary<int, IEnumerable<char>> PanelIpc477EDisplaySizeMappings = new Dictionary<int, IEnumerable<char>>
        {
            { DisplaySizes[3], new List<char> { 'B', 'J' } },
            { DisplaySizes[4], new List<char> { 'D', 'G', 'K' } },
            { DisplaySizes[5], new List<char> { 'E', 'L' } },
            { DisplaySizes[6], new List<char> { 'R' } }
        };

        /// <summary>
        /// Each entry is (MLFB digit, inch size, wildcard letter); digit 1 means 22 inches and
        /// wildcard 'y'.
        /// </summary>
        public static readonly IEnumerable<(int, int, char)> PanelIpc677EDisplaySizeMapping = new List<(int, int, char)>
        {
            (0, DisplaySizes[4], 'x'),
            (1, DisplaySizes[5], 'y'),
            (2, DisplaySizes[6], 'z')
        };

        public static readonly IDictionary<string, IList<char>> PanelIpc477ETouchMappings = new Dictionary<string, IList<char>>
        {
            { "Touch", new List<char> { 'B', 'D', 'E' } },
            { "MultiTouch", new List<char> { 'G', 'J', 'K', 'L', 'R' } }
        };

        /// <summary>
        /// Letters in this list mark touch variants; letters from the size table below that are
        /// absent from it, such as 'F', mark non-touch ones.
        /// </summary>
        public static readonly IList<char> PanelIpc277ETouchIdentifiers = new List<char> { 'A', 'B', 'C', 'D', 'E' };
        /// <summary>
        /// Keyed by raw inch values, including 9, which has no counterpart in the shared size list.
        /// </summary>
        public static IDictionary<int, IList<char>> PanelIpc277EDisplaySizeMappings = new Dictionary<int, IList<char>>
        {
            { 7, new List<char> { 'A' } },
            { 9, new List<char> { 'B' } },
            { 12, new List<char> { 'C', 'H' } },
            { 15, new List<char> { 'D', 'F', 'J' } },
            { 19, new List<char> { 'E', 'G', 'K' } }

        };
    }
}
