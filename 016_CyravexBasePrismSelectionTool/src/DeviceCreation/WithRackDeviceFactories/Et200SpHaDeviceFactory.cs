/*
 * Builds devices of type "ET200_SP_HA" on a rack, adding handling for redundant periphery modules
 * and infeed accessories on top of the base factory's placement. Single-article adds let the base
 * place the article. If the result is a redundant module, the slots of the device are reordered
 * starting from the slot that follows it. Multi-article adds use the base path unless an accessory
 * is an infeed terminal block, an infeed base unit or redundant. In that case the first copy keeps
 * the given accessories and later copies get no-infeed variants, each placed after the previous
 * copy. Plug checks decide which slots a module may take.
 */
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Specific.IoSystems;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.Business.SelectionTool.Specific.IoSystems.SpHa;
using Cyravex.Business.SelectionTool.Specific;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

internal class Et200SpHaDeviceFactory : WithRackDeviceFactory
{
    public Et200SpHaDeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice) :
        base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
    {
    }

    #region CreateDeviceComponents
    /// <summary>
    /// Reorders only when the placed article is a redundant module. The reordering starts at the
    /// successor of the article's own incoming slot, which is found in the graph after the base has
    /// plugged it.
    /// </summary>
    public override Article AddArticleWithAccessories(string mlfb, IEnumerable<string> accessoryMlfbs)
    {
        Article article = base.AddArticleWithAccessories(mlfb, accessoryMlfbs);
        if (IsRedundantModule(article))
        {
            // If the article is null or has no incoming slot, the chain yields null and no
            // reordering happens.
            Slot slot = ((Slot?)article?.GetSlotIncoming(SolutionGraph))?.GetSuccessorSlot(SolutionGraph);
            if (slot is not null)
            {
                Et200SpHaHelper.ReorderSlots(Device, slot, SolutionGraph);
            }
        }
        return article;
    }

    /// <summary>
    /// Places count copies of mlfb, with special handling when infeed or redundant accessories are
    /// involved. A count of zero still returns one article, because the first copy is added before
    /// the loop. A negative count throws from the List constructor.
    /// </summary>
    public override IEnumerable<Article> AddArticleWithAccessoriesMultiple(string mlfb, IEnumerable<string> accessoryMlfbs, int count)
    {
        var accessoryMlfbList = accessoryMlfbs.ToList();
        // Without infeed or redundant accessories, nothing needs remapping, so the base placement
        // is used unchanged.
        if (!accessoryMlfbList.Any(a => IsInfeedAccessory(a) || Et200SpHaHelper.IsRedundant(ProductService, a)))
        {
            return base.AddArticleWithAccessoriesMultiple(mlfb, accessoryMlfbList, count);
        }

        var result = new List<Article>(count);

        var cpu = AddArticleWithAccessories(mlfb, accessoryMlfbList);
        result.Add(cpu);

        // Later copies receive no-infeed accessories only when the first copy actually landed in a
        // rack. Unplugged copies keep the infeed variants.
        if (IsPlugged(cpu))
        {
            accessoryMlfbList = accessoryMlfbList.Select(ReplaceInfeedWithNoInfeedAccessory).ToList();
        }

        // Adds the remaining count - 1 copies. Each iteration positions the new copy relative to
        // the copy added just before it.
        for (var i = 0; i < count - 1; i++)
        {
            if (IsPlugged(cpu))
            {
                // Despite its name, this holds the slot of the article added last, because cpu is
                // reassigned each iteration.
                var slotOfFirstModule = GetSlot(cpu);
                // After a redundant module, NextFreeSlot is applied twice, so one extra free slot
                // is passed over before the next copy is placed.
                var slot = IsRedundantModule(cpu)
                    ? NextFreeSlot(NextFreeSlot(slotOfFirstModule, mlfb), mlfb)
                    : NextFreeSlot(slotOfFirstModule, mlfb);
                // When no free slot follows, the copy is added through the slot-less overload
                // instead of being dropped.
                cpu = slot is null
                    ? AddArticleWithAccessories(mlfb, accessoryMlfbList)
                    : AddArticleWithAccessories(mlfb, accessoryMlfbList, slot);
            }
            else
            {
                cpu = AddArticleWithAccessories(mlfb, accessoryMlfbList);
            }

            result.Add(cpu);
        }

        return result;
    }

    private Slot GetSlot(Article article)
    {
        return article.GetSlotIncoming(SolutionGraph);
    }

    /// <summary>
    /// An article counts as plugged only if its incoming slot exists and that slot belongs to a
    /// rack.
    /// </summary>
    private bool IsPlugged(Article article)
    {
        return article.GetSlotIncoming(SolutionGraph)?.GetRack(SolutionGraph) is not null;
    }

    /// <summary>
    /// Unlike the slot-less overload, this one takes the successor of the caller's slot rather than
    /// looking up where the article ended up.
    /// </summary>
    public override Article AddArticleWithAccessories(string mlfb, IEnumerable<string> accessoryMlfbs, Slot slot)
    {
        Article article = base.AddArticleWithAccessories(mlfb, accessoryMlfbs, slot);
        if (IsRedundantModule(article))
        {
            Slot? slotToReorder = slot?.GetSuccessorSlot(SolutionGraph);
            if (slotToReorder is not null)
            {
                Et200SpHaHelper.ReorderSlots(Device, slotToReorder, SolutionGraph);
            }
        }
        return article;
    }

    /// <summary>
    /// Infeed accessories are swapped for no-infeed variants unconditionally here. Placement stops
    /// at the first missing slot, so the result can hold fewer than count articles.
    /// </summary>
    public override IEnumerable<Article> AddArticleWithAccessoriesMultiple(string mlfb, IEnumerable<string> accessoryMlfbs, Slot slot, int count)
    {
        var accessoryMlfbList = accessoryMlfbs.ToList();
        if (!accessoryMlfbList.Any(a => IsInfeedAccessory(a) || Et200SpHaHelper.IsRedundant(ProductService, a)))
        {
            return base.AddArticleWithAccessoriesMultiple(mlfb, accessoryMlfbList, slot, count);
        }

        var result = new List<Article>(count);

        var cpu = AddArticleWithAccessories(mlfb, accessoryMlfbList, slot);
        result.Add(cpu);
        accessoryMlfbList = accessoryMlfbList.Select(ReplaceInfeedWithNoInfeedAccessory).ToList();
        for (var i = 0; i < count - 1; i++)
        {
            slot = NextSuitableSlot(mlfb, slot, cpu);
            if (slot is null)
            {
                break;
            }
            cpu = AddArticleWithAccessories(mlfb, accessoryMlfbList, slot);
            result.Add(cpu);
        }

        return result;
    }

    /// <summary>
    /// Shared by the slot-based multi-add. It uses the same skip-one-extra rule after a redundant
    /// module as the slot-less loop.
    /// </summary>
    private Slot? NextSuitableSlot(string forModuleMlfb, Slot afterSlot, Article? afterModule)
    {
        return IsRedundantModule(afterModule) ? NextFreeSlot(NextFreeSlot(afterSlot, forModuleMlfb), forModuleMlfb) : NextFreeSlot(afterSlot, forModuleMlfb);
    }

    private bool IsRedundantModule(Article? article) => article is Module module && Et200SpHaHelper.IsPeripheryModuleRedundant(ProductService, SolutionGraph, module);

    /// <summary>
    /// Accessories that are not infeed parts pass through unchanged.
    /// </summary>
    private string ReplaceInfeedWithNoInfeedAccessory(string accessoryMlfb)
    {
        return IsInfeedAccessory(accessoryMlfb) ? MapInfeedToNoInfeed(accessoryMlfb) : accessoryMlfb;
    }

    /// <summary>
    /// Checks for a terminal block first and then for a base unit. An infeed accessory matching
    /// neither is returned as is.
    /// </summary>
    private string MapInfeedToNoInfeed(string accessoryMlfb)
    {
        if (Et200SpHaHelper.IsTerminalblock(ProductService, accessoryMlfb))
        {
            return MapTerminalBlockInfeedToNoInfeed(accessoryMlfb);
        }

        if (Et200SpHelper.IsBaseUnit(ProductService, accessoryMlfb))
        {
            return MapBaseUnitInfeedToNoInfeed(accessoryMlfb);
        }

        return accessoryMlfb;
    }

    private string MapTerminalBlockInfeedToNoInfeed(string accessoryMlfb)
    {
        return Et200SpHaHelper.MapTerminalBlockInfeed(accessoryMlfb, false, ProductService);
    }

    private static string MapBaseUnitInfeedToNoInfeed(string accessoryMlfb)
    {
        return Mlfbs.GetMappedBaseUnitMlfbByInfeed(accessoryMlfb);
    }

    private bool IsInfeedAccessory(string a)
    {
        return Et200SpHaHelper.IsTerminalblockWithInfeed(ProductService, a) || Et200SpHelper.IsBaseUnitWithInfeed(ProductService, a);
    }
    #endregion

    #region WithRackDeviceFactory members
    protected override string DeviceType => "ET200_SP_HA";

    protected override void AddRackWithSlotsInternal(Device device)
    {
        Et200SpHaHelper.CreateRack(ProductService, SolutionGraph, device);
    }

    /// <summary>
    /// Checks run in this order: Ex modules and occupied slots are refused, then the product
    /// service must allow the slot. Periphery modules may take a periphery slot whose predecessor
    /// exists and is empty. Everything else goes to the catalog filter.
    /// </summary>
    protected override bool CanPlugInto(Device device, Slot slot, Module module)
    {
        if (Et200SpHelper.IsExModule(ProductService, module.Mlfb) || slot.HasModule(SolutionGraph))
        {
            return false;
        }

        if (!ProductService.AllowToSelectSlot(slot, module.Mlfb, true, "ET200_SP_HA", SolutionGraph))
        {
            return false;
        }

        // This early accept skips the catalog filter. A slot without a predecessor, such as the
        // first position, falls through to the filter.
        if (Et200SpHaHelper.IsPeripheryModuleSlot(slot) && Et200SpHaHelper.IsPeriphery(ProductService, module.Mlfb))
        {
            Slot? pred = GetPredecessorSlot(slot);
            if(null != pred && !pred.HasModule(SolutionGraph))
            {
                return true;
            }
        }

        var catalogFilterWrapper = new CatalogFilterWrapper(ProductService, SolutionGraph, device);
        return catalogFilterWrapper.CanPlugInto(slot, module);
    }

    private Slot? GetPredecessorSlot(Slot slot)
    {
        // The predecessor is the slot one position lower in the same parent rack. It is null when
        // no slot has that position.
        return SolutionGraph.GetParent<Rack>(slot).GetSlots(SolutionGraph).FirstOrDefault(s => s.SlotPositionInRack == slot.SlotPositionInRack - 1);
    }

    #endregion


}
