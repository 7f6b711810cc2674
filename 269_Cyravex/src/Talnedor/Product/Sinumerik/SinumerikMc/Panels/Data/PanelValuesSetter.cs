using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data
{
    /// <summary>
    /// Works on the current on-screen values rather than the saved model.
    /// </summary>
    class PanelValuesSetter : ICatalogValuesSetter
    {
        private readonly CatalogDataProvider _dataProvider;

        public PanelValuesSetter(CatalogDataProvider dataProvider) => _dataProvider = dataProvider;

        public int? GetMax(IEnumerable<ICatalogConfiguratorItem> catalogs, ICatalogConfiguratorItem catalog)
        {
            if ((PanelConfiguratorArticle)catalog == null)
                return null;

            var catalogArticles = catalogs.OfType<PanelConfiguratorArticle>().ToList();

            if (!catalogArticles.Any())
                return null;

            // Returns a max of 0 for an other cable while any cable set in the list has a value above
            // 0. Otherwise null keeps each article's own max.
            var article = (PanelConfiguratorArticle)catalog;
            return _dataProvider.OtherCables.Any(otherCable => otherCable.Mlfb.Equals(article.Mlfb))
                && catalogArticles.Any(c => _dataProvider.CableSets.Any(cableSet => cableSet.Mlfb.Equals(c.Mlfb)) && c.Value > 0)
                ? 0
                : null;
        }
    }
}
