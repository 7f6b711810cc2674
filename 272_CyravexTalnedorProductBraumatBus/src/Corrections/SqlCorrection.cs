/*
 * Adds the optional MLFBs that selected entries depend on, following three fixed mapping tables.
 * Local dependencies are added inside each area first; then the area entries decide which entries
 * the model-level list needs.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;

namespace Cyravex.Talnedor.Product.Braumat.Business.Corrections;

internal static class SqlCorrection
{
    /// <summary>
    /// Dependencies within the model-level list: the 1K entries pull in the 1G entries.
    /// </summary>
    private static readonly Dictionary<string, string> GlobalToGlobal = new()
    {
        { "6DL5210-1KX28-2YB0", "6DL5210-1GX28-2YB0" },
        { "6DL5210-1KX28-2DB0", "6DL5210-1GX28-2DB0" },
    };

    /// <summary>
    /// Maps area-level entries to the model-level entries they require.
    /// </summary>
    private static readonly Dictionary<string, string> LocalToGlobal = new()
    {
        { "6DL5210-1FX28-2YB0", "6DL5210-1GX28-2YB0" },
        { "6DL5210-1FX28-2DB0", "6DL5210-1GX28-2DB0" },
        { "6DL5210-1JX28-2YB0", "6DL5210-1KX28-2YB0" },
        { "6DL5210-1JX28-2DB0", "6DL5210-1KX28-2DB0" },
    };

    /// <summary>
    /// Dependencies within an area: the 1J entries pull in the 1F entries.
    /// </summary>
    private static readonly Dictionary<string, string> LocalToLocal = new()
    {
        { "6DL5210-1JX28-2YB0", "6DL5210-1FX28-2YB0" },
        { "6DL5210-1JX28-2DB0", "6DL5210-1FX28-2DB0" },
    };

    private static void AddRequiredGlobalMlfbs(BraumatModel model)
    {
        var globalMlfbsInAreas = model.Areas
            .SelectMany(a => a.SoftwareModel.SelectedOptionalMlfbs)
            .Distinct();

        var requiredGlobalMlfbs = GetRequiredMlfbs(globalMlfbsInAreas, LocalToGlobal)
            .Except(model.SoftwareModel.SelectedOptionalMlfbs)
            .ToList();

        model.SoftwareModel.SelectedOptionalMlfbs.AddRange(requiredGlobalMlfbs);

        // This runs after the first AddRange so that entries just added also pull in their own
        // dependencies. E.g. an area holding the 1JX28-2YB0 entry (plus its local 1F entry) brings
        // in 1K and 1G here; 1K maps to 1G, which is already present.
        var requiredGlobalMlfbs2 = GetRequiredMlfbs(model.SoftwareModel.SelectedOptionalMlfbs, GlobalToGlobal)
            .Except(model.SoftwareModel.SelectedOptionalMlfbs)
            .ToList();

        model.SoftwareModel.SelectedOptionalMlfbs.AddRange(requiredGlobalMlfbs2);
    }

    private static void AddRequiredLocalMlfbs(BraumatModel model)
    {
        foreach (var area in model.Areas)
        {
            var requiredLocalMlfbs = GetRequiredMlfbs(area.SoftwareModel.SelectedOptionalMlfbs, LocalToLocal)
                .Except(area.SoftwareModel.SelectedOptionalMlfbs)
                .ToList();

            area.SoftwareModel.SelectedOptionalMlfbs.AddRange(requiredLocalMlfbs);
        }
    }

    public static void Apply(BraumatModel model)
    {
        MesRequireSqlServer(model);
    }

    /// <summary>
    /// Yields each mapped entry and then follows that entry through the same table recursively, so
    /// chains are resolved fully. Unmapped entries yield nothing.
    /// </summary>
    private static IEnumerable<string> GetRequiredMlfbs(IEnumerable<string> mlfbs, Dictionary<string, string> mapping)
    {
        foreach (var mlfb in mlfbs)
        {
            if (!mapping.ContainsKey(mlfb))
                continue;

            var requiredMlfb = mapping[mlfb];

            yield return requiredMlfb;

            foreach (var requiredMlfbFromMlfb in GetRequiredMlfbs([requiredMlfb], mapping)) yield return requiredMlfbFromMlfb;
        }
    }

    private static void MesRequireSqlServer(BraumatModel model)
    {
        // Local additions must come first, because the global step reads the area lists they
        // extend.
        AddRequiredLocalMlfbs(model);
        AddRequiredGlobalMlfbs(model);
    }
}
