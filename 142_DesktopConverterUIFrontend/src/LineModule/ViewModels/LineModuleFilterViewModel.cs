/*
 * Connects three filter view models (suitability, rated power and product series) to a
 * ProductFilterController. Changes from the controller arrive through OnFilterChanged, which
 * refreshes all three views from the controller's filters through the shared update-context
 * handler. User edits go the other way through FilterChangedCommandHandler, which copies the
 * affected views into the matching filters and stores the settings. The constructor subscribes to
 * the controller event. Initialize initializes the controller and then attaches the view events,
 * and Deinitialize detaches them before deinitializing the controller.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Filter;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels.Filter;
using Desktop.Converter.UI.Backend.LineModule.Controllers;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.ApplicationServices.LineModule.SS_GetProductSeriesFilter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Frontend.LineModule.ViewModels
{
    public class LineModuleFilterViewModel : BindableBase, IViewModel
    {
        #region Fields

        private readonly ProductFilterController _productFilterController;

        /// <summary>
        /// One handler is shared by all three filter views; updates from the controller and
        /// commands from the views both pass through it.
        /// </summary>
        protected ControllerUpdateContextHandler _cuc4AllFilters;

        //General filters
        protected FilterEnumSelectViewModel _suitabilityFilterVM;
        protected FilterRangeViewModel _powerFilterVM;
        protected FilterEnumSelectViewModel _productSeriesFilterVM;

        #endregion

        #region Properties

        #region General filters

        public FilterEnumSelectViewModel SuitabilityFilterVM
        {
            get => _suitabilityFilterVM;
            set => SetProperty(ref _suitabilityFilterVM, value);
        }

        public FilterRangeViewModel PowerFilterVM
        {
            get => _powerFilterVM;
            set => SetProperty(ref _powerFilterVM, value);
        }

        public FilterEnumSelectViewModel ProductSeriesFilterVM
        {
            get => _productSeriesFilterVM;
            set => SetProperty(ref _productSeriesFilterVM, value);
        }

        #endregion

        #endregion

        #region Constructors

        public LineModuleFilterViewModel(
            IChangeObserver changeObserver,
            ILineModule lineModule,
            IDCLink dcLink,
            IDCLinkForLineModuleFactory dcLinkForLineModuleFactory,
            ISS_GetProductSeriesFilter seriesFilterService)
        {
            // The controller is created here from the injected services, so this view model owns
            // it and drives its Initialize and Deinitialize.
            _productFilterController = new ProductFilterController(
                changeObserver,
                lineModule,
                dcLink,
                dcLinkForLineModuleFactory,
                seriesFilterService
            );
            _cuc4AllFilters = new ControllerUpdateContextHandler();
            _productFilterController.FilterChanged += OnFilterChanged;

            // The title text is looked up by the filter's own id. The descriptive text is left
            // empty.
            SuitabilityFilterVM = new FilterEnumSelectViewModel(
                FilterBaseViewModel.FilterTextIDs[_productFilterController.SuitabilityFilter.FilterId],
                "",
                _cuc4AllFilters);

            // The power filter's title uses the literal "ID_RatedPower" key. Its limits and unit
            // group are read from the controller's power filter once, at construction.
            PowerFilterVM = new FilterRangeViewModel(
                FilterBaseViewModel.FilterTextIDs["ID_RatedPower"],
                "",
                _cuc4AllFilters,
                _productFilterController.PowerFilter.MinLimit,
                _productFilterController.PowerFilter.MaxLimit,
                _productFilterController.PowerFilter.UnitGroup,
                NumberType.Double);

            ProductSeriesFilterVM = new FilterEnumSelectViewModel(
                FilterBaseViewModel.FilterTextIDs[_productFilterController.ProductSeriesFilter.FilterId],
                "",
                _cuc4AllFilters);
        }

        #endregion

        #region IViewModel methods

        public void Initialize()
        {
            // The controller is initialized before the view events are attached.
            _productFilterController.Initialize();

            SuitabilityFilterVM.FilterChangedEvent += FilterChangedCommandHandler;
            PowerFilterVM.FilterChangedEvent += FilterChangedCommandHandler;
            ProductSeriesFilterVM.FilterChangedEvent += FilterChangedCommandHandler;
        }

        public void Deinitialize()
        {
            SuitabilityFilterVM.FilterChangedEvent -= FilterChangedCommandHandler;
            PowerFilterVM.FilterChangedEvent -= FilterChangedCommandHandler;
            ProductSeriesFilterVM.FilterChangedEvent -= FilterChangedCommandHandler;

            _productFilterController.Deinitialize();
        }

        #endregion

        #region Filter handler methods

        protected void OnFilterChanged(object sender, EventArgs e)
        {
            if (e is ProductSeriesFilterClearNeededEventArgs)
            {
                // Product-series entries are emptied before the refresh, so the refresh starts
                // from an empty list.
                ProductSeriesFilterVM.FilterEntries.Clear();
            }

            _cuc4AllFilters.HandleViewModelUpdateForChangedControllerData(UpdateAllFilterViewsFromFilters);
        }

        private void UpdateAllFilterViewsFromFilters()
        {
            SuitabilityFilterVM.UpdateFilterViewModelFromFilter(_productFilterController.SuitabilityFilter);
            PowerFilterVM.UpdateFilterViewModelFromFilter(_productFilterController.PowerFilter);
            ProductSeriesFilterVM.UpdateFilterViewModelFromFilter(_productFilterController.ProductSeriesFilter);
        }

        public void DeleteAllProductFiltersAndSetToAdapter()
        {
            // Deactivates every item in all three views. The follow-up call passes a null filter
            // id, which writes all three filters back and stores them.
            _cuc4AllFilters.HandleViewModelCommand(() =>
                {
                    SuitabilityFilterVM.DeactivateAllFilterItems();
                    PowerFilterVM.DeactivateAllFilterItems();
                    ProductSeriesFilterVM.DeactivateAllFilterItems();
                },
                () => FilterChangedCommandHandler(null, null));
        }

        //when any filter changes
        private void FilterChangedCommandHandler(string filterId, string itemId)
        {
            // Builds parallel lists of views and filters. A null or empty id selects all three
            // pairs, and a known id such as "ID_RatedPower" selects only its own pair. An unknown
            // id selects nothing, so nothing is stored.
            List<FilterBaseViewModel> filterViewModels = new List<FilterBaseViewModel>();
            List<FilterBase> filters = new List<FilterBase>();

            // General filters
            if (string.IsNullOrEmpty(filterId) || filterId == "ID_Suitability")
            {
                filterViewModels.Add(_suitabilityFilterVM);
                filters.Add(_productFilterController.SuitabilityFilter);
            }

            if (string.IsNullOrEmpty(filterId) || filterId == "ID_RatedPower")
            {
                filterViewModels.Add(_powerFilterVM);
                filters.Add(_productFilterController.PowerFilter);
            }

            if (string.IsNullOrEmpty(filterId) || filterId == "ID_ProductSeries")
            {
                filterViewModels.Add(_productSeriesFilterVM);
                filters.Add(_productFilterController.ProductSeriesFilter);
            }

            // Both lists grow together, so the counts always match. Settings are stored only when
            // at least one pair was chosen.
            if (0 < filterViewModels.Count && 0 < filters.Count && filters.Count == filterViewModels.Count)
            {
                for (int i = 0; i < filters.Count; i++)
                {
                    filterViewModels[i].UpdateFilterFromFilterViewModel(filters[i]);
                }

                // Settings are stored once, after every chosen pair has been copied.
                _productFilterController.StoreProductFilterSettings();
            }
        }

        #endregion
    }
}
