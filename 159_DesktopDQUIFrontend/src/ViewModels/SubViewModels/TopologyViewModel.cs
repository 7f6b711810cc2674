/*
 * Keeps a DriveCliq topology editor view in step with an ITopologyController and routes the user's
 * edits back to it. Initialize starts the controller, subscribes to TopologyChanged, and builds
 * endpoint and connection view models, port states and availability from the controller's
 * Topology; every later change rebuilds them and refreshes the command states. Adding or
 * configuring a connection opens a ConnectionsConfiguratorViewModel in a popup, and its OK action
 * turns the chosen cables and accessories into connection articles for AddNewConnection or
 * UpdateConnection. Property changes on connection view models are sent back to the controller as
 * comment updates. Deinitialize undoes the subscriptions made by Initialize and by the connection
 * refresh.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.DQ.UI.Backend.ControllerContext.Factories;
using Desktop.DQ.UI.Backend.Controllers.ConnectionsConfigurator;
using Desktop.DQ.UI.Backend.CreateMyConfig;
using Desktop.DQ.UI.Backend.Interfaces;
using Desktop.DQ.UI.Backend.Models;
using Desktop.DQ.UI.Frontend.Commons.Factories;
using Desktop.DQ.UI.Frontend.Commons.ViewModels;
using Desktop.DQ.UI.Frontend.CreateMyConfig.ViewModels;
using Desktop.DQ.UI.Frontend.ViewModels.ConnectionsConfigurator;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.Infrastructure.Globalization;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Interfaces.Database;
using Shared.DQ.DomainModel.Enums;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Desktop.DQ.UI.Frontend.ViewModels.SubViewModels
{
    /// <summary>
    /// Callers must call Initialize before the view uses the collections and Deinitialize when
    /// done, because the controller subscription and the per-connection handlers are only attached
    /// and detached there.
    /// </summary>
    public sealed class TopologyViewModel : BindableBase, IViewModel
    {
        #region Fields

        /// <summary>
        /// Holds the topology that every command reads and changes; the view collections are only
        /// copies rebuilt from _controller.Topology, so edits must go through the controller.
        /// </summary>
        private readonly Backend.Interfaces.ITopologyController _controller;
        private readonly ISizerPluginPopUpService _popupService;

        private readonly ISS_GetImageId _getImageIdService;
        private readonly IDBAdapterForDriveCliq _driveCliqDbAdapter;
        private readonly ISizerDesktopGlobalization _sizerGlobalization;
        private readonly IGetDQCableByConfigControllerStrategyFactory _getCableByConfigControllerStrategyFactory;

        private readonly EndpointViewModelFactory _endpointViewModelFactory;
        private readonly ConnectionViewModelFactory _connectionViewModelFactory;

        /// <summary>
        /// OK command of the configurator popup opened most recently; kept in a field so
        /// OnConnectionConfiguratorResultChanged can re-evaluate it, and replaced each time
        /// OpenConnectionsConfigurator runs.
        /// </summary>
        private DelegateCommand? _configuratorOkCommand;
        private DqTopologyAvailabilityData _topologyAvailabilityData;
        private ConnectionViewModel? _selectedConnection;
        /// <summary>
        /// Backing field for HasConnection; it is set only at the end of UpdateConnections.
        /// </summary>
        private bool _hasConnection;
        #endregion

        #region Construction

        public TopologyViewModel(
            ITopologyController controller,
            ISizerPluginPopUpService popupService,
            IDBAdapterForDriveCliq driveCliqDbAdapter,
            ISS_GetImageId getImageIdService,
            ISizerDesktopGlobalization sizerGlobalization,
            IGetDQCableByConfigControllerStrategyFactory getCableByConfigControllerStrategyFactory)
        {
            _controller = controller;

            _sizerGlobalization = sizerGlobalization;
            _popupService = popupService;

            _getImageIdService = getImageIdService;
            _driveCliqDbAdapter = driveCliqDbAdapter;
            _getCableByConfigControllerStrategyFactory = getCableByConfigControllerStrategyFactory;

            // Both factories are built once here from the injected services and reused on every
            // refresh.
            _endpointViewModelFactory = new EndpointViewModelFactory(
                _sizerGlobalization);

            _connectionViewModelFactory = new ConnectionViewModelFactory(
                _sizerGlobalization,
                _driveCliqDbAdapter,
                _controller);

            // Empty until Initialize runs; updates replace these collections instead of changing
            // them in place.
            Endpoints = [];
            Connections = [];

            // Treated as available until Initialize replaces this with the controller's
            // Availability.
            TopologyAvailabilityData = new DqTopologyAvailabilityData { IsAvailable = true };

            AddConnectionCommand = new DelegateCommand<AddConnectionParam?>(OnAddConnection, CanAddConnection);

            ConfigureConnectionCommand = new DelegateCommand<string?>(OnConfigureConnection, CanConfigureConnection);
            DeleteConnectionCommand = new DelegateCommand<string?>(OnDeleteConnection, CanDeleteConnection);
            // Depends only on HasConnection, so its state is refreshed from the HasConnection
            // setter and not from OnTopologyChanged.
            DeleteAllConnectionsCommand = new DelegateCommand(OnDeleteAllConnections, () => HasConnection);

            GenerateTopologyCommand = new DelegateCommand(OnGenerateTopology, CanGenerateTopology);

            ExportCmcCommand = new DelegateCommand(OnExportCmc, CanExportCmc);
            SetAllRecommendedLengthCommand = new DelegateCommand(OnSetAllRecommendedLength, CanSetAllRecommendedLength);
        }
        #endregion


        /// <summary>
        /// Delegates entirely to the controller; this view model changes nothing locally, so the
        /// connection view models show new lengths only after the controller raises
        /// TopologyChanged.
        /// </summary>
        private void OnSetAllRecommendedLength()
        {
            _controller.SetAllRecommendedCables();
        }

        /// <summary>
        /// Enabled only when at least one connection exists and at least one connection view model
        /// has a recommended length; for example, two connections whose RecommendedCableLength is
        /// null both give false.
        /// </summary>
        private bool CanSetAllRecommendedLength()
        {
            if (!HasConnection || Connections.All(x => !x.RecommendedCableLength.HasValue))
            {
                return false;
            }

            return true;
        }
        #region Commands

        public ICommand AddConnectionCommand { get; }
        public ICommand ConfigureConnectionCommand { get; }
        public ICommand DeleteConnectionCommand { get; }
        public ICommand DeleteAllConnectionsCommand { get; }
        public ICommand GenerateTopologyCommand { get; }
        public ICommand ExportCmcCommand { get; }
        public ICommand SetAllRecommendedLengthCommand { get; }
        #endregion


        /// <summary>
        /// The setter is private and the whole collection is swapped on each refresh, so bindings
        /// depend on the OnPropertyChanged call in UpdateEndpoints.
        /// </summary>
        public ObservableCollection<EndpointViewModel> Endpoints { get; private set; }
        /// <summary>
        /// Swapped in UpdateConnections; the comment handlers are attached to the items of the
        /// current collection only.
        /// </summary>
        public ObservableCollection<ConnectionViewModel> Connections { get; private set; }

        public DqTopologyAvailabilityData TopologyAvailabilityData
        {
            get => _topologyAvailabilityData;
            private set => SetProperty(ref _topologyAvailabilityData, value);
        }

        public ConnectionViewModel? SelectedConnection
        {
            get => _selectedConnection;
            set => SetProperty(ref _selectedConnection, value);
        }
        #region Validations logic
        /// <summary>
        /// With no parameter, adding needs at least two endpoints that each have a port that is not
        /// used, reserved or predefined; for example, three endpoints with only one such port among
        /// them count 1 and give false. With a parameter, the target must be one of the motor
        /// endpoints the port selector allows for the source module endpoint, and it must have the
        /// requested target port.
        /// </summary>
        private bool CanAddConnection(AddConnectionParam? param)
        {
            if (param is null)
            {
                return Endpoints.Count(x => x.Ports.Any(y => !y.IsUsed && !y.IsReserved && !y.IsPredefined)) > 1;
            }

            // A fresh selector controller is built over the current endpoints and connections on
            // every query, so the result always reflects the latest topology.
            var filteredMotorEndpoints = new Backend.Controllers.ConnectionsConfigurator.DevicePortSelectorController(
                new DevicePortSelectorData(_controller.Topology.Endpoints, _controller.Topology.Connections, null)).
                GetFilteredMotorEndsForModuleEnd(param.SourceEndpointId);
            var motorEnd = filteredMotorEndpoints.FirstOrDefault(x => x.Id == param.TargetEndpointId);
            if (motorEnd is null)
            {
                return false;
            }

            return motorEnd.HasPort(param.TargetPort);
        }
        /// <summary>
        /// When a parameter is given, an existing connection that already occupies either the
        /// source or the target port is passed to the configurator as the connection to edit;
        /// otherwise null is passed.
        /// </summary>
        private void OnAddConnection(AddConnectionParam? param)
        {
            DriveCliqConnection? driveCliqConnection = null;
            if (param is not null)
            {
                driveCliqConnection = _controller.Topology.Connections.FirstOrDefault(
                x => x.HasEndpointWithIdAndPort(param.SourceEndpointId, param.SourcePort) ||
               x.HasEndpointWithIdAndPort(param.TargetEndpointId, param.TargetPort));
            }


            OpenConnectionsConfigurator(driveCliqConnection, param);
        }
        /// <summary>
        /// SingleOrDefault throws if two connections share the id; an id with no match gives false,
        /// and predefined connections cannot be configured.
        /// </summary>
        private bool CanConfigureConnection(string? id)
        {
            var driveCliqConnection = _controller.Topology.Connections.SingleOrDefault(x => x.Id == id);
            if (driveCliqConnection is null)
            {
                return false;
            }

            return (driveCliqConnection.IsPredefined == false);
        }
        /// <summary>
        /// Relies on CanConfigureConnection having matched the id; without a match a null
        /// connection is handed to the configurator.
        /// </summary>
        private void OnConfigureConnection(string? id)
        {
            var driveCliqConnection = _controller.Topology.Connections.SingleOrDefault(x => x.Id == id);


            OpenConnectionsConfigurator(driveCliqConnection, null);
        }

        /// <summary>
        /// Same rule as CanConfigureConnection: the id must match exactly one connection, and it
        /// must not be predefined.
        /// </summary>
        private bool CanDeleteConnection(string? id)
        {
            var driveCliqConnection = _controller.Topology.Connections.SingleOrDefault(x => x.Id == id);
            if (driveCliqConnection is null)
            {
                return false;
            }

            return (driveCliqConnection.IsPredefined == false);
        }
        /// <summary>
        /// The controller deletes by id; the view refreshes when it raises TopologyChanged.
        /// </summary>
        private void OnDeleteConnection(string? id)
        {
            _controller.DeleteConnection(id);
        }

        /// <summary>
        /// The setter raises CanExecuteChanged even when SetProperty finds the value unchanged. The
        /// casts hold because the constructor assigns plain DelegateCommand instances to both
        /// properties.
        /// </summary>
        public bool HasConnection
        {
            get { return _hasConnection; }
            set
            {
                SetProperty(ref _hasConnection, value);
                ((DelegateCommand)DeleteAllConnectionsCommand).RaiseCanExecuteChanged();
                ((DelegateCommand)SetAllRecommendedLengthCommand).RaiseCanExecuteChanged();

            }
        }
        private void OnDeleteAllConnections()
        {
            _controller.DeleteAllConnections();
        }

        /// <summary>
        /// Asks for confirmation only when at least one connection is not predefined; with no
        /// connections, or only predefined ones, the topology is generated at once. Any answer
        /// other than YES cancels the generation.
        /// </summary>
        private void OnGenerateTopology()
        {
            bool topologyGenerationAccepted = true; // by default accept the generation

            var anyConnectionNotPredefined = Connections.Any(x => !x.IsPredefined);
            if (anyConnectionNotPredefined)
            {
                // Title and Message are text ids, passed to the popup service as given.
                var result = _popupService.ShowMessageBox(
                    new SizerMessageBoxDefinition
                    {
                        Title = "ID_DriveCliq_Topology_Generate_Popup_Header",
                        FooterButtons = SizerMessageBoxFooterButtons.YesNo,
                        Icon = SizerMessageBoxIcons.Warning,
                        Message = "ID_DriveCliq_Topology_Generate_Popup_Text",
                    });

                topologyGenerationAccepted = result == SizerMessageBoxSelection.YES;
            }
            if (topologyGenerationAccepted)
            {
                _controller.GenerateTopology();
            }
        }

        private void OnExportCmc()
        {
            // The export is built from the controller's current topology before any dialog opens.
            var cmcExport = _controller.CreateCmcExport();
            if (cmcExport is null)
            {
                // ExportCmcCommand is only enabled when endpoints exist, so this should not occur;
                // show an error to the user instead of failing.

                string message = _sizerGlobalization.GetTranslatedText("Sizer_ID_Error_CmcExport_Message");
                string caption = _sizerGlobalization.GetTranslatedText("Sizer_ID_Error_CmcExport_Caption");
                // Uses the WPF MessageBox directly instead of the popup service, with translated
                // text.
                MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Error);

                return;
            }

            // The settings controller wraps this export only, so each command run shows a dialog
            // for a freshly created export.
            var cmcExportController = new CmcExportSettingsController(cmcExport);
            CmcExportSettingsDialogViewModel.ShowModal(cmcExportController, _popupService, _sizerGlobalization);
        }

        /// <summary>
        /// The endpoints are copied to an array before the check; a null controller gives false
        /// through the == true comparison.
        /// </summary>
        private bool CanGenerateTopology()
        {
            return _controller?.Topology.Endpoints.ToArray().CanGenerateTopology() == true;
        }

        /// <summary>
        /// Disabled when there is no endpoint list or when the endpoints form a single-axis
        /// topology.
        /// </summary>
        private bool CanExportCmc()
        {
            if (_controller?.Topology.Endpoints == null)
                return false;

            return !_controller.Topology.Endpoints.IsSingleAxisTopology();
        }
        #endregion

        /// <summary>
        /// Endpoints are rebuilt before connections because the connection factory takes the new
        /// Endpoints collection, and ports are updated last because they are set on those new
        /// endpoint view models. The configure and delete commands are not refreshed here.
        /// </summary>
        private void OnTopologyChanged(object? sender, EventArgs e)
        {
            UpdateEndpoints();
            UpdateConnections();
            UpdatePorts();
            UpdateTopologyAvailabilityData();

            ((DelegateCommand<AddConnectionParam?>)AddConnectionCommand).RaiseCanExecuteChanged();
            ((DelegateCommand)ExportCmcCommand).RaiseCanExecuteChanged();
        }

        private void OpenConnectionsConfigurator(DriveCliqConnection? driveCliqConnection, AddConnectionParam? addConnectionParam)
        {
            // A new configurator is created on every call, fed with a new cable provider from the
            // controller, the live topology and the connection to edit (null for a new one).
            var connectionConfiguratorViewModel = new ConnectionsConfiguratorViewModel(_driveCliqDbAdapter,
                _getImageIdService,
                _sizerGlobalization,
                _getCableByConfigControllerStrategyFactory,
                _controller.CreateCableProvider(),
                _controller.Topology,
                driveCliqConnection);

            // Subscribed before Initialize; UnInitializeViewModel detaches it again when OK,
            // Cancel or Close runs.
            connectionConfiguratorViewModel.ResultChanged += OnConnectionConfiguratorResultChanged;
            connectionConfiguratorViewModel.Initialize();

            // Preselects the module and motor devices and ports from the add request, so the user
            // starts from the ports that were clicked.
            if (addConnectionParam is not null)
            {
                connectionConfiguratorViewModel.DevicePortSelector.Update(addConnectionParam);
            }

            // The command captures this configurator instance, so OK always applies the
            // configurator that is shown in this popup.
            _configuratorOkCommand = new DelegateCommand(() => OnEditorOkCommand(connectionConfiguratorViewModel), () => OkButtonCanExecute(connectionConfiguratorViewModel));
            _popupService.Show(new SizerPopupDefinition
            {
                Buttons = SizerPopupFooterButtons.OkCancel,
                HeaderButtons = SizerPopupHeaderButtons.Close,
                Content = connectionConfiguratorViewModel,
                Size = SizerPopUpSize.Medium,
                TitleTextId = "ID_DqEditor_Connection_Configurator_Title",
                OkCommand = _configuratorOkCommand,
                CancelCommand = new DelegateCommand(() => OnEditorCloseCommand(connectionConfiguratorViewModel)),
                CloseCommand = new DelegateCommand(() => OnEditorCloseCommand(connectionConfiguratorViewModel)),
            });
        }

        /// <summary>
        /// Builds the article list in a fixed order (basic cable, then first and second extension
        /// cables, then accessories), finds both endpoints by the selected device ids, and then
        /// either adds a new connection or updates the existing one. The configurator is released
        /// at the end either way.
        /// </summary>
        private void OnEditorOkCommand(ConnectionsConfiguratorViewModel? viewModel)
        {
            if (viewModel is null)
            {
                return;
            }
            #region Cable Selections
            var connectionArticles = new List<DriveCliqConnectionArticle>();

            // _basic cable selection
            var basicCableInputLen = viewModel.CablesSelector.BasicCableInputLength;
            // The basic cable is always added; OkButtonCanExecute requires AllCablesSelected
            // before OK can run.
            var basicCableOrderNo = viewModel.CablesSelector.SelectedBasicCable.OrderNumber;

            // Articles are created with an empty first argument and Speed.None. A missing input
            // length becomes 0, so a null BasicCableInputLength gives SZDouble(0).
            var cble = new DriveCliqConnectionArticle(string.Empty,
                                                        basicCableOrderNo,
                                                        ArticleAtConnectionType.BasicDriveCliQCable,
                                                        viewModel.CablesSelector.SelectedBasicCable.IsBundled,
                                                        viewModel.CablesSelector.SelectedBasicCable.ProviderEndpointId,
                                                        new SZDouble(basicCableInputLen.GetValueOrDefault()),
                                                        Speed.None);
            connectionArticles.Add(cble);

            // _first extension cable selection
            if (viewModel.CablesSelector.SelectedFirstExtensionCable != null)
            {
                // Added only when a first extension cable is selected; its length follows the same
                // null-to-zero rule.
                var firstExtensionCableInputLen = viewModel.CablesSelector.FirstExtensionCableInputLength;
                var firstExtensionCableOrderNo = viewModel.CablesSelector.SelectedFirstExtensionCable.OrderNumber;

                var firstExtensionCable = new DriveCliqConnectionArticle(string.Empty,
                                                firstExtensionCableOrderNo,
                                                ArticleAtConnectionType.FirstExtensionDriveCliQCable,
                                                viewModel.CablesSelector.SelectedFirstExtensionCable.IsBundled,
                                                viewModel.CablesSelector.SelectedFirstExtensionCable.ProviderEndpointId,
                                                new SZDouble(firstExtensionCableInputLen.GetValueOrDefault()),
                                                Speed.None);
                connectionArticles.Add(firstExtensionCable);
            }

            // _second extension cable selection
            if (viewModel.CablesSelector.SelectedSecondExtensionCable != null)
            {
                // Same as the first extension, for the second extension cable.
                var secondExtensionCableInputLen = viewModel.CablesSelector.SecondExtensionCableInputLength;
                var secondExtensionCableOrderNo = viewModel.CablesSelector.SelectedSecondExtensionCable.OrderNumber;

                var secondExtensionCable = new DriveCliqConnectionArticle(string.Empty,
                                                secondExtensionCableOrderNo,
                                                ArticleAtConnectionType.SecondExtensionDriveCliQCable,
                                                viewModel.CablesSelector.SelectedSecondExtensionCable.IsBundled,
                                                viewModel.CablesSelector.SelectedSecondExtensionCable.ProviderEndpointId,
                                                new SZDouble(secondExtensionCableInputLen.GetValueOrDefault()),
                                                Speed.None);
                connectionArticles.Add(secondExtensionCable);
            }

            // Only the two bushing options add bushing accessories, and only when the
            // connector type id is a DriveCliqAccessoryType.
            if (viewModel.CableConfigurator.SelectedCableConfigurationOption is (CableConfigurationOptions.UTurn_Basic or CableConfigurationOptions.Direct_Basic))
            {
                // Only a connector type id that is a DriveCliqAccessoryType leads to accessories;
                // any other id type adds nothing.
                if (viewModel.CablesSelector.SelectedBushingCableConnectorType.Id is DriveCliqAccessoryType)
                {
                    // Example: Direct_Basic with a JackSocket connector adds the closing cap and
                    // the jack socket here, and can add a third article, a coupler closing cap, in
                    // the second-connector block below.
                    var accessoryType = (DriveCliqAccessoryType)viewModel.CablesSelector.SelectedBushingCableConnectorType.Id;
                    // JackSocket matches both this block and the next, so it adds two accessories:
                    // its closing cap and the jack socket, both typed as CabinetBushingDriveCliQ.
                    if (accessoryType is DriveCliqAccessoryType.JackSocketClosingCap or DriveCliqAccessoryType.JackSocket)
                    {
                        // Closing cap of the jack socket.
                        var priCompAccessoryOrderNo = viewModel.GetOrderNumberOfAccessory(DriveCliqAccessoryType.JackSocketClosingCap);
                        DriveCliqConnectionArticle priCompAccessory = new DriveCliqConnectionArticle(string.Empty,
                                                        priCompAccessoryOrderNo,
                                                        ArticleAtConnectionType.CabinetBushingDriveCliQ, false, null, null, Speed.None);
                        connectionArticles.Add(priCompAccessory);
                    }

                    if (accessoryType is DriveCliqAccessoryType.JackSocket)
                    {
                        // Jack socket.
                        var seqCompAccessoryOrderNo = viewModel.GetOrderNumberOfAccessory(DriveCliqAccessoryType.JackSocket);
                        DriveCliqConnectionArticle seqCompAccessory = new DriveCliqConnectionArticle(string.Empty,
                                                        seqCompAccessoryOrderNo,
                                                        ArticleAtConnectionType.CabinetBushingDriveCliQ, false, null, null, Speed.None);
                        connectionArticles.Add(seqCompAccessory);
                    }

                    // Cabinet bushings and mounting flanges add one accessory looked up by their own
                    // type, recorded as a mounting component.
                    if (accessoryType is DriveCliqAccessoryType.CabinetBushing or DriveCliqAccessoryType.MountingFlange)
                    {
                        // The order number is looked up by the selected type itself, so a cabinet
                        // bushing and a mounting flange each add their own article.
                        var bushingAccessoryOrderNo = viewModel.GetOrderNumberOfAccessory(accessoryType);
                        var bushingAccessory = new DriveCliqConnectionArticle(string.Empty, bushingAccessoryOrderNo, ArticleAtConnectionType.MountingComponentDriveCLiQ, false, null, null, Speed.None);
                        connectionArticles.Add(bushingAccessory);
                    }
                }
            }

            // The extension options add a closing cap for the first connector when it is the RJ45
            // coupling.
            if (viewModel.CableConfigurator.SelectedCableConfigurationOption is (CableConfigurationOptions.Extension_1Cable or CableConfigurationOptions.Extension_2Cables))
            {
                // Any other id type, or a connector other than RJ45, adds no cap.
                if (viewModel.CablesSelector.Selected1StConnectorType.Id is DriveCliqExtensionConnectorType)
                {
                    var extenderType = (DriveCliqExtensionConnectorType)viewModel.CablesSelector.Selected1StConnectorType.Id;
                    if (extenderType == DriveCliqExtensionConnectorType.RJ45)
                    {
                        // Closing cap.
                        var extenderAccessoryOrderNo =
                            viewModel.GetOrderNumberOfAccessory(DriveCliqAccessoryType.ClosingCap);
                        DriveCliqConnectionArticle extenderAccessory =
                            new DriveCliqConnectionArticle(string.Empty, extenderAccessoryOrderNo,
                                ArticleAtConnectionType.CouplerDriveCliQ, false, null, null, Speed.None);
                        connectionArticles.Add(extenderAccessory);
                    }
                }
            }

            // The options with a second extension check the second connector the same way. With
            // Direct_Basic this block may add a cap alongside the bushing accessories above.
            if (viewModel.CableConfigurator.SelectedCableConfigurationOption is (CableConfigurationOptions.Direct_Basic or CableConfigurationOptions.Extension_2Cables))
            {
                // For Extension_2Cables both connector blocks can match, so two coupler closing
                // caps are possible, one for each RJ45 connector.
                if (viewModel.CablesSelector.Selected2NdConnectorType.Id is DriveCliqExtensionConnectorType)
                {
                    var extenderType = (DriveCliqExtensionConnectorType)viewModel.CablesSelector.Selected2NdConnectorType.Id;
                    if (extenderType == DriveCliqExtensionConnectorType.RJ45)
                    {
                        // Closing cap.
                        var extenderAccessoryOrderNo =
                            viewModel.GetOrderNumberOfAccessory(DriveCliqAccessoryType.ClosingCap);
                        DriveCliqConnectionArticle extenderAccessory =
                            new DriveCliqConnectionArticle(string.Empty, extenderAccessoryOrderNo,
                                ArticleAtConnectionType.CouplerDriveCliQ, false, null, null, Speed.None);
                        connectionArticles.Add(extenderAccessory);
                    }
                }
            }
            #endregion

            // Matched with FirstOrDefault on the selected device ids; if no endpoint matches, null
            // is passed on to the controller.
            var moduleEndpoint =
                _controller.Topology.Endpoints.FirstOrDefault(x =>
                    x.Id.Equals(viewModel.DevicePortSelector.SelectedModuleEndDevice.Id));
            var motorEndpoint = 
                _controller.Topology.Endpoints.FirstOrDefault(x =>
                    x.Id.Equals(viewModel.DevicePortSelector.SelectedMotorEndDevice.Id));

            // A configurator opened without a connection creates one; otherwise the existing
            // connection keeps its id and comment and gets new endpoints, ports, articles and
            // connector configuration.
            if (viewModel.Connection == null)
            {
                _controller.AddNewConnection(moduleEndpoint,
                                             viewModel.DevicePortSelector.SelectedModuleEndPort.Value.ToPort(),
                                             motorEndpoint,
                                             viewModel.DevicePortSelector.SelectedMotorEndPort.Value.ToPort(),
                                             connectionArticles,
                                             viewModel.CablesSelector.GetConnectorsConfiguration());
            }
            else
            {
                _controller.UpdateConnection(viewModel.Connection.Id,
                                             moduleEndpoint,
                                             viewModel.DevicePortSelector.SelectedModuleEndPort.Value.ToPort(),
                                             motorEndpoint,
                                             viewModel.DevicePortSelector.SelectedMotorEndPort.Value.ToPort(),
                                             connectionArticles,
                                             viewModel.CablesSelector.GetConnectorsConfiguration(),
                                             viewModel.Connection.Comment);
            }

            // Detaches the ResultChanged handler and deinitializes the configurator after the
            // controller call.
            UnInitializeViewModel(viewModel);
        }

        /// <summary>
        /// OK is enabled only when a configurator exists, its result products are not null and all
        /// cables are selected.
        /// </summary>
        private static bool OkButtonCanExecute(ConnectionsConfiguratorViewModel? viewModel)
        {
            var allCablesSelected = viewModel?.AllCablesSelected ?? false;

            return viewModel?.ProductsDataContext.ResultProducts != null && allCablesSelected;
        }

        /// <summary>
        /// Cancel and Close share this path; nothing is sent to the controller.
        /// </summary>
        private void OnEditorCloseCommand(ConnectionsConfiguratorViewModel? viewModel)
        {
            UnInitializeViewModel(viewModel);
        }

        /// <summary>
        /// Null is tolerated. Unsubscribing first means a closed configurator no longer touches
        /// _configuratorOkCommand.
        /// </summary>
        private void UnInitializeViewModel(ConnectionsConfiguratorViewModel? viewModel)
        {
            if (viewModel != null)
            {
                viewModel.ResultChanged -= OnConnectionConfiguratorResultChanged;
                viewModel.Deinitialize();
            }
        }

        /// <summary>
        /// Re-evaluates OkButtonCanExecute each time the configurator's result changes.
        /// </summary>
        private void OnConnectionConfiguratorResultChanged(object? sender, EventArgs e)
        {
            _configuratorOkCommand?.RaiseCanExecuteChanged();
        }

        private void UpdateEndpoints()
        {
            // Old EndpointViewModel instances are dropped, not updated.
            Endpoints = new ObservableCollection<EndpointViewModel>(_endpointViewModelFactory.Create(_controller.Topology.Endpoints));
            OnPropertyChanged(nameof(Endpoints));

            ((DelegateCommand)GenerateTopologyCommand).RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Handlers are removed from the old connection view models before the collection is
        /// replaced, so discarded instances stop sending comment updates. The new view models are
        /// attached afterwards, and HasConnection is set last so the commands that depend on it see
        /// the new collection.
        /// </summary>
        private void UpdateConnections()
        {
            UnregisterConnections();

            // Uses the current Endpoints collection, so UpdateEndpoints must have run first.
            var connections = _connectionViewModelFactory.Create(_controller.Topology.Connections, Endpoints);

            Connections = new ObservableCollection<ConnectionViewModel>(connections);
            OnPropertyChanged(nameof(Connections));
            ((DelegateCommand<AddConnectionParam?>)AddConnectionCommand).RaiseCanExecuteChanged();

            RegisterConnections();

            HasConnection = Connections.Any();
        }

        private void UpdatePorts()
        {
            // One helper built from the current topology is shared by all endpoint view models in
            // this pass.
            var driveCliqPortStateHelper = new DriveCliqPortStateHelper(_controller.Topology.Endpoints, _controller.Topology.Connections);
            foreach (var endpoint in Endpoints)
            {
                endpoint.UpdatePorts(driveCliqPortStateHelper);
            }
        }

        private void UpdateTopologyAvailabilityData()
        {
            // Takes whatever the controller reports, replacing the default set in the constructor.
            TopologyAvailabilityData = _controller.Availability;
        }

        #region IViewModel
        /// <summary>
        /// The controller is initialized before its Topology is read and before the subscription;
        /// the refresh then runs in the same order as OnTopologyChanged.
        /// </summary>
        public void Initialize()
        {
            _controller.Initialize();

            _controller.TopologyChanged += OnTopologyChanged;

            UpdateEndpoints();
            UpdateConnections();
            UpdatePorts();
            UpdateTopologyAvailabilityData();
        }

        /// <summary>
        /// The null check allows this to run in any state; the collections themselves are left as
        /// they are.
        /// </summary>
        public void Deinitialize()
        {
            if (_controller is not null)
            {
                _controller.Deinitialize();

                _controller.TopologyChanged -= OnTopologyChanged;
            }
            UnregisterConnections();
        }
        #endregion

        /// <summary>
        /// Attaches the comment handler to every connection in the current collection;
        /// UnregisterConnections must see the same collection to detach them.
        /// </summary>
        private void RegisterConnections()
        {
            if (Connections == null)
            {
                return;
            }

            foreach (var connection in Connections)
            {
                connection.PropertyChanged += OnConnectionCommentHasChanged;
            }
        }
        /// <summary>
        /// Runs on any property change of a connection view model, not only its comment, and each
        /// time sends the current Id and Comment to the controller. Senders that are not
        /// ConnectionViewModel are ignored.
        /// </summary>
        private void OnConnectionCommentHasChanged(object? sender, EventArgs e)
        {
            // Update the connection using new properties
            ConnectionViewModel? connectionViewModel = sender as ConnectionViewModel;
            if (connectionViewModel != null)
            {
                _controller.UpdateConnection(connectionViewModel.Id, connectionViewModel.Comment);
            }
        }

        /// <summary>
        /// Detaches from the current collection only, so it must run before Connections is
        /// replaced.
        /// </summary>
        private void UnregisterConnections()
        {
            if (Connections == null)
            {
                return;
            }

            foreach (var connection in Connections)
            {
                connection.PropertyChanged -= OnConnectionCommentHasChanged;
            }
        }
    }
}
