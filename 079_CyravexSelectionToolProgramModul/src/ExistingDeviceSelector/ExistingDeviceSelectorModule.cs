/*
 * Runs the existing-device selector dialog when the state machine reports the
 * "ExistingDeviceSelector" dialog state. The module builds an ExistingDeviceSelectorViewModel from
 * the state's extra arguments and shows it modally. On close or cancel it publishes a
 * SelectExistingDeviceResultTechMessage through the messenger and moves the state machine back to
 * the background module. The handlers share only the current view model and the last dialog state,
 * and the view model is disposed and cleared before each result message is published. Nothing
 * happens until Initialize has made the subscription.
 */
namespace Cyravex.SelectionTool.Program.Modules.ExistingDeviceSelector
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Practices.Prism.Modularity;
    using Cyravex.Base.Locale;
    using Cyravex.Base.SelectionTool.Message;
    using Cyravex.Base.SelectionTool.Services;
    using Cyravex.Base.SelectionTool.States;
    using Cyravex.Base.Windows.Prism.Dialogs;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.Messaging;
    using Cyravex.SelectionTool.Program.Modules.ExistingDeviceSelector.View;
    using Cyravex.SelectionTool.Program.Modules.ExistingDeviceSelector.ViewModel;



    public class ExistingDeviceSelectorModule : IModule
    {
        #region Attributes

        private readonly IDialogService _dialogService;

        private readonly IMessenger _messenger;

        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private ExistingDeviceSelectorViewModel _existingDeviceSelectorViewModel;
        /// <summary>
        /// Kept after the dialog closes; the next opening overwrites it.
        /// </summary>
        private ModuleInDialogSelectedState _lastDialogState;
        private readonly IProductService _productService;
        private readonly ILocaleAppComponent _localeAppComponent;

        #endregion

        #region Constructors

        /// <summary>
        /// Default Constructor (Used for IoC)
        /// </summary>
        public ExistingDeviceSelectorModule(
            IMessenger messenger,
            IDialogService dialogService,
            IProductService productService,
            ILocaleAppComponent localeAppComponent,
            IStateMachineClientApplication stateMachineClientApplication
            )
        {
            _messenger = messenger;
            _dialogService = dialogService;
            _productService = productService;
            _localeAppComponent = localeAppComponent;
            _stateMachineClientApplication = stateMachineClientApplication;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Filter handed to Subscribe; the handler checks the same name again and also guards
        /// against a null state.
        /// </summary>
        private static Predicate<ModuleInDialogSelectedState> SubscriptionFilter =>
            state => state.AppModule == ExistingDeviceSelectorViewModel.ApplikationModuleName;

        #endregion

        #region Methods

        /// <summary>
        /// Detaches both handlers, marks the view model as to be closed, disposes it and drops the
        /// reference; with no current view model it returns at once.
        /// </summary>
        private void DisposeDeviceSelectorArea()
        {
            if (null == _existingDeviceSelectorViewModel)
            {
                return;
            }

            _existingDeviceSelectorViewModel.CloseSignal -= OnExistingDeviceSelectorFinish;
            _existingDeviceSelectorViewModel.CancelSignal -= OnExistingDeviceSelectorCancel;
            _existingDeviceSelectorViewModel.ToBeClosed = true;
            _existingDeviceSelectorViewModel.Dispose();
            _existingDeviceSelectorViewModel = null;
        }

        private void OnExistingDeviceSelectorCancel()
        {
            // A cancel publishes a result message with neither Device nor DeviceName set.
            var message = new SelectExistingDeviceResultTechMessage(this);
            SendResultMessageMessage(message);

            // Here the state message is processed after the result message, while the finish path
            // processes it before.
            if (null != _lastDialogState
                && !string.IsNullOrEmpty(_lastDialogState.BackgroundAppModule))
            {
                // Only the "Project" and "Portal" views map to a module-selected message; any
                // other View with a background module sends no state message.
                if (_lastDialogState.View == "Project")
                {
                    _stateMachineClientApplication.Process(
                        new ProjectModuleSelectedTechMessage(this, _lastDialogState.BackgroundAppModule));
                } 
                else if(_lastDialogState.View == "Portal")
                {
                    _stateMachineClientApplication.Process(
                        new PortalModuleSelectedTechMessage (this, _lastDialogState.BackgroundAppModule));
                }
            }
            else
            {
                _stateMachineClientApplication.Process(new ApplicationWaitingForInputMessage(this));
            }
        }

        private void OnExistingDeviceSelectorFinish()
        {
            if (null != _lastDialogState
                && !string.IsNullOrEmpty(_lastDialogState.BackgroundAppModule))
            {
                if (_lastDialogState.View == "Project")
                {
                    _stateMachineClientApplication.Process(
                        new ProjectModuleSelectedTechMessage(this, _lastDialogState.BackgroundAppModule));
                } 
                else if (_lastDialogState.View == "Portal")
                {
                    _stateMachineClientApplication.Process(
                        new PortalModuleSelectedTechMessage(this, _lastDialogState.BackgroundAppModule));
                }
            }
            else
            {
                _stateMachineClientApplication.Process(new ApplicationWaitingForInputMessage(this));
            }

            // The view model is read here, before SendResultMessageMessage disposes it and clears
            // its name and selection.
            SelectExistingDeviceResultTechMessage message;
            var device = _existingDeviceSelectorViewModel.SelectedDevice;
            // Adding into an existing device is chosen when a device is selected; otherwise the
            // trimmed name requests a new device, so "  Device 1 " becomes "Device 1". Trim needs
            // a non-null DeviceName, and the view model's CanFinish only passes without a
            // selection when the name is non-blank.
            if (_existingDeviceSelectorViewModel.AddIntoExistingDevice && null != device)
            {
                message = new SelectExistingDeviceResultTechMessage(this) { Device = device };

            }
            else
            {
                message = new SelectExistingDeviceResultTechMessage(this)
                {
                    DeviceName = _existingDeviceSelectorViewModel.DeviceName.Trim()
                };
            }
            SendResultMessageMessage(message);
        }

        private void OnModuleInDialogSelectedState(ModuleInDialogSelectedState state)
        {
            if (null == state || state.AppModule != ExistingDeviceSelectorViewModel.ApplikationModuleName)
            {
                return;

            }

            _lastDialogState = state;
            // Without an object array the state is still remembered, but no dialog opens.
            if (null == (state.AdditionalInformation as object[]))
            {
                return;
            }

            // First needs at least one string and one IEnumerable<Device> in the array, because it
            // throws InvalidOperationException when nothing matches.
            var stringParameter =
                (state.AdditionalInformation as object[])
                ?.OfType<string>()
                .First();

            var deviceListParameter =
                (state.AdditionalInformation as object[])
                ?.OfType<IEnumerable<Device>>()
                .First();

            // The short product text for the string in the current culture becomes the suggested
            // name; when that text is null or empty, the string itself is used.
            var productTextShort = _productService.GetTextShort(stringParameter, _localeAppComponent.CurrentCulture);

            var existingDeviceName = string.IsNullOrEmpty(productTextShort)
                ? stringParameter
                : productTextShort;
            _existingDeviceSelectorViewModel = new ExistingDeviceSelectorViewModel(existingDeviceName, deviceListParameter);

            // Handlers are attached before Init registers the commands and before the dialog is
            // shown, so a close or cancel raised from the dialog reaches this module.
            _existingDeviceSelectorViewModel.CloseSignal += OnExistingDeviceSelectorFinish;
            _existingDeviceSelectorViewModel.CancelSignal += OnExistingDeviceSelectorCancel;

            _existingDeviceSelectorViewModel.Init();

            _dialogService.ShowModalDialog<ExistingDeviceSelectorWindow>(null, _existingDeviceSelectorViewModel);
        }

        /// <summary>
        /// Disposal comes first, so the view model is already released when subscribers receive the
        /// result.
        /// </summary>
        private void SendResultMessageMessage(SelectExistingDeviceResultTechMessage message)
        {
            DisposeDeviceSelectorArea();

            _messenger.Publish(message);
        }

        /// <summary>
        /// Notification for Modul is registering
        /// </summary>
        public void Initialize()
        {
            // Until this subscription exists, the module never reacts to dialog states.
            _stateMachineClientApplication.Subscribe(new Action<ModuleInDialogSelectedState>(OnModuleInDialogSelectedState), SubscriptionFilter);
        }

        #endregion
    }
}
