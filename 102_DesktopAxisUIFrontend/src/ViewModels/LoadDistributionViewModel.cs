/*
 * Backs the load distribution screen by copying the load-distribution controller's state into
 * bindable properties and passing user edits back to it. Initialize attaches a handler to each
 * controller change event and then initializes the controller; Deinitialize detaches the same
 * handlers. The handlers rebuild the numeric inputs, and their allowed ranges depend on whether
 * group drive is selected. The numeric setters forward a value to the controller only when it has
 * a domain value and actually differs. The tile command stores default selections and can open the
 * gantry or main-sub page. The minimum share per motor is 100 divided by the motor count, and it
 * feeds both the controller and the maximum tooltip.
 */
using Shared.Common.Infrastructure.Globalization;
using System;
using System.Windows.Input;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Frontend;
using Desktop.Axis.UI.Backend;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Commons;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Desktop.Common.Infrastructure.Commons.Observer;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using SizerModule = Shared.Common.PlugIn.Factories.ProgramModuleFactories.SizerModule;

namespace Desktop.Axis.UI.Frontend.ViewModels
{
    /// <summary>
    /// Encapsulates the behavior and data that is shown on the LoadDistributionView.
    /// </summary>
    public class LoadDistributionViewModel: NavigatableViewModelBase, IViewModel
    {
        private readonly ISizerGlobalization _globalization;
        private readonly ISizerModuleNameResolver _moduleNameResolver;
        private readonly ISizerNavigationService _navigationService;
        /// <summary>
        /// Built in the constructor from the same axis and change observer, so this view model owns
        /// it and must balance its event subscriptions.
        /// </summary>
        private readonly LoadDistributionController _controller;
        /// <summary>
        /// Read by NextButtonEnabled to check whether the portfolio selection page has been
        /// visited.
        /// </summary>
        private readonly IAxis _axis;

        /// <summary>
        /// Both numeric inputs stay null until the controller raises its change events;
        /// CalculateMininumLoadDistribution returns the default SZDouble while either is null.
        /// </summary>
        private NumericInputValue _numberOfMotors;
        private NumericInputValue _maxLoadDistribution;
        private bool _isDetailVisible;
        private string _maxLoadDistributionTooltip;
        private bool _isGroupDriveChecked;
        private bool _isGantrySelected;
        private bool _isMainSubSelected;
        private bool _isInfoVisible;
        private bool _isLoadDistributionVisible;

        /// <summary>
        /// Gets or sets the number of motors when group drive is selected.
        /// </summary>
        public NumericInputValue NumberOfMotors
        {
            get
            {
                return _numberOfMotors;
            }
            set
            {
                // SetProperty returns true only when the stored value changes, so an equal value
                // never reaches the controller; a value without a domain value is ignored and the
                // previous input kept.
                if (value != null 
                    && value.DomainValue.HasValue 
                    && SetProperty(ref _numberOfMotors, value))
                {
                    // The count is cast to int, dropping any fraction. The minimum is computed
                    // after the field is updated, so it reflects the new count, for example 4
                    // motors give 25. It falls back to the default SZDouble while no maximum input
                    // exists yet.
                    _controller.SetNumberOfMotors((int)_numberOfMotors.DomainValue.Value.Value, CalculateMininumLoadDistribution());
                }
            }
        }

