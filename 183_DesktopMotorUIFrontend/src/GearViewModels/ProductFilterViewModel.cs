/*
 * Keeps the geared-motor product filter panel in step with a ProductFilterController in both
 * directions. When the controller raises FilterChanged, every filter view model is created on
 * first use from the controller's filter data and then refreshed from it. Each created view model
 * reports user edits to FilterChangedCommandHandler. That handler writes the edited view model
 * back into the matching controller filter and has the controller store the product filter
 * settings. One ControllerUpdateContextHandler is handed to every filter view model and wraps both
 * the controller-to-view refresh and the delete-all command.
 * DeleteAllProductFiltersAndSetToAdapter needs every filter view model to exist, so at least one
 * full refresh must run before it.
 */
using System;
using System.Collections.Generic;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Filter;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels.Filter;
using Desktop.Motor.UI.Backend.GearedMotor;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetGearboxSeriesFilter;
using Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter;
using Desktop.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.Commons;
using static Desktop.Common.UI.Frontend.ViewModels.Filter.FilterBaseViewModel;

namespace Desktop.Motor.UI.Frontend.GearViewModels
{
    /// <summary>
    /// Geared motor filter viewmodel
    /// </summary>
    public sealed class ProductFilterViewModel : AbstractProductFilterViewModel, IViewModel
    {
        #region Member variables

        /// <summary>
        /// Backing fields for the filter view models. Each one stays null until its Update method
        /// runs for the first time, and FilterChangedCommandHandler reads these fields directly
        /// rather than going through the properties.
        /// </summary>
        private Desktop.Common.UI.Frontend.ViewModels.Filter.FilterEnumSelectViewModel _suitabilityFilter;
        private Desktop.Common.UI.Frontend.ViewModels.Filter.FilterRangeViewModel _shaftHeightFilter;
        private Desktop.Common.UI.Frontend.ViewModels.Filter.FilterRangeViewModel _powerFilter;
        private Desktop.Common.UI.Frontend.ViewModels.Filter.FilterEnumRangeViewModel _thermalUtilizationFilter;
        private Desktop.Common.UI.Frontend.ViewModels.Filter.FilterRangeViewModel _gearboxSizeFilter;
        private Desktop.Common.UI.Frontend.ViewModels.Filter.FilterRangeViewModel _gearboxTransmissionRatioFilter;
        private Desktop.Common.UI.Frontend.ViewModels.Filter.FilterRangeViewModel _ratedOutputTorqueFilter;
        private Desktop.Common.UI.Frontend.ViewModels.Filter.FilterRangeViewModel _motorDesiredSpeedFilter;
        private Desktop.Common.UI.Frontend.ViewModels.Filter.FilterRangeViewModel _gearboxInertiaRatioFilter;
        private Desktop.Common.UI.Frontend.ViewModels.Filter.FilterEnumSelectViewModel _productSeriesFilter;
        private Desktop.Common.UI.Frontend.ViewModels.Filter.FilterEnumSelectViewModel _gearboxSeriesFilter;
        private FilterPureTextViewModel _internalMotorTypeFilter;
        private FilterPureTextViewModel _motorArticleNumberFilter;
        /// <summary>
        /// Backs InternalMotorTypeFilterVisible. UpdateInternalMotorTypeFilter recomputes it on
        /// every refresh, so it keeps its default of false until the first refresh.
        /// </summary>
        private bool _internalMotorTypeFilterAvailable;
        /// <summary>
        /// Recomputed on every refresh by UpdateGearboxSeriesFilter from the gearbox category and
        /// the motor kind.
        /// </summary>
        private bool _gearboxSeriesFilterVisible = false;

        /// <summary>
        /// Property to determine if additional filter options for standard direct geared motors should be shown
        /// </summary>
        public bool GearboxSeriesFilterVisible
        {
            get => _gearboxSeriesFilterVisible;
            // Routed through SetProperty like the other properties, so the view is notified when a
            // refresh changes visibility.
            set => SetProperty(ref _gearboxSeriesFilterVisible, value);
        }

