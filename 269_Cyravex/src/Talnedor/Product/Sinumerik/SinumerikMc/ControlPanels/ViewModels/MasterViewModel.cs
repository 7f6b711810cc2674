/*
 * Builds on ControlPanelMasterViewModelBase, which receives the update handler and localization
 * service. It adds two things: a cap on adding control panels and, for any device, a new
 * ControlPanelConfigurator over the catalog data provider and localization service given here.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data.ControlPanels;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.ControlPanels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.ControlPanels.Data;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.ControlPanels.ViewModels
{
    internal class MasterViewModel : ControlPanelMasterViewModelBase
    {
        private readonly CatalogDataProviderBase _dataProvider;
        private readonly ILocalizationService _localizationService;

        public MasterViewModel(CatalogDataProviderBase dataProvider, ILocalizationService localizationService, IUpdateHandler updateHandler) 
            : base(updateHandler, localizationService)
        {
            _dataProvider = dataProvider;
            _localizationService = localizationService;
        }


        /// <summary>
        /// Workaround. In ProtectionModules no more than two ControlPanels a allowed.
        /// </summary>
        public override bool CanAddControlPanel => ControlPanels.Count < 2;

        /// <summary>
        /// A new configurator is created on every call, so none is reused across calls or devices.
        /// </summary>
        public override CatalogConfigurator ControlPanelConfiguratorFor(Device device)
        {
            return new ControlPanelConfigurator(_dataProvider, _localizationService, device);
        }
    }
}
