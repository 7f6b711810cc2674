using Shared.Common.Infrastructure.Globalization;
using System;
using System.Windows.Input;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Frontend;
using Desktop.Axis.UI.Backend;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Desktop.Common.Infrastructure.Commons.Observer;
using Microsoft.Practices.Prism.Commands;
using System.Globalization;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using SizerModule = Shared.Common.PlugIn.Factories.ProgramModuleFactories.SizerModule;

namespace Desktop.Axis.UI.Frontend.ViewModels
{
    /// <summary>
    /// Encapsulates the behavior and data that is shown on the MainSubPropertiesView.
    /// </summary>
    public sealed class MainSubPropertiesViewModel : NavigatableViewModelBase
    {
        private readonly ISizerModuleNameResolver _moduleNameResolver;
        private readonly ISizerNavigationService _navigationService;
        private readonly MainSubPropertiesController _controller;

        private NumericInputValue _loadDistributionOfMovingLoad;
        private NumericInputValue _tensionTorque;
        private bool _isMainSubSelected;

        /// <summary>
        /// Gets the command for when the tile is checked.
        /// </summary>
        public ICommand TileCheckedCommand { get; }

        /// <summary>
        /// Gets a value indicating whether the next button is enabled.
        /// This view does not support navigation, so it must always return false.
        /// </summary>
        public override bool NextButtonEnabled
        {
            get
            {
                // This page is reached through a link from load distribution, not through the main
                // workflow, so Next stays off here.
                return false;
            }
        }

        /// <summary>
        /// The Tooltip for LoadDistributionOfMovingLoad
        /// </summary>
        public string LoadDistributionOfMovingLoadTooltip { get; }

        /// <summary>
        /// The Tooltip for TensionTorque
        /// </summary>
        public string TensionTorqueTooltip { get; }

        /// <summary>
        /// User hint for LoadDistributionOfDrivetrainSpecificValues
        /// </summary>
        public string LoadDistributionOfDrivetrainSpecificValues { get { return 100.0.ToString(CultureInfo.InvariantCulture); } }

        /// <summary>
        /// User hint for NumberOfMainDriveSystems
        /// </summary>
        public string NumberOfMainDriveSystems { get { return 1.ToString(CultureInfo.InvariantCulture); } }

        /// <summary>
        /// User hint for NumberOfSubDriveSystems
        /// </summary>
        public string NumberOfSubDriveSystems { get { return 1.ToString(CultureInfo.InvariantCulture); } }

