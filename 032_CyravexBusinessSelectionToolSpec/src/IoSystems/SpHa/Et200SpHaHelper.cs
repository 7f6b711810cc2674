/*
 * Rules for the ET200_SP_HA device type: the default sum current, rack creation with 58 slots, and
 * predicates that classify articles by catalog group or property. The group predicates feed the
 * pair checks. An interface module is the right half of a redundant pair when its predecessor slot
 * holds another interface module. A periphery module is one when its terminal block is a multipart
 * pseudo article and the predecessor's terminal block is redundant. ReorderSlots shifts plugged
 * modules one slot to the right, and the terminal block lookups swap an article for a catalog
 * variant with or without infeed.
 */
using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Text;

namespace Cyravex.Business.SelectionTool.Specific.IoSystems.SpHa;

public static class Et200SpHaHelper
{
    /// <summary>
    /// Halves the maximum and subtracts one ampere, then converts to amperes and applies Round(1);
    /// for example 16 A gives 8 A minus 1 A, that is 7 A, and 9 A gives 3.5 A before rounding.
    /// </summary>
    public static ValueWithUnit CalculateDefaultSumCurrent(ValueWithUnit maxSumCurrent)
    {
        var minusOneAmpere = ValueWithUnit.Create(-1, Unit.Ampere);
        var defaultValue = (maxSumCurrent / ValueWithUnit.Create(2, Unit.Number) + minusOneAmpere)
                           .AsUnit(Unit.Ampere)
                           .Round(1);
        return defaultValue;
    }

    /// <summary>
    /// Returns without creating anything when the catalog has no type R article for the device
    /// type; otherwise the rack gets RackLength Auto and then its slots.
    /// </summary>
    public static void CreateRack(IProductService productService, ISolutionGraph graph, Device device)
    {
        var mlfb = GetRackMlfb(productService);
        if (mlfb is null)
            return;

        var rack = graph.CreateRack(device, mlfb);
        rack.AddProperty("RackLength", "Auto");

        CreateSlots(graph, rack);
    }

    /// <summary>
    /// Leaves a rack that already has slots unchanged and returns false; otherwise creates 58 slots
    /// named 0 to 57 and reports whether the graph created any.
    /// </summary>
    public static bool CreateSlots(ISolutionGraph solutionGraph, Rack rack)
    {
        if (rack.GetSlots(solutionGraph).Any())
            return false;
      
        var slotNames = Enumerable.Range(0, 58)
                                  .Select(n => n.ToString(CultureInfo.InvariantCulture));
      
        var slots    = solutionGraph.CreateSlots(rack, slotNames).ToList();
        var anyAdded = slots.Any();
        return anyAdded;
    }

    public static Accessory? GetCarrierModule(ISolutionGraph solutionGraph,
                                              IProductService productService,
                                              Module          module)
    {
        return solutionGraph.GetAccessories(module)
                            .ToList()
                            .FirstOrDefault(a => IsCarrierModule(productService, a));
    }

    /// <summary>
    /// Null when the device property is missing or is not a string.
    /// </summary>
    public static string? GetCarrierModuleMode(Device device)
    {
        return device.GetProperty("CarrierModuleMode") as string;
    }

    private static ValueWithUnit? GetLength(IProductService productService, string mlfb)
    {
        return productService.GetArticlePropertyValue(mlfb, "LengthUsable");
    }

    /// <summary>
    /// Picks the type R article with the lowest LengthUsable value among the device type's
    /// articles, or null when there is none.
    /// </summary>
    private static string? GetRackMlfb(IProductService productService)
    {
        return productService.GetArticlesForDeviceType("ET200_SP_HA", false, EditionsFilterMode.Use)
                             .Where(a => productService.GetArticleType(a) == "R")
                             .OrderBy(mlfb => GetLength(productService, mlfb))
                             .FirstOrDefault();
    }

    public static bool IsCarrierModule(IProductService productService, Article article)
    {
        return IsMemberOfArticleGroup(productService, article.Mlfb, "CarrierModule");
    }

    public static bool IsDummyModule(IProductService productService, Article article)
    {
        return IsMemberOfArticleGroup(productService, article.Mlfb, "PseudoArticle");
    }

    public static bool IsExModule(IProductService productService, string? mlfb)
    {
        return IsMemberOfArticleGroup(productService, mlfb, "ExModule");
    }

    public static bool IsHaModule(IProductService  productService,
                                  string?          mlfb)
    {
        return IsMemberOfArticleGroup(productService, mlfb, "ET200SPHAModule");
    }

    public static bool IsSpModule(IProductService  productService,
                                  string? mlfb)
    {
        return IsMemberOfArticleGroup(productService, mlfb, "ET200SPModule");
    }

