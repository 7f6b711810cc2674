/*
 * Connects two enum-select filter view models and two range filter view models to a
 * ProductFilterController that owns the matching filter data. The constructor builds the
 * controller first, then builds each view model from the controller's filter ids, limits and unit
 * groups. After Initialize, changes travel both ways: a controller FilterChanged event refreshes
 * every view model from its filter, and a view model's FilterChangedEvent copies the changed view
 * model state into the controller and stores the settings. All view models and both paths share
 * one ControllerUpdateContextHandler.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Mvvm;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Filter;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels.Filter;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetProductSeriesFilter;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.ViewModels
{
    /// <summary>
    /// ViewModel class for product filter
    /// </summary>
    public class ProductFilterViewModel : BindableBase, IViewModel
    {

        /// <summary>
        /// Controller for the product filters.
        /// </summary>
        private readonly ProductFilterController _productFilterController;

        /// <summary>
        /// Handles UI controller updates for all filters
        /// </summary>
        private readonly ControllerUpdateContextHandler _cuc4AllFilters;


        /// <summary>
        /// Suitability Filter
        /// </summary>
        private FilterEnumSelectViewModel _suitabilityFilterVM;

        /// <summary>
        /// Power Filter
        /// </summary>
        private FilterRangeViewModel _powerFilterVM;

        /// <summary>
        /// Rated Current Filter
        /// </summary>
        private FilterRangeViewModel _ratedCurrentFilterVM;

        /// <summary>
        /// Product series filter
        /// </summary>
        private FilterEnumSelectViewModel _productSeriesFilterVM;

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

        public FilterRangeViewModel RatedCurrentFilterVM
        {
            get => _ratedCurrentFilterVM;
            set => SetProperty(ref _ratedCurrentFilterVM, value);
        }

        public FilterEnumSelectViewModel ProductSeriesFilterVM
        {
            get => _productSeriesFilterVM;
            set => SetProperty(ref _productSeriesFilterVM, value);
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="ProductFilterViewModel"/> class.
        /// </summary>
        /// <param name="changeObserver">The change observer.</param>
        /// <param name="axis">The axis.</param>
        /// <param name="seriesFilterService">The service providing the product series filter.</param>
        public ProductFilterViewModel(IChangeObserver changeObserver, IAxis axis, IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> seriesFilterService)
        {
            // The controller must exist before the view models below, because their text ids,
            // limits and unit groups are read from its filters.
            _productFilterController = new ProductFilterController(changeObserver, axis, seriesFilterService);
            // A single handler instance is passed to all four view models and is also used for the
            // controller-to-view and command paths in this class, so every update runs through the
            // same context.
            _cuc4AllFilters = new ControllerUpdateContextHandler();

            // The text id is looked up by the controller filter's own FilterId, whereas the range
            // filters below use fixed keys.
            SuitabilityFilterVM = new FilterEnumSelectViewModel(FilterBaseViewModel.FilterTextIDs[_productFilterController.SuitabilityFilter.FilterId],
                                                     "", _cuc4AllFilters); //no unit group -> no unit

            // Min and max limits and the unit group are read only once, here. Later controller
            // changes reach this view model only through UpdateFilterViewModelFromFilter.
            PowerFilterVM = new FilterRangeViewModel(FilterBaseViewModel.FilterTextIDs["ID_Power"],
                                                        "", _cuc4AllFilters,
                                                        _productFilterController.PowerFilter.MinLimit,
                                                        _productFilterController.PowerFilter.MaxLimit,
                                                        _productFilterController.PowerFilter.UnitGroup,
                                                        NumberType.Double);

            RatedCurrentFilterVM = new FilterRangeViewModel(FilterBaseViewModel.FilterTextIDs["ID_RatedCurrent"],
                                                        "", _cuc4AllFilters,
                                                        _productFilterController.RatedCurrentFilter.MinLimit,
                                                        _productFilterController.RatedCurrentFilter.MaxLimit,
                                                        _productFilterController.RatedCurrentFilter.UnitGroup,
                                                        NumberType.Double);

            ProductSeriesFilterVM = new FilterEnumSelectViewModel(FilterBaseViewModel.FilterTextIDs[_productFilterController.ProductSeriesFilter.FilterId],
                                                     "", _cuc4AllFilters); //no unit group -> no unit
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initialize()
        {
            // The handler is attached before the controller is initialized, so a FilterChanged
            // raised during initialization still refreshes the view models.
            _productFilterController.FilterChanged += OnFilterChanged;
            _productFilterController.Initialize();
            // From here on, UI edits in any of the four view models reach
            // FilterChangedCommandHandler with that filter's id.
            SuitabilityFilterVM.FilterChangedEvent += FilterChangedCommandHandler;
            PowerFilterVM.FilterChangedEvent += FilterChangedCommandHandler;
            RatedCurrentFilterVM.FilterChangedEvent += FilterChangedCommandHandler;
            ProductSeriesFilterVM.FilterChangedEvent += FilterChangedCommandHandler;
        }

        /// <summary>
        /// Deinitializes this instance.
        /// </summary>
        public void Deinitialize()
        {
            // These detach the same handlers that Initialize attached, then the controller is
            // deinitialized.
            SuitabilityFilterVM.FilterChangedEvent -= FilterChangedCommandHandler;
            PowerFilterVM.FilterChangedEvent -= FilterChangedCommandHandler;
            RatedCurrentFilterVM.FilterChangedEvent -= FilterChangedCommandHandler;
            ProductSeriesFilterVM.FilterChangedEvent -= FilterChangedCommandHandler;
            _productFilterController.Deinitialize();
        }


        /// <summary>
        /// event handler for filter controller event
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnFilterChanged(object sender, EventArgs e)
        {
            // The refresh is handed to the shared handler as a delegate, with this method's name
            // as the label for the update.
            _cuc4AllFilters.HandleViewModelUpdateForChangedControllerData(UpdateAllFilterViewsFromFilters, nameof(OnFilterChanged));
        }

        /// <summary>
        /// Updates all filter views from controller.
        /// </summary>
        private void UpdateAllFilterViewsFromFilters()
        {
            // Each view model is paired with its own controller filter. The range view models take
            // their values from the controller's filters.
            SuitabilityFilterVM.UpdateFilterViewModelFromFilter(_productFilterController.SuitabilityFilter);
            PowerFilterVM.UpdateFilterViewModelFromFilter(_productFilterController.PowerFilter);
            RatedCurrentFilterVM.UpdateFilterViewModelFromFilter(_productFilterController.RatedCurrentFilter);
            ProductSeriesFilterVM.UpdateFilterViewModelFromFilter(_productFilterController.ProductSeriesFilter);
        }


        /// <summary>
        /// Deactivates all product filters and stores the filter settings, when controller and view models data has changed
        /// </summary>
        public void DeleteAllProductFiltersAndSetToAdapter()
        {
            // The view-model step clears the items in all four view models. The controller step
            // then pushes that cleared state into the controller.
            _cuc4AllFilters.HandleViewModelCommand(
                viewModelUpdate: () =>
                {
                    SuitabilityFilterVM.DeactivateAllFilterItems();
                    PowerFilterVM.DeactivateAllFilterItems();
                    RatedCurrentFilterVM.DeactivateAllFilterItems();
                    ProductSeriesFilterVM.DeactivateAllFilterItems();
                },
                controllerUpdate: () => FilterChangedCommandHandler(null, null),
                command: nameof(DeleteAllProductFiltersAndSetToAdapter));
        }


        /// <summary>
        /// commandhandler for filter changes in UI
        /// </summary>
        /// <param name="filterId">The identifier for updated filter</param>
        /// <param name="itemId">The identifier for updated filter item</param>
        private void FilterChangedCommandHandler(string filterId, string itemId)
        {
            // These are parallel lists: index i in vmList belongs to index i in filterList,
            // because each branch below adds to both together.
            var vmList = new List<FilterBaseViewModel>();
            var filterList = new List<FilterBase>();

            // A null or empty filterId matches every branch, so all four pairs are collected. For
            // example, "ID_Power" collects only the power pair. An id matching no branch leaves
            // both lists empty.
            if (string.IsNullOrEmpty(filterId) || filterId == "ID_Suitability")
            {
                vmList.Add(_suitabilityFilterVM);
                filterList.Add(_productFilterController.SuitabilityFilter);
            }

            if (string.IsNullOrEmpty(filterId) || filterId == "ID_Power")
            {
                vmList.Add(_powerFilterVM);
                filterList.Add(_productFilterController.PowerFilter);
            }

            if (string.IsNullOrEmpty(filterId) || filterId == "ID_RatedCurrent")
            {
                vmList.Add(_ratedCurrentFilterVM);
                filterList.Add(_productFilterController.RatedCurrentFilter);
            }

            if (string.IsNullOrEmpty(filterId) || filterId == "ID_ProductSeries")
            {
                vmList.Add(_productSeriesFilterVM);
                filterList.Add(_productFilterController.ProductSeriesFilter);
            }


            // Both lists are always equal in length because of the paired adds. In practice this
            // check only skips the case where no filter matched, and then nothing is copied or
            // stored.
            if (0 < vmList.Count && 0 < filterList.Count && filterList.Count == vmList.Count)
            {
                for (int i = 0; i < filterList.Count; i++)
                {
                    // Copies the view model's current state into its controller filter, which is
                    // the reverse of UpdateFilterViewModelFromFilter.
                    vmList[i].UpdateFilterFromFilterViewModel(filterList[i]);
                }


                // Settings are stored once, after all selected filters are updated, rather than
                // once per filter.
                _productFilterController.StoreProductFilterSettings();
            }
        }
    }
}
