/*
 * Filters the catalog offered for a slot of an ET 200SP HA rack. GetFilterItems walks the catalog
 * list lazily and drops entries based on folder id, slot kind and whether earlier slots are
 * filled. It passes the rest through a chain of Check methods, each of which may disable an entry
 * with a message key while still returning it. The Check methods read the rack's other slots
 * through the solution graph and classify articles by article group through the product service.
 * The Siplus filter field is initialized for the device at the start of each enumeration, before
 * it is applied to any item.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.SpHa;
using Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters;
using Cyravex.SelectionTool.Business.Filters.Helper;
using Cyravex.Shared.FeatureFlag;
using Features = Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters.Features;

namespace Cyravex.SelectionTool.Business.Filters.Catalog
{
    internal class CatalogFilterEt200SpHa : ICatalogFilter
    {
        /// <summary>
        /// Catalog folder ids. The accessory folders are matched by the item's own id or an
        /// ancestor's id through CatalogFilterHelper, the other two by the item's own id only.
        /// </summary>
        private const string AccessoriesFolder = "ET200_SP_HA_Accessories";
        private const string AccessoriesCoversFolder = "ET200_SP_HA_Accessories_Cover";
        private const string InterfaceModuleFolder = "ET200_SP_HA_IM";
        private const string ValveTerminalFolder = "EM_ValveTerminal";
        /// <summary>
        /// Kept across calls. InitializeFor sets it up for the device at the start of each
        /// GetFilterItems enumeration, so ApplySiplusFilter relies on that call coming first.
        /// </summary>
        private readonly SiplusCatalogFilter _siplusCatalogFilter = new SiplusCatalogFilter();

        /// <summary>
        /// Items skipped with continue never reach the caller, while items that only fail a Check
        /// are still yielded but marked disabled. As an iterator, nothing here runs until the
        /// caller enumerates the result.
        /// </summary>
        public IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph,
            CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
        {
            // Without a rack there are no neighbouring slots to inspect, so the sequence ends
            // empty.
            var rack = slot.GetRack(solutionGraph);
            if (rack == null)
            {
                yield break;
            }

            _siplusCatalogFilter.InitializeFor(device);
            var isInterfaceModuleSlot = Et200SpHaHelper.IsInterfaceModuleSlot(slot);
            // Computed once per call because it depends only on the slot, not on the catalog item.
            var hasPredecessor = HasPredecessor(solutionGraph, rack, slot);
            foreach (var c in catalogList)
            {
                // The valve terminal folder is dropped only while the feature flag reports its
                // hidden mode.
                if (IsValveTerminalFolder(c) && ShouldHideValveTerminalFolder())
                {
                    continue;
                }

                // When no predecessor slot is filled, anything in the cover accessories folder is
                // removed.
                if (!hasPredecessor)
                {
                    if (CatalogFilterHelper.ItemOrAncestorsHaveId(c, AccessoriesCoversFolder))
                    {
                        continue;
                    }
                }
                else
                {
                    // Once a predecessor exists, non-cover accessories are returned at once and
                    // skip every later check, including the Siplus filter and the slot-kind rules.
                    if (!IsCover(productService, c) && CatalogFilterHelper.ItemOrAncestorsHaveId(c, AccessoriesFolder))
                    {
                        yield return c;
                        continue;
                    }

                    // Covers and all other items fall through here; only CoverWithoutInfeed
                    // articles can be disabled by this call.
                    CheckCoverWithoutInfeed(slot, productService, c, rack, solutionGraph);
                }

                // An interface module slot keeps only the interface module folder among folders
                // and never offers terminal module covers. Any other slot hides that folder
                // instead.
                if (isInterfaceModuleSlot)
                {
                    if (Et200SpHaHelper.IsTerminalModuleCover(productService, c.Id))
                    {
                        continue;
                    }

                    if (c.IsFolder && c.Id != InterfaceModuleFolder)
                    {
                        continue;
                    }
                }
                else if (c != null && c.IsFolder && c.Id == InterfaceModuleFolder)
                {
                    continue;
                }

                // None of these checks removes the item; each can only disable it, and several may
                // apply to the same item.
                _siplusCatalogFilter.ApplySiplusFilter(device, c, productService);
                CheckExModuleRestrictions(c, slot, solutionGraph, productService);
                CheckModuleOnCarrierModule(c, slot, solutionGraph, productService);
                CheckPluggedModulesOrder(c, rack, solutionGraph, slot, productService);
                CheckIsValveTerminalPredecessor(slot, productService, c, solutionGraph);
                CheckIsValveTerminalWithCoverPredecessor(slot, productService, c, rack, solutionGraph);
                yield return c;
            }
        }

        /// <summary>
        /// A CoverWithoutInfeed article stays enabled only when some earlier slot past position 1
        /// holds a module that carries an infeed accessory.
        /// </summary>
        private static void CheckCoverWithoutInfeed(Slot slot, IProductService productService, CatalogItem catalogItem,
            Rack rack, ISolutionGraph graph)
        {
            if (productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "CoverWithoutInfeed"))
            {
                if (HasPredecessorWithInfeed(slot, rack, graph, productService))
                {
                    return;
                }

                CatalogFilterHelper.DisableCatalogItem(catalogItem,
                    "CatalogDisabled.ET_200SP_HA.BaseUnitCover20mm");
            }
        }

        private static void CheckIsValveTerminalPredecessor(Slot slot, IProductService productService,
            CatalogItem catalogItem, ISolutionGraph graph)
        {
            // Directly after a valve terminal, only base unit covers and folders remain enabled.
            if (IsValveTerminalPredecessorOf(slot, graph, productService))
            {
                if (IsBaseUnitCover(productService, catalogItem.Mlfb) || catalogItem.IsFolder)
                {
                    return;
                }

                CatalogFilterHelper.DisableCatalogItem(catalogItem,
                    "CatalogDisabled.ET_200SP_HA.ValveTerminal");
            }
        }

        private static void CheckIsValveTerminalWithCoverPredecessor(Slot slot, IProductService productService,
            CatalogItem catalogItem, Rack rack, ISolutionGraph graph)
        {
            // Once any valve terminal in the rack is directly followed by a base unit cover, every
            // slot after the first such valve terminal accepts only folders and the groups in
            // CheckIfMemberIsAllowedArticleGroup. For example, with a valve terminal at 5 and a
            // cover at 6, slots 6 and 8 are restricted but slot 4 is not.
            if (HasValveTerminalAndCoverAsPredecessor(slot, rack, graph, productService))
            {
                if (CheckIfMemberIsAllowedArticleGroup(productService, catalogItem) || catalogItem.IsFolder)
                {
                    return;
                }

                CatalogFilterHelper.DisableCatalogItem(catalogItem,
                    "CatalogDisabled.ET_200SP_HA.ValveTerminalAndCover");
            }
        }

        private static bool CheckIfMemberIsAllowedArticleGroup(IProductService productService, CatalogItem catalogItem)
        {
            // An item passes when it belongs to any one of these five article groups.
            return IsBaseUnitCover(productService, catalogItem.Mlfb) ||
                   IsPowerModule(productService, catalogItem.Mlfb) ||
                   IsMotorStarter(productService, catalogItem.Mlfb) ||
                   IsValveTerminal(productService, catalogItem.Mlfb) ||
                   IsExModule(productService, catalogItem.Mlfb);
        }

        private static bool HasValveTerminalAndCoverAsPredecessor(Slot slot, Rack rack, ISolutionGraph graph,
            IProductService productService)
        {
            var allSlots = rack.GetAllSlots(graph);
            var valveTerminalSlotsWithCoverAsSuccessor =
                GetValveTerminalSlotsWithCoverAsSuccessor(graph, productService, allSlots);

            if (valveTerminalSlotsWithCoverAsSuccessor.Any())
            {
                // The comparison uses the lowest matching position, so the earliest valve terminal
                // with a cover sets the boundary.
                return slot.SlotPositionInRack > valveTerminalSlotsWithCoverAsSuccessor.Min(s => s.SlotPositionInRack);
            }

            return false;
        }

        private static List<Slot> GetValveTerminalSlotsWithCoverAsSuccessor(ISolutionGraph graph,
            IProductService productService, IEnumerable<Slot> allSlots)
        {
            return allSlots.Where(x => IsValveTerminal(productService,
                    x.PluggedModule(graph)?.Mlfb) && HasCoverAsSuccessor(x, graph, productService))
                .ToList();
        }

        private static bool IsValveTerminalPredecessorOf(Slot slot, ISolutionGraph graph,
            IProductService productService)
        {
            return IsValveTerminal(productService, slot.GetPredecessorSlot(graph)?.PluggedModule(graph)?.Mlfb);
        }

        private static bool HasCoverAsSuccessor(Slot slot, ISolutionGraph graph,
            IProductService productService)
        {
            return IsBaseUnitCover(productService, slot.GetSuccessorSlot(graph)?.PluggedModule(graph)?.Mlfb);
        }

        private static bool IsBaseUnitCover(IProductService productService, string mlfb)
        {
            return productService.IsMemberOfArticleGroup(mlfb, "BaseUnitCover");
        }

        private static bool IsMotorStarter(IProductService productService, string mlfb)
        {
            return productService.IsMemberOfArticleGroup(mlfb, "MotorStarter");
        }

        private static bool IsPowerModule(IProductService productService, string mlfb)
        {
            return productService.IsMemberOfArticleGroup(mlfb, "Powermodule");
        }

        private static bool IsValveTerminal(IProductService productService, string mlfb)
        {
            return productService.IsMemberOfArticleGroup(mlfb, "ValveTerminal");
        }

        private static bool IsExModule(IProductService productService, string mlfb)
        {
            return productService.IsMemberOfArticleGroup(mlfb, "ExModule");
        }

        private static bool HasPredecessorWithInfeed(Slot slot, Rack rack, ISolutionGraph graph,
            IProductService productService)
        {
            // Position 1 is excluded, as are the current slot and every slot after it.
            return rack.GetAllSlots(graph).Any(s =>
                s.SlotPositionInRack is > 1 && s.SlotPositionInRack < slot.SlotPositionInRack &&
                HasPluggedModuleWithInfeedAccessory(productService, graph, s));
        }

        private static bool HasPluggedModuleWithInfeedAccessory(IProductService productService, ISolutionGraph graph,
            Slot slot)
        {
            Module pluggedModule = slot.PluggedModule(graph);
            if (pluggedModule == null)
            {
                return false;
            }

            // True when any accessory of the plugged module counts as having an infeed.
            return pluggedModule.GetAccessories(graph).Any(access =>
                Et200SpHaHelper.IsWithInfeed(productService, access.Mlfb));
        }

        /// <summary>
        /// Applies two ordering rules based on the modules plugged at lower positions than the
        /// current slot. When none are plugged there, the item is left untouched.
        /// </summary>
        private static void CheckPluggedModulesOrder(CatalogItem module, Rack rack, ISolutionGraph graph,
            Slot currentSlot, IProductService productService)
        {
            var pluggedModules = rack.GetAllSlots(graph)
                .Where(rackSlot => rackSlot.SlotPositionInRack < currentSlot.SlotPositionInRack)
                .Select(slot => slot.PluggedModule(graph))
                .Where(slotModule => slotModule != null).ToList();
            if (!pluggedModules.Any())
            {
                return;
            }

            bool isHaModule = Et200SpHaHelper.IsHaModule(productService, module.Mlfb);
            bool isSpModule = Et200SpHaHelper.IsSpModule(productService, module.Mlfb);
            bool isExModule = Et200SpHaHelper.IsExModule(productService, module.Mlfb);

            if (pluggedModules.Any(pluggedModule =>
                    Et200SpHaHelper.IsSpModule(productService, pluggedModule.Mlfb)))
            {
                // After any SP module, a pure HA module (one that is neither SP nor Ex) is
                // disabled.
                if (isHaModule && !isSpModule && !isExModule)
                {
                    CatalogFilterHelper.DisableCatalogItem(module,
                        "CatalogDisabled.ET_200SP_HA.NoHaModulesAfterSpModule");
                }
            }

            // After any Ex module, non-Ex items are disabled unless the helper accepts them as
            // compatible with the Ex load group. Items typed as Folder are exempt.
            if (!pluggedModules.Any(pluggedModule => Et200SpHaHelper.IsExModule(productService, pluggedModule.Mlfb)))
            {
                return;
            }

            if (!isExModule && module.CatalogItemType != "Folder")
            {
                if (!FilterHelperEt200SpSpHa.IsExLoadGroupCompatibleCoverModule(module, productService))
                {
                    CatalogFilterHelper.DisableCatalogItem(module,
                        "CatalogDisabled.ET_200SP.ExModuleInExLoadGroupsOnly");
                }
            }
        }

        private static void CheckExModuleRestrictions(CatalogItem catalogItem, Slot slot, ISolutionGraph graph,
            IProductService productService)
        {
            FilterHelperEt200SpSpHa.CheckNonExModuleCatalogItem(catalogItem, slot, productService, graph);
            FilterHelperEt200SpSpHa.CheckExPowerModuleCatalogItem(catalogItem, slot, productService, graph);
            FilterHelperEt200SpSpHa.CheckExModuleCatalogItem(catalogItem, slot, productService, graph);
        }

        private static void CheckModuleOnCarrierModule(CatalogItem catalogItem, Slot slot, ISolutionGraph graph,
            IProductService productService)
        {
            var isExModule = FilterHelperEt200SpSpHa.IsExModule(catalogItem.Mlfb, productService);
            var isMotorStarter = FilterHelperEt200SpSpHa.IsMotorstarterModule(catalogItem.Mlfb, productService);
            var isEt200SpHaModule =
                Et200SpHaHelper.IsMemberOfArticleGroup(productService, catalogItem.Mlfb, "ET200SPModule");

            // Folders and other non-articles are never disabled here.
            if (!catalogItem.IsArticle)
            {
                return;
            }

            // Ex modules, motor starters and ET200SPModule articles are restricted only when a
            // carrier module is found at or before this slot.
            var carrierModule = GetCarrierModule(slot, graph, productService);
            if (carrierModule is null || !(isExModule || isMotorStarter || isEt200SpHaModule))
            {
                return;
            }

            // The carrier module covers MaxModuleCount slots starting at its own slot, so a start
            // of 3 with a count of 4 gives slots 3 to 6. Ex modules get their own message key,
            // while motor starters and ET200SPModule articles share the other.
            var startSlot = carrierModule.GetSlotIncoming(graph).SlotPositionInRack;
            var maxRange = productService.GetArticlePropertyValue(carrierModule.Mlfb!, "MaxModuleCount").AsInt();
            var endSlot = startSlot + maxRange - 1;

            if (slot.SlotPositionInRack >= startSlot && slot.SlotPositionInRack <= endSlot)
            {
                CatalogFilterHelper.DisableCatalogItem(catalogItem,
                    isExModule
                        ? "CatalogDisabled.ET_200SP_HA.ExModulesNotSupportedWithCarrierModules"
                        : "CatalogDisabled.ET_200SP_HA.SpModulesNotSupportedWithCarrierModules");
            }
        }

        private static Accessory? GetCarrierModule(Slot slot, ISolutionGraph graph, IProductService productService)
        {
            // Looks through the first SlotPositionInRack ordered slots and gathers the accessories
            // of their plugged modules. It keeps the last carrier module found in that order.
            return slot.GetRack(graph)!.GetOrderedSlots(graph, false).Take(slot.SlotPositionInRack)
                .Where(x => x.HasModule(graph)).Select(x => x.PluggedModule(graph))
                .SelectMany(x => x.GetAccessories(graph))
                .LastOrDefault(x => Et200SpHaHelper.IsPeripheryCarrierModule(productService, x));
        }

        private bool ShouldHideValveTerminalFolder()
        {
            return FeatureFlags.Service.GetMode(Features.ValveTerminalsInSpHaFeature.Instance) ==
                   Features.ValveTerminalsInSpHaFeature.HiddenMode;
        }

        private bool IsValveTerminalFolder(CatalogItem catalogItem)
        {
            return catalogItem.IsFolder && catalogItem.Id == ValveTerminalFolder;
        }

        private bool HasPredecessor(ISolutionGraph graph, Rack rack, Slot slot)
        {
            // Positions below 2 always count as having a predecessor.
            if (slot.SlotPositionInRack < 2)
            {
                return true;
            }

            var slots = rack.GetSlots(graph, false).ToList();
            var slotIndex = slots.IndexOf(slot);
            // Even positions look back two list entries and odd positions look back one. Position
            // 4 checks the two slots before it, position 5 only the one before it, and a module in
            // any checked slot counts.
            var additionalSlotItems = 2 - (slot.SlotPositionInRack % 2);

            return slots.Skip(slotIndex - additionalSlotItems).Take(additionalSlotItems).Any(s => s.HasModule(graph));
        }

        private static bool IsCover(IProductService productService, CatalogItem catalogItem)
        {
            // Matches on the catalog item's Id rather than its Mlfb.
            return Et200SpHaHelper.IsInterfaceModuleCover(productService, catalogItem.Id) ||
                   Et200SpHaHelper.IsTerminalModuleCover(productService, catalogItem.Id);
        }
    }
}
