/*
 * Supplies the count, min and max for panel accessory articles from the panel model. While the
 * model holds any cable set with a positive count, every other cable gets 0 for value, min and
 * max. Otherwise the value comes from the model's accessories or from the article default.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data
{
    class PanelValueSetter : ICatalogValueSetter
    {
        private readonly PanelModel _model;
        private readonly CatalogDataProvider _dataProvider;

        public PanelValueSetter(PanelModel model, CatalogDataProvider dataProvider)
        {
            _model = model;
            _dataProvider = dataProvider;
        }

        public int? GetValue(Catalog catalog)
        {
            var catalogArticle = (PanelConfiguratorArticle)catalog;

            if (ResetOtherCables(catalogArticle))
                return 0;

            // With the same panel again, the JSON default applies.
            if (_model.Mlfb != null && _model.Mlfb == catalogArticle.Mlfb)
                return catalogArticle.DefaultValue;

            // Sums all model accessories with this mlfb, so entries of 2 and 1 give 3. A total of
            // 0 falls back to the default.
            var value = GetValue(catalogArticle);
            return value == 0 ? catalogArticle.DefaultValue : value;
        }

        private int GetValue(PanelConfiguratorArticle catalogArticle) => _model
            .Accessories.Where(a => a.Mlfb == catalogArticle.Mlfb)
            .Sum(a => a.Count);

        public int? GetMin(Catalog catalog) => ResetOtherCables((PanelConfiguratorArticle)catalog) ? 0 : null;

        /// <summary>
        /// True only if some accessory in the model is a cable set with a count above 0 and the
        /// article itself is listed as an other cable.
        /// </summary>
        private bool ResetOtherCables(PanelConfiguratorArticle catalogArticle)
        {
            return _model.Accessories.Any(c => _dataProvider.CableSets.Any(cableset => cableset.Mlfb.Equals(c.Mlfb)) && c.Count > 0
                                               && _dataProvider.OtherCables.Any(otherCable => otherCable.Mlfb.Equals(catalogArticle.Mlfb)));
        }

        public int? GetMax(Catalog catalog) => ResetOtherCables((PanelConfiguratorArticle)catalog) ? 0 : null;
    }
}
