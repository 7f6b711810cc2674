/*
 * Lookup tables for panel IPC display variants, linking single-character identifiers, display
 * sizes in inches and wildcard strings per panel model. A base table pairs identifiers A to G by
 * index with sizes 7, 10, 12, 15, 19, 22 and 24, and most model tables reference those entries by
 * index rather than repeating the numbers. All data is fixed at type initialisation; nothing here
 * computes or validates.
 */
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

public static class AutomationMlIpcConstants
{
    /// <summary>
    /// Paired with DisplaySizes by index, so reordering either list changes every table that
    /// indexes into them.
    /// </summary>
    private static readonly IList<char> DisplaySizeIdentifiers = new List<char> { 'A', 'B', 'C', 'D', 'E', 'F', 'G' };
    private static readonly IList<int> DisplaySizes = new List<int> { 7, 10, 12, 15, 19, 22, 24 };

    /// <summary>
    /// Each tuple joins an identifier, its size and a two-character wildcard: entry 2 is ('C', 12,
    /// "vv").
    /// </summary>
    public static readonly IEnumerable<(char identifier, int size, string wildcards)> PanelIpc277GWildcardMappings = new List<(char identifier, int size, string wildcards)>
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
    /// Keyed by the four largest sizes, 15, 19, 22 and 24; each size lists every identifier
    /// character that stands for it.
    /// </summary>
    public static readonly IDictionary<int, IEnumerable<char>> PanelIpc477EProDisplaySizeMappings = new Dictionary<int, IEnumerable<char>>
    {
        { DisplaySizes[3], new List<char> { 'B', 'C', 'D', 'L', 'M', 'N' } },
        { DisplaySizes[4], new List<char> { 'E', 'F', 'G', 'P', 'Q', 'R', 'V', 'W' } },
        { DisplaySizes[5], new List<char> { 'H', 'J', 'K', 'S', 'T', 'U' } },
        { DisplaySizes[6], new List<char> { 'X', 'Y', 'Z' } }
    };
 
    public static readonly IDictionary<int, IEnumerable<char>> PanelIpc477EDisplaySizeMappings = new Dictionary<int, IEnumerable<char>>
    {
        { DisplaySizes[3], new List<char> { 'B', 'J' } },
        { DisplaySizes[4], new List<char> { 'D', 'G', 'K' } },
        { DisplaySizes[5], new List<char> { 'E', 'L' } },
        { DisplaySizes[6], new List<char> { 'R' } }
    };

    /// <summary>
    /// Identifiers here are integers 0 to 2, paired with sizes 19, 22 and 24.
    /// </summary>
    public static readonly IEnumerable<(int identifier, int size, char wildCard)> PanelIpc677EDisplaySizeMapping = new List<(int identifier, int size, char wildCard)>
    {
        (0, DisplaySizes[4], 'x'),
        (1, DisplaySizes[5], 'y'),
        (2, DisplaySizes[6], 'z')
    };

    public static readonly IDictionary<string, IList<char>> PanelIpc477ETouchMappings = new Dictionary<string, IList<char>>{
        { "Touch", new List<char> { 'B', 'D', 'E' } },
        { "MultiTouch", new List<char> { 'G', 'J', 'K', 'L', 'R' } }
    };

    public static readonly IList<char> PanelIpc277ETouchIdentifiers = new List<char> { 'A', 'B', 'C', 'D', 'E' };

    /// <summary>
    /// Uses literal sizes instead of DisplaySizes entries, and includes 9, which DisplaySizes does
    /// not contain.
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
