/*
 * Extends the base-unit accessory filter for ET 200SP modules. FilterItems stores the accessory
 * groups as a list and runs the base filtering first. It then sets base-unit visibility by Siplus
 * membership. Last, for each base-unit option that lacks a visible selection, it preselects a
 * visible value and moves the default-association flag onto it. The sealed U0 variant runs all of
 * that and then decides whether the "BaseUnitModus" option list stays visible. It keeps the list
 * only when a base unit with infeed of type A0, A1 or U0 is plugged to the left of the slot.
 */
namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType
{
   using System.Collections.Generic;
   using System.Linq;
   using Cyravex.Business.ProductDefinition.Model;
   using Cyravex.Business.ProductDefinition.Model.Associations;
   using Cyravex.Business.ProductDefinition.Model.BaseObjects;
   using Cyravex.Business.ProductDefinition.Model.Structure;
   using Cyravex.Business.SelectionTool.Model;
   using Cyravex.Business.SelectionTool.Model.Extensions;
   using Cyravex.Business.SelectionTool.Services;
   using Cyravex.Graph;

   internal class Et200SpAccessoryGroupBaseUnitAccessoryTypeFilterBase : BaseUnitAccessoryTypeFilterBase
   {
      private readonly IProductService _productService;
      /// <summary>
      /// Null until FilterItems assigns it, so subclasses may read it only after calling
      /// base.FilterItems.
      /// </summary>
      protected List<Group> AccessoryGroups = null!;

      public Et200SpAccessoryGroupBaseUnitAccessoryTypeFilterBase(
         IProductService productService,
         IGroupService groupService)
         : base(productService, groupService)
      {
         _productService = productService;
      }

      public override void FilterItems(
         IProductDefinitionGraph accessoryTypeGraph,
         string catalogMlfb,
         IEnumerable<Group> accessoryGroups,
         Device device,
         Slot slot,
         ISolutionGraph solutionGraph)
      {
         // Materialized once so the base call, the Siplus filtering, the selection step and
         // subclasses all work on the same list without re-enumerating the input.
         AccessoryGroups = accessoryGroups.ToList();

         base.FilterItems(
            accessoryTypeGraph,
            catalogMlfb,
            AccessoryGroups,
            device,
            slot,
            solutionGraph
         );

         // Visibility is set before selection because IsAnyBuSelected and SetBuPreselection only
         // consider DefaultVisible values; reversing the order could leave a hidden value
         // preselected.
         FilterBySiplus(accessoryTypeGraph, device, catalogMlfb, AccessoryGroups);

         SetSelection(accessoryTypeGraph, AccessoryGroups);
      }

      private static void SetSelection(IProductDefinitionGraph accessoryTypeGraph, List<Group> accessoryGroupsList)
      {
         foreach (ArticleOption baseUnitOption in BaseUnitOptions(accessoryTypeGraph, accessoryGroupsList))
         {
            List<OptionValue> baseUnits = accessoryTypeGraph.GetOptionValues(baseUnitOption).ToList();
            // A value that is selected but hidden does not count, so such an option still gets a
            // visible preselection.
            if (!IsAnyBuSelected(baseUnits))
            {
               SetBuPreselection(accessoryTypeGraph, baseUnits, baseUnitOption);
            }
         }
      }

      private void FilterBySiplus(
          IProductDefinitionGraph accessoryTypeGraph,
          Device device,
          string catalogMlfb,
          List<Group> accessoryGroupsList)
      {
         // Siplus articles hide Simatic base units; TX rail modules then show only TX rails, and
         // others show only Siplus base units. Non-Siplus articles only hide Siplus base units,
         // leaving the rest as the base filter set it.
         if (_productService.IsMemberOfArticleGroup(catalogMlfb, "Siplus"))
         {
            if (IsTxRailModule(catalogMlfb))
            {
               SetSimaticBaseUnitsVisible(accessoryTypeGraph, accessoryGroupsList, false);
               SetSiplusBaseUnitsVisible(accessoryTypeGraph, accessoryGroupsList, device, false);
               SetTxRailsVisible(accessoryTypeGraph, accessoryGroupsList, true);
            }
            else
            {
               SetSimaticBaseUnitsVisible(accessoryTypeGraph, accessoryGroupsList, false);
               SetSiplusBaseUnitsVisible(accessoryTypeGraph, accessoryGroupsList, device, true);
               SetTxRailsVisible(accessoryTypeGraph, accessoryGroupsList, false);
            }
         }
         else
         {
            SetSiplusBaseUnitsVisible(accessoryTypeGraph, accessoryGroupsList, device, false);
         }
      }

      private static void SetBuPreselection(
         IProductDefinitionGraph accessoryTypeGraph,
         IReadOnlyCollection<OptionValue> baseUnits,
         ArticleOption baseUnitOption)
      {
         // Picks the visible value with the lowest Sorting; for example, visible values sorted 30
         // and 10 plus a hidden one sorted 5 yield the value sorted 10. With no visible value
         // nothing is preselected.
         OptionValue? baseUnitOptionValue = baseUnits
             .OrderBy(bu => bu.Sorting)
             .FirstOrDefault(bu => bu.DefaultVisible);

         // Looks only at the first incoming aggregation edge of each value, and only when that
         // edge is a DefaultAssociation. It clears every such flag and then sets the flag on the
         // chosen value, leaving at most one default among them.
         static void ResetDefaultSelection(IEnumerable<OptionValue> articleOptionValues, OptionValue selected)
         {
            foreach (DefaultAssociation? defaultEdge in articleOptionValues
                      .Select(ov => ov.GetIncomingEdges(AggregationType.Aggregation).FirstOrDefault() as DefaultAssociation)
                      .Where(e => e is not null))
            {
               defaultEdge!.IsDefault = false;
            }

            var selectedDefaultEdge = selected.GetIncomingEdges(AggregationType.Aggregation).FirstOrDefault() as DefaultAssociation;
            if (selectedDefaultEdge is not null)
            {
               selectedDefaultEdge.IsDefault = true;
            }
         }

         if (baseUnitOptionValue is not null)
         {
            // The chosen value is marked as user-selected, selected through the helper, and then
            // made the default edge, in that order.
            baseUnitOptionValue.UserSelected = true;
            AccessoryTypeHelper.SelectArticleOptionValue(accessoryTypeGraph, baseUnitOption, baseUnitOptionValue);
            ResetDefaultSelection(baseUnits, baseUnitOptionValue);
         }
      }

      private static bool IsAnyBuSelected(IEnumerable<OptionValue> baseUnits)
      {
         return baseUnits.Any(bu => bu.Selected && bu.DefaultVisible);
      }
   }

   /// <summary>
   /// Adds infeed-dependent visibility of the "BaseUnitModus" option list on top of the inherited
   /// base-unit handling.
   /// </summary>
   internal sealed class Et200SpAccessoryGroupBaseUnitU0AccessoryTypeFilter : Et200SpAccessoryGroupBaseUnitAccessoryTypeFilterBase
   {
      private readonly IProductService _productService;
      public Et200SpAccessoryGroupBaseUnitU0AccessoryTypeFilter(
         IProductService productService,
         IGroupService groupService)
         : base(productService, groupService)
      {
         _productService = productService;
      }

      public override void FilterItems(
          IProductDefinitionGraph accessoryTypeGraph,
          string catalogMlfb,
          IEnumerable<Group> accessoryGroups,
          Device device,
          Slot slot,
          ISolutionGraph solutionGraph)
      {
         base.FilterItems(accessoryTypeGraph, catalogMlfb, accessoryGroups, device, slot, solutionGraph);

         FilterInfeedOptions(accessoryTypeGraph, device, slot, solutionGraph);
      }

      private void FilterInfeedOptions(
          IProductDefinitionGraph accessoryTypeGraph,
          Device device,
          Slot slot,
          ISolutionGraph solutionGraph)
      {
         // A missing base-unit group or a "BaseUnitModus" option that is not an OptionList leaves
         // the graph unchanged.
         Group? baseUnitGroup = AccessoryGroups.FirstOrDefault(g => g.Name == BaseUnitAccessoryGroup);
         if (baseUnitGroup is null)
         {
            return;
         }

         if (accessoryTypeGraph.GetOptionsFromGroup(baseUnitGroup).FirstOrDefault(o => o.Name == "BaseUnitModus") is not OptionList optionList)
         {
            return;
         }

         // Expects the device to contain at least one rack and uses the first one found.
         Rack rack = device.GetArticlesAll<Rack>(solutionGraph).FirstOrDefault()!;
         // Walks leftward from the slot before this one. For slot 4, positions 3 and 2 are
         // checked; if neither qualifies, reaching 1 hides the list. Slot 2 hides it at once. Slot
         // 1 never enters the loop, so its list stays visible. Position 1 itself is never
         // inspected.
         for (int position = slot.SlotPositionInRack - 1; position >= 1; position--)
         {
            if (position == 1)
            {
               optionList.DefaultVisible = false;
               return;
            }

            Slot? baseUnitSlot = rack.GetSlot(position, solutionGraph);

            // Empty slots are skipped.
            if (baseUnitSlot?.PluggedModule(solutionGraph) is not Module pluggedModule)
            {
               continue;
            }

            // Only the module's first accessory that belongs to the base-unit article group is
            // examined.
            Accessory? baseUnit = pluggedModule.GetAccessories(solutionGraph)
                .FirstOrDefault(a => _productService.IsMemberOfArticleGroup(a.Mlfb, BaseUnitAccessoryGroup));

            // The nearest qualifying base unit ends the search with the option list still visible.
            if (baseUnit is not null && HasInfeed(baseUnit.Mlfb) && IsA0A1OrU0BaseUnit(baseUnit.Mlfb))
            {
               return;
            }
         }
      }

      private bool HasInfeed(string mlfb)
      {
         // The display value must equal "Mit" exactly.
         return _productService.GetArticlePropertyValue(mlfb, "Einspeisung").AsDisplayValue() == "Mit";
      }

      private bool IsA0A1OrU0BaseUnit(string mlfb)
      {
         string baseUnitType = _productService.GetArticlePropertyValue(mlfb, "BuType").AsDisplayValue();
         // Only these three display values count; any other type, including an empty one, fails.
         return baseUnitType is "A0" or "A1" or "U0";
      }
   }
}