    public static bool IsImCarrierModule(IProductService productService, Article article)
    {
        return IsMemberOfArticleGroup(productService, article.Mlfb, "ImCarrierModule");
    }

    public static bool IsInterfaceModule(IProductService productService, string? mlfb)
    {
        return IsMemberOfArticleGroup(productService, mlfb, "Interfacemodule");
    }

    public static bool IsInterfaceModuleCover(IProductService productService, string? mlfb)
    {
        return IsMemberOfArticleGroup(productService, mlfb, "InterfacemoduleCover");
    }

    /// <summary>
    /// Positions 0 and 1 are the interface module positions; IsPeripheryModuleSlot returns the
    /// opposite answer for every position.
    /// </summary>
    public static bool IsInterfaceModuleSlot(Slot slot) // pos starts at 0
    {
        return slot.SlotPositionInRack is 0 or 1;
    }

    /// <summary>
    /// A null article number gives false without querying the product service; predicates that go
    /// through this helper inherit that null check.
    /// </summary>
    public static bool IsMemberOfArticleGroup(IProductService productService, string? mlfb, string groupName)
    {
        return mlfb is not null && productService.IsMemberOfArticleGroup(mlfb, groupName);
    }

    public static bool IsMultipart(IProductService productService, Article? article)
    {
        return  article != null
                && IsMemberOfArticleGroup(productService, article.Mlfb, "Multipart");
    }

    /// <summary>
    /// Electronic modules and terminal block covers count as periphery unless the article is also
    /// in the ValveTerminal group.
    /// </summary>
    public static bool IsPeriphery(IProductService productService, string? mlfb)
    {
        return ( IsMemberOfArticleGroup(productService, mlfb, "ElectronicModule")
                 || IsMemberOfArticleGroup(productService, mlfb, "TerminalblockCover")
               )
               && !IsValveTerminal(productService, mlfb);
    }

    public static bool IsValveTerminal(IProductService productService, string? mlfb)
    {
        return productService.IsMemberOfArticleGroup(mlfb, "ValveTerminal");
    }

    public static bool IsMotorstarter(IProductService productService, string? mlfb)
    {
        return productService.IsMemberOfArticleGroup(mlfb, "MotorStarter");
    }

    public static bool IsPeripheryCarrierModule(IProductService productService, Article article)
    {
        return IsMemberOfArticleGroup(productService, article.Mlfb, "PeripheryCarrierModule");
    }

    /// <summary>
    /// Looks only at the module's first accessory in the Terminalblock group; a module without one
    /// is not redundant, otherwise the answer is whether that terminal block is in the Redundant
    /// group.
    /// </summary>
    public static bool IsPeripheryModuleRedundant(IProductService productService,
                                                  ISolutionGraph solutionGraph,
                                                  Module         module)
    {
        var terminalBlock = solutionGraph.GetAccessories(module)
                                         .FirstOrDefault(acc =>
                                                             IsTerminalblock(productService, acc.Mlfb));

        if (null == terminalBlock)
            return false;

        return IsRedundant(productService, terminalBlock.Mlfb);
    }

    /// <summary>
    /// Every position other than 0 and 1, including negative values, counts as a periphery module
    /// slot.
    /// </summary>
    public static bool IsPeripheryModuleSlot(Slot slot) // pos starts at 0
    {
        return slot.SlotPositionInRack switch
               {
                       0 => false,
                       1 => false,
                       _ => true
               };
    }

    /// <summary>
    /// Interface modules and periphery modules form pairs by different rules, so the check is
    /// chosen by whether the module itself is an interface module.
    /// </summary>
    public static bool IsModuleRightHalfOfRedundantPair(IProductService productService, ISolutionGraph solutionGraph, Module module)
    {
        if( IsInterfaceModule(productService, module.Mlfb) )
            return IsImRightHalfOfRedundantPair(productService, solutionGraph, module);

        return IsPeripheryModuleRightHalfOfRedundantPair(productService, solutionGraph, module);
    }

    /// <summary>
    /// The right half is an interface module whose predecessor slot holds another interface module;
    /// when no predecessor slot or no module in it is found, the result is false.
    /// </summary>
    private static bool IsImRightHalfOfRedundantPair(IProductService productService, ISolutionGraph solutionGraph, Module module)
    {
        if (!IsInterfaceModule(productService, module.Mlfb))
            return false;

        var previousModule = GetModuleInPreviousSlot(solutionGraph, module);
        
        return     previousModule is not null
               && IsInterfaceModule(productService, previousModule.Mlfb);
    }

