/*
 * View model of the runtime options module. On each refresh it reads the selected device from the
 * business state machine and works out the article number to use. It wraps both, with the user
 * selection service, in RuntimeOptionMetaInfos and asks RuntimeOptionsFactory for a presenter,
 * which it exposes for binding. Reset disposes the current presenter and drops it.
 */
#region Includes

using System.Linq;
using Cyravex.ComponentModel;
using Cyravex.ServiceLocation;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.ViewModels;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.BaseModules;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Helpers;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.ViewModels;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Base.SelectionTool.Services;
using System.Windows.Markup;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Locale;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Talnedor.Product.RuntimeOptions.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.ViewModels;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

#endregion

namespace Cyravex.Talnedor.Product.RuntimeOptions.ViewModels
{
    public class MasterViewModel : ModuleViewModelBase
    {
        #region Constants

        public const string ApplikationModuleName = "RuntimeOptions";

        #endregion

        #region Fields

        private readonly IStateMachineClientBusiness _businessStateClient;

        /// <summary>
        /// Written by GetSelectedDeviceAndMlfb and read right after it in Refresh; when no device
        /// is selected it is not updated and keeps the value from the previous refresh.
        /// </summary>
        private string _articleNumber;

        private IRuntimeOptionPresenter _runtimeOptionPresenter;

        private readonly ISolutionGraph _solutionGraph;

        private readonly IUserSelectionService _userSelectionService;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IConfigurationWizardService _configurationWizardService;

        #endregion

        #region Constructor/Destructor

        public MasterViewModel(IDialogService dialogService, 
            IPopupService popupService,
            IAccessoryTypeService accessoryTypeService,
            IConfigurationWizardService configurationWizardService) : base(ApplikationModuleName)
        {
            this._dialogService = dialogService;
            this._popupService = popupService;
            // These three services are resolved from the service locator at construction instead
            // of being injected.
            _solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
            _businessStateClient = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();
            _userSelectionService = ServiceLocator.Current.GetInstance<IUserSelectionService>();
            this._accessoryTypeService = accessoryTypeService;
            this._configurationWizardService = configurationWizardService;
        }

        #endregion

        #region Properties

        public IRuntimeOptionPresenter RuntimeOptionPresenter
        {
            get { return _runtimeOptionPresenter; }
            set
            {
                _runtimeOptionPresenter = value;
                RaisePropertyChanged("RuntimeOptionPresenter");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the selected device and, as a side effect, sets _articleNumber. It becomes null
        /// for devices whose product type is "RuntimeOptions" or "RuntimeOptionsCPU", and otherwise
        /// the Mlfb of the first ordered Module article. First throws InvalidOperationException if
        /// the device has no such article.
        /// </summary>
        private Device GetSelectedDeviceAndMlfb()
        {
            Device device = _businessStateClient.GetSelectedDevice();

			if (device == null)
				return null;

			if (device.ProductType == ApplikationModuleName || device.ProductType == "RuntimeOptionsCPU")
				_articleNumber = null;
			else
				_articleNumber = device.GetArticlesAllWithOrderOnly<Module>(_solutionGraph).First().Mlfb;

			return device;
		}

		#endregion

		#region Overrides

		public override void Refresh()
        {
            base.Refresh();
	        // C# evaluates arguments left to right, so GetSelectedDeviceAndMlfb runs before
	        // _articleNumber is read, and the meta info gets the number set for this device.
	        var rom = new RuntimeOptionMetaInfos(GetSelectedDeviceAndMlfb(),_articleNumber, _userSelectionService);

            // Assigning through the property raises the change notification so the bound view
            // picks up the new presenter.
            RuntimeOptionPresenter = RuntimeOptionsFactory.GetPresenter(rom, _dialogService, _popupService, _accessoryTypeService, _configurationWizardService);
        }

        public override void Reset()
        {
            base.Reset();

            // The field is cleared directly rather than through the property, so no change
            // notification is raised here.
            _runtimeOptionPresenter?.Dispose();
            _runtimeOptionPresenter = null;
        }

        #endregion
    }
}
