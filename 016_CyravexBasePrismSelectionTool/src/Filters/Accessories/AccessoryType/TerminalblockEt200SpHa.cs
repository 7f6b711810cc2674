/*
 * Adjusts the "Terminalblock" accessory group of an ET 200SP HA slot and rewrites the terminal
 * block MLFBs offered for it, based on the modules plugged before that slot in the solution graph.
 * FilterItems changes the option graph: it sets a redundancy flag, shows or hides redundancy and
 * infeed values, and hides articles that do not fit the power bus. MapAccessoryMlfbs works on MLFB
 * strings instead. It checks the predecessor situation in a fixed order and picks one of two
 * remapping strategies, which swap terminal blocks for the nearest matching catalog member. Every
 * lookup goes through the injected IProductService, and neither entry point keeps state between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.DeviceProperties.Values;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.SpHa;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType;

internal class TerminalblockEt200SpHa : IAccessoryTypeFilter
{
    /// <summary>
    /// Name of the accessory group this filter acts on; it also serves as the article group name
    /// when candidates for remapping are looked up.
    /// </summary>
    protected const string GroupName = "Terminalblock";

    private const string InfeedModeOptionName = "Infeed";

    private const string OptionValueWithoutInfeedName = "Without";

    private const string OptionValueWithInfeedName = "With";

    private const string RedudancyOptionName = "Redundancy";

    /// <summary>
    /// The Infeed and Redundancy options reuse the same value names; a value is told apart only by
    /// the option it is read from.
    /// </summary>
    private const string OptionValueWithoutRedundancyName = "Without";

    private const string OptionValueWithRedundancyName = "With";

    private const string PreviousModuleRedundantOptionName = "PreviousModuleRedundant";

    /// <summary>
    /// Source of all article group memberships used here, such as power bus incompatibility, DSub
    /// and BaseUnitCover.
    /// </summary>
    private readonly IProductService _productService;

    public TerminalblockEt200SpHa(IProductService productService)
    {
        _productService = productService;
    }

    /// <summary>
    /// Does nothing when no group is named "Terminalblock". The infeed branch shows both infeed
    /// values and preselects "Without" only under three conditions: the predecessor holds a
    /// periphery article, it is not an infeed-reset terminal block, and the carrier module mode is
    /// not "CarrierModuleMode.Only8WideNoPowerBus". In every other case only "With" stays visible
    /// and is selected.
    /// </summary>
    public virtual void FilterItems(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb,
        IEnumerable<Group> accessoryGroups, Device device, Slot slot, ISolutionGraph solutionGraph)
    {
        var accessoryGroup = accessoryGroups.FirstOrDefault(item => item.Name == GroupName);
        if (null == accessoryGroup)
            return;
        if (IsPreviousModuleRedundant(slot, solutionGraph))
            SetPreviousModuleRedundantFlag(accessoryTypeGraph, accessoryGroup);
        if (!IsRedundancyAllowed(solutionGraph, slot))
            HideRedundancy(accessoryTypeGraph, accessoryGroup);
        if (IsAfterPeriphery(slot, solutionGraph))
        {
            if (!IsAfterInfeedReset(slot, solutionGraph) &&
                Et200SpHaHelper.GetCarrierModuleMode(device) != "CarrierModuleMode.Only8WideNoPowerBus")
                SelectWithoutInfeed(accessoryTypeGraph, accessoryGroup);
            else
                HideWithoutInfeed(accessoryTypeGraph, accessoryGroup);
        }
        else
        {
            HideWithoutInfeed(accessoryTypeGraph, accessoryGroup);
        }

        // Runs after the option logic, and whether or not a terminal block option was found,
        // because it works on every ArticleOption node in the graph and not only the group.
        HidePowerbusMlfbs(accessoryTypeGraph, device);
    }

    /// <summary>
    /// Acts only when the device's carrier module mode is in CarrierModuleMode.ModesWithPowerbus.
    /// It only ever sets DefaultVisible to false and never makes an option value visible again.
    /// </summary>
    private void HidePowerbusMlfbs(IProductDefinitionGraph accessoryTypeGraph, Device device)
    {
        var carrierModuleMode = Et200SpHaHelper.GetCarrierModuleMode(device);
        var isDeviceWithPowerbus = CarrierModuleMode.ModesWithPowerbus.Contains(carrierModuleMode);
        if (!isDeviceWithPowerbus)
            return;

        var articleOptions = accessoryTypeGraph.Nodes.OfType<ArticleOption>();

        // GetOrderedArticles gives (article, option value) pairs, so the visibility change lands
        // on the option value that stands for each article.
        var optionValues = articleOptions.SelectMany(accessoryTypeGraph.GetOrderedArticles);

        foreach (var (article, optionValue) in optionValues)
        {
            var isSupportingPowerbus = SupportsPowerbus(_productService, article.Mlfb);
            if (!isSupportingPowerbus)
                optionValue.DefaultVisible = false;
        }
    }

    /// <summary>
    /// An MLFB counts as supporting the power bus when it is not a member of the
    /// "PowerbusIncompatible" article group.
    /// </summary>
    private static bool SupportsPowerbus(IProductService productService, string mlfb)
    {
        var themPomPowerbusIncompatibilityGroup = "PowerbusIncompatible";
        var isMemberOfPowerbusIncompatibilityGroup =
            productService.IsMemberOfArticleGroup(mlfb, themPomPowerbusIncompatibilityGroup);

        return !isMemberOfPowerbusIncompatibilityGroup;
    }

    /// <summary>
    /// The flag is only switched on, never reset. When the option is missing, or is not an
    /// OptionBool, nothing changes.
    /// </summary>
    private static void SetPreviousModuleRedundantFlag(IProductDefinitionGraph accessoryTypeGraph, Group accessoryGroup)
    {
        var previousModuleRedundantFlagOption = GetPreviousModuleRedundantFlagOption(accessoryTypeGraph, accessoryGroup);
        if (null == previousModuleRedundantFlagOption)
            return;
        previousModuleRedundantFlagOption.DefaultValue = true;
    }

    private static OptionBool GetPreviousModuleRedundantFlagOption(IProductDefinitionGraph accessoryTypeGraph, Group group)
    {
        var options = accessoryTypeGraph.GetOptionsFromGroup(group);
        return options
            .FirstOrDefault(item => item.Name == PreviousModuleRedundantOptionName) as OptionBool;
    }

    /// <summary>
    /// Unlike the other predecessor lookups, this one calls GetPredecessorSlot with false. An empty
    /// predecessor slot, or a missing one, counts as not redundant.
    /// </summary>
    private bool IsPreviousModuleRedundant(Slot slot, ISolutionGraph solutionGraph)
    {
        var predeccesorSlot = slot.GetPredecessorSlot(solutionGraph, false);
        if (null == predeccesorSlot)
            return false;

        var predecessorModule = predeccesorSlot.PluggedModule(solutionGraph);
        if (null == predecessorModule)
            return false;

        return Et200SpHaHelper.IsModuleRightHalfOfRedundantPair(_productService, solutionGraph, predecessorModule);
    }

    /// <summary>
    /// Returns an empty list when there is no predecessor slot, so the Any checks built on it are
    /// then false.
    /// </summary>
    private static IEnumerable<Article> GetArticlesOfPredecessorSlot(Slot slot, ISolutionGraph solutionGraph)
    {
        var predecessorSlot = slot.GetPredecessorSlot(solutionGraph, true);
        var predecessorArticles = null == predecessorSlot
            ? new List<Article>()
            : predecessorSlot.GetArticlesAll(solutionGraph, false);

        return predecessorArticles;
    }

    /// <summary>
    /// Candidates are the "Terminalblock" members that pass the predicate. MinBy returns the first
    /// candidate with the smallest HammingDistance to mlfb, or null when none pass.
    /// </summary>
    private string? GetClosestTerminalblock(string mlfb, Func<string, bool> predicate)
    {
        var terminalblockCandidates = _productService.GetArticleGroupMembers("ET200_SP_HA", EditionsFilterMode.Use, GroupName).Where(predicate);
        return terminalblockCandidates.MinBy(t => t.HammingDistance(mlfb));
    }

    private static OptionList? GetInfeedOption(IProductDefinitionGraph accessoryTypeGraph, Group accessoryGroup)
    {
        var options = accessoryTypeGraph.GetOptionsFromGroup(accessoryGroup);
        return options
            .FirstOrDefault(item => item.Name == InfeedModeOptionName) as OptionList;
    }

    /// <summary>
    /// Returns null when the option is null, so a missing Infeed or Redundancy option flows through
    /// the wrappers below as missing values.
    /// </summary>
    private static OptionListValue? GetOptionValue(IProductDefinitionGraph accessoryTypeGraph, OptionList option, string optionValueName)
    {
        if (null == option)
            return null;
        var optionValues = accessoryTypeGraph.GetOptionListValuesFromOption(option);
        var optionValue =
            optionValues.FirstOrDefault(item => item.Name == optionValueName);
        return optionValue;
    }

    private static OptionList? GetRedundancyOption(IProductDefinitionGraph accessoryTypeGraph, Group accessoryGroup)
    {
        var options = accessoryTypeGraph.GetOptionsFromGroup(accessoryGroup);
        return options
            .FirstOrDefault(item => item.Name == RedudancyOptionName) as OptionList;
    }

    private static OptionListValue? GetWithInfeedOptionValue(IProductDefinitionGraph accessoryTypeGraph,
        OptionList? infeedOption)
    {
        return GetOptionValue(accessoryTypeGraph, infeedOption, OptionValueWithInfeedName);
    }

    private static OptionListValue? GetWithoutInfeedOptionValue(IProductDefinitionGraph accessoryTypeGraph,
        OptionList? infeedOption)
    {
        return GetOptionValue(accessoryTypeGraph, infeedOption, OptionValueWithoutInfeedName);
    }

    private static OptionListValue? GetWithoutRedundancyOptionValue(IProductDefinitionGraph accessoryTypeGraph,
        OptionList redundancyOption)
    {
        return GetOptionValue(accessoryTypeGraph, redundancyOption, OptionValueWithoutRedundancyName);
    }

    private static OptionListValue? GetWithRedundancyOptionValue(IProductDefinitionGraph accessoryTypeGraph,
        OptionList? redundancyOption)
    {
        return GetOptionValue(accessoryTypeGraph, redundancyOption, OptionValueWithRedundancyName);
    }

    /// <summary>
    /// Reports true for every slot, so this filter always takes part.
    /// </summary>
    public bool HasAccessoriesType(string catalogMlfb, Slot slot, ISolutionGraph solutionGraph)
    {
        return true;
    }

    /// <summary>
    /// When the option or either value is missing, the method leaves the graph unchanged. Otherwise
    /// it forces "Without" redundancy: that value is made visible and selected, and "With" is
    /// hidden.
    /// </summary>
    private static void HideRedundancy(IProductDefinitionGraph accessoryTypeGraph, Group accessoryGroup)
    {
        var redundancyOption = GetRedundancyOption(accessoryTypeGraph, accessoryGroup);
        var optionValueWithRedundancy = GetWithRedundancyOptionValue(accessoryTypeGraph, redundancyOption);
        var optionValueWithoutRedundancy = GetWithoutRedundancyOptionValue(accessoryTypeGraph, redundancyOption);
        if (null == optionValueWithRedundancy || null == optionValueWithoutRedundancy)
            return;

        optionValueWithoutRedundancy.DefaultVisible = true;
        optionValueWithRedundancy.DefaultVisible = false;

        AccessoryTypeHelper.SelectListValue(accessoryTypeGraph, redundancyOption, optionValueWithoutRedundancy);
    }

    /// <summary>
    /// Makes "With" infeed the only visible value and selects it. The method is skipped when either
    /// value cannot be found.
    /// </summary>
    private static void HideWithoutInfeed(IProductDefinitionGraph accessoryTypeGraph, Group accessoryGroup)
    {
        var infeedOption = GetInfeedOption(accessoryTypeGraph, accessoryGroup);
        var optionValueWithInfeed = GetWithInfeedOptionValue(accessoryTypeGraph, infeedOption);
        var optionValueWithoutInfeed = GetWithoutInfeedOptionValue(accessoryTypeGraph, infeedOption);
        if (null == optionValueWithInfeed || null == optionValueWithoutInfeed)
            return;

        optionValueWithoutInfeed.DefaultVisible = false;
        optionValueWithInfeed.DefaultVisible = true;

        AccessoryTypeHelper.SelectListValue(accessoryTypeGraph, infeedOption, optionValueWithInfeed);
    }

    private bool IsAfterInterfaceModule(Slot slot, ISolutionGraph solutionGraph)
    {
        var predecessorArticles = GetArticlesOfPredecessorSlot(slot, solutionGraph);

        var isAfterInterfaceModule =
            predecessorArticles.Any(article => Et200SpHaHelper.IsInterfaceModule(_productService, article.Mlfb));
        return isAfterInterfaceModule;
    }

    private bool IsAfterPeriphery(Slot slot, ISolutionGraph solutionGraph)
    {
        var predecessorArticles = GetArticlesOfPredecessorSlot(slot, solutionGraph);

        var isAfterPeriphery = predecessorArticles.Any(article => Et200SpHaHelper.IsPeriphery(_productService, article.Mlfb));
        return isAfterPeriphery;
    }

    /// <summary>
    /// When the direct predecessor holds the right half of a redundant pair, the method steps one
    /// more slot back. The infeed-reset check then looks at the slot before the pair.
    /// </summary>
    private bool IsAfterInfeedReset(Slot slot, ISolutionGraph solutionGraph)
    {
        var predecessorSlot = slot.GetPredecessorSlot(solutionGraph, true);
        if (predecessorSlot is null) return false;

        var predecessorArticles = predecessorSlot.GetArticlesAll(solutionGraph, false).ToList();

        // test if right half of redundancy pair
        if (predecessorArticles.Any(article => Et200SpHaHelper.IsRightHalf(_productService, article)))
        {
            predecessorSlot = predecessorSlot.GetPredecessorSlot(solutionGraph, true);
            if (predecessorSlot is null)
                return false;
            predecessorArticles = predecessorSlot.GetArticlesAll(solutionGraph, false).ToList();
        }

        var isAfterInfeedReset =
            predecessorArticles.Any(article => Et200SpHaHelper.IsTerminalblockWithInfeedReset(_productService, article.Mlfb));
        return isAfterInfeedReset;
    }

    /// <summary>
    /// Redundancy is allowed only at even positions within the periphery slots of the rack, ordered
    /// by position. For example, with periphery slots at positions 3, 4, 5 and 6, the slot at 5 has
    /// index 2 and is allowed, while the slot at 4 has index 1 and is not. A slot missing from the
    /// list gets IndexOf -1, and -1 % 2 is -1, so redundancy is not allowed.
    /// </summary>
    private static bool IsRedundancyAllowed(ISolutionGraph graph, Slot slot)
    {
        var rackParent = graph.GetParent<Rack>(slot);
        var slotPositions = rackParent.GetSlots(graph, false)
                                .Where(Et200SpHaHelper.IsPeripheryModuleSlot)
                                .OrderBy(s => s.SlotPositionInRack).ToList();
        return slotPositions.IndexOf(slot) % 2 == 0;
    }

    /// <summary>
    /// The checks run in order and the first match decides. Four cases use the interface-module
    /// mapping: after an interface module, after a valve terminal or BU cover, when the redundancy
    /// type changes, or when the predecessor terminal block is DSub. After a with-infeed
    /// predecessor, or when several MLFBs include a with-infeed one, the with-infeed mapping
    /// applies. Otherwise the list is returned unchanged.
    /// </summary>
    public IEnumerable<string> MapAccessoryMlfbs(string catalogMlfb, IEnumerable<string> accessoryMlfbs,
        Device device, Slot slot, ISolutionGraph solutionGraph)
    {
        // The input is read into a list once, so later checks and mappings do not enumerate the
        // caller's sequence again.
        var accessoryMlfbList = accessoryMlfbs.ToList();

        var isAfterInterfaceModule = IsAfterInterfaceModule(slot, solutionGraph);
        var carrierModuleMode = Et200SpHaHelper.GetCarrierModuleMode(device);

        if (isAfterInterfaceModule)
            return MapAccessoryMlfbsAfterInterfaceModule(accessoryMlfbList);
        
        if (IsAfterNonHaModule(slot, solutionGraph))
            return MapAccessoryMlfbsAfterInterfaceModule(accessoryMlfbList);
        
        var peripheryPredecessorAccessories = GetPeripheryPredecessorAccessories(solutionGraph, slot).ToList();
        // Only the first terminal block in the offered MLFBs is compared with the predecessor's.
        // It stays null when none is offered.
        var terminalBlock = accessoryMlfbList.FirstOrDefault(mlfb => Et200SpHaHelper.IsTerminalblock(_productService, mlfb));
        var predecessorTerminalBlock =
            peripheryPredecessorAccessories.FirstOrDefault(a => Et200SpHaHelper.IsTerminalblock(_productService, a.Mlfb))?.Mlfb;

        if (IsDifferentRedundancyType(terminalBlock, predecessorTerminalBlock, solutionGraph))
            return MapAccessoryMlfbsAfterInterfaceModule(accessoryMlfbList);


        if (IsDSubTerminalBlock(_productService, predecessorTerminalBlock))
            return MapAccessoryMlfbsAfterInterfaceModule(accessoryMlfbList);

        if (peripheryPredecessorAccessories.Any(a => Et200SpHaHelper.IsTerminalblockWithInfeed(_productService, a.Mlfb)))
            return MapAccessoryMlfbsAfterWithInfeed(accessoryMlfbList, carrierModuleMode);

        // Applies only when more than one MLFB is offered. A single with-infeed MLFB with no
        // with-infeed predecessor passes through unchanged.
        if (accessoryMlfbList.Count > 1 &&
            accessoryMlfbList.Any(mlfb => Et200SpHaHelper.IsWithInfeed(_productService, mlfb)))
            return MapAccessoryMlfbsAfterWithInfeed(accessoryMlfbList, carrierModuleMode);

        return accessoryMlfbList;
    }

    private static bool IsDSubTerminalBlock(IProductService productService, string? predecessorTerminalBlock)
    {
        return productService.IsMemberOfArticleGroup(predecessorTerminalBlock, "DSub");
    }

    /// <summary>
    /// Uses the nearest plugged module to the left, even past empty slots, and matches valve
    /// terminals and "BaseUnitCover" members.
    /// </summary>
    private bool IsAfterNonHaModule(Slot slot, ISolutionGraph solutionGraph)
    {
        var module = GetPreviouslyPluggedModule(slot, solutionGraph);

        return module != null &&
               (Et200SpHaHelper.IsValveTerminal(_productService, module.Mlfb) ||
                IsBuCover(module));

        bool IsBuCover(IArticle module)
        {
            return _productService.IsMemberOfArticleGroup(module.Mlfb, "BaseUnitCover");
        }
    }

    /// <summary>
    /// Looks at every slot of the rack with a lower position, nearest first, and returns the first
    /// one that has a module. Returns null when none is plugged.
    /// </summary>
    private Module? GetPreviouslyPluggedModule(Slot slot, ISolutionGraph solutionGraph)
    {
        return slot.GetRack(solutionGraph)
            .GetSlots(solutionGraph, false)
            .Where(s => s.SlotPositionInRack < slot.SlotPositionInRack)
            .OrderByDescending(s => s.SlotPositionInRack)
            .Select(solutionGraph.GetModule)
            .FirstOrDefault(m => m != null);
    }

    /// <summary>
    /// A missing terminal block on either side never counts as a difference. Only a mismatch
    /// between the two IsRedundant results does.
    /// </summary>
    private bool IsDifferentRedundancyType(string? terminalBlock, string? predecessorTerminalBlock, ISolutionGraph solutionGraph)
    {
        if (predecessorTerminalBlock is null || terminalBlock is null)
            return false;
        var isRedundantCurrent = Et200SpHaHelper.IsRedundant(_productService, terminalBlock);
        var isRedundantPrevious = Et200SpHaHelper.IsRedundant(_productService, predecessorTerminalBlock);
        return isRedundantCurrent != isRedundantPrevious;
    }

    /// <summary>
    /// Looks back at most two slots. Each slot must hold a periphery article. The articles of the
    /// first slot that has a real terminal block (one that is not a dummy module) are returned. The
    /// second slot back is tried only when the first holds periphery but no such terminal block. An
    /// empty result means no periphery terminal block was found.
    /// </summary>
    private IEnumerable<Article> GetPeripheryPredecessorAccessories(ISolutionGraph graph, Slot slot)
    {
        var predecessorSlot = slot.GetPredecessorSlot(graph, true);

        if (null == predecessorSlot)
            return Enumerable.Empty<Article>();

        var predecessorAccessories = predecessorSlot.GetArticlesAll(graph, false).ToList();

        if (!predecessorAccessories.Any(a => Et200SpHaHelper.IsPeriphery(_productService, a.Mlfb)))
            return Enumerable.Empty<Article>();

        if (predecessorAccessories.Any(a => Et200SpHaHelper.IsTerminalblock(_productService, a.Mlfb) &&
                                            !Et200SpHaHelper.IsDummyModule(_productService, a)))
            return predecessorAccessories;

        var nextRedundantPredecessorSlot = predecessorSlot.GetPredecessorSlot(graph, true);

        if (null == nextRedundantPredecessorSlot)
            return Enumerable.Empty<Article>();

        var nextRedundantPredecessorAccessories = nextRedundantPredecessorSlot.GetArticlesAll(graph, false).ToList();

        if (!nextRedundantPredecessorAccessories.Any(a => Et200SpHaHelper.IsPeriphery(_productService, a.Mlfb)))
            return Enumerable.Empty<Article>();

        if (nextRedundantPredecessorAccessories.Any(a => Et200SpHaHelper.IsTerminalblock(_productService, a.Mlfb) &&
                                                         !Et200SpHaHelper.IsDummyModule(_productService, a)))
            return nextRedundantPredecessorAccessories;

        return Enumerable.Empty<Article>();
    }

    /// <summary>
    /// Three tiers, first non-empty wins. First, the with-infeed terminal blocks already offered.
    /// Second, without-infeed terminal blocks remapped to their nearest with-infeed candidate.
    /// Last, the input unchanged. The first two tiers return terminal blocks only, so other MLFBs
    /// in the input are dropped there.
    /// </summary>
    private IEnumerable<string> MapAccessoryMlfbsAfterInterfaceModule(IEnumerable<string> accessoryMlfbs)
    {
        var accessoryMlfbList = accessoryMlfbs.ToList();
        var terminalblocksOnly = accessoryMlfbList.Where(mlfb => Et200SpHaHelper.IsTerminalblock(_productService, mlfb)).ToList();

        // terminalblock with infeed
        var terminalblocksWithInfeed = terminalblocksOnly
            .Where(mlfb => Et200SpHaHelper.IsWithInfeed(_productService, mlfb)).ToList();
        if (terminalblocksWithInfeed.Any())
            return terminalblocksWithInfeed;

        // terminalblock without infeed
        var remappedTerminalblocks = terminalblocksOnly
            .Where(mlfb => Et200SpHaHelper.IsWithoutInfeed(_productService, mlfb))
            .Select(mlfb => GetClosestTerminalblock(
                mlfb,
                t => Et200SpHaHelper.IsWithInfeed(_productService, t))
            ).OfType<string>().ToList();
        // Null entries are dropped when no active with-infeed candidate exists, because MinBy
        // returns null on an empty sequence of strings.
        if (remappedTerminalblocks.Any())
            return remappedTerminalblocks;

        // fallback - return given accessory mlfbs
        return accessoryMlfbList;
    }

    /// <summary>
    /// An iterator, so the product lookups run only when the caller enumerates the result, and
    /// again on each enumeration. MLFBs that are not terminal blocks pass through as they are.
    /// </summary>
    private IEnumerable<string> MapAccessoryMlfbsAfterWithInfeed(IEnumerable<string> accessoryMlfbs, string carrierModuleMode)
    {
        foreach (var mlfb in accessoryMlfbs)
            if (!Et200SpHaHelper.IsTerminalblock(_productService, mlfb))
            {
                yield return mlfb;
            }
            else
            {
                if (Et200SpHaHelper.IsWithInfeed(_productService, mlfb))
                {
                    string? closestWithInfeedMlfb;

                    // In "CarrierModuleMode.Only8WideNoPowerBus" mode the replacement stays a
                    // with-infeed terminal block. In any other mode the nearest without-infeed
                    // terminal block is chosen instead.
                    if (carrierModuleMode == "CarrierModuleMode.Only8WideNoPowerBus")
                    {
                        closestWithInfeedMlfb = GetClosestTerminalblock(mlfb,
                            t => Et200SpHaHelper.IsWithInfeed(_productService, t)
                        );
                    }
                    else
                    {
                        closestWithInfeedMlfb = GetClosestTerminalblock(mlfb,
                            t => Et200SpHaHelper.IsWithoutInfeed(_productService, t)
                        );
                    }
                    // Keeps the original MLFB when no candidate matched the predicate.
                    yield return closestWithInfeedMlfb ?? mlfb;
                }
            }
    }

    /// <summary>
    /// Unlike HideWithoutInfeed, this keeps both infeed values visible so the user can still choose
    /// "With", but preselects "Without".
    /// </summary>
    private static void SelectWithoutInfeed(IProductDefinitionGraph accessoryTypeGraph, Group accessoryGroup)
    {
        var infeedOption = GetInfeedOption(accessoryTypeGraph, accessoryGroup);
        var optionValueWithInfeed = GetWithInfeedOptionValue(accessoryTypeGraph, infeedOption);
        var optionValueWithoutInfeed = GetWithoutInfeedOptionValue(accessoryTypeGraph, infeedOption);
        if (null == optionValueWithInfeed || null == optionValueWithoutInfeed)
            return;

        optionValueWithoutInfeed.DefaultVisible = true;
        optionValueWithInfeed.DefaultVisible = true;

        AccessoryTypeHelper.SelectListValue(accessoryTypeGraph, infeedOption, optionValueWithoutInfeed);
    }
}