    /// <summary>
    /// Three conditions must all hold: the module's terminal block is a right half (multipart and
    /// pseudo article), a module sits in the predecessor slot, and that module's terminal block is
    /// redundant. A missing terminal block on either side gives false.
    /// </summary>
    private static bool IsPeripheryModuleRightHalfOfRedundantPair(IProductService productService, ISolutionGraph solutionGraph, Module module)
    {
        var terminalBlock = solutionGraph.GetAccessories(module)
                                         .FirstOrDefault(acc =>
                                                             IsTerminalblock(productService, acc.Mlfb));

        if (null == terminalBlock)
            return false;

        if (!IsRightHalf(productService, terminalBlock))
            return false;

        var previousModule = GetModuleInPreviousSlot(solutionGraph, module);

        if(null == previousModule)
            return false;

        var accessory = solutionGraph.GetAccessories(previousModule)
                                         .FirstOrDefault(acc =>
                                                             IsTerminalblock(productService, acc.Mlfb));

        if (null == accessory)
            return false;

        return IsRedundant(productService, accessory.Mlfb);
    }

    /// <summary>
    /// Uses the first slot the module is plugged into and returns the module in that slot's
    /// predecessor, or null when the module has no slot or there is no predecessor slot.
    /// </summary>
    private static Module? GetModuleInPreviousSlot(ISolutionGraph solutionGraph, Module module)
    {
        var slot = module.GetSlotsIncoming(solutionGraph)
                         .FirstOrDefault();

        if( null == slot )
            return null;

        var previousSlot = slot.GetPredecessorSlot(solutionGraph, true);

        if( null == previousSlot )
            return null;

        return previousSlot.PluggedModule(solutionGraph);
    }

    public static bool IsRedundant(IProductService productService, string? mlfb)
    {
        return IsMemberOfArticleGroup(productService, mlfb, "Redundant");
    }

    /// <summary>
    /// Needs both Multipart and PseudoArticle membership; a null article gives false.
    /// </summary>
    public static bool IsRightHalf(IProductService productService, Article? article)
    {
        if(null == article)
            return false;

        return IsMultipart(productService, article) && IsDummyModule(productService, article);
    }

    public static bool IsTerminalblock(IProductService productService, string? mlfb)
    {
        return productService.IsMemberOfArticleGroup(mlfb, "Terminalblock");
    }

    public static bool IsTerminalblockWithInfeedReset(IProductService productService, string? mlfb)
    {
        return productService.IsMemberOfArticleGroup(mlfb, "ResetInfeed");
    }

    /// <summary>
    /// Requires Terminalblock membership and an Einspeisung value of Mit; the variant without
    /// infeed below requires Ohne in the same way.
    /// </summary>
    public static bool IsTerminalblockWithInfeed(IProductService productService, string? mlfb)
    {
        return IsTerminalblock(productService, mlfb) && IsWithInfeed(productService, mlfb);
    }

    public static bool IsTerminalblockWithoutInfeed(IProductService productService, string? mlfb)
    {
        return IsTerminalblock(productService, mlfb) && IsWithoutInfeed(productService, mlfb);
    }

    public static bool IsTerminalModuleCover(IProductService productService, string? mlfb)
    {
        return IsMemberOfArticleGroup(productService, mlfb, "TerminalblockCover");
    }

    /// <summary>
    /// Compares the Einspeisung property, read as a string, with Mit; any value other than Mit or
    /// Ohne makes both this and IsWithoutInfeed false.
    /// </summary>
    public static bool IsWithInfeed(IProductService productService, string? mlfb)
    {
        return productService.GetArticlePropertyValue(mlfb!, "Einspeisung").AsString() == "Mit";
    }

    public static bool IsWithoutInfeed(IProductService productService, string? mlfb)
    {
        return productService.GetArticlePropertyValue(mlfb!, "Einspeisung").AsString() == "Ohne";
    }

    /// <summary>
    /// True only for one specific article number whose sub-articles include an accessory with one
    /// of two specific article numbers; any other article number returns false at once.
    /// </summary>
    public static bool IsIrregularDiModule(ISolutionGraph solutionGraph, Article? article)
    {
      if ("6DL1131-6BL00-0PH1" != article.Mlfb)
        return false;

      var accessory = article.GetSubArticles<Accessory>(solutionGraph)
                                  .FirstOrDefault(accessory => "6DL1193-6TP00-0DP0" == accessory.Mlfb 
                                                               || "6DL1193-6TP00-0BP0" == accessory.Mlfb );

      return null != accessory;
    }

    public static bool IsBaseUnitCover(IProductService productService, string? mlfb)
    {
        return IsMemberOfArticleGroup(productService, mlfb, "BaseUnitCover");
    }

    public static Accessory? GetPeripheryCarrierModule(Module module, ISolutionGraph solutionGraph, IProductService productService)
    {
        return module.GetAccessories(solutionGraph)
                     .FirstOrDefault(a => IsPeripheryCarrierModule(productService, a));
    }

