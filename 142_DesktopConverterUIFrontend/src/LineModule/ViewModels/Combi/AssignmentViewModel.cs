/*
 * Binds one slot view model to each of the controller's six assignment slots (spindle, three
 * feeds, two extensions) and keeps them in step with the controller's events. Initialize
 * subscribes to the details and axis-order events and initializes the slots; Deinitialize removes
 * both handlers. When the details result changes, axis selection and pulse frequencies are
 * refreshed from the pulse frequency data of four motor modules. Those modules map to Spindle,
 * Feed1, Feed2 and Feed3 in that order; Ext1 and Ext2 get neither update here.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.LineModule.Controllers.Combi;
using Desktop.Converter.UI.Frontend.LineModule.Models;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.LineModule.Combi;

namespace Desktop.Converter.UI.Frontend.LineModule.ViewModels.Combi
{
    public class AssignmentViewModel : BindableBase, IViewModel
    {
        /// <summary>
        /// The same controller instance is also handed to every slot view model, so the slots and
        /// this view model share one assignment state.
        /// </summary>
        private readonly AssignmentController _assignmentController;
        private Visibility _pulseFrequencyVisibility;
        private CombiAssignmentSlotViewModel _spindle;
        private CombiAssignmentSlotViewModel _feed1;
        private CombiAssignmentSlotViewModel _feed2;
        private CombiAssignmentSlotViewModel _feed3;
        private CombiAssignmentSlotViewModel _ext1;
        private CombiAssignmentSlotViewModel _ext2;

        public ICommand DefaultAssignmentCommand { get; set; }

        public Visibility PulseFrequencyVisibility
        {
            get => _pulseFrequencyVisibility;
            set => SetProperty(ref _pulseFrequencyVisibility, value);
        }

        public CombiAssignmentSlotViewModel Spindle
        {
            get => _spindle;
            set => SetProperty(ref _spindle, value);
        }

        public CombiAssignmentSlotViewModel Feed1
        {
            get => _feed1;
            set => SetProperty(ref _feed1, value);
        }

        public CombiAssignmentSlotViewModel Feed2
        {
            get => _feed2;
            set => SetProperty(ref _feed2, value);
        }

        public CombiAssignmentSlotViewModel Feed3
        {
            get => _feed3;
            set => SetProperty(ref _feed3, value);
        }

        public CombiAssignmentSlotViewModel Ext1
        {
            get => _ext1;
            set => SetProperty(ref _ext1, value);
        }

        public CombiAssignmentSlotViewModel Ext2
        {
            get => _ext2;
            set => SetProperty(ref _ext2, value);
        }

        public AssignmentViewModel(AssignmentController assignmentController)
        {
            _assignmentController = assignmentController;

            // Each slot wraps the controller's matching slot object, so Spindle here reflects
            // assignmentController.Spindle, and so on for the other five.
            Spindle = new CombiAssignmentSlotViewModel(assignmentController.Spindle, assignmentController);
            Feed1 = new CombiAssignmentSlotViewModel(assignmentController.Feed1, assignmentController);
            Feed2 = new CombiAssignmentSlotViewModel(assignmentController.Feed2, assignmentController);
            Feed3 = new CombiAssignmentSlotViewModel(assignmentController.Feed3, assignmentController);
            Ext1 = new CombiAssignmentSlotViewModel(assignmentController.Ext1, assignmentController);
            Ext2 = new CombiAssignmentSlotViewModel(assignmentController.Ext2, assignmentController);

            DefaultAssignmentCommand = new DelegateCommand(OnDefaultAssignmentExecute);

            // Hidden until a details result arrives; UpdatePulseFrequencies then shows it only
            // while a combi is selected.
            PulseFrequencyVisibility = Visibility.Collapsed;
        }

        public void Initialize()
        {
            // Each call adds one more handler to each event, so calling Initialize twice without
            // Deinitialize in between makes every handler run twice.
            _assignmentController.DetailsResultChanged += OnDetailsResultChanged;
            _assignmentController.AxisAssignmentOrderResultChanged += OnAxisAssignmentOrderChanged;

            Spindle.Initialize();
            Feed1.Initialize();
            Feed2.Initialize();
            Feed3.Initialize();
            Ext1.Initialize();
            Ext2.Initialize();
        }

        /// <summary>
        /// Removes only the two event handlers added in Initialize; the slot view models are left
        /// as they are.
        /// </summary>
        public void Deinitialize()
        {
            _assignmentController.DetailsResultChanged -= OnDetailsResultChanged;
            _assignmentController.AxisAssignmentOrderResultChanged -= OnAxisAssignmentOrderChanged;
        }

        internal void OnDefaultAssignmentExecute()
        {
            // Only asks the controller to renew the defaults; the view picks up any change through
            // the controller's events, not from a return value.
            _assignmentController.RenewTemporaryDefaultAssignments();
        }


        /// <summary>
        /// The slots' axis selection is refreshed before the controller is told the input changed,
        /// so anything reacting to that notification sees the updated slots.
        /// </summary>
        private void OnAxisAssignmentOrderChanged(object sender, EventArgs e)
        {
            UpdateAxisSelection();
            _assignmentController.NotifyAssignmentInputChanged();
        }

        /// <summary>
        /// Axis selection runs first, and it is skipped entirely when there is no pulse frequency
        /// result.
        /// </summary>
        private void OnDetailsResultChanged(object sender, EventArgs e)
        {
            UpdateAxisSelection();
            UpdatePulseFrequencies();
        }

        private void UpdatePulseFrequencies()
        {
            // Visibility depends only on SelectedCombi and is set before the early return below,
            // so the section can become visible even when no frequencies are available.
            PulseFrequencyVisibility = _assignmentController.SelectedCombi == null
                ? Visibility.Collapsed
                : Visibility.Visible;
            // A null result counts as "all four absent" through the null-conditional chain. In
            // that case the slots keep their previous frequencies instead of being cleared.
            if (_assignmentController.PulseFrequencyDataResult?.MotorModule1PulseFrequencyData == null &&
                _assignmentController.PulseFrequencyDataResult?.MotorModule2PulseFrequencyData == null &&
                _assignmentController.PulseFrequencyDataResult?.MotorModule3PulseFrequencyData == null &&
                _assignmentController.PulseFrequencyDataResult?.MotorModule4PulseFrequencyData == null)
                return;

            // The controller slot is passed again here, so each slot reads its current frequency
            // data from the controller rather than from a copy taken at construction.
            Spindle.UpdatePulseFrequencies(_assignmentController.Spindle);
            Feed1.UpdatePulseFrequencies(_assignmentController.Feed1);
            Feed2.UpdatePulseFrequencies(_assignmentController.Feed2);
            Feed3.UpdatePulseFrequencies(_assignmentController.Feed3);
        }

        private void UpdateAxisSelection()
        {
            // Without a result the slots keep their previous axis selection; with one, every slot
            // is updated.
            if (_assignmentController.PulseFrequencyDataResult == null)
                return;

            // Each slot is enabled exactly when its motor module's data is present. For example,
            // data for modules 1 and 2 only gives Spindle and Feed1 true and Feed2 and Feed3
            // false.
            Spindle.UpdateAxisSelection(_assignmentController.PulseFrequencyDataResult
                .MotorModule1PulseFrequencyData != null);
            Feed1.UpdateAxisSelection(_assignmentController.PulseFrequencyDataResult.MotorModule2PulseFrequencyData !=
                                      null);
            Feed2.UpdateAxisSelection(_assignmentController.PulseFrequencyDataResult.MotorModule3PulseFrequencyData !=
                                      null);
            Feed3.UpdateAxisSelection(_assignmentController.PulseFrequencyDataResult.MotorModule4PulseFrequencyData !=
                                      null);
        }
    }
}
