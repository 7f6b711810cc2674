/*
 * Holds the panel catalog data that the panel configurator parts share. The constructor reads
 * cable sets and other cables once through the cable loader and keeps them as lists. The panel
 * list is reloaded from JSON on every GetPanels call.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data
{
    class CatalogDataProvider
    {
        private const string PanelsPath = "Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data.Panels.json";

        private readonly IProductService _productService;
        private readonly ILocaleAppComponent _localeAppComponent;

        public readonly List<CableSet> CableSets;
        public readonly List<OtherCable> OtherCables;

        public CatalogDataProvider(IProductService productService, ILocaleAppComponent localeAppComponent, ICableLoader cableLoader)
        {
            _productService = productService;
            _localeAppComponent = localeAppComponent;
            CableSets = cableLoader.LoadCableSets().ToList();
            OtherCables = cableLoader.LoadOtherCables().ToList();
        }

        /// <summary>
        /// Panels are ordered by their article text in the current culture, not by mlfb, and the
        /// ordering runs only when the result is enumerated.
        /// </summary>
        public IEnumerable<string> GetPanels() => GenericJsonLoader.LoadItems<Panel>(PanelsPath).Select(p => p.Mlfb)
            .OrderBy(panelMlfb => _productService.GetArticleText(panelMlfb, _localeAppComponent.CurrentCulture));
    }
}
