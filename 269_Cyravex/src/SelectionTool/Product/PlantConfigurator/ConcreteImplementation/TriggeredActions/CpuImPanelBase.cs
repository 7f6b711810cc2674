/*
 * Builds the list of display panels that the panel triggered actions draw on. It reads thin-client
 * and flat-panel articles from the product service and drops accessories. It then sorts each
 * article into touch or display by one property, maps a second property to a category key, and
 * yields one Panel per article. Subclasses filter this sequence and pass the distinct keys to an
 * option. Nothing is cached, so each enumeration of Panels queries the service again.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions {
    internal abstract class CpuImPanelBase : TriggeredAction {
        protected CpuImPanelBase(ServiceWrapper serviceWrapper) : base(serviceWrapper) { }

        protected IEnumerable<Panel> Panels {
            get {
                var productService = ServiceWrapper.ProductService;
                // ToList fetches both article lists before the loop starts. Thin clients come
                // first in the combined list, so panels are yielded in that order.
                var articleList = (from article in productService.GetArticlesForDeviceType("IndustrialThinClients", false, EditionsFilterMode.AllEditions, false)
                                   select article).Concat(from article in productService.GetArticlesForDeviceType("IndustrialFlatPanel", false, EditionsFilterMode.AllEditions, false)
                                                          select article).ToList();

                foreach (var mlfb in articleList) {
                    // An article is skipped if any of its group names is "Accessory", even when it
                    // also belongs to other groups.
                    if (productService.GetArticleGroupNames(mlfb).Contains("Accessory")) {
                        continue;
                    }

                    // This is a case-insensitive substring test. For example, a value of
                    // "Multi-Touch" gives the touch key, while any value without "touch" in it,
                    // including an empty one, gives the display key.
                    var panelType = ContainsPropertyValue(productService.GetPropertyValueById(mlfb, "PMD_ABT785_001_000", true), "touch")
                        ? "PlantConfigurator.CpuIm.PcSystemDisplay.PanelType.Touch"
                        : "PlantConfigurator.CpuIm.PcSystemDisplay.PanelType.Display";

                    // Only these two exact strings map to a category, compared with case. Any
                    // other text yields null.
                    var productCategory = productService.GetPropertyValueById(mlfb, "PMD_ABG950_001_000", true).AsString(null, false) switch {
                        "Flat Panel" => "PlantConfigurator.CpuIm.PcSystemDisplay.ProductCategory.IndustrialFlatPanel",
                        "Industrial Thin Client" => "PlantConfigurator.CpuIm.PcSystemDisplay.ProductCategory.IndustrialThinClient",
                        _ => null
                    };
                    // An article without a known category is dropped, so it never reaches the
                    // options.
                    if (productCategory == null) continue;

                    // Every panel gets the built-in placement key, so a filter on any other
                    // placement matches nothing.
                    yield return new Panel(
                        mlfb,
                        "PlantConfigurator.CpuIm.PcSystemDisplay.Placement.BuiltIn",
                        panelType,
                        productCategory
                    );
                }
            }
        }

        private static bool ContainsPropertyValue(ValueWithUnit valueWithUnit, string value) {
            return valueWithUnit.AsString(null, false).ToLower().Contains(value.ToLower());
        }

        /// <summary>
        /// Unlike ContainsPropertyValue, this needs the whole value to be equal, ignoring case
        /// under the current culture.
        /// </summary>
        private static bool HasPropertyValue(ValueWithUnit valueWithUnit, string value) {
            return string.Equals(valueWithUnit.AsString(null, false), value, System.StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Immutable record pairing an article number with the placement, panel-type and category
        /// text keys that options compare against.
        /// </summary>
        protected class Panel {
            public Panel(string mlfb, string placement, string panelType, string productCategory) {
                Mlfb = mlfb;
                Placement = placement;
                PanelType = panelType;
                ProductCategory = productCategory;
            }

            public string Mlfb { get; }
            public string PanelType { get; }
            public string Placement { get; }
            public string ProductCategory { get; }
        }
    }
}
