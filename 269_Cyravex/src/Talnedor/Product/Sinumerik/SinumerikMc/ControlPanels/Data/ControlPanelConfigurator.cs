/*
 * Presents the provider's machine control panels as catalog entries for one device. GetItems asks
 * the provider for its panels with an empty PPU Mlfb. As the result is enumerated, it wraps each
 * panel in a ControlPanelConfiguratorArticle that carries a new accessories configurator for the
 * same provider and device. The subtitle comes from a localized program text, and no title is
 * given.
 */
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data.ControlPanels;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.ControlPanels.Data
{
    internal class ControlPanelConfigurator : CatalogConfigurator
    {
        private readonly CatalogDataProviderBase _dataProvider;
        private readonly Device _device;
        private readonly ILocalizationService _localizationService;

        public ControlPanelConfigurator(CatalogDataProviderBase dataProvider, ILocalizationService localizationService,
            Device device)
        {
            _dataProvider = dataProvider;
            _localizationService = localizationService;
            _device = device;
        }

        public override IEnumerable<Catalog> GetItems()
        {
            // This runs only once the result is enumerated, and runs again on each new
            // enumeration, producing fresh article objects each time.
            var machineControlPanels = _dataProvider.GetMachineControlPanels(string.Empty);

            foreach (var mcp in machineControlPanels)
            {
                yield return
                    new ControlPanelConfiguratorArticle(mcp,
                        new ControlPanelAccessoriesConfigurator(_dataProvider, _device), 1, 1, 1);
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
