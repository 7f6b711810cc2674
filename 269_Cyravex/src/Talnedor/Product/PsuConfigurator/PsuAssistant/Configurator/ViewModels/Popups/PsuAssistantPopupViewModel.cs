/*
 * Hosts a PSU assistant in a popup and closes the popup as accepted when the assistant signals
 * that configuration is finished.
 */
using System;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Popups
{
    internal class PsuAssistantPopupViewModel : BasePopupViewModel
    {
        public PsuAssistantPopupViewModel(IPsuAssistant assistant)
        {
            Assistant = assistant ?? throw new ArgumentNullException(nameof(assistant));
            Assistant.FinishConfigurationAction += Assistant_FinishConfigurationAction;
        }

        /// <summary>
        /// Runs OkCommand as if the user had confirmed; the cast expects the base OkCommand to be a
        /// DelegateCommand&lt;object&gt;.
        /// </summary>
        private void Assistant_FinishConfigurationAction()
        {
            ((DelegateCommand<object>)OkCommand).Execute();
        }

        public IPsuAssistant Assistant { get; }
    }
}