        /// <summary>
        /// Holds the actual filter state. This view model only mirrors that state for the UI and
        /// sends user changes back to it.
        /// </summary>
        private readonly ProductFilterController _productFilterController;
        /// <summary>
        /// Used only when the thermal utilization filter is first built, to look up the default UI
        /// unit for its unit group.
        /// </summary>
        private readonly IUnitGroupInfo _unitGroupInfo = UnitGroupInfoFactory.MakeUnitGroupInfo();
        /// <summary>
        /// Used only when the thermal utilization filter is first built, to convert its min and max
        /// entries into that default UI unit.
        /// </summary>
        private readonly IUnitGlobalization _unitGlobalization = UnitGlobalizationFactory.MakeUnitGlobalization();
        /// <summary>
        /// A single context object passed into every filter view model's constructor. It also wraps
        /// the refresh in OnFilterChanged and the command in
        /// DeleteAllProductFiltersAndSetToAdapter, so all filters share one update context.
        /// </summary>
        private readonly ControllerUpdateContextHandler _cuc4AllFilters;

        #endregion Member variables

        #region Constructors
        /// <summary>
        /// Constructs a new instance of the <see cref="ProductFilterViewModel"/> class.
        /// </summary>
        /// <param name="changeObserver">Change Observer</param>
        public ProductFilterViewModel(
            IAxis axis,
            IChangeObserver changeObserver,
            IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> getMotorSeriesFilterService,
            IServiceBase<GetGearboxSeriesFilterInput, GetGearboxSeriesFilterResult> getGearboxSeriesFilterService) :
            base(axis)
        {
            // The controller is built from the same axis and services the caller supplies, and
            // this view model keeps it for its whole lifetime.
            _productFilterController = new ProductFilterController(axis, changeObserver, getMotorSeriesFilterService, getGearboxSeriesFilterService);
            _cuc4AllFilters = new ControllerUpdateContextHandler();
            // Subscribing here in the constructor means any FilterChanged raised later, including
            // during Initialize, already reaches this view model.
            _productFilterController.FilterChanged += OnFilterChanged;
        }
        #endregion Constructors

        #region Public properties

        /// <summary>
        /// Gets or sets the suitability filter.
        /// </summary>
        /// <value>The suitability filter.</value>
        public Desktop.Common.UI.Frontend.ViewModels.Filter.FilterEnumSelectViewModel SuitabilityFilter
        {
            get { return _suitabilityFilter; }
            // The Update methods assign this and the sibling properties once, when they create the
            // filter view model. After that only the view model's contents change.
            set { SetProperty(ref _suitabilityFilter, value); }
        }

        /// <summary>
        /// Gets or sets the shaft height filter.
        /// </summary>
        /// <value>The shaft height filter.</value>
        public Desktop.Common.UI.Frontend.ViewModels.Filter.FilterRangeViewModel ShaftHeightFilter
        {
            get { return _shaftHeightFilter; }
            set { SetProperty(ref _shaftHeightFilter, value); }
        }

        /// <summary>
        /// Gets or sets the Power filter.
        /// </summary>
        /// <value> The Power filter. </value>
        public Desktop.Common.UI.Frontend.ViewModels.Filter.FilterRangeViewModel PowerFilter
        {
            get { return _powerFilter; }
            set { SetProperty(ref _powerFilter, value); }
        }

        /// <summary>
        /// Gets or sets the thermal utilization filter.
        /// </summary>
        /// <value>The thermal utilization filter.</value>
        public Desktop.Common.UI.Frontend.ViewModels.Filter.FilterEnumRangeViewModel ThermalUtilizationFilter
        {
            get { return _thermalUtilizationFilter; }
            set { SetProperty(ref _thermalUtilizationFilter, value); }
        }

        /// <summary>
        /// Gets or sets the gearboxSize filter.
        /// </summary>
        /// <value>The gearboxSize filter.</value>
        public Desktop.Common.UI.Frontend.ViewModels.Filter.FilterRangeViewModel GearboxSizeFilter
        {
            get { return _gearboxSizeFilter; }
            set { SetProperty(ref _gearboxSizeFilter, value); }
        }

        /// <summary>
        /// Gets or sets the gearboxTransmissionRatio filter.
        /// </summary>
        /// <value>The gearboxTransmissionRatio filter.</value>
        public Desktop.Common.UI.Frontend.ViewModels.Filter.FilterRangeViewModel GearboxTransmissionRatioFilter
        {
            get { return _gearboxTransmissionRatioFilter; }
            set { SetProperty(ref _gearboxTransmissionRatioFilter, value); }
        }