    public static int GetCarrierModuleMaxModuleCount(string mlfb, IProductService productService)
    {
        return productService.GetArticlePropertyValue(mlfb, "MaxModuleCount").AsInt();
    }

    /// <summary>
    /// Shifts every module from startSlot rightwards by one position in the device's first
    /// unplugged rack. Slots are walked from the highest position down, so the slot at the next
    /// position has already been handled before its left neighbour's module moves into it. Example
    /// with start 3 and the last slot at 5: the module at 5 is unplugged and plugged onto the
    /// device again, then the module at 4 moves to 5 and the one at 3 moves to 4.
    /// </summary>
    public static void ReorderSlots(Device device, Slot startSlot, ISolutionGraph solutionGraph)
    {
        var slots = device.GetArticlesUnplugged<Rack>(solutionGraph).First()
                          .GetSlots(solutionGraph).Where(slot => slot.SlotPositionInRack >= startSlot.SlotPositionInRack)
                          .OrderByDescending( slot => slot.SlotPositionInRack)
                          .ToList();
      
        // Highest position at or after the start slot; a module there has no slot to its right and
        // goes back to the graph's Plug instead.
        var lastSlotPos = slots.Max( slot => slot.SlotPositionInRack );

        foreach(var s in slots)
        {
            var module = solutionGraph.GetModule(s);
            if( null == module)
                continue;

            if( s.SlotPositionInRack == lastSlotPos )
            {
                s.Unplug();
                solutionGraph.Plug(device, module);
            }
            else
            {
                // Needs a slot at exactly the next position, since First throws when the positions
                // have a gap.
                var slotPositionForRightSlot = s.SlotPositionInRack + 1;
                
                var rightSlot = slots.First( slot => slot.SlotPositionInRack == slotPositionForRightSlot );
                rightSlot.RePlug( module, solutionGraph );
            }
        }
    }

    /// <summary>
    /// Keeps the article when it already has the wanted infeed. Otherwise it swaps in the nearest
    /// catalog terminal block with that infeed and the same redundancy, and falls back to the
    /// original article number when none is found.
    /// </summary>
    public static string? MapTerminalBlockInfeed(string? mlfb, bool shouldHaveInfeed, IProductService productService)
    {
        if (shouldHaveInfeed)
        {
            if (IsWithInfeed(productService, mlfb))
                return mlfb;

            var similar = GetTerminalBlockMlfb(mlfb, true, productService);
            if (!string.IsNullOrEmpty(similar))
                return similar;

            return mlfb;
        }

        if (IsWithoutInfeed(productService, mlfb))
            return mlfb;

        var replacement = GetTerminalBlockMlfb(mlfb, false, productService);

        return !string.IsNullOrEmpty(replacement)
                   ? replacement
                   : mlfb;
    }

    /// <summary>
    /// Returns the first catalog terminal block with the given infeed whose Redundant membership
    /// matches the flag, or null when none matches.
    /// </summary>
    public static string? GetTerminalBlockMlfb(bool withInfeed, bool redundant, IProductService productService)
    {
        var terminalblocks = GetTerminalBlocksInternal(withInfeed, productService);

        return redundant
                   ? terminalblocks.FirstOrDefault(tm => IsRedundant(productService,tm))
                   : terminalblocks.FirstOrDefault(tm => !IsRedundant(productService,tm));
    }

    /// <summary>
    /// Keeps only candidates with the same redundancy as likeMlfb and picks the one with the
    /// smallest HammingDistance to it; MinBy keeps the first of equal candidates and yields null
    /// when no candidate is left.
    /// </summary>
    public static string? GetTerminalBlockMlfb(string likeMlfb, bool withInfeed, IProductService productService)
    {
        var terminalblocks = GetTerminalBlocksInternal(withInfeed, productService);

        return IsRedundant(productService, likeMlfb)
                            ? terminalblocks.Where(tm => IsRedundant(productService, tm)).MinBy(t => t.HammingDistance(likeMlfb))
                            : terminalblocks.Where(tm => !IsRedundant(productService, tm)).MinBy(t => t.HammingDistance(likeMlfb));
    }

    /// <summary>
    /// Members of the Terminalblock group for ET200_SP_HA, kept only when their Einspeisung value
    /// matches the requested infeed; the Where filter runs again each time the result is
    /// enumerated.
    /// </summary>
    private static IEnumerable<string> GetTerminalBlocksInternal(bool withInfeed, IProductService productService)
    {
        var accessories =
            productService.GetArticleGroupMembers("ET200_SP_HA", EditionsFilterMode.Use, "Terminalblock");

        return withInfeed
                   ? accessories.Where(tm => IsWithInfeed(productService, tm))
                   : accessories.Where(tm => IsWithoutInfeed(productService, tm));
    }
}
