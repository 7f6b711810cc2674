/*
 * A single-selection filter that narrows panels by one product property, read through the product
 * service under the ScreenSizePmd id. Its values are the distinct property values of all panels,
 * ordered numerically. An article matches when its property value equals the selected one.
 */
using System.Globalization;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data
{
    class ScreenSizeFilter : ISingleSelectionFilter
    {
        private const string ScreenSizePmd = "PMD_AAA409_001_000";
        private readonly IProductService _productService;
        private readonly CatalogDataProvider _dataProvider;

        public ScreenSizeFilter(IProductService productService, CatalogDataProvider dataProvider)
        {
            _productService = productService;
            _dataProvider = dataProvider;
        }

        public string Id { get; }

        public bool IsMatch(PluginCatalogArticle article, IFilterValue selection)
        {
            // Any selection that is not a screen size value lets every article through.
            if (selection is not ScreenSizeFilterValue filterValue)
                return true;

            return filterValue.Value == _productService.GetPropertyValueById(article.Mlfb, ScreenSizePmd)
                ? true
                : false;
        }

        public IEnumerable<IFilterValue> Values

        {
            get
            {
                // Each read of Values reloads the panels. Ordering uses AsDouble, so sizes sort
                // numerically rather than as text.
                var value = _dataProvider.GetPanels().Select(p => _productService.GetPropertyValueById(p, ScreenSizePmd))
                    .Distinct()
                    .OrderBy(p => p.AsDouble());

                foreach (var v in value)
                    yield return new ScreenSizeFilterValue(v);
            }
        }

        public string GetText(CultureInfo culture) => _productService.GetTechnicalText(ScreenSizePmd, culture);
    }
}
