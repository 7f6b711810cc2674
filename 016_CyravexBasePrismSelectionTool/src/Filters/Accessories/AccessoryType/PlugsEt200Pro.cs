/*
 * Decides which ET200pro plug options an accessory placeholder offers, based on the modules to the
 * left of the slot. FilterItems runs three position checks in a fixed order, and the first check
 * that applies switches the PlugSet mode list to infeed and hides the bridge value.
 * MapAccessoryMlfbs works separately: when the preceding 400V module already carries a supply
 * plug, it replaces the offered articles with a single bridge plug article. HasAccessoriesType
 * always reports true, so this filter takes part for every slot.
 */
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType;

/// <summary>
/// Filter class for the et200pro plugs dropdown accessory list filter.
/// </summary>
[CalculationNodeRelation("9c7f253b-9961-4356-a07c-fef6159d54c6", RelationTypes.AccessoryTypeToPlaceholderFilter)]
public class PlugsEt200Pro : IAccessoryTypeFilter
{
    /// <summary>
    /// Used for article-group membership lookups and handed to the ET200pro load-group
    /// calculations.
    /// </summary>
    private readonly IProductService _productService;

    /// <summary>
    /// The name of the plug set 'group'
    /// </summary>
    public const string PlugSetGroupName = "PlugSet";

    /// <summary>
    /// The name of the plug set modus.
    /// </summary>
    public const string PlugSetModus = "PlugSetModus";

    /// <summary>
    /// The name of the plug set infeed value.
    /// </summary>
    public const string PlugSetInfeed = "PlugSetInfeed";

    /// <summary>
    /// The name of the plug set bridge value.
    /// </summary>
    public const string PlugSetBridge = "PlugSetBridge";

    /// <summary>
    /// This is the only article MapAccessoryMlfbs returns when the left neighbour is a 400V module
    /// that already has a supply plug.
    /// </summary>
    private const string BridgePlug = "3RK1922-2BQ00";

    /// <summary>
    /// Initializes a new instance of the <see cref="PlugsEt200Pro"/> class.
    /// </summary>
    /// <param name="productService">The product service.</param>
    public PlugsEt200Pro(IProductService productService)
    {
        _productService = productService;
    }

    /// <summary>
    /// Returns false and leaves the graph untouched unless the calculation reports the 400V load
    /// group full for this slot and catalog article; otherwise it forces infeed only and returns
    /// true.
    /// </summary>
    private bool PositionAfterLoadGroupFull(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<global::Cyravex.Business.ProductDefinition.Model.Structure.Group>
        accessoryGroups,
        Device device, Slot slot, string? catalogMlfb, ISolutionGraph solutionGraph)
    {
        if (!CalculationServiceEt200Pro.CalculateLoadGroup400VIsFull(device, solutionGraph, slot, catalogMlfb, _productService))
        {
            return false;
        }


        SetInfeedOnly(accessoryTypeGraph, accessoryGroups);
        return true;
    }

    /// <summary>
    /// Returns true only after forcing infeed, when the left neighbour is a module outside the
    /// Module400V group. An empty predecessor slot returns false, so the later checks in
    /// FilterItems still run.
    /// </summary>
    private bool PositionAfterNon400VModule(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<global::Cyravex.Business.ProductDefinition.Model.Structure.Group>
        accessoryGroups, Slot slot, ISolutionGraph solutionGraph)
    {
        // Falls word aan de linkerkant geen 400V module, aan de rechterkant alleen infeed plug

        Slot? predecessorSlot = slot.GetPredecessorSlot(solutionGraph, true);

        if (null == predecessorSlot)
        {
            // Because this check runs first in FilterItems, a slot without a predecessor aborts
            // the whole filter before either other check is tried.
            throw new AccessoryGroupFilterException("current slot has no predecessor slot.");
        }

        Module? preModule = predecessorSlot.PluggedModule(solutionGraph);

        if (null == preModule)
        {
            return false;
        }

        if (_productService.IsMemberOfArticleGroup(preModule.Mlfb, "Module400V"))
        {
            return false;
        }

        SetInfeedOnly(accessoryTypeGraph, accessoryGroups);

        return true;
    }

