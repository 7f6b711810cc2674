/*
 * Creates a rack with a fixed slot name list and generates slot names for a given quantity and
 * redundancy setting. It also renumbers slots after an interface type is chosen. An obsolete
 * helper computes the width of the articles in a rack from bus modules and the module "Width"
 * property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Specific.IoSystems.M
{
    public static class Helper
    {
        public const int DefaultSlotQuantity = 12;

        private const int HighestSlotName = 15;

        /// <summary>
        /// This is the width added for each bus article counted in CalculateArticlesInRackWidth, or
        /// half of it in the shared case.
        /// </summary>
        private static readonly ValueWithUnit ActivBusArticleWidth =
            ValueWithUnit.Create(0.08, Unit.Meter);

        [Obsolete("CalculationService.CalculateValueWithUnit(LimitsConstants.LimitsDeviceDimensionModulesWidth, device, solutionGraph) verwenden.")]
        public static ValueWithUnit CalculateArticlesInRackWidth(ISolutionGraph solutionGraph, Rack rack, IProductService productService)
        {
            // This collects articles, not article numbers, from every slot of the rack.
            var deviceArticlesMlfb = rack.GetSlots(solutionGraph)
                .SelectMany(slot => slot.GetArticlesAll(solutionGraph))
                .ToList();

            var modules = rack.GetPluggedModules(solutionGraph);

            var busModules = deviceArticlesMlfb.Where(article => productService.IsMemberOfArticleGroup(article.Mlfb,
                "BusModule")).ToList();

            var widthArticlesInRack = ValueWithUnit.Create(0, Unit.Meter);

            // A bus article with no parent Module adds 0.08 m. One with a parent that appears
            // exactly twice in the list adds 0.04 m. Any other count adds nothing.
            foreach (var activeBackplaneBusArticle in busModules.Distinct())
            {
                var busJumper = solutionGraph.GetParent<Module>(activeBackplaneBusArticle);
                if (null == busJumper)
                {
                    widthArticlesInRack += ActivBusArticleWidth;
                    continue;
                }

                if (busModules.Count(article => activeBackplaneBusArticle == article) == 2)
                    widthArticlesInRack += ActivBusArticleWidth / ValueWithUnit.Create(2, Unit.Number);
            }

            // Sums the "Width" property of all plugged modules. With no modules, a null meter
            // value is summed instead.
            var complementaryModuleWidth = modules.Select(module => productService
                    .GetArticlePropertyValue(module.Mlfb, "Width"))
                .DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Meter)).Sum();
            widthArticlesInRack += complementaryModuleWidth.AsUnit(Unit.Meter);

            return widthArticlesInRack;
        }

        /// <summary>
        /// Yields "PS", "2", and then "4" to "15", which is 14 names.
        /// </summary>
        private static IEnumerable<string> CreateAllSlotNames()
        {
            yield return "PS";
            yield return "2";

            for (var slotName = 4; slotName <= HighestSlotName; slotName++)
                yield return slotName.ToString();
        }

        /// <summary>
        /// Erstellt ein Rack und die Steckplätze für den Benutzer
        /// </summary>
        public static Rack CreateRackAndSlots(Device device, ISolutionGraph graph)
        {
            var rack = graph.CreateRack(device, "6ES7390-1AB60-0AA0");

            // Spezialisierung: "RackLength" nicht-konstant
            rack.AddProperty("RackLength", "Auto");

            var slotNames = CreateAllSlotNames();

            graph.CreateSlots(rack, slotNames);

            return rack;
        }

        /// <summary>
        /// Erstellt die Steckplatznamen für die Steckplätze für den Benutzer
        /// </summary>
        public static IEnumerable<string> CreateSlotNames(bool redundantInterfacemodule = false,
            bool redundantPowerSupply = false, int quantity = DefaultSlotQuantity)
        {
            // A quantity of 0 yields nothing. A quantity of 1 still yields "PS" and "2", because
            // those two names are always produced.
            if (quantity == 0)
                yield break;

            // Steckplätze für ein PS und ein IM gibt es immer
            var nextSlot = 0;
            // slotsAdded counts names already yielded and bounds the fill loop. nextSlot holds the
            // next numeric name.
            var slotsAdded = 0;
            yield return "PS"; // 0
            nextSlot++;
            slotsAdded++;

            if (redundantPowerSupply)
            {
                yield return "PS";
                slotsAdded++;
            }

            yield return "2";
            slotsAdded++;
            // After "2", nextSlot jumps from 1 to 4, so the number "3" is never produced.
            nextSlot++;
            nextSlot++;
            nextSlot++;

            if (redundantInterfacemodule)
            {
                yield return "2";
                slotsAdded++;
            }

            // Füllt die Slots auf wenn redundantes Netzteil bzw Interfacemodul
            // als auch Slots hinzugefügt wurden

            for (var i = slotsAdded; i < quantity; i++)
            {
                // Default of 12 with no redundancy: "PS", "2", then "4" to "13". With both
                // redundancy flags: "PS", "PS", "2", "2", then "4" to "11".
                yield return string.Format("{0:d}", nextSlot);
                nextSlot++;
            }
        }

        public static bool IsPowerSupply(IProductService productService, string mlfb)
        {
            return productService.IsMemberOfArticleGroup(mlfb, "PowerSupply");
        }

        /// <summary>
        /// Slots at position 2 or higher are renamed in GetSlots order. Profibus starts at "4"; any
        /// other type starts at "1". For example, positions 2, 3 and 4 under Profibus become "4",
        /// "5" and "6".
        /// </summary>
        public static void RenameSlots(string interfaceType, Rack rack, ISolutionGraph deviceGraph)
        {
            var slots = rack.GetSlots(deviceGraph);
            var i = 1;

            if (interfaceType == "Profibus")
                i = 4;

            foreach (var slot in slots)
                if (slot.SlotPositionInRack >= 2)
                {
                    slot.Name = String.Format("{0:d}", i);
                    i++;
                }
        }
    }
}
