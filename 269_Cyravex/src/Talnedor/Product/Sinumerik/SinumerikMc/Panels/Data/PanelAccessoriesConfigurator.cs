/*
 * Reads the panel accessory rows from one JSON file and exposes them both as configurator items
 * and as the two cable lists of ICableLoader. Every method reloads the file through LoadItems. The
 * IsCableSet flag puts each row into exactly one of LoadCableSets or LoadOtherCables.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data
{
    internal class PanelAccessoriesConfigurator : IAccessoryConfigurator, ICableLoader
    {
        private const string PanelConfiguratorArticlesPath = "Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data.PanelConfiguratorArticles.json";

        /// <summary>
        /// Items are built with the five-argument constructor, so they carry no accessory
        /// configurator of their own.
        /// </summary>
        public IEnumerable<CatalogConfiguratorItem> GetItems() => LoadItems().Select(d
            => new PanelConfiguratorArticle(d.Mlfb, d.DefaultValue, d.Min, d.Max, d.IsCheckBox));
        public IEnumerable<CableSet> LoadCableSets() => LoadItems().Where(d => d.IsCableSet).Select(d => new CableSet() { Mlfb = d.Mlfb });
        public IEnumerable<PanelConfiguratorArticleData> LoadItems() => GenericJsonLoader.LoadItems<PanelConfiguratorArticleData>(PanelConfiguratorArticlesPath);
        public IEnumerable<OtherCable> LoadOtherCables() => LoadItems().Where(d => !d.IsCableSet).Select(d => new OtherCable() { Mlfb = d.Mlfb });
    }
}