    /// <summary>
    /// Used only by MapAccessoryMlfbs, and it reports every missing piece as false instead of
    /// throwing. A slot needs a 400V module to its left whose accessories include at least one
    /// SupplyPlug article.
    /// </summary>
    private bool PreviousSlotHas400VModuleWithSupply(Slot slot, ISolutionGraph solutionGraph)
    {
        Slot? predecessorSlot = slot.GetPredecessorSlot(solutionGraph, true);

        if (null == predecessorSlot)
        {
            return false;
        }

        Module? preModule = predecessorSlot.PluggedModule(solutionGraph);

        if (null == preModule)
        {
            return false;
        }

        if (!_productService.IsMemberOfArticleGroup(preModule.Mlfb, "Module400V"))
        {
            return false;
        }

        List<Accessory> accessories = preModule.GetAccessories(solutionGraph).ToList();

        if (!accessories.Any())
        {
            return false;
        }

        Accessory? supplyPlug = accessories.FirstOrDefault(accessory =>
            _productService.IsMemberOfArticleGroup(accessory.Mlfb, "SupplyPlug"));

        return null != supplyPlug;
    }

    /// <summary>
    /// Applies only to RepairSwitch or FrequencyConverter articles whose left neighbour belongs to
    /// a 400V load group. That neighbour must be a disconnection module itself, or the group must
    /// hold one at a lower rack position. Example: disconnection module at 2, other module at 3,
    /// new article at 4; the predecessor is at 3 and 2 &lt; 3, so only infeed is offered.
    /// </summary>
    private bool RepairSwitchOrFrequencyConverterAfterDisconnectionModule(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<global::Cyravex.Business.ProductDefinition.Model.Structure.Group>
        accessoryGroups,
        Device device, Slot slot, string? catalogMlfb, ISolutionGraph solutionGraph)
    {
        // A null catalog article throws here, but only after both earlier checks in FilterItems
        // have returned false.
        ArgumentNullException.ThrowIfNull(catalogMlfb);

        if (!_productService.IsMemberOfArticleGroup(catalogMlfb, "RepairSwitch") &&
            !_productService.IsMemberOfArticleGroup(catalogMlfb, "FrequencyConverter"))
        {
            return false;
        }


        Slot? predecessorSlot = slot.GetPredecessorSlot(solutionGraph, true);

        if (null == predecessorSlot)
        {
            throw new AccessoryGroupFilterException("current slot has no predecessor slot.");
        }

        Module? preModule = predecessorSlot.PluggedModule(solutionGraph);

        if (null == preModule)
        {
            return false;
        }

        // Takes the first 400V load group whose module list contains the predecessor module; if no
        // group contains it, the rule does not apply.
        LoadGroupModule? modulesOfLoadGroup = CalculationServiceEt200Pro
            .GetLoadGroups400V(device, solutionGraph, _productService)
            .FirstOrDefault(g => g.Modules.Contains(preModule));

        if (modulesOfLoadGroup is null)
        {
            return false;
        }

        bool isAfterDisconnectionModule = _productService.IsMemberOfArticleGroup(preModule.Mlfb, "DisconnectionModule");

        if (!isAfterDisconnectionModule)
        {
            // Only disconnection modules positioned before the predecessor count; one placed after
            // it within the same group does not qualify.
            isAfterDisconnectionModule = modulesOfLoadGroup.Modules.Any(m =>
                _productService.IsMemberOfArticleGroup(m.Mlfb, "DisconnectionModule") &&
                m.GetSlotIncoming(solutionGraph).SlotPositionInRack <
                preModule.GetSlotIncoming(solutionGraph).SlotPositionInRack);
        }

        if (!isAfterDisconnectionModule)
        {
            return false;
        }

        SetInfeedOnly(accessoryTypeGraph, accessoryGroups);

        return true;
    }

