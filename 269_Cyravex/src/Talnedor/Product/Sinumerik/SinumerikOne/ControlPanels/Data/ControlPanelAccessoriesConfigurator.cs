/*
 * Lists the accessories of one machine control panel as configurator articles, one per accessory
 * filter of the panel's MachineControlPanelFilter. The catalog-facing GetItems and the explicit
 * IAccessoryConfigurator.GetItems build the same articles lazily. Each article starts at 0 and
 * takes its maximum from the data provider, so the provider is queried again each time a sequence
 * is walked. A nested DummyConfigurator implements the accessory interface with an empty sequence.
 */
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data.ControlPanels;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.ControlPanels.Data
{
    internal class ControlPanelAccessoriesConfigurator : CatalogConfigurator, IAccessoryConfigurator
    {
        private readonly CatalogDataProviderBase _dataProvider;
        private readonly Business.SelectionTool.Model.Device _device;
        private readonly MachineControlPanelFilter _machineControlPanelFilter;

        public ControlPanelAccessoriesConfigurator(CatalogDataProviderBase dataProvider, Business.SelectionTool.Model.Device device, MachineControlPanelFilter machineControlPanelFilter)
        {
            _dataProvider = dataProvider;
            _device = device;
            _machineControlPanelFilter = machineControlPanelFilter;
        }

        public override IEnumerable<Catalog> GetItems()
        {
            foreach (var accessoryFilter in _machineControlPanelFilter.AccessoryFilters)
            {
                // The article gets no nested configurator (null) and both start values 0, and its
                // maximum is MaximumAccessoryAmount for the accessory's Mlfb.
                var configuratorArticle = new ControlPanelConfiguratorArticle(accessoryFilter.Mlfb, null, 0, 0, _dataProvider.MaximumAccessoryAmount(accessoryFilter.Mlfb));
                // An accessory with a maximum of exactly 1 becomes a check box; a maximum of 3
                // leaves IsCheckBox false.
                configuratorArticle.IsCheckBox = configuratorArticle.Max == 1;
                yield return configuratorArticle;
            }
        }

        public override string GetSubTitle(CultureInfo cultureInfo)
        {
            return "_localizationService.GetProgramText(\"Sinumerik.ControlPanels.ConfiguratorSubtitle\").Text";
        }

        public override string GetTitle(CultureInfo cultureInfo)
        {
            return string.Empty;
        }

        /// <summary>
        /// Used when the configurator is reached through IAccessoryConfigurator; it yields the same
        /// articles as the override above, typed as CatalogConfiguratorItem.
        /// </summary>
        IEnumerable<CatalogConfiguratorItem> IAccessoryConfigurator.GetItems()
        {
            foreach (var accessoryFilter in _machineControlPanelFilter.AccessoryFilters)
            {
                var configuratorArticle = new ControlPanelConfiguratorArticle(accessoryFilter.Mlfb, null, 0, 0, _dataProvider.MaximumAccessoryAmount(accessoryFilter.Mlfb));
                configuratorArticle.IsCheckBox = configuratorArticle.Max == 1;
                yield return configuratorArticle;
            }
        }

        /// <summary>
        /// Yields nothing, so callers enumerating its items get an empty sequence rather than null.
        /// </summary>
        internal class DummyConfigurator : IAccessoryConfigurator
        {
            public IEnumerable<CatalogConfiguratorItem> GetItems()
            {
                yield break;
            }
        }
    }
}
