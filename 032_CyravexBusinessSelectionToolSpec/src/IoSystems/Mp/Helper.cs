/*
 * Creates a rack with a power module slot named "100" followed by numbered slots. It also
 * generates slot name lists of a given length and checks interface module article groups.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Specific.IoSystems.Mp
{
    public static class Helper
    {
        public const int DefaultSlotQuantity = 33;

        private const string PowerModuleSlotName = "100";

        public static Rack CreateRackEt200Mp(Device device, ISolutionGraph solutionGraph)
        {
            var rack = solutionGraph.CreateRack(device, "6ES7590-1AE80-0AA0");

            // Spezialisierung: "RackLength" nicht-konstant
            rack.AddProperty("RackLength", "Auto");

            var names = new List<string> {PowerModuleSlotName};
            // The loop bound is inclusive, so this adds "0" to "33". Together with "100", the rack
            // gets 35 slots.
            for (var i = 0; i <= DefaultSlotQuantity; i++)
                names.Add($"{i:d}");

            solutionGraph.CreateSlots(rack, names);

            return rack;
        }

        /// <summary>
        /// The quantity includes the "100" slot. The default of 33 gives "100" and then "0" to
        /// "31". A quantity of 0 gives nothing.
        /// </summary>
        public static IEnumerable<string> CreateSlotNames(int quantity = DefaultSlotQuantity)
        {
            if (quantity == 0)
                yield break;

            yield return PowerModuleSlotName;
            var realQuantity = quantity - 1;

            for (var i = 0; i < realQuantity; ++i)
                yield return $"{i:d}";
        }

        public static bool IsArticleNotSupportedByBasicIm(IProductService productService, Article article)
        {
            return productService.IsMemberOfArticleGroup(article.Mlfb, "NotForBasicInterfaceModule");
        }

        public static bool IsBasicInterfaceModule(IProductService productService, string mlfb)
        {
            // Both null and empty strings are rejected with ArgumentNullException.
            if (string.IsNullOrEmpty(mlfb))
                throw new ArgumentNullException(nameof(mlfb));

            return productService.IsMemberOfArticleGroup(mlfb, "ImBasic");
        }
    }
}
