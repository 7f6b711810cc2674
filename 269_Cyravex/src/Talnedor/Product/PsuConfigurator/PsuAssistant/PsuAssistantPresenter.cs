// PsuAssistantPresenter: shows the power-supply assistant (MasterViewModel) for a device in a popup.
using System;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Popups;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.Views.Popups;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant
{
    /// <summary>
    /// Builds a fresh assistant for every opening (its services come from the container), loads the device into it
    /// in the requested mode and shows it; finishing the assistant closes the popup with OK.
    /// </summary>
    public class PsuAssistantPresenter : IPsuAssistantPresenter
    {
        private readonly IPopupService _popupService;

        public PsuAssistantPresenter(IPopupService popupService)
        {
            _popupService = popupService;
        }

        public PopupResult OpenModal(Device device, AssistantMode mode)
        {
            return _popupService.ShowModal<PsuAssistantPopupView>(CreatePopup(device, mode));
        }

        public void Open(Device device, AssistantMode mode, Action closeCallback)
        {
            var popup = CreatePopup(device, mode);

            PopupClosedEventHandler closeHandler = null;
            closeHandler = (sender, state, args) =>
            {
                sender.Closed -= closeHandler;
                closeCallback?.Invoke();
            };
            popup.Closed += closeHandler;

            _popupService.Show<PsuAssistantPopupView>(popup);
        }

        private static PsuAssistantPopupViewModel CreatePopup(Device device, AssistantMode mode)
        {
            var assistant = ServiceLocator.Current.GetInstance<MasterViewModel>();
            assistant.Refresh(device, mode);
            return new PsuAssistantPopupViewModel(assistant);
        }
    }
}
