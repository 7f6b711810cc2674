/*
 * Builds a PopupConfiguratorViewModel by combining per-call arguments with services injected once
 * into the factory. Each Create call makes a new PriceLoader and a new ResultAreaViewModel, so
 * popups built by the same factory share no price-loading state.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Text;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.ViewModels;
using Cyravex.Base.Prism.SelectionTool.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;

public class PopupConfiguratorFactory
{
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
    private readonly ICommercialService _commercialService;
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly ITextProvider<string> _textProvider;

    public PopupConfiguratorFactory(IStateMachineClientBusiness stateMachineClientBusiness, ICommercialService commercialService, ITextProvider<string> textProvider, IChangeTrackingService changeTrackingService)
    {
        _stateMachineClientBusiness = stateMachineClientBusiness;
        _commercialService = commercialService;
        _textProvider = textProvider;
        _changeTrackingService = changeTrackingService;
    }

    /// <summary>
    /// The result area gets only the ResultEmpty id from textIds. The other arguments, including
    /// the device-type list, are passed unchanged to the view model.
    /// </summary>
    public PopupConfiguratorViewModel Create(IConfigurationItemsProvider itemsProvider, IConfigurationItemViewModelFactory vmFactory, IConfiguratorPopupPresenter popupPresenter, IPluginRepository pluginRepository, string moduleName, PopupConfiguratorTextIds textIds, Guid? commandExtensionPoint, params string[] forDeviceTypes)
    {
        // The PriceLoader subscribes to the commercial service's MallConnectionChanged event when
        // it is built, and only its Dispose removes that subscription.
        var priceLoader = new PriceLoader(_commercialService, _textProvider);
        var resultAreaViewModel = new ResultAreaViewModel(vmFactory, priceLoader, textIds.ResultEmpty);
        return new PopupConfiguratorViewModel(moduleName, textIds, popupPresenter, forDeviceTypes, commandExtensionPoint, itemsProvider, resultAreaViewModel, _stateMachineClientBusiness, _changeTrackingService, pluginRepository);
    }
}
