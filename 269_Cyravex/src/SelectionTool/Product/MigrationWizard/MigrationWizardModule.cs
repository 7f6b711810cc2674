/*
 * Opens the migration wizard as a modal popup when the state machine reaches a dialog-selected
 * state for the "MigrationWizard" app module, then hands control back to the module that was in
 * the background. Initialize has to run first to register the subscription. Each matching state
 * then builds a fresh wizard model from the device list carried in the state, shows the popup,
 * resets the view model and posts a navigation message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.SelectionTool.Product.MigrationWizard.Core;
using Cyravex.SelectionTool.Product.MigrationWizard.ViewModels;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.State;
using Cyravex.Base.SelectionTool.Services;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.SelectionTool.Product.MigrationWizard.Views;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Product.MigrationWizard
{
    public class MigrationWizardModule: IModule
    {
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IPopupService _popupService;
        private readonly IProductApplicationService _productApplicationService;
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IDialogService _dialogService;


        /// <summary>
        /// Only stores the services; they are passed on to the wizard model and view model that are
        /// built for each dialog request.
        /// </summary>
        public MigrationWizardModule(IProductService productService, ISolutionGraph solutionGraph, ILocaleAppComponent localeAppComponent, ITextAppComponent textAppComponent, 
            IProductApplicationService productApplicationService, IDeviceFactoryService deviceFactoryService, IPopupService popupService, IStateMachineClientApplication stateMachineClientApplication, IDialogService dialogService)
        {
            _textAppComponent = textAppComponent;
            _productService = productService;
            _stateMachineClientApplication = stateMachineClientApplication;
            _dialogService = dialogService;
            _solutionGraph = solutionGraph;
            _localeAppComponent = localeAppComponent;
            _productApplicationService = productApplicationService;
            _deviceFactoryService = deviceFactoryService;
            _popupService = popupService;
        }

        /// <summary>
        /// A new model instance is created for every request, fed with the devices taken from the
        /// state.
        /// </summary>
        private MigrationWizardModel CreateMigrationWizardModel(ModuleInDialogSelectedState state)
        {
            return new MigrationWizardModel(GetDevicesList(state), _solutionGraph, _productService, _textAppComponent, _productApplicationService, _localeAppComponent, _deviceFactoryService, _popupService);
        }

        /// <summary>
        /// Requires AdditionalInformation to be a non-empty sequence of Device, and a null value
        /// fails the type test. Both failures throw the same MigrationWizardException, which
        /// propagates out of the state handler.
        /// </summary>
        private static IEnumerable<Device> GetDevicesList(ModuleInDialogSelectedState state)
        {
            if (!(state.AdditionalInformation is IEnumerable<Device> devicesListUncastet))
            {
                throw new MigrationWizardException("AdditionalInformation not of type Device or empty");
            }

            // Materialised once so that the emptiness check and the model use the same items
            // rather than enumerating the source again.
            var list = devicesListUncastet.ToList();

            if (!list.Any())
            {
                throw new MigrationWizardException("AdditionalInformation not of type Device or empty");
            }

            return list;
        }

        private void OnModuleInDialogSelectedState(ModuleInDialogSelectedState state)
        {
            // Repeats the subscription filter and also guards against a null state.
            if (null == state || state.AppModule != "MigrationWizard")
            {
                return;
            }

            var model = new MasterViewModel(CreateMigrationWizardModel(state), _dialogService, _popupService);

            model.Refresh();

            // With no popup service the dialog is skipped, but Reset and the navigation below
            // still run.
            _popupService?.ShowModal<MigrationWizardPopup>(model);

            model.Reset();

            // "Portal" returns to the portal module. Any other value, including null, returns to
            // the project module. In both cases the target is the module named by
            // BackgroundAppModule.
            if (state.View == "Portal")
            {
                _stateMachineClientApplication.Process(new PortalModuleSelectedTechMessage(this,  state.BackgroundAppModule));
            }
            else
            {
                _stateMachineClientApplication.Process(new ProjectModuleSelectedTechMessage(this,  state.BackgroundAppModule));
            }
        }

        public void Initialize()
        {
            // The filter keeps states meant for other app modules away from the handler.
            _stateMachineClientApplication.Subscribe<ModuleInDialogSelectedState>(OnModuleInDialogSelectedState,
                state => state.AppModule == "MigrationWizard");
        }
    }
}