        /// <summary>
        /// Gets or sets the ratedOutputTorque filter.
        /// </summary>
        /// <value>The ratedOutputTorque filter.</value>
        public Desktop.Common.UI.Frontend.ViewModels.Filter.FilterRangeViewModel RatedOutputTorqueFilter
        {
            get { return _ratedOutputTorqueFilter; }
            set { SetProperty(ref _ratedOutputTorqueFilter, value); }
        }

        /// <summary>
        /// Gets or sets the motorDesiredSpeed filter.
        /// </summary>
        /// <value>The motorDesiredSpeed filter.</value>
        public Desktop.Common.UI.Frontend.ViewModels.Filter.FilterRangeViewModel MotorDesiredSpeedFilter
        {
            get { return _motorDesiredSpeedFilter; }
            set { SetProperty(ref _motorDesiredSpeedFilter, value); }
        }

        /// <summary>
        /// Gets or sets the gearboxInertiaRatio filter.
        /// </summary>
        /// <value>The gearboxInertiaRatio filter.</value>
        public Desktop.Common.UI.Frontend.ViewModels.Filter.FilterRangeViewModel GearboxInertiaRatioFilter
        {
            get { return _gearboxInertiaRatioFilter; }
            set { SetProperty(ref _gearboxInertiaRatioFilter, value); }
        }

        /// <summary>
        /// Gets or sets the ProductSeries filter.
        /// </summary>
        /// <value>The ProductSeries filter.</value>
        public Desktop.Common.UI.Frontend.ViewModels.Filter.FilterEnumSelectViewModel ProductSeriesFilter
        {
            get { return _productSeriesFilter; }
            set { SetProperty(ref _productSeriesFilter, value); }
        }

