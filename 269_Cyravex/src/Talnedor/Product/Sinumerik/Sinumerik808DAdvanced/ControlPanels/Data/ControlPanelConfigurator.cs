/*
 * Turns the machine control panels that suit the currently selected PPU into catalog articles.
 * Each article gets its own accessories configurator over the same data provider. The subtitle is
 * a localized program text, and no title is supplied.
 */
using System.Globalization;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data.ControlPanels;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.ControlPanels.Data;

internal class ControlPanelConfigurator : CatalogConfigurator
{
    private readonly CatalogDataProvider _dataProvider;
    private readonly FilterSoftwareModel808DA _filterModel;
    private readonly ILocalizationService _localizationService;

    public ControlPanelConfigurator(CatalogDataProvider dataProvider, FilterSoftwareModel808DA filterModel,
        ILocalizationService localizationService)
    {
        _dataProvider = dataProvider;
        _localizationService = localizationService;
        _filterModel = filterModel;
    }

    public override IEnumerable<Catalog> GetItems()
    {
        // Runs only when enumeration starts, so SelectedPpu is read at that moment rather than
        // when the configurator is constructed.
        var machineControlPanels = _dataProvider.GetMachineControlPanels(_filterModel.SelectedPpu);
        foreach (var machineControlPanel in machineControlPanels)
        {
            // Every panel gets a separate ControlPanelAccessoriesConfigurator instance built on
            // the shared data provider.
            yield return new ControlPanelConfiguratorArticle(machineControlPanel,
                new ControlPanelAccessoriesConfigurator(_dataProvider, null), 1, 1, 1);
        }
    }

    public override string GetTitle(CultureInfo cultureInfo) => null!;

    public override string GetSubTitle(CultureInfo cultureInfo) => _localizationService
        .GetProgramText("Sinumerik.ControlPanels.ConfiguratorSubtitle").Text;
}
