/*
 * Adjusts which cable accessory options are offered for a module in a rack slot, based on the
 * modules around it in the same rack. FilterItems finds the group named by GroupName in the
 * accessory graph and leaves the graph untouched if that group is absent. If no lower slot in the
 * rack holds a module of the IntelligentLinkModule article group, only the first-link cable option
 * and its header are shown. Otherwise the link-to-link cable, its header, the power-cable header
 * and the power toggle are shown. In that case, DirectStarterOnlyCable articles are hidden first
 * if the immediately preceding slot holds a ReverseStarter module. All changes are made in place
 * by setting DefaultVisible on options and option values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType;

internal sealed class Et200SpIlmCables : IAccessoryTypeFilter
{
    private const string GroupName = "Cables";

    /// <summary>
    /// The option names below must equal an option's Name inside the Cables group exactly, because
    /// GetNamedOption matches them with an ordinal, case-sensitive comparison.
    /// </summary>
    private const string FirstCommCableOptionName = "SPto3RC7CommCable";

    private const string FirstCommCableHeaderOptionName = "SPto3RC7Header";

    private const string NonFirstCommCableOptionName = "3RC7to3RC7CommCable";

    private const string NonFirstCommCableHeaderOptionName = "3RC7to3RC7Header";

    private const string PowerCableHeaderOptionName = "PowerCableHeader";

    private const string WithPowerCableToggleName = "WithPowerCable";

    private readonly IProductService _productService;

    public Et200SpIlmCables(IProductService productService)
    {
        _productService = productService;
    }
    
    public void FilterItems(IProductDefinitionGraph accessoryTypeGraph,
        string catalogMlfb,
        IEnumerable<Business.ProductDefinition.Model.Structure.Group> accessoryGroups,
        Device device,
        Slot slot,
        ISolutionGraph solutionGraph)
    {
        // Only the first group with this exact name is used.
        var accessoryGroup = accessoryGroups.FirstOrDefault(item => item.Name == GroupName);
        
        if (null == accessoryGroup)
        {
            return;
        }

        // The first-ILM case returns early, so the reverse-starter hiding below never applies to
        // it.
        if (IsFirstIlmInRack(slot, solutionGraph))
        {
            ShowCableOptionsForFirstPluggedIlm(accessoryTypeGraph, accessoryGroup);
            return;
        }

        // Hiding runs before the visibility toggles and only touches article option values, not
        // the named options that are set afterwards.
        if (HasReverseStarterInPreviousSlot(slot, solutionGraph))
        {
            HideIncompatibleOptions(accessoryTypeGraph, accessoryGroup);
        }

        ShowCableOptionsForIlmAfterFirstIlm(accessoryTypeGraph, accessoryGroup);
    }

    private static void ShowCableOptionsForFirstPluggedIlm(IProductDefinitionGraph accessoryTypeGraph,
        Business.ProductDefinition.Model.Structure.Group accessoryGroup)
    {
        var firstCommCableOption = GetNamedOption(accessoryTypeGraph, accessoryGroup, FirstCommCableOptionName);

        firstCommCableOption.DefaultVisible = true;

        var firstCommCableHeaderOption =
            GetNamedOption(accessoryTypeGraph, accessoryGroup, FirstCommCableHeaderOptionName);
        firstCommCableHeaderOption.DefaultVisible = true;

        var nonFirstCommCableOption =
            GetNamedOption(accessoryTypeGraph, accessoryGroup, NonFirstCommCableOptionName);

        nonFirstCommCableOption.DefaultVisible = false;

        var nonFirstCommCableHeaderOption = GetNamedOption(accessoryTypeGraph, accessoryGroup, NonFirstCommCableHeaderOptionName);
        nonFirstCommCableHeaderOption.DefaultVisible = false;

        var powerCableHeaderOption = GetNamedOption(accessoryTypeGraph, accessoryGroup, PowerCableHeaderOptionName);
        powerCableHeaderOption.DefaultVisible = false;

        var withPowerCableToggle = GetNamedOption(accessoryTypeGraph, accessoryGroup, WithPowerCableToggleName);
        withPowerCableToggle.DefaultVisible = false;
    }

    private void HideIncompatibleOptions(IProductDefinitionGraph accessoryTypeGraph, Business.ProductDefinition.Model.Structure.Group accessoryGroup)
    {
        // Collects every article in the whole graph whose Mlfb belongs to the
        // DirectStarterOnlyCable article group; HideFromArticleLists then limits the effect to
        // values inside the given group.
        var mlfbsOfCablesToHide = accessoryTypeGraph.GetArticles().Where(a => IsDirectStarterOnlyCable(a.Mlfb))
            .Select(art => art.Mlfb).ToList();

        HideFromArticleLists(mlfbsOfCablesToHide, accessoryTypeGraph, accessoryGroup);
    }
    
    private static void HideFromArticleLists(ICollection<string> accessoryMlfbsToRemove, IProductDefinitionGraph accessoryTypeGraph,
        Business.ProductDefinition.Model.Structure.Group accessoriesGroup)
    {
        foreach (var articleOption in accessoryTypeGraph.GetOptionsFromGroup(accessoriesGroup).OfType<Business.ProductDefinition.Model.Structure.ArticleOption>())
        {
            var allArticleOptionValues = accessoryTypeGraph.GetOptionValues(articleOption)
                .OfType<Business.ProductDefinition.Model.Structure.ArticleOptionValue>()
                .ToList();

            // This is a lazy filter on the article Mlfb. Hiding a value inside the loop does not
            // change which values match, because the test reads only the Mlfb.
            var optionValuesToDisable = allArticleOptionValues
                .Where(opt => accessoryMlfbsToRemove.Contains(accessoryTypeGraph.GetArticle(opt).Mlfb));

            foreach (var disabledOptionValue in optionValuesToDisable)
            {
                DisableArticleOption(disabledOptionValue);
                
                // Recomputed after each hide, so it picks the lowest-Sorting value that is still
                // visible. For example, with values sorted 10, 20, 30 and the value at 10 hidden,
                // the value at 20 becomes the selection. If no visible value remains, this is null
                // and is still passed on.
                var defaultOption = allArticleOptionValues
                    .OrderBy(ov => ov.Sorting)
                    .FirstOrDefault(ov => ov.DefaultVisible);
                
                AccessoryTypeHelper.SelectArticleOptionValue(accessoryTypeGraph, articleOption, defaultOption, 1);
            }
        }
    }
    
    private static void DisableArticleOption(Business.ProductDefinition.Model.Structure.ArticleOptionValue articleOption)
    {
        articleOption.DefaultVisible = false;
    }

    private static void ShowCableOptionsForIlmAfterFirstIlm(IProductDefinitionGraph accessoryTypeGraph,
        Business.ProductDefinition.Model.Structure.Group accessoryGroup)
    {
        var firstCommCableOption = GetNamedOption(accessoryTypeGraph, accessoryGroup, FirstCommCableOptionName);

        firstCommCableOption.DefaultVisible = false;

        var firstCommCableHeaderOption =
            GetNamedOption(accessoryTypeGraph, accessoryGroup, FirstCommCableHeaderOptionName);

        firstCommCableHeaderOption.DefaultVisible = false;

        var nonFirstCommCableOption =
            GetNamedOption(accessoryTypeGraph, accessoryGroup, NonFirstCommCableOptionName);

        nonFirstCommCableOption.DefaultVisible = true;
        nonFirstCommCableOption.ResetUserValue(nonFirstCommCableOption.Value);

        var nonFirstCommCableHeaderOption = GetNamedOption(accessoryTypeGraph, accessoryGroup, NonFirstCommCableHeaderOptionName);
        nonFirstCommCableHeaderOption.DefaultVisible = true;

        var powerCableHeaderOption = GetNamedOption(accessoryTypeGraph, accessoryGroup, PowerCableHeaderOptionName);
        powerCableHeaderOption.DefaultVisible = true;

        var withPowerCableToggle = GetNamedOption(accessoryTypeGraph, accessoryGroup, WithPowerCableToggleName);
        withPowerCableToggle.DefaultVisible = true;
    }

    /// <summary>
    /// Returns null when no option in the group has the name. Callers set DefaultVisible on the
    /// result directly, so each named option must exist in the group.
    /// </summary>
    private static Business.ProductDefinition.Model.Structure.Option GetNamedOption(IProductDefinitionGraph accessoryTypeGraph,
        Business.ProductDefinition.Model.Structure.Group accessoryGroup, string optionName)
    {
        return accessoryTypeGraph.GetOptionsFromGroup(accessoryGroup).FirstOrDefault(option => option.Name == optionName);
    }
    
    private bool IsFirstIlmInRack(Slot slot, ISolutionGraph solutionGraph)
    {
        // True when no slot in the same rack at a lower position holds an IntelligentLinkModule.
        // The current slot's own module is not checked, and empty slots are ignored.
        return !slot.GetRack(solutionGraph).GetSlots(solutionGraph).Any(HasIlmInPreviousSlot(slot, solutionGraph));
    }

    /// <summary>
    /// Builds the per-slot predicate for IsFirstIlmInRack, capturing the reference slot and the
    /// solution graph.
    /// </summary>
    private Func<Slot, bool> HasIlmInPreviousSlot(Slot slot, ISolutionGraph solutionGraph)
    {
        return s => s.SlotPositionInRack < slot.SlotPositionInRack &&
                    s.PluggedModule(solutionGraph) is { } module &&
                    _productService.IsMemberOfArticleGroup(module.Mlfb, "IntelligentLinkModule");
    }
    
    private bool HasReverseStarterInPreviousSlot(Slot slot, ISolutionGraph solutionGraph)
    {
        // Position 0 has no predecessor, so it answers false.
        if (slot.SlotPositionInRack > 0)
        {
            // Indexes the rack's slot sequence by the predecessor's SlotPositionInRack, which
            // relies on sequence order matching slot positions. For example, a slot at position 3
            // whose predecessor is at 2 reads the third element.
            var predecessorSlot = slot.GetRack(solutionGraph).GetSlots(solutionGraph)
                .ElementAt(slot.GetPredecessorSlot(solutionGraph).SlotPositionInRack);
        
            // An empty predecessor slot counts as having no reverse starter.
            if (predecessorSlot.PluggedModule(solutionGraph) is { } module)
            {
              return _productService.IsMemberOfArticleGroup(module.Mlfb, "ReverseStarter");
            }
        }

        return false;
    }
    
    private bool IsDirectStarterOnlyCable(string catalogMlfb)
    {
        return _productService.IsMemberOfArticleGroup(catalogMlfb, "DirectStarterOnlyCable");
    }

    /// <summary>
    /// Every slot is reported as having this accessory type, and MapAccessoryMlfbs passes the list
    /// through unchanged, so all filtering happens in FilterItems.
    /// </summary>
    public bool HasAccessoriesType(string catalogMlfb, Slot slot, ISolutionGraph solutionGraph) => true;

    public IEnumerable<string> MapAccessoryMlfbs(string catalogMlfb, IEnumerable<string> accessoryMlfbs, Device device,
        Slot slot, ISolutionGraph solutionGraph) => accessoryMlfbs;
}