        /// <summary>
        /// Gets or sets the gearboxSeries filter.
        /// </summary>
        /// <value>The gearboxSeries filter.</value>
        public Desktop.Common.UI.Frontend.ViewModels.Filter.FilterEnumSelectViewModel GearboxSeriesFilter
        {
            get { return _gearboxSeriesFilter; }
            set { SetProperty(ref _gearboxSeriesFilter, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="_internalMotorTypeFilter"/>.
        /// </summary>
        public FilterPureTextViewModel InternalMotorTypeFilter
        {
            get { return _internalMotorTypeFilter; }
            set { SetProperty(ref _internalMotorTypeFilter, value); }
        }

        /// <summary>
        /// Gets or sets if the <see cref="_internalMotorTypeFilterAvailable"/> - filter should be visible for user.
        /// </summary>
        public bool InternalMotorTypeFilterVisible
        {
            // The public name says Visible while the backing field is named
            // _internalMotorTypeFilterAvailable. Both refer to the same flag that the view binds
            // to.
            get { return _internalMotorTypeFilterAvailable; }
            set { SetProperty(ref _internalMotorTypeFilterAvailable, value); }
        }

        /// <summary>
        /// Gets or sets the motorArticleNumberFilter.
        /// </summary>
        public FilterPureTextViewModel MotorArticleNumberFilter
        {
            get { return _motorArticleNumberFilter; }
            set { SetProperty(ref _motorArticleNumberFilter, value); }
        }
        #endregion Public properties

        /// <summary>
        /// Called when [filter changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnFilterChanged(object sender, EventArgs e)
        {
            // The refresh runs inside the shared update context rather than directly. The method
            // name is passed along as the label for that update.
            _cuc4AllFilters.HandleViewModelUpdateForChangedControllerData(UpdateAllFilterViewsFromFilters, nameof(OnFilterChanged));
        }

        /// <summary>
        /// Updates all filter views from filters.
        /// </summary>
        private void UpdateAllFilterViewsFromFilters()
        {
            // Each call creates its filter view model if it is still null and then copies the
            // controller state into it. After the first full pass, all thirteen properties are
            // non-null.
            UpdateSuitabilityFilter();
            UpdateShaftHeightFilter();
            UpdatePowerFilter();
            UpdateThermalUtilizationFilter();
            UpdateGearboxSizeFilter();
            UpdateGearboxTransmissionRatioFilter();
            UpdateRatedOutputTorqueFilter();
            UpdateMotorDesiredSpeedFilter();
            UpdateGearboxInertiaRatioFilter();
            UpdateProductSeriesFilter();
            UpdateGearboxSeriesFilter();
            UpdateInternalMotorTypeFilter();
            UpdateMotorArticleNumberFilter();
        }

        #region private methods

        private void UpdateMotorArticleNumberFilter()
        {
            // The controller filter is read before the null check because its TextValue seeds the
            // new view model.
            var filter = _productFilterController.MotorArticleNumberFilter;

            // Initialize if null
            if (null == MotorArticleNumberFilter)
            {
                // Created once, with its label taken from FilterTextIDs, no info text, and the
                // controller's current text as the starting value. The handler is attached only at
                // creation, so each view model is subscribed exactly once.
                MotorArticleNumberFilter = new FilterPureTextViewModel(FilterTextIDs["ID_MotorArticleNumber"], string.Empty, _cuc4AllFilters, filter.TextValue);
                MotorArticleNumberFilter.FilterChangedEvent += FilterChangedCommandHandler;
            }

            // Runs on every refresh, including the one that created the view model, so the view
            // always reflects the controller's current filter.
            MotorArticleNumberFilter.UpdateFilterViewModelFromFilter(filter);
        }

        /// <summary>
        /// Updates the internal motor type filter.
        /// </summary>
        private void UpdateInternalMotorTypeFilter()
        {
            var filter = _productFilterController.InternalMotorTypeFilter;

            // Initialize if null
            if (null == InternalMotorTypeFilter)
            {
                InternalMotorTypeFilter = new FilterPureTextViewModel(FilterTextIDs["ID_InternalMotorType"], string.Empty, _cuc4AllFilters, filter.TextValue);
                InternalMotorTypeFilter.FilterChangedEvent += FilterChangedCommandHandler;
            }

            // Content is refreshed before visibility is recomputed, so a view model that is hidden
            // still holds current data.
            InternalMotorTypeFilter.UpdateFilterViewModelFromFilter(filter);

            // Visible only when the portfolio's gearbox marks the motor type as a standard direct
            // gearbox motor and the axis is not a 4-axis drive system. A null axis, portfolio or
            // gearbox at any step makes the first part false, which hides the filter.
            InternalMotorTypeFilterVisible = (Axis?.GetPortfolioSettings()?.GetGearBoxForPortfolio()?.MotorTypeIsStandardDirectGearBoxMotor ?? false)
                && !(Axis?.IsAxis4DriveSystem() ?? false); // no support in SIZER geared for 4axis
        }

        /// <summary>
        /// Updates the product series filter.
        /// </summary>
        private void UpdateProductSeriesFilter()
        {
            // Initialize if null
            if (ProductSeriesFilter == null)
            {
                // True when the portfolio's gearbox category is Standard. Unlike the internal
                // motor type check, the axis and portfolio are dereferenced here without null
                // checks.
                var isSizerGyDirect = Axis.GetPortfolioSettings().GetGearboxCategory() is GearboxCategory.Standard or GearboxCategory.Standard;
                // The label override applies when the category is Standard and the axis either is
                // a 4-axis drive system or has a geared motor.
                var isValidFilterForGySimpleWithStandardMotor = isSizerGyDirect && (Axis.IsAxis4DriveSystem() || Axis.GetMotor().IsGearedMotor()); // no support in SIZER geared for 4axis

                // The default label is looked up through FilterTextIDs using the controller
                // filter's own id.
                var filterName = FilterTextIDs[_productFilterController.ProductSeriesFilter.FilterId];
                if (isValidFilterForGySimpleWithStandardMotor)
                {
                    // This replaces the looked-up label with a fixed key. The label is chosen only
                    // at creation, so later changes to the portfolio or motor do not rename an
                    // existing filter.
                    filterName = "ID_MotorSeries"; // Exception for SIZER geared simple with standard motor
                }

                // No info text is given. The selectable entries come from the
                // UpdateFilterViewModelFromFilter call below, not from this constructor.
                ProductSeriesFilter = new FilterEnumSelectViewModel(filterName, string.Empty, _cuc4AllFilters);
                ProductSeriesFilter.FilterChangedEvent += FilterChangedCommandHandler;
            }

            // The data is read from the controller's ProductSeriesFilter each time, so every
            // refresh shows its current entries.
            ProductSeriesFilter.UpdateFilterViewModelFromFilter(_productFilterController.ProductSeriesFilter);
        }

        /// <summary>
        /// Updates the gearbox series filter.
        /// </summary>
        private void UpdateGearboxSeriesFilter()
        {
            // Initialize if null
            if (null == GearboxSeriesFilter)
            {
                // Built with the label looked up from the controller filter's id, an empty info
                // text and the shared update context.
                GearboxSeriesFilter = new FilterEnumSelectViewModel(FilterTextIDs[_productFilterController.GearboxSeriesFilter.FilterId], string.Empty, _cuc4AllFilters);
                GearboxSeriesFilter.FilterChangedEvent += FilterChangedCommandHandler;
            }

            GearboxSeriesFilter.UpdateFilterViewModelFromFilter(_productFilterController.GearboxSeriesFilter);

            // This is the same Standard-category test used for the product series label, but here
            // it is re-evaluated on every refresh.
            var isSizerGyDirect = Axis.GetPortfolioSettings().GetGearboxCategory() is GearboxCategory.Standard or GearboxCategory.Standard;
            // Visibility follows the same rule as the product series label override: Standard
            // category, plus either a 4-axis drive system or a geared motor.
            GearboxSeriesFilterVisible = isSizerGyDirect && (Axis.IsAxis4DriveSystem() || Axis.GetMotor().IsGearedMotor()); // no support in SIZER geared for 4 axis
        }

        /// <summary>
        /// Updates the gearboxInertiaRatio filter.
        /// </summary>
        private void UpdateGearboxInertiaRatioFilter()
        {
            // The controller filter supplies the limits and unit group for the first construction
            // and the state for every refresh.
            var filter = _productFilterController.GearboxInertiaRatioFilter;

            // Initialize if null
            if (null == GearboxInertiaRatioFilter)
            {
                // The min and max limits and the unit group are read once, at creation. The filter
                // is typed as Double, so the view accepts fractional inertia ratios.
                GearboxInertiaRatioFilter = new FilterRangeViewModel(FilterTextIDs["ID_InertiaRatio"], string.Empty, _cuc4AllFilters, filter.MinLimit, filter.MaxLimit, filter.UnitGroup, NumberType.Double);
                GearboxInertiaRatioFilter.FilterChangedEvent += FilterChangedCommandHandler;
            }

            GearboxInertiaRatioFilter.UpdateFilterViewModelFromFilter(filter);
        }

        /// <summary>
        /// Updates the motorDesiredSpeed filter.
        /// </summary>
        private void UpdateMotorDesiredSpeedFilter()
        {
            var filter = _productFilterController.MotorDesiredSpeedFilter;

            // Initialize if null
            if (null == MotorDesiredSpeedFilter)
            {
                // Built the same way as the other range filters, from the controller's limits and
                // unit group, with Double values.
                MotorDesiredSpeedFilter = new FilterRangeViewModel(FilterTextIDs["ID_MotorDesiredSpeed"], string.Empty, _cuc4AllFilters, filter.MinLimit, filter.MaxLimit, filter.UnitGroup, NumberType.Double);
                MotorDesiredSpeedFilter.FilterChangedEvent += FilterChangedCommandHandler;
            }

            MotorDesiredSpeedFilter.UpdateFilterViewModelFromFilter(filter);
        }

        /// <summary>
        /// Updates the ratedOutputTorque filter.
        /// </summary>
        private void UpdateRatedOutputTorqueFilter()
        {
            var filter = _productFilterController.RatedOutputTorqueFilter;

            // Initialize if null
            if (null == RatedOutputTorqueFilter)
            {
                // Built the same way as the other range filters, from the controller's limits and
                // unit group, with Double values.
                RatedOutputTorqueFilter = new FilterRangeViewModel(FilterTextIDs["ID_RatedOutputTorque"], string.Empty, _cuc4AllFilters, filter.MinLimit, filter.MaxLimit, filter.UnitGroup, NumberType.Double);
                RatedOutputTorqueFilter.FilterChangedEvent += FilterChangedCommandHandler;
            }

            RatedOutputTorqueFilter.UpdateFilterViewModelFromFilter(filter);
        }

        /// <summary>
        /// Updates the gearboxTransmissionRatio filter.
        /// </summary>
        private void UpdateGearboxTransmissionRatioFilter()
        {
            var filter = _productFilterController.GearboxTransmissionRatioFilter;

            // Initialize if null
            if (null == GearboxTransmissionRatioFilter)
            {
                // Built the same way as the other range filters, from the controller's limits and
                // unit group, with Double values.
                GearboxTransmissionRatioFilter = new FilterRangeViewModel(FilterTextIDs["ID_GearboxTransmissionRatio"], string.Empty, _cuc4AllFilters, filter.MinLimit, filter.MaxLimit, filter.UnitGroup, NumberType.Double);
                GearboxTransmissionRatioFilter.FilterChangedEvent += FilterChangedCommandHandler;
            }

            GearboxTransmissionRatioFilter.UpdateFilterViewModelFromFilter(filter);
        }

        /// <summary>
        /// Updates the gearboxSize filter.
        /// </summary>
        private void UpdateGearboxSizeFilter()
        {
            var filter = _productFilterController.GearboxSizeFilter;

            // Initialize if null
            if (null == GearboxSizeFilter)
            {
                // This is the only range filter built with NumberType.Integer, so its bounds are
                // handled as whole numbers. Its label goes through FilterTextIDs twice, starting
                // from the controller filter's id.
                GearboxSizeFilter = new FilterRangeViewModel(FilterTextIDs[FilterTextIDs[filter.FilterId]], string.Empty, _cuc4AllFilters, filter.MinLimit, filter.MaxLimit, filter.UnitGroup, NumberType.Integer);
                GearboxSizeFilter.FilterChangedEvent += FilterChangedCommandHandler;
            }

            GearboxSizeFilter.UpdateFilterViewModelFromFilter(filter);
        }

        /// <summary>
        /// Updates the thermal utilization filter.
        /// </summary>
        private void UpdateThermalUtilizationFilter()
        {
            var filter = _productFilterController.ThermalUtilizationFilter;
            // Initialize if null
            if (null == ThermalUtilizationFilter)
            {

                // The unit id is resolved once and serves two purposes: converting the entries
                // below and telling the view model which unit they are shown in.
                var defaultUnit4UiId = _unitGroupInfo.GetDefaultUnit4Ui(filter.UnitGroup);
                var mins = new List<string>();
                foreach (var min in filter.MinValueEntries)
                {
                    // ConvertValueToUnit returns a tuple. Only Item1, the converted text, is kept.
                    // The mins list keeps the same order and count as MinValueEntries.
                    var stringConvertedToUnit = _unitGlobalization.ConvertValueToUnit(min, filter.UnitGroup, defaultUnit4UiId);
                    var converted = stringConvertedToUnit.Item1;
                    mins.Add(converted);
                }

                var maxs = new List<string>();
                foreach (var max in filter.MaxValueEntries)
                {
                    // The max entries are converted the same way into their own list. It keeps
                    // MaxValueEntries' order, so entries at the same index line up with those in
                    // the mins list.
                    var stringConvertedToUnit = _unitGlobalization.ConvertValueToUnit(max, filter.UnitGroup, defaultUnit4UiId);
                    var converted = stringConvertedToUnit.Item1;
                    maxs.Add(converted);
                }

                // This is the only filter here built with a non-empty info text key. It receives
                // the converted entries and their unit rather than numeric limits.
                ThermalUtilizationFilter =
                     new FilterEnumRangeViewModel(
                         FilterTextIDs[FilterTextIDs[filter.FilterId]],
                         "ID_FilterInfoThermalUtilization",
                         _cuc4AllFilters,
                         mins,
                         maxs,
                         defaultUnit4UiId);

                ThermalUtilizationFilter.FilterChangedEvent += FilterChangedCommandHandler;
            }

            // Later refreshes only call UpdateFilterViewModelFromFilter. The converted min and max
            // lists are built once and are not rebuilt on later refreshes.
            ThermalUtilizationFilter.UpdateFilterViewModelFromFilter(filter);
        }

        /// <summary>
        /// Updates the power filter.
        /// </summary>
        private void UpdatePowerFilter()
        {
            var filter = _productFilterController.PowerFilter;

            // Initialize if null
            if (null == PowerFilter)
            {
                // Built the same way as the other range filters, from the controller's limits and
                // unit group, with Double values.
                PowerFilter = new FilterRangeViewModel(FilterTextIDs["ID_Power"], string.Empty, _cuc4AllFilters, filter.MinLimit, filter.MaxLimit, filter.UnitGroup, NumberType.Double);
                PowerFilter.FilterChangedEvent += FilterChangedCommandHandler;
            }

            PowerFilter.UpdateFilterViewModelFromFilter(filter);
        }

        /// <summary>
        /// Updates the shaft height filter.
        /// </summary>
        private void UpdateShaftHeightFilter()
        {
            var filter = _productFilterController.ShaftHeightFilter;

            // Initialize if null
            if (null == ShaftHeightFilter)
            {
                // Construction is delegated to CreateShaftHeightFilter, which receives the shared
                // update context and the controller filter.
                ShaftHeightFilter = CreateShaftHeightFilter(_cuc4AllFilters, filter);
                ShaftHeightFilter.FilterChangedEvent += FilterChangedCommandHandler;
            }

            // Reads the shaft height filter from the controller again instead of using the local
            // variable read above.
            ShaftHeightFilter.UpdateFilterViewModelFromFilter(_productFilterController.ShaftHeightFilter);
        }

        /// <summary>
        /// Updates the suitability filter.
        /// </summary>
        private void UpdateSuitabilityFilter()
        {
            var filter = _productFilterController.SuitabilityFilter;
            // Initialize if null
            if (null == SuitabilityFilter)
            {
                // An enum-select filter labeled through FilterTextIDs from the controller filter's
                // id, with no info text.
                SuitabilityFilter = new FilterEnumSelectViewModel(FilterTextIDs[filter.FilterId], string.Empty, _cuc4AllFilters);
                SuitabilityFilter.FilterChangedEvent += FilterChangedCommandHandler;
            }

            SuitabilityFilter.UpdateFilterViewModelFromFilter(filter);
        }
        #endregion private methods

        /// <summary>
        /// Deletes all product filters and set it to the adapter.
        /// </summary>
        public void DeleteAllProductFiltersAndSetToAdapter()
        {
            // Every property is dereferenced without a null check, so this must only run after
            // UpdateAllFilterViewsFromFilters has created all thirteen view models.
            _cuc4AllFilters.HandleViewModelCommand(() =>
            {
                // The first delegate clears the selection in each view model. At this point
                // nothing has been written to the controller yet.
                SuitabilityFilter.DeactivateAllFilterItems();
                ShaftHeightFilter.DeactivateAllFilterItems();
                PowerFilter.DeactivateAllFilterItems();
                ThermalUtilizationFilter.DeactivateAllFilterItems();
                GearboxSizeFilter.DeactivateAllFilterItems();
                GearboxTransmissionRatioFilter.DeactivateAllFilterItems();
                RatedOutputTorqueFilter.DeactivateAllFilterItems();
                MotorDesiredSpeedFilter.DeactivateAllFilterItems();
                GearboxInertiaRatioFilter.DeactivateAllFilterItems();
                ProductSeriesFilter.DeactivateAllFilterItems();
                GearboxSeriesFilter.DeactivateAllFilterItems();
                InternalMotorTypeFilter.DeactivateAllFilterItems();
                MotorArticleNumberFilter.DeactivateAllFilterItems();
            }, () =>
            {
                // The second delegate calls the handler with a null id. The handler treats a null
                // id as every filter, so all cleared view models are written back to the
                // controller and the settings are stored once.
                FilterChangedCommandHandler(null, null);
            }, nameof(DeleteAllProductFiltersAndSetToAdapter));
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initialize() => _productFilterController.Initialize();

        /// <summary>
        /// Ressource management for this view model (ProductFilterViewModel).
        /// </summary>
        public void Deinitialize() => _productFilterController.Deinitialize();

        /// <summary>
        /// Filter changed command handler
        /// </summary>
        /// <param name="filterID">The filter id.</param>
        /// <param name="itemId">The item id.</param>
        private void FilterChangedCommandHandler(string filterID, string itemId)
        {
            // The two lists are paired by index. Each if-block below adds one view model and its
            // controller filter together, so entry i in one list always belongs to entry i in the
            // other.
            var viewModels = new List<FilterBaseViewModel>();

            var filter = new List<FilterBase>();

            // A null or empty id selects every filter. For example,
            // DeleteAllProductFiltersAndSetToAdapter passes null and gets all thirteen pairs. A
            // specific id such as "ID_Power" yields just the one power pair.
            if (string.IsNullOrEmpty(filterID) || filterID == "ID_Suitability")
            {
                viewModels.Add(_suitabilityFilter);
                filter.Add(_productFilterController.SuitabilityFilter);
            }

            if (string.IsNullOrEmpty(filterID) || filterID == "ID_ShaftHeight")
            {
                viewModels.Add(_shaftHeightFilter);
                filter.Add(_productFilterController.ShaftHeightFilter);
            }

            if (string.IsNullOrEmpty(filterID) || filterID == "ID_Power")
            {
                viewModels.Add(_powerFilter);
                filter.Add(_productFilterController.PowerFilter);
            }

            if (string.IsNullOrEmpty(filterID) || filterID == "ID_ThermalUtilization")
            {
                viewModels.Add(_thermalUtilizationFilter);
                filter.Add(_productFilterController.ThermalUtilizationFilter);
            }

            if (string.IsNullOrEmpty(filterID) || filterID == "ID_GearboxSize")
            {
                viewModels.Add(_gearboxSizeFilter);
                filter.Add(_productFilterController.GearboxSizeFilter);
            }

            if (string.IsNullOrEmpty(filterID) || filterID == "ID_GearboxTransmissionRatio")
            {
                viewModels.Add(_gearboxTransmissionRatioFilter);
                filter.Add(_productFilterController.GearboxTransmissionRatioFilter);
            }

            if (string.IsNullOrEmpty(filterID) || filterID == "ID_RatedOutputTorque")
            {
                viewModels.Add(_ratedOutputTorqueFilter);
                filter.Add(_productFilterController.RatedOutputTorqueFilter);
            }

            if (string.IsNullOrEmpty(filterID) || filterID == "ID_MotorDesiredSpeed")
            {
                viewModels.Add(_motorDesiredSpeedFilter);
                filter.Add(_productFilterController.MotorDesiredSpeedFilter);
            }

            // The inertia ratio filter is matched by "ID_InertiaRatio", the same key used for its
            // label, rather than by a gearbox-prefixed id.
            if (string.IsNullOrEmpty(filterID) || filterID == "ID_InertiaRatio")
            {
                viewModels.Add(_gearboxInertiaRatioFilter);
                filter.Add(_productFilterController.GearboxInertiaRatioFilter);
            }

            if (string.IsNullOrEmpty(filterID) || filterID == "ID_ProductSeries")
            {
                viewModels.Add(_productSeriesFilter);
                filter.Add(_productFilterController.ProductSeriesFilter);
            }

            if (string.IsNullOrEmpty(filterID) || filterID == "ID_GearboxSeries")
            {
                viewModels.Add(_gearboxSeriesFilter);
                filter.Add(_productFilterController.GearboxSeriesFilter);
            }

            if (string.IsNullOrEmpty(filterID) || filterID == "ID_InternalMotorType")
            {
                viewModels.Add(_internalMotorTypeFilter);
                filter.Add(_productFilterController.InternalMotorTypeFilter);
            }

            if (string.IsNullOrEmpty(filterID) || filterID == "ID_MotorArticleNumber")
            {
                viewModels.Add(_motorArticleNumberFilter);
                filter.Add(_productFilterController.MotorArticleNumberFilter);
            }

            // An id that matches none of the blocks leaves both lists empty. In that case nothing
            // is written back and the settings are not stored.
            if ((0 < viewModels.Count) && (0 < filter.Count) && (filter.Count == viewModels.Count))
            {
                // Each view model writes its state into the controller filter at the same index.
                // StoreProductFilterSettings then runs once after all the pairs are written, not
                // once per filter.
                for (var loop = 0; loop < filter.Count; loop++)
                {
                    // Update the filters with the filter viewmodels
                    viewModels[loop].UpdateFilterFromFilterViewModel(filter[loop]);
                }

                // Store user filters
                _productFilterController.StoreProductFilterSettings();
            }
        }
    }
}
