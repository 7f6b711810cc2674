/*
 * Main view model of the remote networks configurator. It holds delegates from the module for
 * building a core and finding the selected device, plus the services that only the system page
 * needs. On each refresh it builds a fresh core and hands it to the base class. GetPages defines
 * the three pages, system, networks and result, in that order.
 */
using System;
using System.Collections.Generic;
using Cyravex.ComponentModel;
using Cyravex.Text;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.RuntimeOptions;
using Cyravex.Base.Services;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.ViewModels
{
    public class RemoteNetworksViewModel : UserSelectionConfiguratorMainViewModel
    {
        #region Constants

        /// <summary>
        /// Used as the base-class module name, by the module for navigation registration and event
        /// filtering, and by NetworksPageViewModel; changing it changes all of these together.
        /// </summary>
        public const string ApplicationModuleName = "RemoteNetworksConfigurator";

        #endregion

        #region Fields

        /// <summary>
        /// Called on every refresh that finds a device, so each such refresh works on a new core
        /// rather than reusing an earlier one.
        /// </summary>
        private readonly Func<IUserSelectionConfiguratorCore> _createCore;
        /// <summary>
        /// Used only as a presence check in Refresh; the core delegate does its own device lookup.
        /// </summary>
        private readonly Func<Device> _getSelectedDevice;
        private readonly ServiceWrapper _serviceWrapper;

        /// <summary>
        /// Most of these services are not used by this class directly; they are kept only to pass
        /// into SystemPageViewModel.
        /// </summary>
        private readonly IUserSelectionService _userSelectionService;
        private readonly IDialogService _dialogService;
        private readonly IAppSettings _appSettings;
        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;
        private readonly IMessenger _messenger;

        private readonly ISolutionGraph _solutionGraph;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly IGroupService _groupService;
        private readonly ICatalogInfosService _catalogInfosService;
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IStatisticsService _statisticsService;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        private readonly IDeviceFactoryService _deviceFactoryService;

        #endregion

        #region Constructor/Destructor

        public RemoteNetworksViewModel(Func<IUserSelectionConfiguratorCore> createCore, Func<Device> getSelectedDevice, ServiceWrapper serviceWrapper, IUserSelectionService userSelectionService, IDialogService dialogService, 
            IPopupService popupService, IAppSettings appSettings, ITextProvider<string> textProvider, ICommercialService commercialService, ITechnicalCompareService technicalCompareService,
            IMessenger messenger, ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness, IGroupService groupService, ICatalogInfosService catalogInfosService,
            IAccessoryTypeService accessoryTypeService, IStatisticsService statisticsService, IChangeTrackingService changeTrackingService, 
            IInfoWaitingPopUpService waitingPopUpService, IDeviceFactoryService deviceFactoryService) : base(ApplicationModuleName, userSelectionService, popupService)
        {
            _createCore = createCore;
            _getSelectedDevice = getSelectedDevice;
            _serviceWrapper = serviceWrapper;

            _changeTrackingService = changeTrackingService;
            _userSelectionService = userSelectionService;
            _dialogService = dialogService;
            _appSettings = appSettings;
            _textProvider = textProvider;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
            _messenger = messenger;
            _solutionGraph = solutionGraph;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _groupService = groupService;
            _catalogInfosService = catalogInfosService;
            _accessoryTypeService = accessoryTypeService;
            _statisticsService = statisticsService;
            _waitingPopUpService = waitingPopUpService;
            _deviceFactoryService = deviceFactoryService;
	    }

		#endregion

		#region Methods

		/// <summary>
		/// An iterator, so the page view models are created only when the sequence is enumerated,
		/// and each enumeration builds new instances for the given core. The order of the yields is
		/// the page order.
		/// </summary>
		protected override IEnumerable<PageViewModel> GetPages(IUserSelectionConfiguratorCore core)
        {
            yield return new SystemPageViewModel(core, _serviceWrapper, _dialogService, _appSettings, _textProvider, _commercialService, _technicalCompareService,
                _messenger, _solutionGraph, _stateMachineClientBusiness, _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService,_userSelectionService,_changeTrackingService,_waitingPopUpService, _deviceFactoryService);
            yield return new NetworksPageViewModel(core, _serviceWrapper);
            yield return new ResultPageViewModel(core, _serviceWrapper);
        }

        public override void Refresh()
        {
            // The base refresh runs before the device check, so it happens even when no device is
            // selected.
            base.Refresh();

            // With no device, the view is marked loaded and flagged as having no current
            // identifiable, and no core is built.
            if (_getSelectedDevice() == null)
            {
                Loaded = true;
                HasNoCurrentIdentifiable = true;
                return;
            }

            var core = _createCore();
            // A null core returns without resetting, so the previously loaded pages and the Loaded
            // value stay as they were.
            if (core == null)
                return;

            // Reset comes before Refresh(core) so that state from the previous core is cleared
            // before the new one is applied.
            Reset();
            Loaded = true;
	        Refresh(core);
        }

        #endregion
    }
}
