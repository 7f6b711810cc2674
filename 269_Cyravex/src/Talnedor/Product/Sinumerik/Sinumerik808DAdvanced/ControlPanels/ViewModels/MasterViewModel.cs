/*
 * Supplies the control-panel master view for the 808D Advanced. It allows at most one control
 * panel. Each configurator is built from the catalog data provider and the current 808DA filter
 * model, which is reloaded from the update handler whenever external changes arrive.
 */
using System.Linq;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.ControlPanels;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.ControlPanels.Data;
using Cyravex.Plugin;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.ControlPanels.ViewModels
{
    internal class MasterViewModel : ControlPanelMasterViewModelBase
    {
        private readonly CatalogDataProvider _dataProvider;
        private FilterSoftwareModel808DA _filterModel;

        public MasterViewModel(IUpdateHandler updateHandler, CatalogDataProvider dataProvider, ILocalizationService localizationService) : base(updateHandler, localizationService)
        {
            _dataProvider = dataProvider;
        }

        /// <summary>
        /// True only while the list is empty, so a second panel can never be added.
        /// </summary>
        public override bool CanAddControlPanel => !ControlPanels.Any();

        public override CatalogConfigurator ControlPanelConfiguratorFor(Device device)
        {
            return new ControlPanelConfigurator(_dataProvider, _filterModel, LocalizationService);
        }

        public override void UpdatedExternally()
        {
            // The model is refreshed before the base call, so the base update already sees it;
            // until this first runs, a configurator receives the field's default null model.
            _filterModel = UpdateHandler.GetFilterModel808DA();
            base.UpdatedExternally();
        }
    }
}
