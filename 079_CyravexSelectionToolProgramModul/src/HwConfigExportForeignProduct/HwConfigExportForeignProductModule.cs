/*
 * Opens the foreign-product export dialog when the state machine selects this module, and returns
 * control when the dialog signals it is done. Initialize subscribes a handler for dialog-selection
 * states, filtered to this module's name. The handler reads a boolean from the state's
 * AdditionalInformation, builds the view model, listens to its PropertyChanged and shows the modal
 * window. When the view model raises CloseSignal, the module unhooks and disposes it. It then asks
 * the state machine to go back to the background module recorded in the last state, or to wait for
 * input. Initialize has to run before any state arrives.
 */
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Program.Modules.HwConfigExportForeignProduct.View;
using Cyravex.SelectionTool.Program.Modules.HwConfigExportForeignProduct.ViewModel;
using Microsoft.Practices.Prism.Modularity;
using System.ComponentModel;

namespace Cyravex.SelectionTool.Program.Modules.HwConfigExportForeignProduct
{
    public class HwConfigExportForeignProductModule : IModule
    {
        /// <summary>
        /// View model of the dialog now open; null before the first dialog and again after each
        /// close.
        /// </summary>
        HwConfigExportForeignProductViewModel _ddsViewModel;
        private readonly IDialogService _dialogService;
        private readonly IProductService _productService;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IStatisticsService _statisticsService;
        private readonly Base.SelectionTool.Services.IStateMachineClientApplication _stateMachineClientApplication;
        /// <summary>
        /// Kept so the close handler knows which background module, if any, to return to.
        /// </summary>
        private ModuleInDialogSelectedState _lastDialogState;

        public HwConfigExportForeignProductModule(IDialogService dialogService, IProductService productService, ITextAppComponent textAppComponent, IStatisticsService statisticsService)
        {
            _dialogService = dialogService;
            _productService = productService;
            _textAppComponent = textAppComponent;
            _statisticsService = statisticsService;
            // Resolved from the service locator instead of injected, so it must be resolvable when
            // the module is constructed.
            _stateMachineClientApplication = ServiceLocation.ServiceLocator.Current.GetInstance<Base.SelectionTool.Services.IStateMachineClientApplication>();
        }

        public void Initialize()
        {
            // The filter passes only states naming this module; the handler checks the name again.
            _stateMachineClientApplication.Subscribe<ModuleInDialogSelectedState>(HwConfigExportForeignProductModuleSelectedState,
                state => state.AppModule == HwConfigExportForeignProductViewModel.ApplikationModuleName);
        }

        private void OnDdModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == HwConfigExportForeignProductViewModel.CloseSignalChanged)
            {
                // Unhooking before disposing stops further notifications from this instance from
                // re-entering the close logic.
                _ddsViewModel.PropertyChanged -= OnDdModelPropertyChanged;
                _ddsViewModel.Dispose();
                _ddsViewModel = null;
                // A dialog opened over a background module returns to it; with no recorded state
                // or an empty module name, the application just waits for input.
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

        private void HwConfigExportForeignProductModuleSelectedState(ModuleInDialogSelectedState state)
        {
            if (state.AppModule == HwConfigExportForeignProductViewModel.ApplikationModuleName)
            {
                if (state.AdditionalInformation == null)
                {
                    // Thrown here because the cast below would otherwise fail with a less specific
                    // NullReferenceException.
                    throw new HwConfigExportForeignProductException("state AdditionalInformation is null");
                }
                // The unboxing cast throws InvalidCastException if AdditionalInformation holds
                // anything but a bool; true makes the dialog show its links.
                var hasForeignProduct = (bool)state.AdditionalInformation;

                _lastDialogState = state;
                _ddsViewModel = new HwConfigExportForeignProductViewModel(_productService, _textAppComponent, _statisticsService, hasForeignProduct);
                _ddsViewModel.PropertyChanged += OnDdModelPropertyChanged;
                // The view model is handed to the window, and its CloseSignal drives
                // OnDdModelPropertyChanged.
                _dialogService.ShowModalDialog<HwConfigExportForeignProductWindow>(null, _ddsViewModel,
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
