/*
 * Backs the DRIVE-CLiQ editor page, which is used both in the drive views and in the control
 * unit's DRIVE-CLiQ step. It keeps a bindable list of DQ providers and the selected provider in
 * step with the DRIVE-CLiQ controller, in both directions. It also exposes a busy flag and decides
 * whether the hubs group is shown. Four child view models (topology, hubs, additional articles,
 * suitability) are built in the constructor. They are started in Initialize and stopped in
 * Deinitialize, together with the event subscriptions. The flag _shouldUpdateSelectionOnController
 * is switched off whenever the selection is set from controller data, so that it is not sent back
 * to the controller.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.DQ.UI.Backend.ControllerContext.Factories;
using Desktop.DQ.UI.Backend.Helpers;
using Desktop.DQ.UI.Backend.Interfaces;
using Desktop.DQ.UI.Frontend.ViewModels.SubViewModels;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.PlugIn.Factories;
using ProgramModuleFactories = Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessory;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessoryOptions;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqCableByConfig;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqCableOptions;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Interfaces.Database;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.DQ.UI.Frontend.ViewModels
{
    public sealed class DriveCliqViewModel : NavigatableViewModelBase
    {
        private readonly IDriveCliqController _controller;
        private readonly IHubsController _hubsController;
        /// <summary>
        /// When false, setting SelectedDQProvider changes only the view model and does not call the
        /// controller. Every code path that turns it off turns it back on before returning.
        /// </summary>
        private bool _shouldUpdateSelectionOnController;
        private bool _hasAvailableDQProvider;
        private BindingList<DQProviderViewModel> _dqProviders;
        private DQProviderViewModel _selectedDQProvider;
        private bool _isBusy;
        private bool _showHubsGroup;

        /// <summary>
        /// The selector shows only in the DRIVE-CLiQ editor of the drive views; the control unit's DRIVE-CLiQ
        /// step gets the Next button instead.
        /// </summary>
        public bool IsDQProviderSelectorVisible => _currentModuleId == ProgramModuleFactories.SizerModule.DriveCliqAtDriveViews;

        public bool HasAvailableDQProvider
        {
            get => _hasAvailableDQProvider;
            private set => SetProperty(ref _hasAvailableDQProvider, value);
        }

        public BindingList<DQProviderViewModel> DQProviders
        {
            get => _dqProviders;
            private set => SetProperty(ref _dqProviders, value);
        }

        public DQProviderViewModel SelectedDQProvider
        {
            get => _selectedDQProvider;
            set
            {
                // SetProperty returns true only for a real change, so picking the provider that is
                // already selected never reaches the controller.
                if (SetProperty(ref _selectedDQProvider, value) && _shouldUpdateSelectionOnController)
                {
                    // The second argument is true only in the drive-views DRIVE-CLiQ module.
                    _controller.SelectDQProvider(value?.Id, _currentModuleId == ProgramModuleFactories.SizerModule.DriveCliqAtDriveViews);
                }
            }
        }

        public bool IsBusy
        {
            get => _isBusy;
            private set => SetProperty(ref _isBusy, value);
        }

        public bool ShowHubsGroup
        {
            get => _showHubsGroup;
            private set => SetProperty(ref _showHubsGroup, value);
        }

        public TopologyViewModel TopologyViewModel { get; private set; }

        public HubsViewModel HubsViewModel { get; private set; }

        public AdditionalArticlesViewModel AdditionalArticlesViewModel { get; private set; }

        public SuitabilityViewModel SuitabilityViewModel { get; private set; }

        public DriveCliqViewModel(ProgramModuleFactories.SizerModule moduleId,
            IDriveCliqAdapter driveCliq,
            IDriveCliqController controller,
            ITopologyController topologyController,
            ISuitabilityDetailsController suitabilityDetailsController,
            IDBAdapterForDriveCliq dbAdapterForDriveCliq,
            ISizerPluginPopUpService popupService,
            ISS_GetDriveCliqCableByConfig getDriveCliqConfigCable,
            ISS_GetDriveCliqCableOptions getDriveCliqCableOptions,
            ISS_GetDriveCliqAccessory getDriveCliqAccessory,
            ISS_GetDriveCliqAccessoryOptions getDriveCliqAccessoryOptions,
            ISS_GetImageId getImageIdService,
            ISizerNavigator sizerNavigator,
            ISizerDesktopGlobalization sizerGlobalization,
            IHubsController hubsController,
            IAdditionalArticlesController additionalArticlesController,
            IGetDQCableByConfigControllerStrategyFactory getCableByConfigControllerStrategyFactory,
            ISizerLogger logger)
            : base(driveCliq, sizerNavigator, moduleId)
        {
            _controller = controller;
            _hubsController = hubsController;
            // Starts true so that selections made by the user are forwarded from the first change
            // on.
            _shouldUpdateSelectionOnController = true;
            DQProviders = new BindingList<DQProviderViewModel>();

            // Child view models are only constructed here; their controllers are started later by
            // Initialize.
            TopologyViewModel = new TopologyViewModel(topologyController, popupService, dbAdapterForDriveCliq, getImageIdService, sizerGlobalization, getCableByConfigControllerStrategyFactory);
            HubsViewModel = new HubsViewModel(hubsController);
            AdditionalArticlesViewModel = new AdditionalArticlesViewModel(additionalArticlesController, getDriveCliqConfigCable, getDriveCliqCableOptions, getDriveCliqAccessory, getDriveCliqAccessoryOptions, sizerGlobalization, popupService, getImageIdService, logger);
            SuitabilityViewModel = new SuitabilityViewModel(suitabilityDetailsController, sizerGlobalization);
        }

        public override void Initialize()
        {
            // Children are started before this page subscribes to its own controller.
            TopologyViewModel.Initialize();
            HubsViewModel.Initialize();
            AdditionalArticlesViewModel.Initialize();
            SuitabilityViewModel.Initialize();

            // Handlers are attached before _controller.Initialize, so provider, selection or busy
            // changes raised while the controller starts are already reflected here.
            _controller.DQProvidersChanged += OnDQProvidersChanged;
            _controller.SelectedDQProviderChanged += OnSelectedDQProviderChanged;
            _controller.ServiceBusyChanged += OnServiceBusyChanged;
            _controller.Initialize();
            _hubsController.DriveCliqHubsHaveChanged += OnDriveCliqHubsHaveChanged;
        }

        public override void Deinitialize()
        {
            // Teardown reverses Initialize: hubs handler first, then children, then the
            // controller's handlers and the controller itself.
            _hubsController.DriveCliqHubsHaveChanged -= OnDriveCliqHubsHaveChanged;
            TopologyViewModel?.Deinitialize();
            HubsViewModel.Deinitialize();
            AdditionalArticlesViewModel.Deinitialize();
            SuitabilityViewModel.Deinitialize();

            _controller.DQProvidersChanged -= OnDQProvidersChanged;
            _controller.SelectedDQProviderChanged -= OnSelectedDQProviderChanged;
            _controller.ServiceBusyChanged -= OnServiceBusyChanged;
            _controller.Deinitialize();

            // The guard is off while clearing, so resetting the selection to null is not sent to
            // the controller as a deselection.
            _shouldUpdateSelectionOnController = false;
            SelectedDQProvider = null;
            DQProviders.Clear();
            _shouldUpdateSelectionOnController = true;
        }

        /// <summary>
        /// The Next button is enabled only in the control unit's DRIVE-CLiQ step; the drive views
        /// use the provider selector instead.
        /// </summary>
        public override bool NextButtonEnabled => _currentModuleId == ProgramModuleFactories.SizerModule.ControlUnitDriveCliq;

        private void OnDQProvidersChanged(object sender, EventArgs e)
        {
            UpdateDQProviders();
        }

        private void OnSelectedDQProviderChanged(object sender, EventArgs e)
        {
            UpdateSelectedDQProvider();
        }

        private void OnServiceBusyChanged(object sender, EventArgs e)
        {
            // If there is no controller, the page reports not busy.
            IsBusy = _controller?.IsServiceBusy ?? false;
        }

        private void UpdateDQProviders()
        {
            if (_controller == null)
            {
                return;
            }

            // List events are suspended while the list is rebuilt; ResetBindings below then sends
            // one reset to bound controls instead of one event per Add.
            DQProviders.RaiseListChangedEvents = false;
            DQProviders.Clear();

            foreach (DQProviderInfo dQProvider in _controller.DQProviders)
            {
                var dQProviderViewModel = new DQProviderViewModel(dQProvider);
                DQProviders.Add(dQProviderViewModel);
            }

            HasAvailableDQProvider = DQProviders.Count > 0;

            DQProviders.RaiseListChangedEvents = true;

            _shouldUpdateSelectionOnController = false;
            // After Clear, SelectedDQProvider still holds the old view model, so its Id finds the
            // matching new one. Example: the old selection is "B" and the new list is A, B, so B
            // is selected. If B has gone, A is selected. If the list is empty, the selection
            // becomes null. The guard stops the rebuild from being reported to the controller.
            SelectedDQProvider = DQProviders.FirstOrDefault(x => x.Id == SelectedDQProvider?.Id) ?? DQProviders.FirstOrDefault();
            DQProviders.ResetBindings();
            _shouldUpdateSelectionOnController = true;
        }

        private void UpdateSelectedDQProvider()
        {
            _shouldUpdateSelectionOnController = false;
            // Mirrors the controller's selection by device id. If the list holds no provider with
            // that id, the selection becomes null.
            SelectedDQProvider = DQProviders.FirstOrDefault(x => x.Id == _controller.SelectedDQProvider?.DeviceId);
            UpdateShowHubsGroup();
            _shouldUpdateSelectionOnController = true;
        }

        internal void UpdateShowHubsGroup()
        {
            // With no selection, hubs count as not allowed.
            var hubAllowed = SelectedDQProvider?.IsHubAllowed ?? false;
            // The group stays visible while hubs exist even if the provider disallows them, for
            // example when it disallows hubs but 2 hubs remain, so existing hubs can still be
            // seen. If _hubsController is null, the comparison is false.
            ShowHubsGroup = hubAllowed || (_hubsController?.Hubs.Count > 0);
            HubsViewModel.HubIsAllowed = hubAllowed;
        }

        private void OnDriveCliqHubsHaveChanged(object sender, EventArgs e)
        {
            // A change in the hub list can change visibility, because visibility depends on the
            // hub count.
            UpdateShowHubsGroup();
        }
    }
}
