/*
 * Connects a ProductFilterController, which holds the backend filters for an axis, to eight filter
 * view models bound by the UI. When the controller raises FilterChanged, the rebuild runs through
 * a shared update-context handler. The rebuild creates each view model on first use and then
 * refreshes every one of them from its backend filter. Changes go the other way too: each view
 * model's FilterChangedEvent calls FilterChangedCommandHandler, which copies the changed view
 * model, or all of them when no filter id is given, into the backend filters and asks the
 * controller to store the settings. Initialize and Deinitialize only forward to the controller.
 */
using System;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Frontend.ViewModels.Filter;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter;
using Shared.Common.ApplicationServices.Commons;
using Desktop.Common.UI.Frontend;
using System.Collections.Generic;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.Common.Infrastructure.Commons;
using Siemens.Sizer.UnitHandling.Interfaces;
using Siemens.Sizer.Significance;

namespace Desktop.Motor.UI.Frontend.ViewModels
{
    /// <summary>
    /// Handles the GUI elements and their backend calculations/operations to filter the NearProducts list of an 
    /// axis. 
    /// </summary>
    public sealed class ProductFilterViewModel : AbstractProductFilterViewModel, IViewModel
    {
        #region Fields
        /// <summary>
        /// Owns the backend filter objects. UpdateAllFilterViewsFromFilters reads them and
        /// FilterChangedCommandHandler writes them. It is built in the constructor from the axis,
        /// the change observer and the series filter service.
        /// </summary>
        private readonly ProductFilterController _productFilterController;
        /// <summary>
        /// A single handler instance is used for the controller-driven rebuild, for the delete-all
        /// command and by every filter view model created here. Passing the same object everywhere
        /// puts all these updates and commands under one context.
        /// </summary>
        private readonly ControllerUpdateContextHandler _cuc4AllFilters;
        /// <summary>
        /// All eight filter view model fields stay null until the first FilterChanged is handled.
        /// After that, each is created once and then reused.
        /// </summary>
        private FilterEnumSelectViewModel _suitabilityFilter;
        private FilterRangeViewModel _shaftHeightFilter;
        private FilterRangeViewModel _powerFilter;
        private FilterEnumRangeViewModel _thermalUtilizationFilter;
        private FilterEnumSelectViewModel _productSeriesFilter;
        private FilterRangeViewModel _motorInertiaRatioFilter;
        private FilterPureTextViewModel _internalMotorTypeFilter;
        private FilterPureTextViewModel _motorArticleNumberFilter;
        /// <summary>
        /// Used only while building the thermal utilization filter, to turn its numeric entries
        /// into display strings.
        /// </summary>
        private IUnitGlobalization UnitGlobalization { get; } = UnitGlobalizationFactory.MakeUnitGlobalization();
        /// <summary>
        /// Supplies the default UI unit for a unit group. The thermal utilization block uses it to
        /// pick the single unit that both entry lists are converted to.
        /// </summary>
        private IUnitGroupInfo UnitGroupInfo { get; } = Siemens.Sizer.UnitHandling.UnitGroupInfoFactory.MakeUnitGroupInfo();
        #endregion Fields

        #region Constructors
        /// <summary>
        /// <para>Date: 04/2016.</para>
        /// </summary>
        public ProductFilterViewModel(

            IAxis axis,
            IChangeObserver changeObserver,
            IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> getMotorSeriesFilterService)
            : base(axis)
        {
            // The controller gets the same axis that the base class receives, plus the observer
            // and service that this class does not otherwise use.
            _productFilterController = new ProductFilterController(axis, changeObserver, getMotorSeriesFilterService);
            _cuc4AllFilters = new ControllerUpdateContextHandler();

            // No filter view model exists until this event fires. Anything that dereferences the
            // filter properties, such as DeleteAllProductFiltersAndSetToAdapter, needs at least
            // one FilterChanged to have been handled first.
            _productFilterController.FilterChanged += OnFilterChanged;
        }
        #endregion Constructors