    /// <summary>
    /// Walks the PlugSet group, then the PlugSetModus option list, then its infeed and bridge
    /// values. If any step is missing, it returns without changing anything, so no visibility is
    /// altered unless both values exist.
    /// </summary>
    private void SetInfeedOnly(IProductDefinitionGraph accessoryTypeGraph,
        IEnumerable<global::Cyravex.Business.ProductDefinition.Model.Structure.Group> accessoryGroups)
    {
        var plugsGroupIndication =
            accessoryGroups.FirstOrDefault(item => item.Name == PlugSetGroupName);

        if (null == plugsGroupIndication)
        {
            return;
        }

        Option? plugSetIndication = accessoryTypeGraph
            .GetOptionsFromGroup(plugsGroupIndication)
            .FirstOrDefault(item => item.Name == PlugSetModus) as OptionList;

        if (null == plugSetIndication)
        {
            return;
        }

        OptionListValue? plugSetInfeed
            = accessoryTypeGraph.GetOptionListValuesFromOption((OptionList)plugSetIndication)
                .FirstOrDefault(item => item.Name == PlugSetInfeed);

        if (null == plugSetInfeed)
        {
            return;
        }

        OptionListValue? plugBridge =
            accessoryTypeGraph.GetOptionListValuesFromOption((OptionList)plugSetIndication)
                    .FirstOrDefault(item => item.Name == PlugSetBridge);

        if (null == plugBridge)
        {
            return;
        }

        // Hides the bridge value and shows the infeed value before infeed is selected as the
        // current list value.
        plugBridge.DefaultVisible = false;
        plugSetInfeed.DefaultVisible = true;

        AccessoryTypeHelper.SelectListValue(accessoryTypeGraph, (OptionList)plugSetIndication, plugSetInfeed);
    }

    /// <inheritdoc />
    public void FilterItems(IProductDefinitionGraph accessoryTypeGraph,
        string? catalogMlfb,
        IEnumerable<global::Cyravex.Business.ProductDefinition.Model.Structure.Group> accessoryGroups,
        Device device, Slot slot, ISolutionGraph solutionGraph)
    {
        // Reuses the list when the caller already passed one, so the group sequence is not
        // enumerated again by each of the three checks.
        List<global::Cyravex.Business.ProductDefinition.Model.Structure.Group> groups =
            accessoryGroups as List<global::Cyravex.Business.ProductDefinition.Model.Structure.Group> ?? accessoryGroups.ToList();

        // The first check that returns true ends filtering; the result of the last check is
        // ignored because nothing follows it.
        if (PositionAfterNon400VModule(accessoryTypeGraph, groups, slot, solutionGraph))
        {
            return;
        }

        if (PositionAfterLoadGroupFull(accessoryTypeGraph, groups, device, slot, catalogMlfb, solutionGraph))
        {
            return;
        }

        RepairSwitchOrFrequencyConverterAfterDisconnectionModule(accessoryTypeGraph, groups, device, slot, catalogMlfb, solutionGraph);
    }

    /// <inheritdoc />
    public IEnumerable<string> MapAccessoryMlfbs(string? catalogMlfb, IEnumerable<string> accessoryMlfbs, Device device, Slot slot, ISolutionGraph solutionGraph)
    {
        if (!PreviousSlotHas400VModuleWithSupply(slot, solutionGraph))
        {
            // Without a supplied 400V neighbour, the caller's article list passes through
            // unchanged.
            return accessoryMlfbs;
        }

        // The whole offered list is replaced rather than filtered, so the bridge plug becomes the
        // single choice even if it was not in the input.
        IEnumerable<string> mapped = new List<string>() { BridgePlug };

        return mapped;
    }

    /// <inheritdoc />
    public bool HasAccessoriesType(string? catalogMlfb, Slot slot, ISolutionGraph solutionGraph) => true;
}
