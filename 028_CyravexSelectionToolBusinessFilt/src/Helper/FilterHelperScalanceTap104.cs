/*
 * Controls catalog visibility of ScalanceTap104 accessories, depending on whether the switch or
 * rack has any TransmissionRate100Mbit or TransmissionRate1000Mbit property values.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.Helper
{
    internal class FilterHelperScalanceTap104
    {
        public static IEnumerable<CatalogItem> FilterExcludedScalanceTap104(string switchMlfb, IEnumerable<CatalogItem> catalogItems, IProductService productService)
        {
            // Without a switch MLFB, nothing is filtered.
            if (string.IsNullOrEmpty(switchMlfb))
            {
                return catalogItems;
            }

            var transmissionRate100Mbits = productService.GetArticlePropertyValues(switchMlfb, "TransmissionRate100Mbit");
            var transmissionRate1000Mbits = productService.GetArticlePropertyValues(switchMlfb, "TransmissionRate1000Mbit");

            // Any value of either rate keeps the whole list; only a switch with neither loses its
            // Tap104 items.
            if (transmissionRate100Mbits.Any() || transmissionRate1000Mbits.Any())
            {
                return catalogItems;
            }

            return catalogItems.Where(x => ItemIsNotScalanceTap104(x.Mlfb, productService));
        }

        private static bool ItemIsNotScalanceTap104(string accessoryMlfb, IProductService productService)
        {
            // Items without an MLFB are always kept.
            if (string.IsNullOrEmpty(accessoryMlfb))
            {
                return true;
            }

            var groupNames = productService.GetArticleGroupNames(accessoryMlfb);
            
            if (groupNames.Contains("ScalanceTap104"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike the filter, this returns false for any non-empty MLFB outside the ScalanceTap104
        /// group. A Tap104 item is shown only when the rack has a rate value, and an empty item
        /// MLFB counts as shown.
        /// </summary>
        public static bool ShowScalanceTap104(string rackMlfb, string itemMlfb, IProductService productService)
        {
            if (string.IsNullOrEmpty(itemMlfb))
            {
                return true;
            }

            var groupNames = productService.GetArticleGroupNames(itemMlfb);
            if (groupNames.Contains("ScalanceTap104"))
            {
                var transmissionRate100Mbits = productService.GetArticlePropertyValues(rackMlfb, "TransmissionRate100Mbit");
                var transmissionRate1000Mbits = productService.GetArticlePropertyValues(rackMlfb, "TransmissionRate1000Mbit");

                if (transmissionRate100Mbits.Any() || transmissionRate1000Mbits.Any())
                {
                    return true;
                }
            }
            return false;
        }
    }
}
