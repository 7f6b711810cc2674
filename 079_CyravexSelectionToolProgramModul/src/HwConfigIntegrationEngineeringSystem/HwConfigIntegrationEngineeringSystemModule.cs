/*
 * Opens the dialog for integrating devices into an engineering system when the state machine
 * selects this module, and hands control back once the dialog closes. Initialize subscribes a
 * handler for dialog-selection states, filtered by this module's name. The handler requires the
 * state's AdditionalInformation to be a device sequence and builds the view model from it with the
 * messenger and the product services. It then hooks PropertyChanged and shows the modal window.
 * When the view model raises CloseSignal, the module unhooks and disposes it. It then returns the
 * state machine to the recorded background module or to waiting for input. The open view model and
 * the last state are shared between the two handlers, and Initialize must run before any state
 * arrives.
 */
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Program.Modules.HwConfigIntegrationEngineeringSystem.View;
using Cyravex.SelectionTool.Program.Modules.HwConfigIntegrationEngineeringSystem.ViewModel;
using Microsoft.Practices.Prism.Modularity;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Cyravex.SelectionTool.Program.Modules.HwConfigIntegrationEngineeringSystem
{
    public class HwConfigIntegrationEngineeringSystemModule : IModule
    {
        /// <summary>
        /// Dialog view model currently open; null before the first dialog and after each close.
        /// </summary>
        HwConfigIntegrationEngineeringSystemViewModel _ddsViewModel;
        private readonly IDialogService _dialogService;
        private readonly IProductApplicationService _productApplicationService;
        private readonly IProductService _productService;
        private readonly IMessenger _messenger;
        private readonly Base.SelectionTool.Services.IStateMachineClientApplication _stateMachineClientApplication;
        /// <summary>
        /// Read on close to choose between returning to a background module and waiting for input.
        /// </summary>
        private ModuleInDialogSelectedState _lastDialogState;

        public HwConfigIntegrationEngineeringSystemModule(IMessenger messenger, IDialogService dialogService, IProductApplicationService productApplicationService, IProductService productService)
        {
            _messenger = messenger;
            _dialogService = dialogService;
            _productApplicationService = productApplicationService;
            _productService = productService;
            // Taken from the service locator rather than the constructor, so it must be registered
            // before this module is built.
            _stateMachineClientApplication = ServiceLocation.ServiceLocator.Current.GetInstance<Base.SelectionTool.Services.IStateMachineClientApplication>();
        }

        public void Initialize()
        {
            // Only states naming this module reach the handler; the handler repeats the name
            // check.
            _stateMachineClientApplication.Subscribe<ModuleInDialogSelectedState>(HwConfigIntegrationEngineeringSystemModuleSelectedState,
                state => state.AppModule == HwConfigIntegrationEngineeringSystemViewModel.ApplikationModuleName);
        }

        private void OnDdModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == HwConfigIntegrationEngineeringSystemViewModel.CloseSignalChanged)
            {
                // The handler is detached first so later notifications from the disposed model
                // cannot run this block again.
                _ddsViewModel.PropertyChanged -= OnDdModelPropertyChanged;
                _ddsViewModel.Dispose();
                _ddsViewModel = null;
                // With a non-empty background module recorded, control returns there; otherwise
                // the application waits for input.
                if (null != _lastDialogState && !string.IsNullOrEmpty(_lastDialogState.BackgroundAppModule))
                {
                    _stateMachineClientApplication.Process(new ProjectModuleSelectedTechMessage(this, _lastDialogState.BackgroundAppModule));
                }
                else
                {
                    _stateMachineClientApplication.Process(new ApplicationWaitingForInputMessage((this)));
                }
            }
        }

        private void HwConfigIntegrationEngineeringSystemModuleSelectedState(ModuleInDialogSelectedState state)
        {
            if (state.AppModule == HwConfigIntegrationEngineeringSystemViewModel.ApplikationModuleName)
            {
                if (state.AdditionalInformation == null)
                {
                    throw new HwConfigIntegrationEngineeringSystemException("state AdditionalInformation is null");
                }
                // The as-cast yields null for a value of the wrong type, so the explicit check
                // below reports that case with its own message instead of a later
                // NullReferenceException.
                var devices = state.AdditionalInformation as IEnumerable<Device>;
                if (null == devices)
                {
                    throw new HwConfigIntegrationEngineeringSystemException("AdditionalInformation is not of type IEnumerable<Device>");
                }

                _lastDialogState = state;
                // The devices are passed on; the view model evaluates them immediately to build
                // its list of formats.
                _ddsViewModel = new HwConfigIntegrationEngineeringSystemViewModel(_messenger, _productApplicationService, _productService, devices);
                _ddsViewModel.PropertyChanged += OnDdModelPropertyChanged;
                // The window is shown with the view model, whose CloseSignal later triggers
                // OnDdModelPropertyChanged.
                _dialogService.ShowModalDialog<HwConfigIntegrationEngineeringSystemWindow>(null, _ddsViewModel,
                        DialogResizeModus.Resize);
            }
            else
            {
                // A state for another module disposes any view model still held.
                _ddsViewModel?.Dispose();
            }
        }

    }
}
