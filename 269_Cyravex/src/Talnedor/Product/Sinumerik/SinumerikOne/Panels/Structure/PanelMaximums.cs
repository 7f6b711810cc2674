/*
 * Holds the maximum panel count for each controller article number, read from an embedded JSON
 * resource.
 */
using System.Collections.Generic;
using Cyravex.Annotations;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Panels.Structure;

[UsedImplicitly]
internal class PanelMaximums
{
    [UsedImplicitly]
    public Dictionary<string, int> Maximums { get; set; }

    /// <summary>
    /// Returns 0 both for a null article number and for one that is not in Maximums. For example, a
    /// number missing from the table gives 0.
    /// </summary>
    public int MaximumFor(string mlfb)
    {
        if (mlfb is null)
        {
            return 0;
        }

        if (!Maximums.TryGetValue(mlfb, out var max))
        {
            return 0;
        }

        return max;
    }
}

internal static class PanelMaximumsLoader
{
    public static PanelMaximums Load()
    {
        // Each call reads the resource again and returns a new instance.
        return GenericJsonLoader.LoadItem<PanelMaximums>(
            "Cyravex.Tst.Product.Sinumerik.SinumerikOne.Panels.Structure.PanelMaximums.json");
    }
}
