/*
 * Lists the PPU controllers that can be chosen for the 828D configuration and applies a selection
 * to the shared models. When an external update arrives, it reads the motion controller model
 * again and rebuilds the full controller list from the data provider. Choosing a controller first
 * checks which configured control panels the new controller does not support. The user must
 * confirm that those panels will be deleted before the controller is stored, and each changed
 * model is committed through the update handler.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Text;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.ViewModels
{
    internal class CatalogViewModel : CatalogViewModelBase
    {
        private readonly IViewModelFactory _viewModelFactory;
        private readonly ISinumerik828DDataProvider _dataProvider;
        /// <summary>
        /// Stays null until UpdatedExternally has run, and while it is null no controller is
        /// reported as selected and selection requests are ignored.
        /// </summary>
        private MotionControllerModel? _model;

        public CatalogViewModel(ILocalizationService localizationService, ISinumerikPopupService popupService,
            IUpdateHandler updateHandler, IDialogService dialogService, IPopupService basePopupService,
            ISinumerik828DDataProvider dataProvider, IViewModelFactory viewModelFactory, ITextProvider<string> textProvider, ICommercialService commercialService, ITechnicalCompareService technicalCompareService)
            : base(localizationService, popupService, updateHandler, dialogService, basePopupService, textProvider, commercialService, technicalCompareService)
        {
            _viewModelFactory = viewModelFactory;
            _dataProvider = dataProvider;
        }

        /// <summary>
        /// Clears and refills the list on every call, so entries never pile up. The filtered list
        /// is refreshed afterwards so that it is built from the new entries.
        /// </summary>
        public override void UpdatedExternally(IUpdateHandler updateHandler)
        {
            _model = updateHandler.GetMotionControllerModel();
            AllControllers.Clear();
            AllControllers.AddRange(_dataProvider.Ppus().Select(mlfb => _viewModelFactory.Product(mlfb)));
            UpdateFilteredControllers();
            // A null property name tells bindings that all properties changed, which makes the
            // view read the selection and lists again.
            OnPropertyChanged((string?)null);
        }

        /// <summary>
        /// The disclaimer check always passes for this product.
        /// </summary>
        protected override bool CheckDisclaimer()
        {
            return true;
        }

        protected override ProductViewModel? GetSelectedController()
        {
            // Matches by article number, so the result is null when the stored controller is not
            // in the current PPU list.
            return _model == null ? null : AllControllers.FirstOrDefault(c => c.Mlfb == _model.SelectedController);
        }

        protected override void SelectController(ArticleListItemViewModel value)
        {
            if (_model == null)
            {
                return;
            }

            // Any configured panel whose article number is not offered for the new controller has
            // to go. Example: configured panels A and B, available for the new controller only A,
            // so panelsToDelete is B.
            List<MachineControlPanelFilter> availablePanels = _dataProvider.GetAvailableControlPanels(value.Mlfb);
            string[] panelsToDelete = UpdateHandler.GetControlPanelModel().Items
                .Where(p => availablePanels.All(a => a.MachineControlPanel != p.Mlfb))
                .Select(x => x.Mlfb)
                .ToArray();
            if (panelsToDelete.Any())
            {
                // If the user declines, the method returns before anything is changed, so both the
                // panel model and the controller stay as they were.
                if (!PopupService.RequestDeleteAcknowledgement(
                        "Popup.Sinumerik828D.MachineControlPanel.ControllerNotCompatibleToConfiguredArticle",
                        panelsToDelete))
                {
                    return;
                }

                // Panels are removed and committed before the new controller is stored, so the
                // configuration never pairs the new controller with panels it does not support.
                DeleteConfiguredPanels(panelsToDelete);
            }
            
            _model.SelectedController = value.Mlfb;
            UpdateHandler.TransactionCompleted(_model);
        }

        private void DeleteConfiguredPanels(string[] panelsToDelete)
        {
            ControlPanelModel model = UpdateHandler.GetControlPanelModel();
            model.Items.RemoveAll(x => panelsToDelete.Contains(x.Mlfb));
            UpdateHandler.TransactionCompleted(model);
        }

        /// <summary>
        /// Leaves out the currently selected controller, so the filtered list shows only the other
        /// candidates, narrowed by the search text.
        /// </summary>
        protected override IEnumerable<string> FilterControllers()
        {
            return new ControllerArticleFilter(_dataProvider, UpdateHandler)
                .FilterItems(AllControllers.Except(SelectedController.Yield()).Select(v => v.Mlfb), SearchText);
        }
    }
}
