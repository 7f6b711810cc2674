// ConfigurationItemViewModelFactory: the DC UPS configurator's item view models (a proposed DC UPS configuration
// becomes a DcUpsConfigurationViewModel; articles and groups as in the base factory).
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.ViewModels;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.Service;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Results;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels;

/// <summary>
/// Articles and groups are handled by the base factory. Only the DC UPS configuration case is
/// overridden here.
/// </summary>
internal class ConfigurationItemViewModelFactory : BaseItemViewModelFactory
{
    /// <summary>
    /// These four are not used by the factory itself. They are passed on to each
    /// DcUpsConfigurationViewModel it creates.
    /// </summary>
    private readonly DcUpsServiceWrapper _serviceWrapper;
    private readonly ComparisonFactory _comparisonFactory;
    private readonly PriceLoader _priceLoader;
    private readonly IDcUpsTechnicalCompareService _dcUpsTechnicalCompareService;

    public ConfigurationItemViewModelFactory(
        InformationHelper infoHelper,
        DcUpsServiceWrapper serviceWrapper,
        ComparisonFactory comparisonFactory,
        PriceLoader priceLoader,
        IDialogService dialogService,
        IPopupService popupService,
        IDcUpsTechnicalCompareService dcUpsTechnicalCompareService)
        : base(infoHelper, dialogService, popupService)
    {
        _serviceWrapper = serviceWrapper;
        _comparisonFactory = comparisonFactory;
        _priceLoader = priceLoader;
        _dcUpsTechnicalCompareService = dcUpsTechnicalCompareService;
    }

    protected override ConfigurationItemViewModel CreateSpecificFor(IConfigurationItem item)
    {
        // Any item that is not a DcUpsConfigurationItem yields null. The factory passes itself
        // along, so the configuration view model can create further item view models through it.
        return item is DcUpsConfigurationItem configuration
            ? new DcUpsConfigurationViewModel(configuration, this, InfoHelper, _comparisonFactory, _serviceWrapper, _priceLoader, _dcUpsTechnicalCompareService)
            : null;
    }
}