        /// <summary>Gets or sets the ViewModel for the suitability filter.</summary>
        public FilterEnumSelectViewModel SuitabilityFilter
        {
            get { return _suitabilityFilter; }
            // Filters are assigned through these properties, not the fields, so the base
            // SetProperty sees each new view model. The handler code later reads the fields, which
            // hold the same objects.
            set { SetProperty(ref _suitabilityFilter, value); }
        }


        /// <summary>Gets or sets the ViewModel for the shaft height filter.</summary>
        public FilterRangeViewModel ShaftHeightFilter
        {
            get { return _shaftHeightFilter; }
            set { SetProperty(ref _shaftHeightFilter, value); }
        }


        /// <summary>Gets or sets the ViewModel for the power filter.</summary>
        public FilterRangeViewModel PowerFilter
        {
            get { return _powerFilter; }
            set { SetProperty(ref _powerFilter, value); }
        }


        /// <summary>Gets or sets the ViewModel for the thermal utilization filter.</summary>
        public FilterEnumRangeViewModel ThermalUtilizationFilter
        {
            get { return _thermalUtilizationFilter; }
            set { SetProperty(ref _thermalUtilizationFilter, value); }
        }

        /// <summary>Gets or sets the ViewModel for the motor inertia ratio filter.</summary>
        public FilterRangeViewModel MotorInertiaRatioFilter
        {
            get { return _motorInertiaRatioFilter; }
            set { SetProperty(ref _motorInertiaRatioFilter, value); }
        }

        /// <summary>Gets or sets the ViewModel for the motor series filter.</summary>
        public FilterEnumSelectViewModel ProductSeriesFilter
        {
            get { return _productSeriesFilter; }
            set { SetProperty(ref _productSeriesFilter, value); }
        }

        /// <summary>Gets or sets the ViewModel for the motor internal motor type filter.</summary>
        public FilterPureTextViewModel InternalMotorTypeFilter
        {
            get { return _internalMotorTypeFilter; }
            set { SetProperty(ref _internalMotorTypeFilter, value); }
        }

        /// <summary>Gets or sets the ViewModel for the motor article number filter.</summary>
        public FilterPureTextViewModel MotorArticleNumberFilter
        {
            get { return _motorArticleNumberFilter; }
            set { SetProperty(ref _motorArticleNumberFilter, value); }
        }


        /// <summary>Handles the event raised when a filter has changed.</summary>
        private void OnFilterChanged(object sender, EventArgs e)
        {
            // The rebuild is not called directly but handed to the shared context handler, tagged
            // with this method's name.
            _cuc4AllFilters.HandleViewModelUpdateForChangedControllerData(UpdateAllFilterViewsFromFilters, "OnFilterChanged");
        }

