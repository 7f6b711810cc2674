/*
 * Lookup tables linking single MLFB characters to panel display sizes in inches, touch variants
 * and wildcard placeholders for several panel IPC families. The export, import and type-identifier
 * helpers search them in both directions, from character to size or placeholder and back. Most
 * tables take their inch values from DisplaySizes by position.
 */
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;

public static class AutomationMlIpcConstants
{
    /// <summary>
    /// Must stay above every table that indexes it: static initializers run in textual order, so a
    /// table declared earlier would read a null list.
    /// </summary>
    private static readonly IList<char> DisplaySizeIdentifiers = new List<char>
    {
        'A', 'B', 'C', 'D', 'E', 'F', 'G'
    };

    /// <summary>
    /// Positions 0 to 6 hold 7 to 24 inch, so DisplaySizes[3] is 15 and DisplaySizes[6] is 24.
    /// </summary>
    private static readonly IList<int> DisplaySizes = new List<int>
    {
        7, 10, 12, 15, 19, 22, 24
    };

    /// <summary>
    /// Pairs each letter A–G with the size at the same position and a two-letter placeholder, so
    /// 'C' means 12 inch and "vv"; a letter or placeholder outside this list makes the helpers'
    /// First calls throw.
    /// </summary>
    public static readonly IEnumerable<(char DisplaySizeIdentifier, int InchSize, string Wildcard)>
        PanelIpc277GWildcardMappings =
            new List<(char DisplaySizeIdentifier, int InchSize, string Wildcard)>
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
    /// Several letters share one size; the import helper takes only the first, so 19 inch yields
    /// 'E' even though 'Q' also means 19.
    /// </summary>
    public static readonly IDictionary<int, IEnumerable<char>> PanelIpc477EProDisplaySizeMappings =
        new Dictionary<int, IEnumerable<char>>
        {
            {
                DisplaySizes[3], new List<char>
                {
                    'B', 'C', 'D', 'L', 'M', 'N'
                }
            },
            {
                DisplaySizes[4], new List<char>
                {
                    'E', 'F', 'G', 'P', 'Q', 'R', 'V', 'W'
                }
            },
            {
                DisplaySizes[5], new List<char>
                {
                    'H', 'J', 'K', 'S', 'T', 'U'
                }
            },
            {
                DisplaySizes[6], new List<char>
                {
                    'X', 'Y', 'Z'
                }
            }
        };

    /// <summary>
    /// Its letters are exactly those of PanelIpc477ETouchMappings, so a letter found here also has
    /// a touch key.
    /// </summary>
    public static readonly IDictionary<int, IEnumerable<char>> PanelIpc477EDisplaySizeMappings =
        new Dictionary<int, IEnumerable<char>>
        {
            {
                DisplaySizes[3], new List<char>
                {
                    'B', 'J'
                }
            },
            {
                DisplaySizes[4], new List<char>
                {
                    'D', 'G', 'K'
                }
            },
            {
                DisplaySizes[5], new List<char>
                {
                    'E', 'L'
                }
            },
            {
                DisplaySizes[6], new List<char>
                {
                    'R'
                }
            }
        };

    /// <summary>
    /// Index is the digit at device MLFB position 8 and the letter is the wildcard placeholder: '1'
    /// stands for 22 inch and 'y'.
    /// </summary>
    public static readonly IEnumerable<(int Index, int DisplaySize, char DisplaySizeIdentifier)>
        PanelIpc677EDisplaySizeMapping =
            new List<(int Index, int DisplaySize, char DisplaySizeIdentifier)>
            {
                (0, DisplaySizes[4], 'x'),
                (1, DisplaySizes[5], 'y'),
                (2, DisplaySizes[6], 'z')
            };

    public static readonly IDictionary<string, IList<char>> PanelIpc477ETouchMappings =
        new Dictionary<string, IList<char>>
        {
            {
                "Touch", new List<char>
                {
                    'B', 'D', 'E'
                }
            },
            {
                "MultiTouch", new List<char>
                {
                    'G', 'J', 'K', 'L', 'R'
                }
            }
        };

    public static readonly IList<char> PanelIpc277ETouchIdentifiers = new List<char>
    {
        'A', 'B', 'C', 'D', 'E'
    };

    /// <summary>
    /// Uses literal sizes, including 9, instead of DisplaySizes; 7 and 9 list only touch letters,
    /// so a non-touch 277E type identifier resolves only for 12, 15 and 19 inch.
    /// </summary>
    public static IDictionary<int, IList<char>> PanelIpc277EDisplaySizeMappings =
        new Dictionary<int, IList<char>>
        {
            {
                7, new List<char>
                {
                    'A'
                }
            },
            {
                9, new List<char>
                {
                    'B'
                }
            },
            {
                12, new List<char>
                {
                    'C', 'H'
                }
            },
            {
                15, new List<char>
                {
                    'D', 'F', 'J'
                }
            },
            {
                19, new List<char>
                {
                    'E', 'G', 'K'
                }
            }
        };
}