        /// <summary>
        /// Gets or sets the max load distribution when group drive is selected.
        /// </summary>
        public NumericInputValue MaxLoadDistribution
        {
            get
            {
                return _maxLoadDistribution;
            }
            set
            {
                if (value != null
                    && value.DomainValue.HasValue
                    && SetProperty(ref _maxLoadDistribution, value))
                {
                    // Only the entered maximum goes to the controller; the tooltip refreshed next
                    // shows the minimum derived from the motor count, not this value.
                    _controller.SetMaxLoadDistribution(_maxLoadDistribution.DomainValue.Value);
                    SetMaxLoadDistributionTooltip();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the details are visible.
        /// </summary>
        public bool IsDetailVisible
        {
            get { return _isDetailVisible; }
            set { this.SetProperty(ref _isDetailVisible, value);  }
        }

        /// <summary>
        /// Gets or sets the tooltip for MaxLoadDistribution
        /// </summary>
        public string MaxLoadDistributionTooltip
        {
            get { return _maxLoadDistributionTooltip; }
            set { this.SetProperty(ref _maxLoadDistributionTooltip, value); }
        }

        /// <summary>
        /// Gets or sets the tooltip for NumberOfMotors
        /// </summary>
        public string NumberOfMotorsTooltip { get; set; }

        /// <summary>
        /// Gets or sets is group drive selected
        /// </summary>
        public bool IsGroupDriveSelected
        {
            // The tile command reads this flag after the view has toggled it, so it must hold the
            // new selection when OnTileChecked runs.
            get { return _isGroupDriveChecked; }
            set { this.SetProperty(ref _isGroupDriveChecked, value); }
        }

        /// <summary>
        /// Gets or sets is gantry selected
        /// </summary>
        public bool IsGantrySelected
        {
            get { return _isGantrySelected; }
            set { this.SetProperty(ref _isGantrySelected, value); }
        }

        /// <summary>
        /// Gets or sets is main-sub selected
        /// </summary>
        public bool IsMainSubSelected
        {
            get { return _isMainSubSelected; }
            set { this.SetProperty(ref _isMainSubSelected, value); }
        }

        /// <summary>
        /// Gets or sets whether load is in axis
        /// </summary>
        public bool IsInfoVisible
        {
            get { return _isInfoVisible; }
            set { this.SetProperty(ref _isInfoVisible, value); }
        }

        /// <summary>
        /// Gets or sets whether load distribution is visible
        /// </summary>
        public bool IsLoadDistributionVisible
        {
            get { return _isLoadDistributionVisible; }
            set { this.SetProperty(ref _isLoadDistributionVisible, value); }
        }

        /// <summary>
        /// Gets the command for when the tile is checked.
        /// </summary>
        public ICommand TileCheckedCommand { get; }

        /// <summary>
        /// Gets a value indicating whether the next button is enabled.
        /// </summary>
        public override bool NextButtonEnabled
        {
            get
            {
                // Enabled only when the navigator allows moving on from this module and the
                // portfolio selection has been visited; a null navigator yields false.
                return _sizerNavigator?.CanNavigateToNext(_currentModuleId) == true
                    && _axis.GetPortfolioSettings().GetPortfolioSelectionVisited();
            }
        }

        /// <summary>
        /// Gets the link text to configure (Gantry Types Link)
        /// </summary>
        public string NavigateToGantryLinkText { get; }

        /// <summary>
        /// Navigate to Gantry Types Page Command
        /// </summary>
        public DelegateCommand NavigateToGantryCommand { get; }

        /// <summary>
        /// Gets the link text to configure (Main-Sub Properties Link)
        /// </summary>
        public string NavigateToMainSubLinkText { get; }

        /// <summary>
        /// Navigate to Main-Sub Properties page Command
        /// </summary>
        public DelegateCommand NavigateToMainSubCommand { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadDistributionViewModel"/> class.
        /// </summary>
        /// <param name="axis">The view data transfer model containing settings for the view.</param>
        /// <param name="sizerNavigator">The navigator for the main workflow.</param>
        /// <param name="sizerGlobalization">The globalization provider.</param>
        /// <param name="changeObserver">The change observer.</param>
        /// <param name="navigationService">The navigation service.</param>
        /// <param name="moduleNameResolver">The module name resolver service.</param>
        public LoadDistributionViewModel(
            IAxis axis,
            ISizerNavigator sizerNavigator,
            ISizerGlobalization sizerGlobalization,
            IChangeObserver changeObserver,
            IFeatureToggleState featureToggleState,
            ISizerNavigationService navigationService,
            ISizerModuleNameResolver moduleNameResolver)
            : base(axis, sizerNavigator, SizerModule.LoadDistribution)
        {
            _globalization = sizerGlobalization;
            _controller = new LoadDistributionController(axis, changeObserver);
            _axis = axis;
            _navigationService = navigationService;
            _moduleNameResolver = moduleNameResolver;

            // This tooltip is fixed, unlike the maximum tooltip, which is rebuilt whenever the
            // maximum changes.
            NumberOfMotorsTooltip = _globalization.GetTranslatedText("ID_LoadDistribution_Details_NumberOfMotorsTooltip", true);

            // Link Texts for Gantry Types and Main-Sub Properties
            NavigateToGantryLinkText = _globalization.GetTranslatedText("Sizer_ID_LoadDistribution_Gantry_Link", true);
            NavigateToMainSubLinkText = _globalization.GetTranslatedText("Sizer_ID_LoadDistribution_MainSub_Link", true);

            // Command initializers
            TileCheckedCommand = new DelegateCommand(OnTileChecked);
            NavigateToGantryCommand = new DelegateCommand(NavigateToGantry);
            NavigateToMainSubCommand = new DelegateCommand(NavigateToMainSub);
        }

        /// <summary>
        /// Initializes the View Model
        /// </summary>
        public override void Initialize()
        {
            // Handlers are attached before the controller initializes, so any change event it
            // raises during initialization already updates these properties.
            _controller.GantrySelectionChanged += OnGantrySelectionChanged;
            _controller.MainSubSelectionChanged += OnMainSubSelectionChanged;
            _controller.GroupDriveSelectionChanged += OnGroupDriveSelectionChanged;
            _controller.NumberOfMotorsChanged += OnNumberOfMotorsChanged;
            _controller.MaxLoadDistributionChanged += OnMaxLoadDistributionChanged;
            _controller.LoadChanged += OnLoadChanged;
            _controller.AnyPortfolioSettingChanged += OnAnyPortfolioSettingChanged;

            _controller.Initialize();
        }

        /// <summary>
        /// Deinitializes the view-model.
        /// </summary>
        public override void Deinitialize()
        {
            // Detaching the same handlers removes the controller's references to this view model
            // before the controller itself is deinitialized.
            _controller.GantrySelectionChanged -= OnGantrySelectionChanged;
            _controller.MainSubSelectionChanged -= OnMainSubSelectionChanged;
            _controller.GroupDriveSelectionChanged -= OnGroupDriveSelectionChanged;
            _controller.NumberOfMotorsChanged -= OnNumberOfMotorsChanged;
            _controller.MaxLoadDistributionChanged -= OnMaxLoadDistributionChanged;
            _controller.LoadChanged -= OnLoadChanged;
            _controller.AnyPortfolioSettingChanged -= OnAnyPortfolioSettingChanged;

            _controller?.Deinitialize();
        }

        private void OnAnyPortfolioSettingChanged(object sender, EventArgs e)
        {
            // Raising the change notification makes the view re-read NextButtonEnabled, which is
            // computed on each get rather than stored.
            OnPropertyChanged(nameof(NextButtonEnabled));
        }

        private void OnGantrySelectionChanged(object sender, EventArgs e)
        {
            // The detail area follows the gantry flag. The gantry, main-sub and group drive
            // handlers all write IsDetailVisible, so whichever event arrives last decides it.
            IsGantrySelected = _controller.IsGantrySelected;
            IsDetailVisible = IsGantrySelected;
            UpdateLoadDistributionVisibility();
        }

        private void OnMainSubSelectionChanged(object sender, EventArgs e)
        {
            IsMainSubSelected = _controller.IsMainSubSelected;
            IsDetailVisible = IsMainSubSelected;
            UpdateLoadDistributionVisibility();
        }

        /// <summary>
        /// Unlike the gantry and main-sub handlers, this one leaves IsLoadDistributionVisible
        /// unchanged.
        /// </summary>
        private void OnGroupDriveSelectionChanged(object sender, EventArgs e)
        {
            IsGroupDriveSelected = _controller.IsGroupDriveSelected;
            IsDetailVisible = IsGroupDriveSelected;
        }

        private void OnNumberOfMotorsChanged(object sender, EventArgs e)
        {
            // Reads the group drive flag as last set by its handler. Without group drive the range
            // is pinned to exactly 1 motor; with group drive 2 to 50 are accepted. The assignment
            // goes through the setter, which passes the count back only if it changed.
            if (!IsGroupDriveSelected)
            {
                NumberOfMotors = new NumericInputValue(new SZDouble(_controller.NumberOfMotors), UnitGroupId.None, 1, 1, numberType: NumberType.Integer);
            }
            else
            {
                NumberOfMotors = new NumericInputValue(new SZDouble(_controller.NumberOfMotors), UnitGroupId.None, 2, 50, numberType: NumberType.Integer);
            }
        }

        private void OnMaxLoadDistributionChanged(object sender, EventArgs e)
        {
            // Without group drive the maximum is pinned to 100 percent. With group drive the lower
            // bound is the even share per motor, for example 4 motors allow 25 to 100 percent.
            if (!IsGroupDriveSelected)
            {
                MaxLoadDistribution = new NumericInputValue(_controller.MaxLoadDistribution, UnitGroupId.PercentUnit, 100, 100, numberType: NumberType.Double, decimalPlaces: 3);
            }
            else
            {
                // On the first call the maximum field is still null, so the lower bound comes from
                // the default SZDouble returned by CalculateMininumLoadDistribution.
                MaxLoadDistribution = new NumericInputValue(_controller.MaxLoadDistribution, UnitGroupId.PercentUnit, CalculateMininumLoadDistribution().Value, 100, numberType: NumberType.Double, decimalPlaces: 3);
            }
        }

        private void OnLoadChanged(object sender, bool isLoadInAxis)
        {
            IsInfoVisible = isLoadInAxis;
        }

        private void OnTileChecked()
        {
            // Without group drive it stores 1 motor at 100 and hides the details; with group drive
            // it stores 2 motors at 50 and shows them.
            if (!IsGroupDriveSelected)
            {
                _controller.SetGroupDriveSelection(IsGroupDriveSelected, 1, new SZDouble(100));
                IsDetailVisible = false;
            }
            else
            {
                _controller.SetGroupDriveSelection(IsGroupDriveSelected, 2, new SZDouble(50));
                IsDetailVisible = true;
            }

            // The gantry and main-sub flags are checked independently. Each selected one stores
            // default values with the controller and then opens its own page, main-sub with a
            // second value of 0.
            if(IsGantrySelected)
            {
                _controller.SetGantrySelection(IsGantrySelected, new SZDouble(50));
                NavigateToGantry();
            }

            if(IsMainSubSelected)
            {
                _controller.SetMainSubSelection(IsMainSubSelected, new SZDouble(50), new SZDouble(0));
                NavigateToMainSub();
            }
        }

        private void SetMaxLoadDistributionTooltip()
        {
            // The minimum is inserted as the first format argument with a percent sign appended,
            // so the tooltip tracks the motor count.
            string maxLoadDistributionTooltipTxt = _globalization.GetTranslatedText("ID_LoadDistribution_MaxLoadDistributionTooltip", true);
            MaxLoadDistributionTooltip = string.Format(maxLoadDistributionTooltipTxt, $"{CalculateMininumLoadDistribution()}%");
        }

        private SZDouble CalculateMininumLoadDistribution()
        {
            // Returns the default when either input is missing or the count equals zero under the
            // significance comparison, which keeps the division below from running with a zero
            // divisor.
            if (_maxLoadDistribution == null
                || _numberOfMotors == null
                || !_numberOfMotors.DomainValue.HasValue
                || Siemens.Sizer.Significance.Compare.Double.IsEqual(_numberOfMotors.DomainValue.Value.Value, 0))
            {
                return default(SZDouble);
            }

            // The dividend is always 100, not the entered maximum, so the result is an even share:
            // 2 motors give 50, and 3 give about 33.333.
            double maxLoadDistribution = 100;

            return new SZDouble(maxLoadDistribution / _numberOfMotors.DomainValue.Value.Value);
        }

        private void UpdateLoadDistributionVisibility()
        {           
            // The load distribution inputs show only when neither gantry nor main-sub is selected.
            IsLoadDistributionVisible = !IsGantrySelected && !IsMainSubSelected;
        }

        private void NavigateToGantry()
        {
            // Opens the gantry page for the group id supplied by the controller, addressed by the
            // module's resolved full name.
            _navigationService.Navigate(
                _controller.GetGantryGroupId(), 
                _moduleNameResolver.ResolveFullName(SizerModule.Gantry));
        }

        private void NavigateToMainSub()
        {
            // Same pattern as NavigateToGantry, but with the main-sub group id and module name.
            _navigationService.Navigate(
                _controller.GetMainSubGroupId(), 
                _moduleNameResolver.ResolveFullName(SizerModule.MainSub));
        }
    }
}