        /// <summary>
        /// Walks the eight controller filters in a fixed order. For each one, it builds the view
        /// model if it is null, subscribes FilterChangedCommandHandler, and then refreshes the view
        /// model from its backend filter. Because the subscription sits inside the null branch,
        /// repeated FilterChanged events refresh the view models without adding duplicate handlers.
        /// </summary>
        private void UpdateAllFilterViewsFromFilters()
        {
            {// Create filter VMs
                // Suitabillity Filter
                var suitabilityFilterSource = _productFilterController.SuitabilityFilter;
                if (SuitabilityFilter == null)
                {
                    // The label is looked up in FilterTextIDs using the backend filter's FilterId,
                    // and that id must exist as a key. The empty second argument means no info
                    // text, unlike the thermal utilization filter.
                    SuitabilityFilter = new FilterEnumSelectViewModel(FilterBaseViewModel.FilterTextIDs[suitabilityFilterSource.FilterId], "" //
                                                              , _cuc4AllFilters);
                    SuitabilityFilter.FilterChangedEvent += FilterChangedCommandHandler;
                }
                SuitabilityFilter.UpdateFilterViewModelFromFilter(suitabilityFilterSource);
            }
            {// Create filter VMs
                // ShaftHeightFilter
                var shaftHeightFilterSource = _productFilterController.ShaftHeightFilter;
                if (ShaftHeightFilter == null)
                {
                    // Construction of the shaft height view model is left to the helper
                    // CreateShaftHeightFilter.
                    ShaftHeightFilter = CreateShaftHeightFilter(_cuc4AllFilters, shaftHeightFilterSource);
                    ShaftHeightFilter.FilterChangedEvent += FilterChangedCommandHandler;
                }
                ShaftHeightFilter.UpdateFilterViewModelFromFilter(_productFilterController.ShaftHeightFilter);
            }
            {// Create filter VMs
                // Power Filter
                var powerFilterSource = _productFilterController.PowerFilter;
                if (PowerFilter == null)
                {
                    // Power and inertia ratio use fixed FilterTextIDs keys instead of the filter's
                    // FilterId. Their min limit, max limit and unit group are read from the
                    // backend filter only here, when the view model is first created.
                    PowerFilter = new FilterRangeViewModel(FilterBaseViewModel.FilterTextIDs["ID_Power"], "" //
                        , _cuc4AllFilters, powerFilterSource.MinLimit, powerFilterSource.MaxLimit, powerFilterSource.UnitGroup, NumberType.Double);
                    PowerFilter.FilterChangedEvent += FilterChangedCommandHandler;
                }
                PowerFilter.UpdateFilterViewModelFromFilter(powerFilterSource);
            }
            {// Create filter VMs
                // Thermal Utilization Filter
                var thermalUtilizationFilterSource = _productFilterController.ThermalUtilizationFilter;
                if (ThermalUtilizationFilter == null)
                {
                    // One unit is chosen from the filter's unit group, and every min and max entry
                    // is converted to it, so both drop-down lists show values in the same unit.
                    UnitId unit = UnitGroupInfo.GetDefaultUnit4Ui(thermalUtilizationFilterSource.UnitGroup);
                    List<string> minEntries = new List<string>();
                    foreach (SZDouble szInitValue in thermalUtilizationFilterSource.MinValueEntries)
                    {
                        // ConvertValueToUnit returns a tuple, and only Item1, the string form, is
                        // kept. For example, three MinValueEntries produce three strings in
                        // minEntries, in the same order.
                        string stringValue = UnitGlobalization.ConvertValueToUnit(szInitValue, thermalUtilizationFilterSource.UnitGroup, unit).Item1;
                        minEntries.Add(stringValue);
                    }
                    List<string> maxEntries = new List<string>();
                    foreach (SZDouble szInitValue in thermalUtilizationFilterSource.MaxValueEntries)
                    {
                        string stringValue = UnitGlobalization.ConvertValueToUnit(szInitValue, thermalUtilizationFilterSource.UnitGroup, unit).Item1;
                        maxEntries.Add(stringValue);
                    }
                    // This is the only filter given an info text id,
                    // ID_FilterInfoThermalUtilization. The converted min and max lists and the
                    // chosen unit are fixed when the view model is created.
                    ThermalUtilizationFilter = new FilterEnumRangeViewModel(FilterBaseViewModel.FilterTextIDs[thermalUtilizationFilterSource.FilterId], //
                        "ID_FilterInfoThermalUtilization", //
                        _cuc4AllFilters, minEntries, maxEntries, unit);
                    ThermalUtilizationFilter.FilterChangedEvent += FilterChangedCommandHandler;
                }
                ThermalUtilizationFilter.UpdateFilterViewModelFromFilter(thermalUtilizationFilterSource);
            }
            {// Create filter VMs
                // Motor Inertia Ratio Filter
                var motorInertiaRatioFilterSource = _productFilterController.MotorInertiaRatioFilter;

                if (MotorInertiaRatioFilter == null)
                {
                    MotorInertiaRatioFilter = new FilterRangeViewModel(FilterBaseViewModel.FilterTextIDs["ID_InertiaRatio"], "" //
                        , _cuc4AllFilters, motorInertiaRatioFilterSource.MinLimit, motorInertiaRatioFilterSource.MaxLimit //
                        , motorInertiaRatioFilterSource.UnitGroup, NumberType.Double);
                    MotorInertiaRatioFilter.FilterChangedEvent += FilterChangedCommandHandler;
                }
                MotorInertiaRatioFilter.UpdateFilterViewModelFromFilter(motorInertiaRatioFilterSource);
            }
            {// Create filter VMs
                // Motor Series Filter
                if (ProductSeriesFilter == null)
                {

                    // The product series block reads the controller property directly instead of
                    // through a local variable. Its label key again comes from the backend
                    // filter's FilterId.
                    ProductSeriesFilter = new FilterEnumSelectViewModel(FilterBaseViewModel.FilterTextIDs[_productFilterController.ProductSeriesFilter.FilterId], "", _cuc4AllFilters);
                    ProductSeriesFilter.FilterChangedEvent += FilterChangedCommandHandler;
                }
                ProductSeriesFilter.UpdateFilterViewModelFromFilter(_productFilterController.ProductSeriesFilter);
            }

            {// Create filter VMs
                // Internal Motor Type Filter
                var internalMotorTypeFilter = _productFilterController.InternalMotorTypeFilter;
                if (InternalMotorTypeFilter == null)
                {
                    // Text filters are seeded with the backend filter's current TextValue when
                    // they are created. The next line then refreshes them like every other filter.
                    InternalMotorTypeFilter = new FilterPureTextViewModel(FilterBaseViewModel.FilterTextIDs["ID_InternalMotorType"], "", _cuc4AllFilters, internalMotorTypeFilter.TextValue);
                    InternalMotorTypeFilter.FilterChangedEvent += FilterChangedCommandHandler;
                }
                InternalMotorTypeFilter.UpdateFilterViewModelFromFilter(internalMotorTypeFilter);
            }

            {// Create filter VMs
                // Motor Article Number Filter
                var motorArticleNumberFilter = _productFilterController.MotorArticleNumberFilter;
                if (MotorArticleNumberFilter == null)
                {
                    MotorArticleNumberFilter = new FilterPureTextViewModel(FilterBaseViewModel.FilterTextIDs["ID_MotorArticleNumber"], "", _cuc4AllFilters, motorArticleNumberFilter.TextValue);
                    MotorArticleNumberFilter.FilterChangedEvent += FilterChangedCommandHandler;
                }
                MotorArticleNumberFilter.UpdateFilterViewModelFromFilter(motorArticleNumberFilter);
            }
        }


