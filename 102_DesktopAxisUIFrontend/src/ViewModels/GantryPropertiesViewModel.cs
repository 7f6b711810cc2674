/*
 * Backs the gantry properties page. A GantryPropertiesController built in the constructor holds
 * the gantry state, and this view model mirrors two of its values, the gantry selection and the
 * load distribution of the asymmetric payload, by listening to its change events. Edits to the
 * payload value flow back to the controller through the property setter. Checking the tile while
 * no gantry is selected informs the controller, then navigates to the leading axis's properties
 * page. Initialize and Deinitialize attach and detach the handlers around the controller's own
 * lifecycle calls.
 */
using System;
using System.Globalization;
using System.Windows.Input;
using Desktop.Axis.UI.Backend;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Commands;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Axis.UI.Frontend.ViewModels
{
    public sealed class GantryPropertiesViewModel : NavigatableViewModelBase
    {

        private readonly ISizerModuleNameResolver _moduleNameResolver;
        private readonly ISizerNavigationService _navigationService;
        private readonly GantryPropertiesController _controller;
        private NumericInputValue _loadDistributionOfAsymmetricPayload;
        private bool _isGantrySelected;

        public ICommand TileCheckedCommand { get; }

        #region UI Bindings
        /// <summary>
        /// The Next button is always disabled on this page.
        /// </summary>
        public override bool NextButtonEnabled => false;
        /// <summary>
        /// Fixed display values formatted with the invariant culture, so the text does not depend
        /// on the user's locale: 100.0 renders as "100" and 50.0 as "50".
        /// </summary>
        public string LoadDistributionOfDrivetrainSpecificValues =>
            100.0.ToString(CultureInfo.InvariantCulture);

        public string LoadDistributionOfSymmetricLoad =>
            50.0.ToString(CultureInfo.InvariantCulture);

        public NumericInputValue LoadDistributionOfAsymmetricPayload
        {
            get => _loadDistributionOfAsymmetricPayload;
            set
            {
                // Null values and values without a domain value are ignored, and the previous
                // value stays in place. The controller is updated only when SetProperty reports a
                // change, which also applies to assignments made by
                // OnLoadDistributionOfAsymmetricPayloadChanged.
                if(value == null || !value.DomainValue.HasValue)
                    return;

                if (SetProperty(ref _loadDistributionOfAsymmetricPayload, value))
                {
                    _controller.SetLoadDistributionOfAsymmetricPayload(_loadDistributionOfAsymmetricPayload.DomainValue.Value);
                }
            }
        }

        public string LoadDistributionOfAsymmetricPayloadTooltip { get; }

        public bool IsGantrySelected
        {
            get => _isGantrySelected;
            set => SetProperty(ref _isGantrySelected, value);
        }
        #endregion
        
        public GantryPropertiesViewModel(
            IAxis axis,
            ISizerNavigator sizerNavigator,
            ISizerGlobalization sizerGlobalization,
            IChangeObserver changeObserver, 
            ISizerNavigationService navigationService,
            ISizerModuleNameResolver moduleNameResolver) 
            : base(axis, sizerNavigator, SizerModule.Gantry)
        {
            _controller = new GantryPropertiesController(axis, changeObserver);
            _navigationService = navigationService;
            _moduleNameResolver = moduleNameResolver;
            TileCheckedCommand = new DelegateCommand(OnTileChecked);

            // Null when no globalization service is supplied.
            LoadDistributionOfAsymmetricPayloadTooltip = sizerGlobalization?.GetTranslatedText("Sizer_ID_LoadDistributionGantry_Details_AsymmetricPayload_Tooltip", true);
        }

        public override void Initialize()
        {
            // register event handlers
            _controller.GantrySelectionChanged += OnGantrySelectionChanged;
            // Handlers are attached before the controller initializes, so any change events it
            // raises during initialization already reach this view model.
            _controller.LoadDistributionOfAsymmetricPayloadChanged += OnLoadDistributionOfAsymmetricPayloadChanged;
            _controller.Initialize();
        }

        public override void Deinitialize()
        {
            // unregister event handlers
            _controller.GantrySelectionChanged -= OnGantrySelectionChanged;
            // Detaching before the controller deinitializes stops its events from reaching this
            // view model afterwards.
            _controller.LoadDistributionOfAsymmetricPayloadChanged -= OnLoadDistributionOfAsymmetricPayloadChanged;
            _controller.Deinitialize();
        }

        private void OnGantrySelectionChanged(object sender, EventArgs e)
        {
            IsGantrySelected = _controller.IsGantrySelected;
        }

        private void OnLoadDistributionOfAsymmetricPayloadChanged(object sender, EventArgs e)
        {
            // Wraps the controller's current value in a new NumericInputValue with the
            // load-distribution percent unit group and the constants shown. Assigning through the
            // property runs the setter above, including its call back into the controller when a
            // change is reported.
            LoadDistributionOfAsymmetricPayload = new NumericInputValue(
                _controller.LoadDistributionOfAsymmetricPayload,
                UnitGroupId.LoadDistributionPropertiesPercent,
                50.0,
                100.0);
        }

        private void OnTileChecked()
        {
            // Acts only when no gantry is selected. It passes the current selection, which is
            // false here, together with 50.0 to the controller, then navigates to the
            // AxisProperties module of the axis the controller reports as leading. When a gantry
            // is already selected, checking the tile does nothing.
            if (!IsGantrySelected)
            {
                _controller.SetGantrySelection(IsGantrySelected, new SZDouble(50.0));
                _navigationService.Navigate(_controller.GetLeadingAxisId(), _moduleNameResolver.ResolveFullName(SizerModule.AxisProperties));
            }
        }
    }
}