        /// <summary>
        /// Gets or sets the LoadDistributionOfMovingLoad.
        /// </summary>
        public NumericInputValue LoadDistributionOfMovingLoad
        {
            get
            {
                return _loadDistributionOfMovingLoad;
            }
            set
            {
                // Null or empty input is ignored. SetProperty returning false on an unchanged
                // value stops the controller from being written again with the value it just
                // raised.
                if (value != null
                    && value.DomainValue.HasValue
                    && SetProperty(ref _loadDistributionOfMovingLoad, value))
                {
                    _controller.SetLoadDistributionOfMovingLoad(_loadDistributionOfMovingLoad.DomainValue.Value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TensionTorque.
        /// </summary>
        public NumericInputValue TensionTorque
        {
            get
            {
                return _tensionTorque;
            }
            set
            {
                if (value != null
                    && value.DomainValue.HasValue
                    && SetProperty(ref _tensionTorque, value))
                {
                    _controller.SetTensionTorque(_tensionTorque.DomainValue.Value);
                }
            }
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
        /// Initializes a new instance of the <see cref="MainSubPropertiesViewModel"/> class.
        /// </summary>
        /// <param name="axis">The axis.</param>
        /// <param name="sizerNavigator">The navigator for the main workflow.</param>
        /// <param name="sizerGlobalization">The globalization provider.</param>
        /// <param name="changeObserver">The change observer.</param>
        /// <param name="navigationService">The navigation service.</param>
        /// <param name="moduleNameResolver">The module name resolver service.</param>
        public MainSubPropertiesViewModel(
            IAxis axis,
            ISizerNavigator sizerNavigator,
            ISizerGlobalization sizerGlobalization,
            IChangeObserver changeObserver,
            ISizerNavigationService navigationService,
            ISizerModuleNameResolver moduleNameResolver)
            : base(axis, sizerNavigator, SizerModule.MainSub)
        {
            _controller = new MainSubPropertiesController(axis, changeObserver);
            _navigationService = navigationService;
            _moduleNameResolver = moduleNameResolver;

            TileCheckedCommand = new DelegateCommand(OnTileChecked);
            if (sizerGlobalization != null)
            {
                LoadDistributionOfMovingLoadTooltip = sizerGlobalization.GetTranslatedText("Sizer_ID_LoadDistributionMainSub_Details_MovingLoad_Tooltip", true);
                string tensionTorqueRange = sizerGlobalization.GetTranslatedText("ID_Tooltip_Range_Template", true);
                string tensionTorqueTxt = sizerGlobalization.GetTranslatedText("Sizer_ID_LoadDistributionMainSub_Details_TensionTorque", true);
                string tensionTorqueUnit = sizerGlobalization.GetTranslatedText("ID_Torque_Nm", true);
                // The tooltip shows the same range that OnTensionTorqueChanged enforces. Both
                // places must be changed together. Without globalization both tooltips stay null.
                TensionTorqueTooltip = string.Format(tensionTorqueRange, tensionTorqueTxt, -99999.99, 99999.99, tensionTorqueUnit);
            }
        }

        /// <summary>
        /// Initializes the View Model
        /// </summary>
        public override void Initialize()
        {
            // Subscribe before the controller's Initialize so the values raised during it reach
            // the view.
            _controller.MainSubSelectionChanged += OnMainSubSelectionChanged;
            _controller.LoadDistributionOfMovingLoadChanged += OnLoadDistributionOfMovingLoadChanged;
            _controller.TensionTorqueChanged += OnTensionTorqueChanged;
            _controller.Initialize();
        }

        /// <summary>
        /// Deinitializes the view-model.
        /// </summary>
        public override void Deinitialize()
        {
            // Detach every handler that Initialize attached, so that a released view-model no
            // longer gets updates.
            _controller.MainSubSelectionChanged -= OnMainSubSelectionChanged;
            _controller.LoadDistributionOfMovingLoadChanged -= OnLoadDistributionOfMovingLoadChanged;
            _controller.TensionTorqueChanged -= OnTensionTorqueChanged;
            _controller.Deinitialize();
        }

        private void OnMainSubSelectionChanged(object sender, EventArgs e)
        {
            IsMainSubSelected = _controller.IsMainSubSelected;
        }

        /// <summary>
        /// There is always one main and one sub drive, so the moving-load share runs from 100 / 2 =
        /// 50 % up to 100 %.
        /// </summary>
        private void OnLoadDistributionOfMovingLoadChanged(object sender, EventArgs e)
        {
            // 100 / 2 (number of drives)
            int numberOfDrives = 2;
            LoadDistributionOfMovingLoad = new NumericInputValue(_controller.LoadDistributionOfMovingLoad, UnitGroupId.PercentUnit, 100.0 / numberOfDrives, 100.0, numberType: NumberType.Double, decimalPlaces: 3);
        }

        private void OnTensionTorqueChanged(object sender, EventArgs e)
        {
            TensionTorque = new NumericInputValue(_controller.TensionTorque, UnitGroupId.Torque, -99999.99, 99999.99, numberType: NumberType.Double);
        }

        private void OnTileChecked()
        {
            // The binding has already changed IsMainSubSelected. This branch runs when the tile
            // has just been cleared.
            if (!IsMainSubSelected)
            {
                // Clearing the tile still writes the 50 % share and 0 torque. The user is then
                // sent back to load distribution for the main axis.
                _controller.SetMainSubSelection(IsMainSubSelected, new SZDouble(50), new SZDouble(0));
                _navigationService.Navigate(
                    _controller.GetMainAxisId(),
                    _moduleNameResolver.ResolveFullName(SizerModule.LoadDistribution));
            }
        }
    }
}
