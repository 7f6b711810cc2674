/*
 * Lazily turns the accessories the data provider lists for one device into configurator items,
 * each starting at 0 and capped at the provider's maximum for that accessory.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data.ControlPanels;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Data.ControlPanels
{
    internal class ControlPanelAccessoriesConfigurator : IAccessoryConfigurator
    {
        private readonly CatalogDataProviderBase _dataProvider;
        private readonly Device                  _device;

        public ControlPanelAccessoriesConfigurator(CatalogDataProviderBase dataProvider, Device device)
        {
            _dataProvider = dataProvider;
            _device       = device;
        }

        public IEnumerable<CatalogConfiguratorItem> GetItems()
        {
            var accessories = _dataProvider.GetMachineControlPanelAccessories(_device);
            foreach (var ac in accessories)
            {
                // Items get no configurator back-reference; an accessory whose maximum is exactly
                // 1 is shown as a check box instead of a counter.
                var article = new ControlPanelConfiguratorArticle(ac, null, 0, max: _dataProvider.MaximumAccessoryAmount(ac));
                article.IsCheckBox = article.Max == 1;
                yield return article;
            }
        }
    }
}
