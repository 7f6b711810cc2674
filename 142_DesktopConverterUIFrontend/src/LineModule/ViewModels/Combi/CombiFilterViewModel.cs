/*
 * Presents three product filters for combi selection, for suitability, rated power range and
 * product series, each as a view model built over the matching filter in
 * CombiProductFilterController. Changes the controller reports are copied into all three views.
 * Changes made in the views only raise FilterSelectionChanged, and the view state is written back
 * into the controller filters when GetActualProductFilterSettings runs. Initialize and
 * Deinitialize attach and remove the controller and view handlers together, so they must be called
 * in pairs.
 */
using System;
using Desktop.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Filter;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels.Filter;
using Desktop.Converter.UI.Backend.LineModule.Controllers.Combi;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.Infrastructure.Factories.Interfaces;

namespace Desktop.Converter.UI.Frontend.LineModule.ViewModels.Combi
{
    public class CombiFilterViewModel : BindableBase, IViewModel
    {
        // Filter Controller
        private readonly CombiProductFilterController _productFilterController;

        #region Filter Commands
        /// <summary>
        /// Raised without details for a change in any of the three filters and after
        /// DeleteAllProductFilters, so listeners have to fetch the settings themselves.
        /// </summary>
        public event EventHandler FilterSelectionChanged;
        #endregion

        #region FIELDS

        /// <summary>
        /// One handler instance is given to all three filter view models, and it wraps both the
        /// controller-to-view refresh and the delete command.
        /// </summary>
        protected ControllerUpdateContextHandler _cuc4AllFilters;

        #endregion
        #region FILTERS

        protected FilterEnumSelectViewModel _suitabilityFilterVM;
        public FilterEnumSelectViewModel SuitabilityFilterVM
        {
            get { return _suitabilityFilterVM; }
            set
            {
                SetProperty(ref _suitabilityFilterVM, value);
            }
        }

        protected FilterRangeViewModel _powerFilterVM;
        public FilterRangeViewModel PowerFilterVM
        {
            get { return _powerFilterVM; }
            set { SetProperty(ref _powerFilterVM, value); }
        }

        protected FilterEnumSelectViewModel _productSeriesFilterVM;
        public FilterEnumSelectViewModel ProductSeriesFilterVM
        {
            get { return _productSeriesFilterVM; }
            set { SetProperty(ref _productSeriesFilterVM, value); }
        }

        #endregion

        public CombiFilterViewModel(CombiProductFilterController productFilterController)
        {
            _productFilterController = productFilterController;
            _cuc4AllFilters = new ControllerUpdateContextHandler();

            // Filter titles come from FilterTextIDs keyed by each controller filter's FilterId.
            // The power filter is the exception: it uses the fixed key ID_RatedPower and takes its
            // limits, unit group and double number type from the controller's power filter.
            SuitabilityFilterVM = new FilterEnumSelectViewModel(FilterBaseViewModel.FilterTextIDs[_productFilterController.SuitabilityFilter.FilterId], string.Empty, _cuc4AllFilters);
            PowerFilterVM = new FilterRangeViewModel(FilterBaseViewModel.FilterTextIDs["ID_RatedPower"], string.Empty, _cuc4AllFilters,
                _productFilterController.PowerFilter.MinLimit, _productFilterController.PowerFilter.MaxLimit, _productFilterController.PowerFilter.UnitGroup, NumberType.Double);
            ProductSeriesFilterVM = new FilterEnumSelectViewModel(FilterBaseViewModel.FilterTextIDs[_productFilterController.ProductSeriesFilter.FilterId],
                string.Empty, _cuc4AllFilters);
        }

        public void Initialize()
        {
            _productFilterController.FilterChanged += OnFilterChanged;
            // The handler is attached before the controller's Initialize so that filter changes it
            // reports during setup reach OnFilterChanged.
            _productFilterController.Initialize();

            SuitabilityFilterVM.FilterChangedEvent += FilterChangedCommandHandler;
            PowerFilterVM.FilterChangedEvent += FilterChangedCommandHandler;
            ProductSeriesFilterVM.FilterChangedEvent += FilterChangedCommandHandler;
        }

        public void Deinitialize()
        {
            // Teardown reverses the setup order, so the controller is deinitialized while its
            // handler is still attached.
            _productFilterController.Deinitialize();
            _productFilterController.FilterChanged -= OnFilterChanged;

            SuitabilityFilterVM.FilterChangedEvent -= FilterChangedCommandHandler;
            PowerFilterVM.FilterChangedEvent -= FilterChangedCommandHandler;
            ProductSeriesFilterVM.FilterChangedEvent -= FilterChangedCommandHandler;
        }

        #region EVENT HANDLERS

        protected void OnFilterChanged(object sender, EventArgs e)
        {
            // Only this event args type clears the product series entries, and that happens before
            // the refresh rebuilds every view from its filter.
            if (e is ProductSeriesFilterClearNeededEventArgs eventArgs)
            {
                ProductSeriesFilterVM.FilterEntries.Clear();
            }

            _cuc4AllFilters.HandleViewModelUpdateForChangedControllerData(UpdateAllFilterViewsFromFilters, nameof(OnFilterChanged));
        }

        #endregion

        #region METHODS

        private void UpdateAllFilterViewsFromFilters()
        {
            SuitabilityFilterVM.UpdateFilterViewModelFromFilter(_productFilterController.SuitabilityFilter);
            PowerFilterVM.UpdateFilterViewModelFromFilter(_productFilterController.PowerFilter);
            ProductSeriesFilterVM.UpdateFilterViewModelFromFilter(_productFilterController.ProductSeriesFilter);
        }

        public void DeleteAllProductFilters()
        {
            // The first action deactivates the items in all three views, and the second raises
            // FilterSelectionChanged through FilterChangedCommandHandler with null arguments.
            _cuc4AllFilters.HandleViewModelCommand(() =>
            {
                SuitabilityFilterVM.DeactivateAllFilterItems();
                PowerFilterVM.DeactivateAllFilterItems();
                ProductSeriesFilterVM.DeactivateAllFilterItems();
            }, () =>
            {
                FilterChangedCommandHandler(null, null);
            }, nameof(DeleteAllProductFilters));
        }

        public ProductFilterSettings GetActualProductFilterSettings()
        {
            // Each view's state is copied into its controller filter before the controller is
            // asked for settings, so the result is taken only after all three views are written
            // back.
            SuitabilityFilterVM.UpdateFilterFromFilterViewModel(_productFilterController.SuitabilityFilter);
            PowerFilterVM.UpdateFilterFromFilterViewModel(_productFilterController.PowerFilter);
            ProductSeriesFilterVM.UpdateFilterFromFilterViewModel(_productFilterController.ProductSeriesFilter);
            return _productFilterController.GetActualProductFilterSettings();
        }
        #endregion

        /// <summary>
        /// The filter and item ids are ignored, so every filter change is reported the same way.
        /// </summary>
        private void FilterChangedCommandHandler(string filterId, string itemId)
        {
            FilterSelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
