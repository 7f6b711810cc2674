// Intelligent link modules of the ET 200SP AutomationML exchange: the export masks one order-number digit with '*' (written from its callers).
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.Helpers;

public static class IntelligentLinkModules
{
    private const char Wildcard = '*';

    /// <summary>
    /// The link-module order numbers that a masked one can be resolved to: product data that this
    /// source tree does not hold, so the list is empty until they are entered here.
    /// </summary>
    private static readonly string[] KnownMlfbs = [];

    /// <summary>
    /// An order number with '*' becomes the known link-module order number that agrees with it in
    /// every other character; without '*' or without a match it stays as it is.
    /// </summary>
    public static string ResolveWildcardMlfb(string mlfb)
    {
        if (string.IsNullOrEmpty(mlfb) || !mlfb.Contains(Wildcard))
        {
            return mlfb;
        }

        return KnownMlfbs.FirstOrDefault(known => known.Length == mlfb.Length &&
                                                  known.Zip(mlfb).All(p => p.Second == Wildcard || p.First == p.Second))
               ?? mlfb;
    }
}
