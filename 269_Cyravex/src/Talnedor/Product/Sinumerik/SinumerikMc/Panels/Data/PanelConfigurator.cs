/*
 * The top-level panel configurator: its items are IfpGrouping followed by OtherGrouping, it offers
 * a single screen size filter, and it supplies a localized subtitle but a null title. The grouping
 * and the filter share the same CatalogDataProvider, so both work from the same panel list.
 */
using System.Globalization;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

// ReSharper disable IdentifierTypo

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data
{
    class PanelConfigurator : CatalogConfigurator
    {
        private readonly CatalogDataProvider _provider;
        private readonly IProductService _productService;
        private readonly ILocalizationService _localizationService;

        public PanelConfigurator(ILocalizationService localizationService, CatalogDataProvider provider, IProductService productService)
        {
            _localizationService = localizationService;
            _provider = provider;
            _productService = productService;
        }

        private PanelConfiguratorArticle GetArticle(string mlfb) => new(mlfb, new PanelAccessoriesConfigurator(), 1, 1, 1);

        /// <summary>
        /// Both groupings are created anew on each enumeration.
        /// </summary>
        public override IEnumerable<Catalog> GetItems()
        {
            yield return new IfpGrouping(_provider);
            yield return new OtherGrouping();
        }

        public override string GetSubTitle(CultureInfo cultureInfo) => _localizationService.GetProgramText("Sinumerik.Panels.ConfiguratorSubtitle")
            .Text;

        public override string GetTitle(CultureInfo cultureInfo) => null;
        public override IEnumerable<ICatalogFilter> GetFilters()
        {
            // The filter gets the shared provider, so its values come from the same panels that
            // IfpGrouping lists.
            yield return new ScreenSizeFilter(_productService, _provider);
        }

        public override bool HasFilter => true;
    }
}
