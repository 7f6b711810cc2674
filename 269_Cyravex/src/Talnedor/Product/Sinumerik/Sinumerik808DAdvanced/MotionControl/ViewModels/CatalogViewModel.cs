/*
 * Drives the catalog of 808D Advanced PPU controllers. UpdatedExternally must run first because it
 * creates the PpuOption that the other members dereference, and it rebuilds AllControllers from
 * that option's values, sorted by Id and wrapped by the view model factory. GetSelectedController
 * finds the controller whose Mlfb matches the option's current Id. It then flags it when the
 * model's total axis count is above that PPU's maximum. SelectController writes the chosen Mlfb
 * into both the option and the model, marks the disclaimer accepted and commits the model.
 * FilterControllers passes every controller except the selected one, with the search text, to an
 * ArticleFilter.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Text;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Structure.Options;
using Cyravex.Windows.Prism.Popup;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.ViewModels
{
    internal class CatalogViewModel : CatalogViewModelBase
    {
        private readonly IUpdateHandler _updateHandler;
        private readonly ISinumerik808DataProvider _provider;
        private readonly ViewModelFactory _viewModelFactory;
        /// <summary>
        /// Stays null until UpdatedExternally runs, and it is replaced on each external update.
        /// </summary>
        private PpuOption _option;

        public CatalogViewModel(IUpdateHandler updateHandler, ILocalizationService localizationService, ISinumerik808DataProvider provider, ISinumerikPopupService popupService, ViewModelFactory viewModelFactory, IDialogService dialogService, IPopupService basePopupService, ITextProvider<string> textProvider, ICommercialService commercialService, ITechnicalCompareService technicalCompareService) : base(localizationService, popupService, updateHandler, dialogService, basePopupService, textProvider, commercialService, technicalCompareService)
        {
            _updateHandler = updateHandler;
            _provider = provider;
            _viewModelFactory = viewModelFactory;
        }

        protected override bool CheckDisclaimer()
        {
            // Always reports the disclaimer as handled for this product, because acceptance is
            // recorded on the model when a controller is selected.
            return true;
        }

        protected override ProductViewModel GetSelectedController()
        {
            var pvm = AllControllers
                .FirstOrDefault(p => p.Mlfb == _option.Value?.Id);

            if (pvm != null)
            {
                // The error flag is recomputed on every lookup, so it follows the current model
                // rather than the state at selection time.
                pvm.ShowAxisExceededError = HasPpuExceededAxisLimit(pvm);
            }

            return pvm;
        }

        private bool HasPpuExceededAxisLimit(ProductViewModel pvm)
        {
            var model = _updateHandler.GetFilterModel808DA();
            var newPpuMaxAxis = _provider.MaximumAxisCount(pvm.Mlfb);
            // Compares the model's total against this PPU's own maximum. Example: total 5 and
            // maximum 4 gives true, so the error is shown.
            var exceeded = model.TotalAxisCount > newPpuMaxAxis;

            return exceeded;
        }

        protected override void SelectController(ArticleListItemViewModel value)
        {
            var model = _updateHandler.GetFilterModel808DA();
            // The option value becomes null if no entry has this Id, while SelectedPpu is still
            // set from the Mlfb.
            _option.Value = _option.Values.FirstOrDefault(v => v.Id == value.Mlfb);
            model.SelectedPpu = value.Mlfb;
            // Selecting a controller counts as accepting the disclaimer.
            model.DisclaimerAccepted = true;

            UpdateHandler.TransactionCompleted(model);
        }

        public override void UpdatedExternally(IUpdateHandler updateHandler)
        {
            // Binds the new option to the handler passed in rather than the one given to the
            // constructor.
            _option = new PpuOption(LocalizationService, _provider, updateHandler);

            AllControllers.Clear();
            AllControllers.AddRange(_option.Values.OrderBy(v => v.Id)
                .Select(v => _viewModelFactory.Product(v.Id)));
            UpdateFilteredControllers();
            // A null property name notifies bindings that every property may have changed.
            OnPropertyChanged(null);
        }

        protected override IEnumerable<string> FilterControllers()
        {
            var filter = new MotionControl.Data.ArticleFilter(_provider, _updateHandler);
            // Leaves the selected controller out, so it does not appear again among the filtered
            // results.
            return filter.FilterItems(AllControllers.Except(SelectedController.Yield()).Select(v => v.Mlfb), SearchText);
        }
    }
}
