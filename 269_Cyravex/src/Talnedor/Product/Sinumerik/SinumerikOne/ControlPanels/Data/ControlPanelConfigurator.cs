/*
 * Builds the top-level control panel list from the panels of the catalog data provider. For each
 * MachineControlPanelFilter it yields a panel article whose nested configurator is a
 * ControlPanelAccessoriesConfigurator over that same filter, so each panel leads to its own
 * accessories. Items are produced lazily on each enumeration. The subtitle comes from the
 * localization service, and the title is null.
 */
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data.ControlPanels;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.ControlPanels.Data
{
    internal class ControlPanelConfigurator : CatalogConfigurator
    {
        private readonly CatalogDataProvider _dataProvider;
        private readonly Business.SelectionTool.Model.Device _device;
        private readonly ILocalizationService _localizationService;
        private readonly MachineControlPanelFilter _machineControlPanelFilter;

        public ControlPanelConfigurator(CatalogDataProvider dataProvider, ILocalizationService localizationService, Business.SelectionTool.Model.Device device, MachineControlPanelFilter machineControlPanelFilter)
        {
            _dataProvider = dataProvider;
            _localizationService = localizationService;
            _device = device;
            _machineControlPanelFilter = machineControlPanelFilter;
        }

        public override IEnumerable<Catalog> GetItems()
        {
            // Each enumeration re-reads the panels from the provider, and the articles follow the
            // provider's order.
            foreach (var machineControlPanelFilter in _dataProvider.GetMachineControlPanels())
            {
                // Each panel starts at 0, takes its maximum from the data provider, and receives
                // its own filter.
                var configuratorArticle =
                    new ControlPanelConfiguratorArticle(machineControlPanelFilter.MachineControlPanel, new ControlPanelAccessoriesConfigurator(_dataProvider, _device, machineControlPanelFilter),
                        0, 0, _dataProvider.MaximumAccessoryAmount(machineControlPanelFilter.MachineControlPanel));
                // Same rule as for accessories: a maximum of exactly 1 turns the panel into a
                // check box.
                configuratorArticle.IsCheckBox = configuratorArticle.Max == 1;
                yield return configuratorArticle;
            }
        }

        public override string GetSubTitle(CultureInfo cultureInfo)
        {
            return _localizationService.GetProgramText("Sinumerik.ControlPanels.ConfiguratorSubtitle").Text;
        }

        public override string GetTitle(CultureInfo cultureInfo)
        {
            return null;
        }
    }
}
