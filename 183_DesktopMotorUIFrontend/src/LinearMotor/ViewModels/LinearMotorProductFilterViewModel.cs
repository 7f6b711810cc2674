/*
 * Keeps six filter view models (suitability, width, power, thermal utilization, product series,
 * article number) in step with the matching filters of a product filter controller. When the
 * controller raises FilterChanged, a refresh routine is handed to the shared update-context
 * handler. That routine creates each view model on first use, subscribes to its change event and
 * copies the controller filter's state into it. User edits flow back the other way through
 * FilterChangedCommandHandler, which copies view model state into the controller filters and
 * stores the settings. The filter properties stay null until the first FilterChanged has been
 * handled.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Filter;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels.Filter;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Interfaces;
using static Desktop.Common.UI.Frontend.ViewModels.Filter.FilterBaseViewModel;

namespace Desktop.Motor.UI.Frontend.LinearMotor.ViewModels
{
    public sealed class LinearMotorProductFilterViewModel : BindableBase, IViewModel
    {
        private FilterEnumSelectViewModel _suitabilityFilter;
        private FilterRangeViewModel _widthFilter;
        private FilterRangeViewModel _powerFilter;
        private FilterEnumRangeViewModel _thermalUtilizationFilter;
        private FilterEnumSelectViewModel _productSeriesFilter;
        private FilterPureTextViewModel _motorArticleNumberFilter;
        /// <summary>
        /// Both helpers are built per instance and are used only to convert thermal utilization
        /// entries into display strings.
        /// </summary>
        private IUnitGlobalization UnitGlobalization { get; } = UnitGlobalizationFactory.MakeUnitGlobalization();
        private IUnitGroupInfo UnitGroupInfo { get; } = UnitGroupInfoFactory.MakeUnitGroupInfo();
        private readonly IProductFilterController _productFilterController;
        /// <summary>
        /// This single context handler is shared by all six filter view models. It wraps both
        /// controller-driven refreshes and user-driven commands.
        /// </summary>
        private readonly IControllerUpdateContextHandler _cuc4AllFilters;

        public LinearMotorProductFilterViewModel(IProductFilterController productFilterController, IControllerUpdateContextHandler controllerUpdateContextHandler)
        {
            _productFilterController = productFilterController;
            _cuc4AllFilters = controllerUpdateContextHandler;
            // The subscription is made at construction rather than in Initialize, so controller
            // filter changes are received even before Initialize runs.
            _productFilterController.FilterChanged += OnFilterChanged;
        }


        public FilterEnumSelectViewModel SuitabilityFilter
        {
            get => _suitabilityFilter;
            set
            {
                SetProperty(ref _suitabilityFilter, value);
            }
        }

        public FilterRangeViewModel WidthFilter
        {
            get => _widthFilter;
            set
            {
                SetProperty(ref _widthFilter, value);
            }
        }

        public FilterRangeViewModel PowerFilter
        {
            get => _powerFilter;
            set
            {
                SetProperty(ref _powerFilter, value);
            }
        }

        public FilterEnumRangeViewModel ThermalUtilizationFilter
        {
            get => _thermalUtilizationFilter;
            set
            {
                SetProperty(ref _thermalUtilizationFilter, value);
            }
        }

        public FilterEnumSelectViewModel ProductSeriesFilter
        {
            get => _productSeriesFilter;
            set
            {
                SetProperty(ref _productSeriesFilter, value);
            }
        }

        public FilterPureTextViewModel MotorArticleNumberFilter
        {
            get => _motorArticleNumberFilter;
            set
            {
                SetProperty(ref _motorArticleNumberFilter, value);
            }
        }

        private void OnFilterChanged(object sender, EventArgs e)
        {
            // The refresh is not run inline. It is handed as a delegate to the shared context
            // handler.
            _cuc4AllFilters.HandleViewModelUpdateForChangedControllerData(UpdateAllFilterViewsFromFilters);
        }

        /// <summary>
        /// The same pattern repeats for each filter. The view model is constructed only when its
        /// property is still null, and its FilterChangedEvent is subscribed at that point. The
        /// controller filter's state is then copied into it on every call. Limits, unit groups and
        /// enum entries are therefore read only at first creation; later calls only refresh the
        /// current values.
        /// </summary>
        private void UpdateAllFilterViewsFromFilters()
        {
            var productSeriesEnumSelect = _productFilterController.SuitabilityFilter;
            if (SuitabilityFilter == null)
            {
                // The label is the FilterTextIDs entry stored under the controller filter's
                // FilterId.
                SuitabilityFilter = new FilterEnumSelectViewModel(FilterTextIDs[productSeriesEnumSelect.FilterId], "", _cuc4AllFilters);
                SuitabilityFilter.FilterChangedEvent += FilterChangedCommandHandler;
            }

            SuitabilityFilter.UpdateFilterViewModelFromFilter(productSeriesEnumSelect);

            var filterRangeWidth = _productFilterController.WidthFilter;
            if (WidthFilter == null)
            {
                // The label lookup is nested: the value stored under "ID_Width" is itself used as
                // the key. Min and max limits and the unit group are fixed when the view model is
                // created.
                WidthFilter = new FilterRangeViewModel(FilterTextIDs[FilterTextIDs["ID_Width"]], "", _cuc4AllFilters, filterRangeWidth.MinLimit, filterRangeWidth.MaxLimit, filterRangeWidth.UnitGroup, NumberType.Double);
                WidthFilter.FilterChangedEvent += FilterChangedCommandHandler;
            }

            WidthFilter.UpdateFilterViewModelFromFilter(_productFilterController.WidthFilter);

            var filterRangePower = _productFilterController.PowerFilter;
            if (PowerFilter == null)
            {
                PowerFilter = new FilterRangeViewModel(FilterTextIDs[FilterTextIDs["ID_Power"]], "", _cuc4AllFilters, filterRangePower.MinLimit, filterRangePower.MaxLimit, filterRangePower.UnitGroup, NumberType.Double);
                PowerFilter.FilterChangedEvent += FilterChangedCommandHandler;
            }

            PowerFilter.UpdateFilterViewModelFromFilter(filterRangePower);

            var thermalUtilizationFilter = _productFilterController.ThermalUtilizationFilter;

            if (ThermalUtilizationFilter == null)
            {
                // All entries are converted into the unit group's default UI unit, so the strings
                // shown match the unit passed to the view model below.
                var defaultUnit = UnitGroupInfo.GetDefaultUnit4Ui(thermalUtilizationFilter.UnitGroup);
                // MinInterval
                var minInterval = new List<string>();

                // The min entries are converted in enumeration order, and only the converted
                // string is kept; the second tuple element is discarded.
                foreach (SZDouble value in thermalUtilizationFilter.MinValueEntries)
                {
                    var (convertedValue, _) = UnitGlobalization.ConvertValueToUnit(value, thermalUtilizationFilter.UnitGroup, defaultUnit);
                    minInterval.Add(convertedValue);
                }

                // MaxInterval
                var maxInterval = new List<string>();

                foreach (SZDouble value in thermalUtilizationFilter.MaxValueEntries)
                {
                    var (convertedValue, _) = UnitGlobalization.ConvertValueToUnit(value, thermalUtilizationFilter.UnitGroup, defaultUnit);
                    maxInterval.Add(convertedValue);
                }

                // The second argument here is an info text key, whereas the other filters pass an
                // empty string.
                ThermalUtilizationFilter = new FilterEnumRangeViewModel(FilterTextIDs[FilterTextIDs[thermalUtilizationFilter.FilterId]], "ID_FilterInfoThermalUtilization", _cuc4AllFilters, minInterval, maxInterval, defaultUnit);
                ThermalUtilizationFilter.FilterChangedEvent += FilterChangedCommandHandler;
            }
            ThermalUtilizationFilter.UpdateFilterViewModelFromFilter(thermalUtilizationFilter);

            if (ProductSeriesFilter == null)
            {
                ProductSeriesFilter = new FilterEnumSelectViewModel(FilterTextIDs[_productFilterController.ProductSeriesFilter.FilterId], "", _cuc4AllFilters);
                ProductSeriesFilter.FilterChangedEvent += FilterChangedCommandHandler;
            }

            ProductSeriesFilter.UpdateFilterViewModelFromFilter(_productFilterController.ProductSeriesFilter);

            var productNumberFilter = _productFilterController.MotorArticleNumberFilter;
            if (MotorArticleNumberFilter == null)
            {
                // The text box starts with the controller filter's current TextValue.
                MotorArticleNumberFilter = new FilterPureTextViewModel(FilterTextIDs["ID_MotorArticleNumber"], "", _cuc4AllFilters, productNumberFilter.TextValue);
                MotorArticleNumberFilter.FilterChangedEvent += FilterChangedCommandHandler;
            }

            MotorArticleNumberFilter.UpdateFilterViewModelFromFilter(productNumberFilter);
        }

        /// <summary>
        /// This needs all six view models to exist, which means FilterChanged must have been
        /// handled at least once. The first delegate deactivates every item. The second calls the
        /// command handler with a null filter id, so all six filters are written back to the
        /// controller and stored together.
        /// </summary>
        public void DeleteAllProductFiltersAndSetToAdapter()
        {
            _cuc4AllFilters.HandleViewModelCommand(() =>
            {
                SuitabilityFilter.DeactivateAllFilterItems();
                WidthFilter.DeactivateAllFilterItems();
                PowerFilter.DeactivateAllFilterItems();
                ThermalUtilizationFilter.DeactivateAllFilterItems();
                ProductSeriesFilter.DeactivateAllFilterItems();
                MotorArticleNumberFilter.DeactivateAllFilterItems();
            }, () =>
            {
                // now store the current filter settings and update the adapter
                FilterChangedCommandHandler(null, null);
            });
        }

        public void Initialize()
        {
            _productFilterController.Initialize();
        }

        public void Deinitialize()
        {
            _productFilterController.Deinitialize();
        }

        // filterId and itemId can be null, then the complete filters will be updated.
        private void FilterChangedCommandHandler(string filterId, string itemId)
        {
            // read all Filter ViewModels into a list, which maps to all Controller Filters.
            var lFilterViewModelToUpdate = new List<FilterBaseViewModel>();
            // Both lists are filled in the same branches, so index i in each refers to the same
            // filter.
            var filterList = new List<FilterBase>();

            // A null or empty filterId selects all six filters. A known id selects just that one,
            // and an unrecognised id selects none.
            if (string.IsNullOrEmpty(filterId) || filterId == "ID_Suitability")
            {
                lFilterViewModelToUpdate.Add(_suitabilityFilter);
                filterList.Add(_productFilterController.SuitabilityFilter);
            }

            if (string.IsNullOrEmpty(filterId) || filterId == "ID_Width")
            {
                lFilterViewModelToUpdate.Add(_widthFilter);
                filterList.Add(_productFilterController.WidthFilter);
            }

            if (string.IsNullOrEmpty(filterId) || filterId == "ID_Power")
            {
                lFilterViewModelToUpdate.Add(_powerFilter);
                filterList.Add(_productFilterController.PowerFilter);
            }

            if (string.IsNullOrEmpty(filterId) || filterId == "ID_ThermalUtilization")
            {
                lFilterViewModelToUpdate.Add(_thermalUtilizationFilter);
                filterList.Add(_productFilterController.ThermalUtilizationFilter);
            }

            if (string.IsNullOrEmpty(filterId) || filterId == "ID_ProductSeries")
            {
                lFilterViewModelToUpdate.Add(_productSeriesFilter);
                filterList.Add(_productFilterController.ProductSeriesFilter);
            }

            if (string.IsNullOrEmpty(filterId) || filterId == "ID_MotorArticleNumber")
            {
                lFilterViewModelToUpdate.Add(_motorArticleNumberFilter);
                filterList.Add(_productFilterController.MotorArticleNumberFilter);
            }

            // The guard skips everything, including the store, when no filter was selected. For
            // example, "ID_Power" yields one pair: the power view model is copied into the
            // controller's PowerFilter and the settings are stored once. A null id yields six
            // pairs.
            if (0 < lFilterViewModelToUpdate.Count && 0 < filterList.Count && filterList.Count == lFilterViewModelToUpdate.Count)
            {
                // update the models group-by-group
                for (var i = 0; i < filterList.Count; i++)
                {
                    // This copies from the view model into the controller filter, the opposite
                    // direction to UpdateFilterViewModelFromFilter.
                    lFilterViewModelToUpdate[i].UpdateFilterFromFilterViewModel(filterList[i]);
                }

                // The settings are stored once, after every selected filter has been copied.
                _productFilterController.StoreProductFilterSettings();
            }

        }
    }
}
