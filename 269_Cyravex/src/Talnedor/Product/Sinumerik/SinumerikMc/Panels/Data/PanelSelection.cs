/*
 * A catalog entry counts as selected only when it is a PanelConfiguratorArticle whose mlfb equals
 * the panel model's Mlfb; groupings and other entries never are.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data
{
    class PanelSelection : ICatalogSelection
    {
        private readonly PanelModel _model;

        public PanelSelection(PanelModel model) => _model = model;

        public bool IsSelected(Catalog catalog)
        {
            if (catalog is not PanelConfiguratorArticle article)
                return false;
            return article.Mlfb == _model.Mlfb;
        }
    }
}
