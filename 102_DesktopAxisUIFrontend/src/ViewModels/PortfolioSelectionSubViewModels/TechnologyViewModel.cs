/*
 * Binds the technology options of an axis to a technology controller as drop-down indexes:
 * fieldbus, regenerative braking, motion control, speed control and numerical control type. The
 * option lists are filled once in the constructor from the controller's PossibleValues.
 * HandleChange converts the controller's current enum values to indexes with
 * PortfolioEnumConverter, writes the fields directly and refreshes all bindings. Each setter
 * converts an index back to an enum and saves it. The safety command opens a modal popup around a
 * SafetyViewModel built from the axis, the transform controller and the change observer.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Desktop.Axis.UI.Backend.PortfolioControllers.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionSubViewModels
{
    public class TechnologyViewModel : BindableBase, IViewModel
    {
        private readonly IAxisTransformController _transformController;
        private readonly ISizerPluginPopUpService _popupService;

        public TechnologyViewModel(ITechnologyController controller, IAxis axis, ISizerPluginPopUpService popupService,
            IAxisTransformController transformController, IChangeObserver changeObserver)
        {
            _controller = controller;
            _axis = axis;
            _popupService = popupService;
            _transformController = transformController;
            _changeObserver = changeObserver;

            // Filled once here; HandleChange only moves the selections within these lists.
            Fieldbus = new ObservableCollection<string>(_controller.PossibleValues.Fieldbus);
            RegenerativeBraking = new ObservableCollection<string>(_controller.PossibleValues.RegenerativeBraking);
            MotionControl = new ObservableCollection<string>(_controller.PossibleValues.MotionControl);
            SpeedControl = new ObservableCollection<string>(_controller.PossibleValues.SpeedControl);
            MachineEncoder = new ObservableCollection<string>(_controller.PossibleValues.MachineEncoder);
            NumericalContol = new ObservableCollection<string>(_controller.PossibleValues.NumericalControl);
            // Runs before Initialize subscribes to TechnologyChanged, so the indexes come from the
            // controller as soon as the object exists.
            HandleChange(this, EventArgs.Empty);

            ShowSafetySettingsPopup = new DelegateCommand(OnShowSafetySettingsPopup);
        }

        /// <summary>
        /// Creates a fresh SafetyViewModel for each popup and initializes it before it is shown. OK
        /// is bound to SaveSafetySettings, while Cancel and the header Close button both run
        /// Cancel.
        /// </summary>
        private void OnShowSafetySettingsPopup()
        {
            var safetyViewModel = new SafetyViewModel(_axis, _transformController, _changeObserver);
            safetyViewModel.Initialize();
            SizerPopupDefinition definition = new()
            {
                Content = safetyViewModel,
                CancelCommand = safetyViewModel.Cancel,
                OkCommand = safetyViewModel.SaveSafetySettings,
                TitleTextId = "ID_Technology_IntegratedSafety",
                Buttons = SizerPopupFooterButtons.Ok | SizerPopupFooterButtons.Cancel,
                HeaderButtons = SizerPopupHeaderButtons.Close,
                CloseCommand = safetyViewModel.Cancel
            };
            _popupService.ShowModal(definition);
            // Deinitialized once ShowModal returns; the instance is not kept.
            safetyViewModel.Deinitialize();
        }

        public void Deinitialize()
        {
            _controller.TechnologyChanged -= HandleChange;
            _controller.Deinitialize();
        }

        public void Initialize()
        {
            // Subscribed before the controller initializes, then synced once directly below.
            _controller.TechnologyChanged += HandleChange;
            _controller.Initialize();
            IsItUnderMultiAxis = _controller.IsItUnderMultiAxis;
            HandleChange(this, EventArgs.Empty);
        }

        private void HandleChange(object sender, EventArgs e)
        {
            // Fields are set directly so the setters do not save the controller's own values back
            // to it.
            _selectedFieldbus = PortfolioEnumConverter.TechnologyFieldbusToIndex(_controller.FieldBus);
            _selectedMotionControl =
                PortfolioEnumConverter.TechnologyMotionControlToIndex(_controller.MotionControl);
            _selectedRegenerativeBraking =
                PortfolioEnumConverter.TechnologyRegenerativeBrakeToIndex(_controller.RegenerativeBrake);
            _selectedSpeedControl =
                PortfolioEnumConverter.TechnologySpeedControlModeToIndex(_controller.SpeedControl);
            _selectedNumericalControl =
                PortfolioEnumConverter.TechnologyNumericalControlTypeToIndex(_controller.NumericalControlType);
            _safetyOptions = _controller.SafetyOptionsString;
            // The numerical control selector is shown only while motion control is
            // NumericalControl. This property raises no change of its own and relies on the
            // blanket refresh below.
            NumericalControlVisible = _controller.MotionControl == TechnologyMotionControl.NumericalControl;
            IsItUnderMultiAxis = _controller.IsItUnderMultiAxis;
            // The empty property name refreshes every binding, including NumericalControlVisible
            // and SafetyOptions written above.
            OnPropertyChanged(string.Empty);
        }

        #region Properties

        public ICommand ShowSafetySettingsPopup { get; }

        public ObservableCollection<string> Fieldbus { get; }

        public ObservableCollection<string> RegenerativeBraking { get; }

        public ObservableCollection<string> MotionControl { get; }

        public ObservableCollection<string> SpeedControl { get; }

        public ObservableCollection<string> MachineEncoder { get; }

        public ObservableCollection<string> NumericalContol { get; }


        private bool isItUnderMultiAxis;

        /// <summary>
        /// Copied from the controller in Initialize and on each HandleChange.
        /// </summary>
        public bool IsItUnderMultiAxis
        {
            get => isItUnderMultiAxis;
            set => SetProperty(ref isItUnderMultiAxis, value);
        }

        public int SelectedFieldbus
        {
            get => _selectedFieldbus;
            set
            {
                // An unchanged index saves nothing.
                if (!SetProperty(ref _selectedFieldbus, value))
                {
                    return;
                }

                // PortfolioEnumConverter maps the index back to the enum, the reverse of the
                // mapping HandleChange uses, so both directions must agree on the order of the
                // Fieldbus list.
                var selectedFieldbus = PortfolioEnumConverter.IndexToTechnologyFieldbus(value);
                _controller.SaveFieldbus(selectedFieldbus);
            }
        }

        public int SelectedRegenerativeBraking
        {
            get => _selectedRegenerativeBraking;
            set
            {
                if (!SetProperty(ref _selectedRegenerativeBraking, value))
                {
                    return;
                }

                var selectedRegenerativeBraking = PortfolioEnumConverter.IndexToTechnologyRegenerativeBrake(value);
                _controller.SaveRegenerativeBrake(selectedRegenerativeBraking);
            }
        }

        public int SelectedMotionControl
        {
            get => _selectedMotionControl;
            set
            {
                if (!SetProperty(ref _selectedMotionControl, value))
                {
                    return;
                }

                // NumericalControlVisible is not updated here; it changes only when HandleChange
                // runs.
                var selectedMotionControl = PortfolioEnumConverter.IndexToTechnologyMotionControl(value);
                _controller.SaveMotionControl(selectedMotionControl);
            }
        }

        public bool NumericalControlVisible { get; private set; }

        /// <summary>
        /// Same pattern as SelectedFieldbus, applied to the numerical control type.
        /// </summary>
        public int SelectedNumericalControlType
        {
            get => _selectedNumericalControl;
            set
            {
                if (!SetProperty(ref _selectedNumericalControl, value))
                {
                    return;
                }

                var selectedNumericalControl = PortfolioEnumConverter.IndexToNumericalControlType(value);
                _controller.SaveNumericalControlType(selectedNumericalControl);
            }
        }


        public int SelectedSpeedControl
        {
            get => _selectedSpeedControl;
            set
            {
                if (!SetProperty(ref _selectedSpeedControl, value))
                {
                    return;
                }

                var selectedSpeedControl = PortfolioEnumConverter.IndexToTechnologySpeedControlMode(value);
                _controller.SaveSpeedControlMode(selectedSpeedControl);
            }
        }

        /// <summary>
        /// Filled from the controller's SafetyOptionsString in HandleChange. The setter stores the
        /// value locally and saves nothing.
        /// </summary>
        public string SafetyOptions
        {
            get => _safetyOptions;
            set => SetProperty(ref _safetyOptions, value);
        }

        #endregion

        #region Fields

        private readonly ITechnologyController _controller;
        private readonly IAxis _axis;
        private readonly IChangeObserver _changeObserver;
        private int _selectedFieldbus;
        private int _selectedRegenerativeBraking;
        private int _selectedMotionControl;
        private int _selectedSpeedControl;
        private string _safetyOptions;
        private int _selectedNumericalControl;

        #endregion
    }
}
