/*
 * Marks incompatible lights, filters and lens covers as conflicting values and shows warning
 * messages when a chosen value conflicts. Any change to a light, filter or lens cover rebuilds all
 * four conflict sets from scratch. Lights are checked against the chosen filter through the lookup
 * table, filters against the chosen lights and lens cover, and the lens cover against the chosen
 * filter. The two message options are then shown or hidden from those conflict sets. Each check is
 * paired in both directions, so whichever side is chosen first, the other side's incompatible
 * entries are marked.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions;

internal class FiltersConflicts : IdentTriggeredActionBase
{
    /// <summary>
    /// Maps a light order number to the filter order numbers it cannot be combined with; the table
    /// is read both from light to filter and from filter to light. Lights not listed have no filter
    /// conflicts.
    /// </summary>
    private static readonly Dictionary<string, HashSet<string>> ConflictingFiltersForLights = new Dictionary<string, HashSet<string>>
    {
        {
            "6GF3440-8DA41", new HashSet<string>
            {
                "6GF3440-8CX3",
                "6GF3440-8EA1"
            }
        },
        {
            "6GF3400-0LT01-7BA1", new HashSet<string>
            {
                "6GF3440-8CX3",
                "6GF3440-8EA1"
            }
        },
        {
            "6GF3400-0LT01-8DA1", new HashSet<string>
            {
                "6GF3440-8CX3"
            }
        }
    };

    public FiltersConflicts(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
        : base(serviceWrapper, modelInitializer)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "InternalLights";
            yield return "ExternalLights";
            yield return "Filter";
            yield return "LensCover";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        // The conflict sets are rebuilt before the message visibility steps, because HasConflict
        // reads ConflictingValues as updated through SetConflictingValues.
        SetInternalLightsConflicts(model);
        SetExternalLightsConflicts(model);
        SetFilterConflicts(model);
        SetLensCoverConflicts(model);

        SetFilterLightsMessageVisibility(model);
        SetFilterLensCoverMessageVisibility(model);
    }

    /// <summary>
    /// Only a value that is actually selected counts; an option with no value never shows a
    /// conflict, even if its conflict set is non-empty.
    /// </summary>
    private static bool HasConflict(UserSelectionConfiguratorOptionalString option)
    {
        return option.HasValue && option.ConflictingValues.Contains(option.Value);
    }

    private static bool IsCrossPolarizer(string mlfb)
    {
        // cross polarizer
        return mlfb == "6GF3440-8CX3";
    }

    private static bool IsLensCoverPolycarbonate(string mlfb)
    {
        // polycarbonate
        return mlfb == "6GF3440-8AC12";
    }

    private void SetExternalLightsConflicts(IGraph model)
    {
        var externalLightsOption = CodeReaderStructureHelper.GetExternalLightsOption(model);
        var filterOption = CodeReaderStructureHelper.GetFiltersOption(model);
        var conflictingLights = new HashSet<string>();

        if (filterOption.HasValue)
        {
            foreach (var lightMlfb in externalLightsOption.AvailableValues)
            {
                // Example: with filter 6GF3440-8EA1 chosen, lights 6GF3440-8DA41 and
                // 6GF3400-0LT01-7BA1 are marked, while 6GF3400-0LT01-8DA1 is not, since its set
                // holds only 6GF3440-8CX3.
                if (ConflictingFiltersForLights.ContainsKey(lightMlfb) && ConflictingFiltersForLights[lightMlfb].Contains(filterOption.Value))
                {
                    conflictingLights.Add(lightMlfb);
                }
            }
        }

        SetConflictingValues(externalLightsOption, conflictingLights);
    }

    private void SetFilterConflicts(IGraph model)
    {
        var filterOption = CodeReaderStructureHelper.GetFiltersOption(model);
        var internalLightsOption = CodeReaderStructureHelper.GetInternalLightsOption(model);
        var externalLightsOption = CodeReaderStructureHelper.GetExternalLightsOption(model);
        var lensCoverOption = CodeReaderStructureHelper.GetLensCoverOption(model);

        var conflictingFilters = new HashSet<string>();

        // Intersecting with AvailableValues limits the marks to filters the filter option actually
        // offers.
        if (internalLightsOption.HasValue && ConflictingFiltersForLights.ContainsKey(internalLightsOption.Value))
        {
            var relevantConflicts = filterOption.AvailableValues.Intersect(ConflictingFiltersForLights[internalLightsOption.Value]);
            foreach (var mlfb in relevantConflicts)
            {
                conflictingFilters.Add(mlfb);
            }
        }

        if (externalLightsOption.HasValue && ConflictingFiltersForLights.ContainsKey(externalLightsOption.Value))
        {
            var relevantConflicts = filterOption.AvailableValues.Intersect(ConflictingFiltersForLights[externalLightsOption.Value]);
            foreach (var mlfb in relevantConflicts)
            {
                conflictingFilters.Add(mlfb);
            }
        }

        // The cross polarizer is also marked when the polycarbonate lens cover is selected,
        // mirroring SetLensCoverConflicts.
        if (lensCoverOption.HasValue && IsLensCoverPolycarbonate(lensCoverOption.Value))
        {
            foreach (var filterMlfb in filterOption.AvailableValues.Where(IsCrossPolarizer))
            {
                conflictingFilters.Add(filterMlfb);
            }
        }

        // Conflicts from internal lights, external lights and the lens cover collect in one set; a
        // filter named by several sources is stored once.
        SetConflictingValues(filterOption, conflictingFilters);
    }

    private static void SetFilterLensCoverMessageVisibility(IGraph model)
    {
        var lensCoverOption = CodeReaderStructureHelper.GetLensCoverOption(model);
        var filterLensCoverConflictOption = CodeReaderStructureHelper.GetFiltersLensCoverConflictOption(model);

        // Only the lens cover is checked: it reports a conflict when the polycarbonate cover is
        // chosen and a cross polarizer filter is selected.
        filterLensCoverConflictOption.Visible = HasConflict(lensCoverOption);
    }

    private static void SetFilterLightsMessageVisibility(IGraph model)
    {
        var internalLightsOption = CodeReaderStructureHelper.GetInternalLightsOption(model);
        var externalLightsOption = CodeReaderStructureHelper.GetExternalLightsOption(model);
        var filterLightsConflictOption = CodeReaderStructureHelper.GetFilteLightsConflictOption(model);

        // One message covers both light options; it shows if either selected light clashes with
        // the chosen filter.
        filterLightsConflictOption.Visible = HasConflict(internalLightsOption) || HasConflict(externalLightsOption);
    }

    private void SetInternalLightsConflicts(IGraph model)
    {
        var internalLightsOption = CodeReaderStructureHelper.GetInternalLightsOption(model);
        var filterOption = CodeReaderStructureHelper.GetFiltersOption(model);
        var conflictingLights = new HashSet<string>();

        // Without a selected filter no light is marked, and an empty set is still handed to
        // SetConflictingValues.
        if (filterOption.HasValue)
        {
            foreach (var lightMlfb in internalLightsOption.AvailableValues)
            {
                if (ConflictingFiltersForLights.ContainsKey(lightMlfb) && ConflictingFiltersForLights[lightMlfb].Contains(filterOption.Value))
                {
                    conflictingLights.Add(lightMlfb);
                }
            }
        }

        SetConflictingValues(internalLightsOption, conflictingLights);
    }

    private void SetLensCoverConflicts(IGraph model)
    {
        var lensCoverOption = CodeReaderStructureHelper.GetLensCoverOption(model);
        var filterOption = CodeReaderStructureHelper.GetFiltersOption(model);
        var conflictingFilters = new HashSet<string>();

        // Only the exact cross polarizer number triggers this; the polycarbonate cover, if
        // offered, is then the sole conflicting lens cover.
        if (filterOption.HasValue && IsCrossPolarizer(filterOption.Value))
        {
            foreach (var lensCoverMlfb in lensCoverOption.AvailableValues.Where(IsLensCoverPolycarbonate))
            {
                conflictingFilters.Add(lensCoverMlfb);
            }
        }

        SetConflictingValues(lensCoverOption, conflictingFilters);
    }
}