        /// <summary>Clears the NearMotors filter and set it as new filter to the axis and controller.</summary>
        public void DeleteAllProductFiltersAndSetToAdapter()
        {
            // The first delegate deactivates the items of all eight view models. The second then
            // calls FilterChangedCommandHandler with null ids, which writes all eight cleared view
            // models into their backend filters and stores the settings once.
            _cuc4AllFilters.HandleViewModelCommand(
                () =>
                {
                    SuitabilityFilter.DeactivateAllFilterItems();
                    ShaftHeightFilter.DeactivateAllFilterItems();
                    PowerFilter.DeactivateAllFilterItems();
                    ThermalUtilizationFilter.DeactivateAllFilterItems();
                    ProductSeriesFilter.DeactivateAllFilterItems();
                    MotorInertiaRatioFilter.DeactivateAllFilterItems();
                    InternalMotorTypeFilter.DeactivateAllFilterItems();
                    MotorArticleNumberFilter.DeactivateAllFilterItems();
                }
                , () => FilterChangedCommandHandler(null, null)
                , "DeleteAllProductFiltersAndSetToAdapter");
        }


        #region IViewModel implementation
        /// <summary>
        /// Initializes the object and MUST be called after AFTER the construction.
        /// </summary>
        public void Initialize()
        {
            // Only forwards to the controller. The filter view models are built later, when the
            // controller raises FilterChanged.
            _productFilterController.Initialize();
        }


