/*
 * Popup view model that hosts the user-selection configurator for one infeed system. The
 * constructor builds the main view model, loads its data through Refresh, and then hooks its
 * finish event, so that finishing the configuration closes the popup the same way as pressing OK.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.ViewModels;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.ViewModels
{
    class ConfiguratorPopupViewModel : BasePopupViewModel
    {
        public ConfiguratorPopupViewModel(IInfeedSystem infeedSystem, UserSelectionInitializationServices services, IGroupService groupService,
            IConfigurationItemViewModelFactory vmFactory, PriceLoader priceLoader, IPopupService popupService)
        {
            Configurator = new UserSelectionMainViewModel(infeedSystem, services, groupService, vmFactory, priceLoader, popupService);
            Configurator.Refresh();
            Configurator.FinishConfigurationAction += Configurator_FinishConfigurationAction;
        }

        /// <summary>
        /// Finishing from inside the configurator runs the popup's own OkCommand, so both ways of
        /// closing follow a single path.
        /// </summary>
        private void Configurator_FinishConfigurationAction()
        {
            OkCommand.Execute();
        }

        public UserSelectionMainViewModel Configurator { get; }
    }
}
