/*
 * A catalog group that lists one article per panel from the data provider, in the provider's
 * article-text order.
 */
using System.Globalization;
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data
{
    class IfpGrouping : CatalogGrouping
    {
        private readonly CatalogDataProvider _provider;

        public IfpGrouping(CatalogDataProvider provider) => _provider = provider;

        public override IEnumerable<Catalog> GetItems()
        {
            // The panel list is fetched only when the sequence is enumerated, and again on each
            // new enumeration.
            var panels = _provider.GetPanels();
            foreach (var panel in panels)
                yield return GetArticle(panel);
        }

        public override string GetTitle(CultureInfo cultureInfo) => new ProgramText("Sinumerik.Panels.IfpGroup").Text;
        /// <summary>
        /// Each article gets its own accessories configurator, with default, min and max all 1.
        /// </summary>
        private PanelConfiguratorArticle GetArticle(string mlfb) => new(mlfb, new PanelAccessoriesConfigurator(), 1, 1, 1);
    }
}