        /// <summary>
        /// Deinitializes the object and MUST be called after usage to free memory... etc.
        /// </summary>
        public void Deinitialize()
        {
            // Forwards to the controller. The FilterChanged subscription made in the constructor
            // is left in place.
            _productFilterController.Deinitialize();
        }
        #endregion IViewModel implementation


        /// <summary>
        /// <para>Date: 07/2016</para>
        /// </summary> 
        private void FilterChangedCommandHandler(string filterId, string itemId)
        {
            // Two parallel lists pair each view model with its backend filter by index. They are
            // filled by the same if-blocks, so the pairs stay aligned.
            List<FilterBaseViewModel> allFilterViewModels = new List<FilterBaseViewModel>();
            List<Desktop.Common.UI.Backend.Filter.FilterBase> allFilters = new List<Desktop.Common.UI.Backend.Filter.FilterBase>();

            //----------------------------
            if (string.IsNullOrEmpty(filterId) || filterId == "ID_Suitability")
            {
                // A null or empty filterId selects every block. Any other id selects only the
                // block it matches. For example, "ID_Power" adds just _powerFilter and the
                // controller's PowerFilter, so one pair is written back. An id that matches no
                // block leaves both lists empty, and nothing is stored.
                allFilterViewModels.Add(_suitabilityFilter);
                allFilters.Add(_productFilterController.SuitabilityFilter);
            }
            if (string.IsNullOrEmpty(filterId) || filterId == "ID_ShaftHeight")
            {
                allFilterViewModels.Add(_shaftHeightFilter);
                allFilters.Add(_productFilterController.ShaftHeightFilter);
            }
            if (string.IsNullOrEmpty(filterId) || filterId == "ID_Power")
            {
                allFilterViewModels.Add(_powerFilter);
                allFilters.Add(_productFilterController.PowerFilter);
            }
            if (string.IsNullOrEmpty(filterId) || filterId == "ID_ThermalUtilization")
            {
                allFilterViewModels.Add(_thermalUtilizationFilter);
                allFilters.Add(_productFilterController.ThermalUtilizationFilter);
            }
            if (string.IsNullOrEmpty(filterId) || filterId == "ID_InertiaRatio")
            {
                allFilterViewModels.Add(_motorInertiaRatioFilter);
                allFilters.Add(_productFilterController.MotorInertiaRatioFilter);
            }
            if (string.IsNullOrEmpty(filterId) || filterId == "ID_ProductSeries")
            {
                allFilterViewModels.Add(_productSeriesFilter);
                allFilters.Add(_productFilterController.ProductSeriesFilter);
            }
            if (string.IsNullOrEmpty(filterId) || filterId == "ID_InternalMotorType")
            {
                allFilterViewModels.Add(_internalMotorTypeFilter);
                allFilters.Add(_productFilterController.InternalMotorTypeFilter);
            }
            if (string.IsNullOrEmpty(filterId) || filterId == "ID_MotorArticleNumber")
            {
                allFilterViewModels.Add(_motorArticleNumberFilter);
                allFilters.Add(_productFilterController.MotorArticleNumberFilter);
            }
            //----------------------------
            if ((0 < allFilterViewModels.Count) && (0 < allFilters.Count)
                && (allFilters.Count == allFilterViewModels.Count))
            {
                // Copies each view model into the backend filter at the same index. The count
                // check just above ensures the two lists have equal, nonzero length.
                for (int loop = 0; loop < allFilters.Count; loop++)
                {
                    allFilterViewModels[loop].UpdateFilterFromFilterViewModel(allFilters[loop]);
                }
                // Settings are stored once, after all the selected pairs have been copied, rather
                // than after each filter.
                _productFilterController.StoreProductFilterSettings();
            }
        }
    }
}
