/*
 * Opens the infeed configurator popup for a device, either returning the popup result or reporting
 * the close through a callback. Both paths build a fresh ConfiguratorPopupViewModel around an
 * InfeedSystem made from the device wrapped with the solution graph, then show it through the
 * popup service.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Views;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.ViewModels;
using Cyravex.Windows.Prism.Popup;
using System;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator
{
    internal class ConfiguratorPresenter : IConfiguratorPopupPresenter
    {
        private readonly IPopupService _popupService;
        private readonly UserSelectionInitializationServices _services;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IGroupService _groupService;
        private readonly IConfigurationItemViewModelFactory _vmFactory;
        private readonly PriceLoader _priceLoader;
        private readonly IProductService _productService;

        public ConfiguratorPresenter(IPopupService popupService, UserSelectionInitializationServices services, ISolutionGraph solutionGraph, IGroupService groupService, IConfigurationItemViewModelFactory vmFactory, PriceLoader priceLoader)
        {
            _popupService = popupService;
            _services = services;
            _solutionGraph = solutionGraph;
            _groupService = groupService;
            _vmFactory = vmFactory;
            _priceLoader = priceLoader;
            // Read once here, so the services must already carry their ProductService when the
            // presenter is constructed.
            _productService = _services.ProductService;
        }

        #region IConfiguratorPopupPresenter
        public PopupResult OpenModal(Device device, AssistantMode mode)
        {
            var viewModel = new ConfiguratorPopupViewModel(new InfeedSystem(new DeviceWrapper(device, _solutionGraph), _productService), _services, _groupService, _vmFactory, _priceLoader, _popupService);

            // If no popup service was injected, nothing is shown and null is returned.
            return _popupService?.ShowModal<ConfiguratorPopup>(viewModel);
        }

        public void Open(Device device, AssistantMode mode, Action closeCallback)
        {
            var viewModel = new ConfiguratorPopupViewModel(new InfeedSystem(new DeviceWrapper(device, _solutionGraph), _productService), _services, _groupService, _vmFactory, _priceLoader, _popupService);

            // Declared as null first so the lambda can refer to itself and unsubscribe.
            PopupClosedEventHandler closeHandler = null;
            closeHandler = (BasePopupViewModel sender, PopupCloseStates state, object args) =>
            {
                // Unsubscribing on the first close stops the callback from running again if the
                // view model raises Closed more than once.
                sender.Closed -= closeHandler;

                closeCallback?.Invoke();
            };

            // Subscribed before the popup is shown so that its close is caught.
            viewModel.Closed += closeHandler;

            // The popup result is discarded; the caller learns of the close only through
            // closeCallback.
            _popupService?.ShowModal<ConfiguratorPopup>(viewModel);
        }
        #endregion
    }
}
