/*
 * Connects six filter view models (suitability, power range, rated current range, load type,
 * configuration and product series) to one ProductFilterController that the constructor creates
 * for the given axis. Data moves both ways. When a view model raises FilterChangedEvent,
 * FilterChangedCommandHandler copies view-model values into the matching back-end filters and
 * stores the filter settings. When the controller raises FilterChanged, OnFilterChanged refreshes
 * every view model from the back-end filters. One ControllerUpdateContextHandler instance is given
 * to all six view models and is also used by OnFilterChanged and
 * DeleteAllProductFiltersAndSetToAdapter. Initialize must be called after construction, and
 * Deinitialize undoes its steps in reverse order.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Microsoft.Practices.Prism.Mvvm;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Filter;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels.Filter;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Desktop.Converter.UI.Backend.MotorModule.Controllers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetProductSeriesFilter;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Converter.UI.Frontend.MotorModule.ViewModels
{
    /// <summary>
    /// Only the constructor sets the six filter view models; the other methods read them and never
    /// replace them.
    /// </summary>
    public class MotorModuleFilterViewModel : BindableBase, IViewModel
    {
        #region Attributes

        /// <summary>
        /// Created and owned by this view model. It supplies the back-end filters that each view
        /// model reads from and writes to.
        /// </summary>
        private readonly ProductFilterController _productFilterController;
        /// <summary>
        /// The same instance goes to every filter view model and wraps both the controller-driven
        /// refresh and the delete-all command.
        /// </summary>
        private readonly ControllerUpdateContextHandler _cuc4AllFilters;
        /// <summary>
        /// Used only in the constructor, to translate the labels of the load type and configuration
        /// options.
        /// </summary>
        private readonly ISizerGlobalization _globalization;

        #endregion

        #region ViewModel Properties

        /// <summary>
        /// Each property setter goes through SetProperty, so the view is notified when the property
        /// is replaced. FilterChangedCommandHandler reads the backing fields directly.
        /// </summary>
        private FilterEnumSelectViewModel _suitabilityFilterVM;
        public FilterEnumSelectViewModel SuitabilityFilterVM
        {
            get { return _suitabilityFilterVM; }
            set { SetProperty(ref _suitabilityFilterVM, value); }
        }

        private FilterRangeViewModel _powerFilterVM;
        public FilterRangeViewModel PowerFilterVM
        {
            get { return _powerFilterVM; }
            set { SetProperty(ref _powerFilterVM, value); }
        }

        private FilterRangeViewModel _ratedCurrentFilterVM;
        public FilterRangeViewModel RatedCurrentFilterVM
        {
            get { return _ratedCurrentFilterVM; }
            set { SetProperty(ref _ratedCurrentFilterVM, value); }
        }

        private FilterSingleSelectViewModel _loadTypeVM;
        public FilterSingleSelectViewModel LoadTypeVM
        {
            get { return _loadTypeVM; }
            set { SetProperty(ref _loadTypeVM, value); }
        }

        private FilterSingleSelectViewModel _configurationVM;
        public FilterSingleSelectViewModel ConfigurationVM
        {
            get { return _configurationVM; }
            set { SetProperty(ref _configurationVM, value); }
        }

        private FilterEnumSelectViewModel _productSeriesFilterVM;
        public FilterEnumSelectViewModel ProductSeriesFilterVM
        {
            get { return _productSeriesFilterVM; }
            set { SetProperty(ref _productSeriesFilterVM, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The controller must exist before any view model is built, because each view model reads
        /// its filter ID, limits or unit group from the controller's filters.
        /// </summary>
        public MotorModuleFilterViewModel([NotNull] IChangeObserver changeObserver,
            [NotNull] IAxis axis,
            [NotNull] ISizerGlobalization globalization,
            [NotNull] IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> seriesFilterService)
        {
            _globalization = globalization;

            // Controller Logic
            _productFilterController = new ProductFilterController(changeObserver, axis, seriesFilterService);
            _cuc4AllFilters = new ControllerUpdateContextHandler();

            // This is subscribed here rather than in Initialize, and Deinitialize does not remove
            // it, so it stays attached for the lifetime of this object.
            _productFilterController.FilterChanged += OnFilterChanged;

            SuitabilityFilterVM = new FilterEnumSelectViewModel(
                FilterBaseViewModel.FilterTextIDs[_productFilterController.SuitabilityFilter.FilterId], "",
                _cuc4AllFilters);

            // The minimum and maximum limits are read once, at construction. Later values arrive
            // through UpdateFilterViewModelFromFilter in UpdateAllFilterViewsFromFilters.
            PowerFilterVM = new FilterRangeViewModel(
                FilterBaseViewModel.FilterTextIDs["ID_Power"], "", _cuc4AllFilters,
                _productFilterController.PowerFilter.MinLimit, _productFilterController.PowerFilter.MaxLimit,
                _productFilterController.PowerFilter.UnitGroup, NumberType.Double);

            // Built in the same way as the power filter, but from the rated current filter's
            // limits and unit group, as a double-valued range.
            RatedCurrentFilterVM = new FilterRangeViewModel(
                FilterBaseViewModel.FilterTextIDs["ID_RatedCurrent"], "", _cuc4AllFilters,
                _productFilterController.RatedCurrentFilter.MinLimit, _productFilterController.RatedCurrentFilter.MaxLimit,
                _productFilterController.RatedCurrentFilter.UnitGroup, NumberType.Double);

            // Each option key is the untranslated text ID that the filter works with. Each value
            // is its label, translated once with the culture that is current at construction time.
            LoadTypeVM = new FilterSingleSelectViewModel(
                FilterBaseViewModel.FilterTextIDs[_productFilterController.LoadTypeFilter.FilterId], "",
                _cuc4AllFilters,
                new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("ID_LoadType_C",
                        _globalization.GetTranslatedText("ID_LoadType_C", _globalization.GetCurrentCulture())),
                    new KeyValuePair<string, string>("ID_LoadType_D",
                        _globalization.GetTranslatedText("ID_LoadType_D", _globalization.GetCurrentCulture())),
                    new KeyValuePair<string, string>("ID_LoadType_Normal",
                        _globalization.GetTranslatedText("ID_LoadType_Normal", _globalization.GetCurrentCulture())),
                });

            // Offers two options, keyed by text ID. Their labels are translated once at
            // construction, as for the load type options.
            ConfigurationVM = new FilterSingleSelectViewModel(
                FilterBaseViewModel.FilterTextIDs[_productFilterController.ConfigurationFilter.FilterId], "",
                _cuc4AllFilters,
                new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("ID_MotorModule_Single",
                        _globalization.GetTranslatedText("ID_MotorModule_Single",
                            _globalization.GetCurrentCulture())),
                    
                    new KeyValuePair<string, string>("ID_MotorModule_Double",
                        _globalization.GetTranslatedText("ID_MotorModule_Double",
                            _globalization.GetCurrentCulture())),
                });

            // Built like the suitability filter: only a title and the shared handler, with no
            // fixed option list.
            ProductSeriesFilterVM = new FilterEnumSelectViewModel(
                FilterBaseViewModel.FilterTextIDs[_productFilterController.ProductSeriesFilter.FilterId], "",
                _cuc4AllFilters);
        }

        #endregion

        /// <summary>
        /// The controller is initialized before the view-model events are hooked, so no filter
        /// change can reach FilterChangedCommandHandler before the controller is ready.
        /// </summary>
        public void Initialize()
        {
            _productFilterController.Initialize();

            SuitabilityFilterVM.FilterChangedEvent += FilterChangedCommandHandler;
            PowerFilterVM.FilterChangedEvent += FilterChangedCommandHandler;
            RatedCurrentFilterVM.FilterChangedEvent += FilterChangedCommandHandler;
            LoadTypeVM.FilterChangedEvent += FilterChangedCommandHandler;
            ConfigurationVM.FilterChangedEvent += FilterChangedCommandHandler;
            ProductSeriesFilterVM.FilterChangedEvent += FilterChangedCommandHandler;
        }

        /// <summary>
        /// The view-model events are unhooked before the controller is deinitialized, so no late
        /// change can write into a controller that has already been torn down.
        /// </summary>
        public void Deinitialize()
        {
            SuitabilityFilterVM.FilterChangedEvent -= FilterChangedCommandHandler;
            PowerFilterVM.FilterChangedEvent -= FilterChangedCommandHandler;
            RatedCurrentFilterVM.FilterChangedEvent -= FilterChangedCommandHandler;
            LoadTypeVM.FilterChangedEvent -= FilterChangedCommandHandler;
            ConfigurationVM.FilterChangedEvent -= FilterChangedCommandHandler;
            ProductSeriesFilterVM.FilterChangedEvent -= FilterChangedCommandHandler;

            _productFilterController.Deinitialize();
        }

        #region Events

        /// <summary>
        /// The refresh goes through the shared handler, with the string passed as a name for this
        /// call, rather than updating the view models directly.
        /// </summary>
        private void OnFilterChanged(object sender, EventArgs e)
        {
            _cuc4AllFilters.HandleViewModelUpdateForChangedControllerData(UpdateAllFilterViewsFromFilters,
                "OnFilterChanged");
        }

        #endregion

        /// <summary>
        ///     Update all filters with the current information from the backend
        /// </summary>
        private void UpdateAllFilterViewsFromFilters()
        {
            // Each view model is refreshed from its own back-end filter, which is the same pairing
            // FilterChangedCommandHandler uses in the opposite direction.
            SuitabilityFilterVM.UpdateFilterViewModelFromFilter(_productFilterController.SuitabilityFilter);
            PowerFilterVM.UpdateFilterViewModelFromFilter(_productFilterController.PowerFilter);
            RatedCurrentFilterVM.UpdateFilterViewModelFromFilter(_productFilterController.RatedCurrentFilter);
            LoadTypeVM.UpdateFilterViewModelFromFilter(_productFilterController.LoadTypeFilter);
            ConfigurationVM.UpdateFilterViewModelFromFilter(_productFilterController.ConfigurationFilter);
            ProductSeriesFilterVM.UpdateFilterViewModelFromFilter(_productFilterController.ProductSeriesFilter);
        }

        #region Public Methods

        /// <summary>
        ///     SetToAdapter call if delete All Filters
        /// </summary>
        public void DeleteAllProductFiltersAndSetToAdapter()
        {
            // The first action clears every filter view model. The second passes a null filterId
            // to FilterChangedCommandHandler, which selects all six filters, so every cleared
            // value is written to the back end and the settings are stored once.
            _cuc4AllFilters.HandleViewModelCommand(
                () =>
                {
                    SuitabilityFilterVM.DeactivateAllFilterItems();
                    PowerFilterVM.DeactivateAllFilterItems();
                    RatedCurrentFilterVM.DeactivateAllFilterItems();
                    LoadTypeVM.DeactivateAllFilterItems();
                    ConfigurationVM.DeactivateAllFilterItems();
                    ProductSeriesFilterVM.DeactivateAllFilterItems();
                },
                () =>
                {
                    FilterChangedCommandHandler(null, null);
                },
                "DeleteAllProductFiltersAndSetToAdapter");
        }

        #endregion

        /// <summary>
        ///     The main command handler for filter value changes (single or multi select filter item list was changed)
        ///     to filter ID and included item ID, the product filter controller did to select the matching filter source list
        ///     and then it calls the matching filter command handler for the filter.
        /// </summary>
        /// <param name="filterId">ID name from FilterIDs define</param>
        /// <param name="itemId">ID of the value that should be selected (Note: not yet used because we have no multi input filter)</param>
        private void FilterChangedCommandHandler(string filterId, string itemId)
        {
            // The two lists run in parallel: entry i of the view-model list writes into entry i of
            // the back-end list. A null or empty filterId selects all six pairs; a known ID
            // selects one pair. For example, with "ID_Power" each list holds one entry, so
            // PowerFilterVM writes into PowerFilter. itemId is not read.
            List<FilterBaseViewModel> filterVmObjectList = new List<FilterBaseViewModel>();
            List<Desktop.Common.UI.Backend.Filter.FilterBase> backendFilterObjectList = new List<Desktop.Common.UI.Backend.Filter.FilterBase>();

            // create list of filter ids and back-end filter objects on which should be executed at the end the UpdateFilterFromFilterViewModel()
            // to the same index (first entry set the value to the back-end filter with the first view model object)
            if (string.IsNullOrEmpty(filterId) || filterId == "ID_Suitability")
            {
                filterVmObjectList.Add(_suitabilityFilterVM);
                backendFilterObjectList.Add(_productFilterController.SuitabilityFilter);
            }

            if (string.IsNullOrEmpty(filterId) || filterId == "ID_Power")
            {
                filterVmObjectList.Add(_powerFilterVM);
                backendFilterObjectList.Add(_productFilterController.PowerFilter);
            }

            if (string.IsNullOrEmpty(filterId) || filterId == "ID_RatedCurrent")
            {
                filterVmObjectList.Add(_ratedCurrentFilterVM);
                backendFilterObjectList.Add(_productFilterController.RatedCurrentFilter);
            }

            if (string.IsNullOrEmpty(filterId) || filterId == "ID_LoadType")
            {
                filterVmObjectList.Add(_loadTypeVM);
                backendFilterObjectList.Add(_productFilterController.LoadTypeFilter);
            }

            if (string.IsNullOrEmpty(filterId) || filterId == "ID_Configuration")
            {
                filterVmObjectList.Add(_configurationVM);
                backendFilterObjectList.Add(_productFilterController.ConfigurationFilter);
            }

            if (string.IsNullOrEmpty(filterId) || filterId == "ID_ProductSeries")
            {
                filterVmObjectList.Add(_productSeriesFilterVM);
                backendFilterObjectList.Add(_productFilterController.ProductSeriesFilter);
            }

            // Each branch adds one entry to both lists, so their counts always match. An
            // unrecognized filterId leaves both lists empty, and then nothing is written and the
            // settings are not stored.
            if (0 < filterVmObjectList.Count && 0 < backendFilterObjectList.Count &&
                backendFilterObjectList.Count == filterVmObjectList.Count)
            {
                for (int i = 0; i < backendFilterObjectList.Count; i++)
                {
                    // update all filters with the values from the front-end filter
                    filterVmObjectList[i].UpdateFilterFromFilterViewModel(backendFilterObjectList[i]);
                }

                // store to profile to get the settings via deserialization for all filters
                _productFilterController.StoreProductFilterSettings();
            }
        }
    }
}
