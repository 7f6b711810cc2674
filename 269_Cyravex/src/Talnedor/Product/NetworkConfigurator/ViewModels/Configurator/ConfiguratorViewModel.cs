/*
 * Builds and runs the network configurator canvas. It creates one view model per placed device,
 * network, logical or physical connection and transmission medium in the core's solution graph,
 * keeps that list in step as the graph changes, and turns clicks, rubber-band drags, drops and
 * menu actions into selection changes and commands. The ConfiguratorCore holds the shared state:
 * the graph, the selection, device placements and the zoom factor, and its change tracker notifies
 * this class through IObserver. Layout code calls back in through delegates set on the static
 * ConfiguratorLayoutHelper for absolute positions, sizes and change events. The UpdateRegionBy
 * overloads call each other, so a changed element also refreshes, adds or removes the elements
 * drawn against it.
 */
using Cyravex.Talnedor.Product.NetworkConfigurator.Views.Dialogs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using Cyravex.Base;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using static Cyravex.Base.SelectionTool.GlobalConstants;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Collections.Generic;
using Cyravex.DragAndDrop;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.DesignPatterns;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Dialogs;
using Cyravex.Talnedor.Product.NetworkConfigurator.Views;
using Cyravex.Talnedor.Product.NetworkConfigurator.Views.Services;
using Cyravex.Windows.DragAndDrop;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows;
using Cyravex.Windows.Controls.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Configurator
{
    using Network = Cyravex.Business.SelectionTool.Model.Network.Network;

    public partial class ConfiguratorViewModel : ViewModelBase, IObserver, IDataReceiver, IImageWithId
    {
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        /// <summary>
        /// Text ids for the export error message boxes and the waiting popup; they are passed to
        /// the localized dialog and popup services, not shown as-is.
        /// </summary>
        private const string IoExceptionTextId = "NetworkViewer.GraficExport.IOException";
        private const string ExceptionTextId = "NetworkViewer.GraficExport.Exception";
        private const string GraficExportTitleTextId = "NetworkViewer.GraficExport.Title";
        private const string GraficExportMessageTextId = "NetworkViewer.GraficExport.Message";
        /// <summary>
        /// True only while the constructor runs. ObserverSubjectUpdated returns at once while it is
        /// set, so change notifications raised while the initial view models are built do not start
        /// region updates on a half-built list.
        /// </summary>
        private readonly bool _initializeNetworkComponentPositions;
        /// <summary>
        /// Backing field for the side panel view model. Dispose disposes whatever is held here.
        /// </summary>
        private ViewModelBase _additionalInformationArea;
        /// <summary>
        /// Not read or written in this part of the class.
        /// </summary>
        private bool _areSelectedObjectsMoving;
        /// <summary>
        /// The shared configurator state. Dispose sets it to null, which is why many handlers below
        /// check for null before using it.
        /// </summary>
        private ConfiguratorCore _configuratorCore;
        /// <summary>
        /// View models this class has marked as selected itself, so a later single selection can
        /// clear their IsSelected flags. It can differ from the core's SelectedObjects, which holds
        /// model objects rather than view models.
        /// </summary>
        private List<ConfiguratorBaseViewModel> _internalSelectedObjects = new List<ConfiguratorBaseViewModel>();
        /// <summary>
        /// Created lazily by NetworkComponents. Dispose sets it to null, so the next read of
        /// NetworkComponents returns a new, empty collection.
        /// </summary>
        private ObservableCollection<ConfiguratorBaseViewModel> _networkComponents;

        /// <summary>
        /// The order of steps matters. The layout helper delegates and core events are wired first,
        /// the commands are created, this instance attaches to the change tracker, and only then
        /// are the device view models and the other network elements built. The position flag stays
        /// true for this whole span and is cleared last.
        /// </summary>
        public ConfiguratorViewModel(ConfiguratorCore configuratorCore, IDialogService dialogService, IPopupService popupService)
        {
            _dialogService = dialogService;
            _popupService = popupService;
            _configuratorCore = configuratorCore;
            _initializeNetworkComponentPositions = true;
            RegistCalulationMethod();
            RegistCommands();
            _configuratorCore.ChangeTracking.Manager.Attach(this);
            PreparePlaceableDevicesForPlacement();
            DefinePlacedDeviceItems();
            _configuratorCore.DefineNetworkElements(this);
            _initializeNetworkComponentPositions = false;
        }

        /// <summary>
        /// Setting this raises PropertyChanged, including when Dispose sets it to null.
        /// </summary>
        public ViewModelBase AdditionalInformationArea
        {
            get { return _additionalInformationArea; }
            set
            {
                _additionalInformationArea = value;
                RaisePropertyChanged("AdditionalInformationArea");
            }
        }

        public DelegateCommand ConfirmPositionChangedCommand { get; private set; }

        public DelayedDelegateCommand CopyCommand { get; private set; }

        public DelayedDelegateCommand CreateUnconnectedPowerSupplyCommand { get; private set; }

        public DelayedDelegateCommand CutCommand { get; private set; }

        public DelayedDelegateCommand GraficExportCommand { get; private set; }

        /// <summary>
        /// Maps the current configurator type to a localized text id for the export action. Any
        /// type other than Logical, Physical or Dc24Volt throws, so a new configurator type needs
        /// its own case here.
        /// </summary>
        public string GraficExportTextId
        {
            get
            {
                switch (_configuratorCore.CurrentConfiguratorType)
                {
                    case ConfiguratorTypes.Logical:
                        return "NetworkViewer.GraficExport.Logical";
                    case ConfiguratorTypes.Physical:
                        return "NetworkViewer.GraficExport.Physical";
                    case ConfiguratorTypes.Dc24Volt:
                        return "NetworkViewer.GraficExport.Dc24Volt";
                    default:
                        throw new Exception("unknown ConfiguratorType");
                }
            }
        }

        /// <summary>
        /// The id is the hash code of the current NetworkComponents instance, written with
        /// invariant culture. It is passed to GraphicExportHelper when exporting, and it changes if
        /// the collection is recreated after Dispose.
        /// </summary>
        public string ImageId => NetworkComponents.GetHashCode().ToString(CultureInfo.InvariantCulture);

        public DelegateCommand<object> MouseSelectorChangedCommand { get; private set; }

        public DelayedDelegateCommand<ConfiguratorBaseViewModel> MultiObjectSelectionCommand { get; set; }

        /// <summary>
        /// The single list the view binds to. It mixes device, network, connection and medium view
        /// models, so lookups below filter with OfType or by the model object each one wraps.
        /// </summary>
        public ObservableCollection<ConfiguratorBaseViewModel> NetworkComponents => _networkComponents ?? (_networkComponents
                                                                                                                    = new ObservableCollection<ConfiguratorBaseViewModel>());

        public DelegateCommand<ConfiguratorBaseViewModel> OpenConfiguratorCommand { get; set; }

        public DelayedDelegateCommand PasteCommand { get; private set; }

        public DelayedDelegateCommand RemoveCommand { get; private set; }

        public DelayedDelegateCommand RemoveSelectedItemsCommand { get; private set; }

        public DelayedDelegateCommand<ConfiguratorBaseViewModel> SelectBeforeContextMenuCommand { get; set; }

        public DelegateCommand<ConfiguratorBaseViewModel> SingleObjectSelectionCommand { get; set; }

        /// <summary>
        /// The zoom factor lives in the core; the setter stores it there and raises the change.
        /// ReceiveData divides drop positions by this value.
        /// </summary>
        public double ZoomFactor
        {
            get { return _configuratorCore.GetZoomFactor(); }
            set
            {
                _configuratorCore.SetZoomFactor(value);
                RaisePropertyChanged("ZoomFactor");
            }
        }

        /// <summary>
        /// Loads every Device in the solution graph. SetNetworkPlacement is called on each device
        /// before its view model is built, and the new view models are added together once the loop
        /// ends. The constructor calls this after PreparePlaceableDevicesForPlacement.
        /// </summary>
        public void DefinePlacedDeviceItems()
        {
            List<DeviceViewModel> deviceViewModels = new List<DeviceViewModel>();
            foreach (Device device in _configuratorCore.SolutionGraph.GetIdentifiables<Device>().ToList())
            {
                _configuratorCore.SetNetworkPlacement(device);
                deviceViewModels.Add(new DeviceViewModel(_configuratorCore.ChangeTracking, _configuratorCore.SolutionGraph, device, _configuratorCore));
            }
            NetworkComponents.AddRange(deviceViewModels);
        }

        /// <summary>
        /// Searches the interfaces inside every device view model and returns the first one whose
        /// model id matches. It returns null when no device holds that interface.
        /// </summary>
        public NetworkInterfaceViewModel GetInterfaceViewModel(string networkInterfaceId)
        {
            return NetworkComponents
                .OfType<DeviceViewModel>()
                .SelectMany(device => device.NetworkComponents.OfType<NetworkInterfaceViewModel>())
                .FirstOrDefault(i => i.NetworkInterface.Id == networkInterfaceId);
        }

        /// <summary>
        /// Both ids are looked up among the shown interfaces. The core is asked to connect only
        /// when the target was found and reports that it can connect to the source. If the target
        /// is missing the call does nothing.
        /// </summary>
        public void ConnectNetwork(string sourceNetworkInterfaceId, string targetNetworkInterfaceId)
        {
            NetworkInterfaceViewModel sourceVm = GetInterfaceViewModel(sourceNetworkInterfaceId);
            NetworkInterfaceViewModel targetVm = GetInterfaceViewModel(targetNetworkInterfaceId);
            if (targetVm != null && targetVm.CanConnect(sourceVm))
            {
                _configuratorCore.ConnectNetwork(sourceVm, targetVm);
            }
        }

        /// <summary>
        /// Builds one chooser entry per device that is not yet placed, walking the selected
        /// projects in name order and keeping the order that GetOrderedNotPlacedDevices returns
        /// within each project. Projects for which the core returns null are skipped, and a null
        /// core gives an empty list.
        /// </summary>
        private IEnumerable<ChooserValueObject> CreateChooserItems()
        {
            List<ChooserValueObject> result = new List<ChooserValueObject>();
            if (_configuratorCore == null)
                return result;

            foreach (Project project in _configuratorCore.SelectedProjects.OrderBy(p => p.Name))
            {
                IOrderedEnumerable<Device> orderedNotPlacedDevices = _configuratorCore.GetOrderedNotPlacedDevices(project);
                if (orderedNotPlacedDevices != null)
                {
                    IEnumerable<ChooserValueObject> chooserItems = orderedNotPlacedDevices.Select(device => new ChooserValueObject(device, project, _configuratorCore));
                    result.AddRange(chooserItems);
                }
            }

            return result;
        }

        /// <summary>
        /// One view model per logical connection the core reports, appended to NetworkComponents.
        /// </summary>
        private void DefineLogicalConnectionItems()
        {
            foreach (LogicalConnection logicalConnection in _configuratorCore.GetLogicalConnections())
            {
                LogicalConnectionViewModel logicalConnectionViewModel = new LogicalConnectionViewModel(logicalConnection, _configuratorCore);
                NetworkComponents.Add(logicalConnectionViewModel);
            }
        }

        /// <summary>
        /// Networks are added before the logical connections, so in NetworkComponents the networks
        /// come first.
        /// </summary>
        public void DefineLogicalElements()
        {
            DefineNetworkItems();
            DefineLogicalConnectionItems();
        }

        private void DefineNetworkItems()
        {
            foreach (Network network in _configuratorCore.GetNetworks())
            {
                NetworkComponents.Add(new NetworkViewModel(network, _configuratorCore));
            }
        }

        /// <summary>
        /// Walks the PhysicalConnection associations of the graph and appends a view model for each
        /// one.
        /// </summary>
        private void DefinePhysicalConnectionItems()
        {
            foreach (PhysicalConnection physicalConnection in _configuratorCore.SolutionGraph
                                                                               .GetIdentifiableAssociations
                                                                               <PhysicalConnection>())
            {
                PhysicalConnectionViewModel physicalConnectionViewModel
                    = new PhysicalConnectionViewModel(physicalConnection, _configuratorCore);
                
                NetworkComponents.Add(physicalConnectionViewModel);
            }
        }

        /// <summary>
        /// Transmission media are added before physical connections, so they come first in
        /// NetworkComponents.
        /// </summary>
        public void DefinePhysicalElements()
        {
            DefineTransmissionMediumItems();
            DefinePhysicalConnectionItems();
        }

        /// <summary>
        /// The query is turned into a list before the loop, so the loop works over a fixed set
        /// while it writes positions into the models.
        /// </summary>
        private void DefineTransmissionMediumItems()
        {
            foreach (ITransmissionMedium transmissionMedium in _configuratorCore.SolutionGraph
                                                                                .GetIdentifiables(identifiable =>
                                                                                                      identifiable is ITransmissionMedium)
                                                                                .OfType<ITransmissionMedium>().ToList())
            {
                // default(double?) is null, so this branch runs only for media that have never
                // been given a Y position. The position is worked out from the medium's ports and
                // written back to the model, so later loads reuse it.
                if (transmissionMedium.NetworkingPositionY == default(double?))
                {
                    List<Port> ports = _configuratorCore.SolutionGraph.GetPorts(transmissionMedium).ToList();
                    double yPosition = ConfiguratorLayoutHelper.FindTransmissionMediumYPosition(_configuratorCore.SolutionGraph, ports);

                    transmissionMedium.NetworkingPositionY = yPosition;
                }

                NetworkComponents.Add(new TransmissionMediumViewModel(transmissionMedium, _configuratorCore));
            }
        }

        /// <summary>
        /// Teardown order: the commands are released and this instance is detached from the tracker
        /// and core events before the core reference is cleared, so late notifications hit the null
        /// guards instead of a dropped core. After that, every component view model is disposed and
        /// the list is cleared and dropped, the static layout helper is cleaned, and the side panel
        /// is disposed.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            UnregistCommands();
            _configuratorCore.ChangeTracking.Manager.Detach(this);
            _configuratorCore.OpenAdditionalInfoRequested -= OnOpenAdditionalInfoRequested;
            _configuratorCore.SelectedObjectsChanged -= OnSelectedObjectsChanged;
            _configuratorCore = null;

            foreach (ConfiguratorBaseViewModel viewModel in NetworkComponents)
                viewModel.Dispose();

            NetworkComponents.Clear();
            _networkComponents = null;
            ConfiguratorLayoutHelper.CleanPropierties();
            AdditionalInformationArea?.Dispose();
            AdditionalInformationArea = null;
        }

        /// <summary>
        /// Callback for the layout helper. Interfaces and ports are resolved through the device
        /// that holds them, and a connector is first mapped to its first-level port. Any other
        /// type, including networks, media and devices, gives 0 on this axis.
        /// </summary>
        public double GetAbsoluteXPosition(object obj)
        {
            if (obj is NetworkInterface)
            {
                NetworkInterface networkInterface = (NetworkInterface) obj;
                return GetAbsoluteYPosition(networkInterface, CoordinateAxes.X);
            }

            if (obj is IConnector)
            {
                IConnector connector = (IConnector) obj;
                Port port = NetworkHelper.GetFirstLevelPort(_configuratorCore.SolutionGraph, connector);
                // A connector with no first-level port cannot be placed, so this throws instead of
                // returning a position.
                if (null == port)
                    throw new NetworkConfiguratorException("no first level port found.");

                return GetAbsoluteYPosition(port, CoordinateAxes.X);
            }

            if (obj is Port)
            {
                Port port = (Port) obj;
                return GetAbsoluteYPosition(port, CoordinateAxes.X);
            }

            return 0;
        }

        /// <summary>
        /// Same dispatch as the X version, plus direct lookups: for a network, medium or device it
        /// returns the Y of the first view model wrapping that object, or 0 through FirstOrDefault
        /// when none does. Unhandled types also give 0.
        /// </summary>
        public double GetAbsoluteYPosition(object obj)
        {
            if (obj is NetworkInterface)
            {
                NetworkInterface networkInterface = (NetworkInterface) obj;
                return GetAbsoluteYPosition(networkInterface, CoordinateAxes.Y);
            }

            if (obj is Network)
            {
                return NetworkComponents.OfType<NetworkViewModel>()
                                        .Where(networkViewModel => networkViewModel.Network == (Network) obj)
                                        .Select(networkViewModel => networkViewModel.Y)
                                        .FirstOrDefault();
            }

            if (obj is ITransmissionMedium)
            {
                return NetworkComponents.OfType<TransmissionMediumViewModel>()
                                        .Where(transmissionMediumViewModel => transmissionMediumViewModel.TransmissionMedium == (ITransmissionMedium) obj)
                                        .Select(transmissionMediumViewModel => transmissionMediumViewModel.Y)
                                        .FirstOrDefault();
            }

            if (obj is IConnector)
            {
                IConnector connector = (IConnector) obj;
                Port port = NetworkHelper.GetFirstLevelPort(_configuratorCore.SolutionGraph, connector);
                if (null == port)
                    throw new NetworkConfiguratorException("no first level port found.");

                return GetAbsoluteYPosition(port, CoordinateAxes.Y);
            }

            if (obj is Port)
            {
                Port port = (Port) obj;
                return GetAbsoluteYPosition(port, CoordinateAxes.Y);
            }

            if (obj is Device)
            {
                return NetworkComponents.OfType<DeviceViewModel>()
                                        .Where(deviceViewModel => deviceViewModel.Device == (Device) obj)
                                        .Select(deviceViewModel => deviceViewModel.Y)
                                        .FirstOrDefault();
            }

            return 0;
        }

        /// <summary>
        /// Finds the device view model whose child list holds a NetworkInterfaceViewModel or
        /// PortViewModel wrapping this element. The child position is relative to its device, so
        /// the device position and fixed offsets are added. It returns 0 when no device holds the
        /// element.
        /// </summary>
        private double GetAbsoluteYPosition(GraphElement networkComponent, CoordinateAxes coordinateAxis)
        {
            ArgumentNullException.ThrowIfNull(networkComponent, nameof(networkComponent));

            DeviceViewModel parentDeviceViewModel = null;
            ConfiguratorBaseViewModel childComponentViewModel = null;
            foreach (DeviceViewModel deviceViewModel in NetworkComponents.OfType<DeviceViewModel>())
            {
                childComponentViewModel = deviceViewModel.NetworkComponents.FirstOrDefault(viewModel =>
                                                                                              (viewModel is NetworkInterfaceViewModel &&
                                                                                               ((NetworkInterfaceViewModel) viewModel)
                                                                                                   .NetworkInterface == networkComponent) ||
                                                                                              (viewModel is PortViewModel &&
                                                                                               ((PortViewModel) viewModel).Port ==
                                                                                               networkComponent));
                if (childComponentViewModel != null)
                {
                    parentDeviceViewModel = deviceViewModel;
                    break;
                }
            }

            if (parentDeviceViewModel == null)
                return 0.0d;

            switch (coordinateAxis)
            {
                case CoordinateAxes.X:
                    // Example: a device at X 100 with a child at X 40 gives 100 + 20 + 40 = 160.
                    return parentDeviceViewModel.X + 20.0d + childComponentViewModel.X;
                case CoordinateAxes.Y:
                    // The extra 29.5 applies only to network interfaces whose NetworkType is in
                    // NetworkTypes.LogicalPhysicalTypes. Example: device Y 200, child Y 10 and
                    // such an interface gives 200 + 35 + 29.5 + 10 = 274.5; a port in the same
                    // place gives 245.
                    double additioncalriNorOffsetForLogicalPhysicalDevices =
                        networkComponent is NetworkInterface 
                        && NetworkTypes.LogicalPhysicalTypes.Contains(((NetworkInterface) networkComponent).NetworkType)
                            ? 29.5d
                            : 0.0d;

                    return parentDeviceViewModel.Y + 35.0d
                           + additioncalriNorOffsetForLogicalPhysicalDevices + childComponentViewModel.Y;
                default:
                    return 0.0d;
            }
        }

        /// <summary>
        /// Called by the change tracker. It does nothing after Dispose (core is null) or during
        /// construction. A sender that is a sequence of sequences is handed to the core, which
        /// updates the matching regions of this view model; command states are then refreshed
        /// either way.
        /// </summary>
        void IObserver.ObserverSubjectUpdated(object sender, object arg)
        {
            if (_configuratorCore == null || _initializeNetworkComponentPositions)
                return;

            if (sender is IEnumerable<IEnumerable<object>>)
            {
                _configuratorCore.UpdateRegionForRecordedObjects((IEnumerable<IEnumerable<object>>) sender, this);
            }

            RefreshCommands();
        }

        /// <summary>
        /// Layout callback: the height of the first interface or port view model wrapping the given
        /// model, searched device by device. Any other type, or an element not shown, gives 0.
        /// </summary>
        private double OnCalculateHeight(object arg)
        {
            if (arg is NetworkInterface)
            {
                NetworkInterface networkInterface = (NetworkInterface) arg;

                foreach (DeviceViewModel device in NetworkComponents.OfType<DeviceViewModel>())
                {
                    NetworkInterfaceViewModel networkInterfaceViewModel = device.NetworkComponents.OfType<NetworkInterfaceViewModel>().FirstOrDefault(ni => ni.NetworkInterface == networkInterface);

                    if (networkInterfaceViewModel != null)
                        return networkInterfaceViewModel.Height;
                }
            }
            else if (arg is Port)
            {
                Port networkInterface = (Port) arg;

                foreach (DeviceViewModel device in NetworkComponents.OfType<DeviceViewModel>())
                {
                    PortViewModel portViewModel = device.NetworkComponents.OfType<PortViewModel>().FirstOrDefault(p => p.Port == networkInterface);

                    if (portViewModel != null)
                        return portViewModel.Height;
                }
            }

            return 0.0d;
        }

        /// <summary>
        /// Layout callback for width. Only network interfaces are measured; ports and every other
        /// type give 0.
        /// </summary>
        private double OnCalculateWidth(object arg)
        {
            if (!(arg is NetworkInterface))
                return 0.0d;

            NetworkInterface networkInterface = (NetworkInterface) arg;

            foreach (DeviceViewModel device in NetworkComponents.OfType<DeviceViewModel>())
            {
                NetworkInterfaceViewModel networkInterfaceViewModel = device.NetworkComponents.OfType<NetworkInterfaceViewModel>()
                                                                            .FirstOrDefault(interfaceVm => interfaceVm.NetworkInterface == networkInterface);

                if (networkInterfaceViewModel != null )
                    return networkInterfaceViewModel.Width;
            }

            return 0.0d;
        }

        /// <summary>
        /// Collects positions into one NetworkingPositionChangedCommand. Devices are included only
        /// when the view model's X or Y differs from the stored placement, and the placement
        /// travels with the tuple. Every network and medium view model is added with its Y on every
        /// call, so the command runs whenever at least one of these exists, even if no device
        /// moved.
        /// </summary>
        private void OnConfirmPositionChangedExecute()
        {
            NetworkingPositionChangedCommand networkingPositionChangedCommand = new NetworkingPositionChangedCommand();

            foreach (DeviceViewModel deviceViewModel in NetworkComponents.OfType<DeviceViewModel>().ToList())
            {
                NetworkPlacement placement = _configuratorCore.GetNetworkProperties(deviceViewModel.Device);
                if (deviceViewModel.X == placement.X && deviceViewModel.Y == placement.Y)
                    continue;

                networkingPositionChangedCommand.PositionTuples.Add(new NetworkingPositionChangedCommand.PositionTuple
                                                                    {
                                                                        NetworkComponent = deviceViewModel.Device,
                                                                        Y = deviceViewModel.Y,
                                                                        X = deviceViewModel.X,
                                                                        DeviceNetworkProperties = placement
                                                                    });
            }

            foreach (NetworkViewModel networkViewModel in NetworkComponents.OfType<NetworkViewModel>().ToList())
            {
                networkingPositionChangedCommand.PositionTuples.Add(new NetworkingPositionChangedCommand.PositionTuple
                                                                    {
                                                                        NetworkComponent = networkViewModel.Network,
                                                                        Y = networkViewModel.Y
                                                                    });
            }

            foreach (TransmissionMediumViewModel transmissionMediumViewModel in NetworkComponents.OfType<TransmissionMediumViewModel>().ToList())
            {
                networkingPositionChangedCommand.PositionTuples.Add(new NetworkingPositionChangedCommand.PositionTuple
                                                                    {
                                                                        NetworkComponent = transmissionMediumViewModel.TransmissionMedium, Y = transmissionMediumViewModel.Y
                                                                    });
            }

            // With no devices, networks or media the command is not executed at all.
            if (networkingPositionChangedCommand.PositionTuples.Any())
                networkingPositionChangedCommand.Execute(null);
        }

        /// <summary>
        /// A new command object is made on each query and asked about the current selection; a null
        /// core passes null.
        /// </summary>
        private bool OnCopyCommandCanExecute()
        {
            IEnumerable<object> selectedObjects = _configuratorCore?.SelectedObjects;

            return new CopyFromNetworkConfiguratorCommand().CanExecute(selectedObjects);
        }

        /// <summary>
        /// Copying does not change the graph, so only the command states are refreshed afterwards.
        /// </summary>
        private void OnCopyCommandExecute()
        {
            new CopyFromNetworkConfiguratorCommand().Execute(_configuratorCore.SelectedObjects);
            RefreshCommands();
        }

        /// <summary>
        /// Enabled only while a core exists and the 24 V helper allows it for the current graph.
        /// </summary>
        private bool OnCreateUnconnectedPowerSupplyCommandCanExecute()
        {
            return _configuratorCore != null && Dc24VoltConfiguratorHelper.CanCreateUnconnectedPowerSupply(_configuratorCore);
        }

        private void OnCreateUnconnectedPowerSupplyCommandExecute()
        {
            if (_configuratorCore == null)
                return;

            // Passes null as the second argument to the helper.
            Dc24VoltConfiguratorHelper.CreateConnectedPowerSupply(_configuratorCore, null);
        }

        private bool OnCutCommandCanExecute()
        {
            return new CutFromNetworkConfiguratorCommand().CanExecute(_configuratorCore?.SelectedObjects);
        }

        private void OnCutCommandExecute()
        {
            new CutFromNetworkConfiguratorCommand().Execute(_configuratorCore?.SelectedObjects);
            RefreshCommands();
        }

        /// <summary>
        /// Export is enabled while the canvas has at least one component view model of any kind.
        /// </summary>
        private bool OnGraficExportCommandCanExecute()
        {
            return NetworkComponents.Any();
        }

        /// <summary>
        /// Flow: ask for a PNG file name, show the waiting popup, render this view model through
        /// NetworkConfigurationView, write the file, then open it. The popup is stopped in finally,
        /// so it closes on success, on an early return and on errors.
        /// </summary>
        private void OnGraficExportCommandExecute()
        {
            // Without a dialog service, or if the user does not confirm with OK, nothing is
            // exported.
            System.Windows.Forms.FileDialog saveFileDialog = _dialogService?.CreateSaveFileDialog("png", string.Empty);
            if (saveFileDialog == null || saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            // Starts true and is set to false only after the export block finishes without an
            // exception. The file is opened at the end only when it is false, so a failed export
            // never launches a file.
            bool showExportedPicture = true;

            try
            {
                IInfoWaitingPopUpService infoWaitingPopUpService = ServiceLocator.Current.GetInstance<IInfoWaitingPopUpService>();
                infoWaitingPopUpService.StartWaitingPopUp(GraficExportTitleTextId, GraficExportMessageTextId, _configuratorCore.LocaleText);

                try
                {
                    // PNG bitmap at resolution 120, rendered immediately. The same 120 is passed
                    // to the export helper together with the zoom factor.
                    GraphicExportOptions exportOptions = new GraphicExportOptions
                                                         {
                                                             Encoder = ImageEncoders.PngBitmapEncoder,
                                                             Format = ImageExportFormats.Bitmap,
                                                             Resolution = 120,
                                                             RenderMode = RenderModes.Immediate
                                                         };

                    var item = GraphicExportHelper.GetExportImage<NetworkConfigurationView>(this, ImageId, exportOptions);
                    // If the rendered result is not a BitmapSource the method returns here. The
                    // finally still stops the popup, and the file is not opened.
                    if (!(item is BitmapSource exportImage))
                        return;

                    bool isDc24Volt = _configuratorCore.CurrentConfiguratorType == ConfiguratorTypes.Dc24Volt;
                    NetworkConfiguratorGraphicExportHelper.Export(exportImage, saveFileDialog.FileName, 120, ZoomFactor, isDc24Volt);
                }
                finally
                {
                    infoWaitingPopUpService.StopWaitingPopUp();
                }

                showExportedPicture = false;
            }
            catch (IOException e)
            {
                GLog.Error(this, e);
                string applicationName = ServiceLocator.Current.GetInstance<IAppAssemblyService>().AssemblyTitle;
                _dialogService?.ShowLocalizedMessageBox(_configuratorCore.LocaleText, IoExceptionTextId, applicationName
                                                        , null, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception e)
            {
                GLog.Error(this, e);
                string applicationName = ServiceLocator.Current.GetInstance<IAppAssemblyService>().AssemblyTitle;
                _dialogService?.ShowLocalizedMessageBox(_configuratorCore.LocaleText, ExceptionTextId, applicationName
                                                        , e.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            if (!showExportedPicture)
                ProcessHelper.StartProcess(saveFileDialog.FileName);
        }

        /// <summary>
        /// Rubber-band selection. Only visible devices whose bounds intersect the dragged rectangle
        /// are picked, and the result replaces the whole selection in the core. Example: a selector
        /// Rect(0, 0, 100, 100) and a device at (90, 90) sized (50, 30) overlap, so that device is
        /// selected. Parameters that are not a Rect are ignored.
        /// </summary>
        private void OnMouseSelectorChangedCommandExecute(object param)
        {
            if (!(param is Rect))
                return;

            Rect mouseSelectorRect = (Rect) param;

            // DeviceSize.Item1 and Item2 are passed as the width and height of the device
            // rectangle. Networks, media and connections are never picked by the rubber band.
            List<object> selectedObjects = new List<object>(NetworkComponents
                                                            .OfType<DeviceViewModel>()
                                                            .ToList()
                                                            .Where(device => device.Visibility
                                                                             && mouseSelectorRect.IntersectsWith(
                                                                                                                 new Rect(device.X, device.Y, device.DeviceSize.Item1,
                                                                                                                          device.DeviceSize.Item2)))
                                                            .Select(viewModel => viewModel.Device)
                                                            .ToList());

            if (_configuratorCore != null)
                _configuratorCore.SelectedObjects = selectedObjects;
        }

        private static bool OnMultiObjectSelectionCommandCanExecute(ConfiguratorBaseViewModel selectedItem) => selectedItem != null;

        /// <summary>
        /// Toggles one item in a multi-selection. Objects are compared by reference against the
        /// core's current selection: a missing one is added and marked, a present one is removed
        /// and unmarked. The view model list is kept in step, and the whole new list is written
        /// back to the core.
        /// </summary>
        private void OnMultiObjectSelectionCommandExecute(ConfiguratorBaseViewModel selectedItem)
        {
            if (selectedItem?.GetNetworkComponent() == null)
                return;
            if (_configuratorCore == null)
                return;

            List<object> selectedObjects = _configuratorCore.SelectedObjects.ToList();
            object selectedObject = selectedObjects.FirstOrDefault(item => item == selectedItem.GetNetworkComponent());
            if (selectedObject == null)
            {
                selectedItem.IsSelected = true;
                selectedObjects.Add(selectedItem.GetNetworkComponent());

                // The list is normally never null here; this branch recreates it if it ever is.
                if (_internalSelectedObjects == null)
                {
                    _internalSelectedObjects = new List<ConfiguratorBaseViewModel> { selectedItem };
                }
                else
                {
                    _internalSelectedObjects.Add(selectedItem);
                }
            }
            else
            {
                selectedItem.IsSelected = false;
                selectedObjects.Remove(selectedItem.GetNetworkComponent());
                _internalSelectedObjects?.Remove(selectedItem);
            }

            _configuratorCore.SelectedObjects = selectedObjects;
        }

        /// <summary>
        /// Layout callback after something moved. A device updates its own region and then moves
        /// the other selected devices. A network refreshes its logical connections and a medium its
        /// physical connections. A port refreshes the media on its connector, and an interface
        /// refreshes its network, which cascades to that network's logical connections.
        /// </summary>
        private void OnNetworkComponentenPositionChanged(object obj)
        {
            if (obj is Device)
            {
                Device device = (Device) obj;
                _configuratorCore.UpdateRegionForChangedPosition(device, this);

                MoveOtherSelectedDevices(device);
                return;
            }
            else if (obj is Network)
            {
                Network network = (Network) obj;
                IEnumerable<LogicalConnection> logicalConnections = NetworkHelper.GetLogicalConnections(_configuratorCore.SolutionGraph, network);
                UpdateRegionBy(logicalConnections);
                return;
            }
            else if (obj is ITransmissionMedium)
            {
                ITransmissionMedium transmissionMedium = (ITransmissionMedium)obj;
                IEnumerable<PhysicalConnection> physicalConnections = _configuratorCore.SolutionGraph.GetPhysicalConnections(transmissionMedium);
                UpdateRegionBy(physicalConnections);
                return;
            }
            else if (obj is Article)
            {
                Article article = obj as Article;
                _configuratorCore.UpdateRegionForChangedPositionArticle(article, this);
            }

            if (obj is Port)
            {
                Port port = obj as Port;

                // Ports with no connector, or whose connector has no media, do not trigger an
                // update.
                if (port.Connector == null)
                    return;

                List<ITransmissionMedium> transmissionMediums = _configuratorCore.SolutionGraph.GetTransmissionMediums(port.Connector).ToList();
                if (!transmissionMediums.Any())
                    return;

                UpdateRegionBy(transmissionMediums);
            }

            if (obj is NetworkInterface)
            {
                NetworkInterface networkInterface = (NetworkInterface) obj;

                Network network = _configuratorCore.SolutionGraph.GetNetwork(networkInterface);
                if (null == network)
                    return;

                UpdateRegionBy(new List<Network> { network });
            }
        }

        /// <summary>
        /// Layout callback after a visibility change. Devices go to the core. Networks and media
        /// refresh only their attached logical or physical connections, and only when there are
        /// any. Other types are ignored.
        /// </summary>
        private void OnNetworkComponentenVisibilityChanged(object obj)
        {
            if (obj is Device)
            {
                Device device = (Device) obj;
                _configuratorCore.UpdateRegionForVisibilityChangedDevice(device, this);
            }
            else if (obj is Network)
            {
                List<LogicalConnection> logicalConnections = NetworkHelper.GetLogicalConnections(_configuratorCore.SolutionGraph, obj as Network).ToList();
                if (logicalConnections.Any())
                    UpdateRegionBy(logicalConnections.ToList());
            }
            else if (obj is ITransmissionMedium)
            {
                List<PhysicalConnection> physicalConnections = _configuratorCore.SolutionGraph
                                                                                .GetPhysicalConnections(obj as ITransmissionMedium).ToList();

                if (physicalConnections.Any())
                    UpdateRegionBy(physicalConnections.ToList());
            }
        }

        /// <summary>
        /// Subscribed only when the configurator is Physical (see RegistCalulationMethod). Only the
        /// physical connection chooser is handled; every other info type is logged as an error.
        /// </summary>
        private void OnOpenAdditionalInfoRequested(AdditionalInfoTypes infoType, PortConnection portConnection)
        {
            switch (infoType)
            {
                case AdditionalInfoTypes.PhysicalConnectionChooser:
                {
                    // A missing port connection is logged and no dialog is shown.
                    if (portConnection == null)
                    {
                        GLog.Error(this, new NetworkConfiguratorException("no information available to display."));
                        return;
                    }

                    PhysicalConnectionChooserViewModel dialogViewModel = new PhysicalConnectionChooserViewModel(_configuratorCore,
                                                                                                                portConnection);
                    dialogViewModel.DefineManagerAreas();

                    // PositiveClosed applies the chooser to create or edit the connection;
                    // OtherClosed starts device creation instead. Any other close state changes
                    // nothing, and the dialog view model is disposed in every case that reaches
                    // the end of this block.
                    switch (_popupService.ShowModal<PhysicalConnectionChooserDialog>(dialogViewModel).ResultState)
                    {
                        case PopupCloseStates.PositiveClosed:
                            CreateOrEditConnection(dialogViewModel, portConnection);
                            break;
                        case PopupCloseStates.OtherClosed:
                            CreateDevice();
                            break;
                    }
                    
                    dialogViewModel.Dispose();
                    return;
                }
            }

            GLog.Error(this, new NetworkConfiguratorException("unknown additional info type"));
        }

        /// <summary>
        /// Opens device creation for the solution, which is cast to Project, passing the fixed
        /// "CableAndPlug" value and true to the helper.
        /// </summary>
        private void CreateDevice()
        {
            CreateDeviceCommandHelper.ExecuteCreateDeviceCommand(_configuratorCore.ProductService,
                                                                 (Project) _configuratorCore.SolutionGraph.GetSolution(),
                                                                 "CableAndPlug", string.Empty, true);
        }

        /// <summary>
        /// The port connection decides between a new and an edited connection. Any other
        /// ConnectionConfigTypes value throws ArgumentOutOfRangeException.
        /// </summary>
        private void CreateOrEditConnection(PhysicalConnectionChooserViewModel chooserViewModel, PortConnection portConnection)
        {
            switch (portConnection.ConnectionConfigTypes)
            {
                case ConnectionConfigTypes.NewConnection:
                    CreateConnection(chooserViewModel.PhysicalConnectionChooserArea.CableArea,
                                     chooserViewModel.PhysicalConnectionChooserArea.LeftPortArea,
                                     chooserViewModel.PhysicalConnectionChooserArea.RightPortArea);
                    break;
                case ConnectionConfigTypes.EditConnection:
                    EditConnection(chooserViewModel.PhysicalConnectionChooserArea.CableArea,
                                   chooserViewModel.PhysicalConnectionChooserArea.LeftPortArea,
                                   chooserViewModel.PhysicalConnectionChooserArea.RightPortArea);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Builds a reconnect command from the user's final choices. A side or the cable that was
        /// not chosen stays null in the command, and when none of the three was chosen nothing
        /// runs. The edited cable carries the existing cable as OldTransmissionMedium.
        /// </summary>
        private static void EditConnection(CableMangerViewModel cableArea, PortManagerViewModel leftPortArea, PortManagerViewModel rightPortArea)
        {
            IConnector leftConnector = leftPortArea.GetFinalSelectedConnector();
            IConnector rightConnector = rightPortArea.GetFinalSelectedConnector();
            Cable cable = cableArea.GetFinalSelectedCable();
            if (null == cable && leftConnector == null && rightConnector == null)
                return;

            ReconnectWithCableCommand reconnectCommand = new ReconnectWithCableCommand
                                                         {
                                                             LeftConnection = leftConnector == null
                                                                                  ? null
                                                                                  : CreatePhysicalConnection(leftPortArea.CurrentPort, leftConnector),
                                                             RightConnection = rightConnector == null
                                                                                   ? null
                                                                                   : CreatePhysicalConnection(rightPortArea.CurrentPort, rightConnector),
                                                             Cable = cable == null
                                                                         ? null
                                                                         : CreateCable(cable, cableArea.ExistingCable)
                                                         };

            reconnectCommand.Execute(null);
        }

        /// <summary>
        /// Pairs the new medium with the one it replaces.
        /// </summary>
        private static ConnectWithCableCommand.PhysicalConnectionMetaInfo CreateCable(ITransmissionMedium transmissionMedium
                                                                                      , ITransmissionMedium oldTransmissionMedium)
        {
            return new ConnectWithCableCommand.PhysicalConnectionMetaInfo
                   {
                       TransmissionMedium = transmissionMedium,
                       OldTransmissionMedium = oldTransmissionMedium
                   };
        }

        /// <summary>
        /// Used when editing: always sets the port and the chosen connector, with no plug-option
        /// checks.
        /// </summary>
        private static ConnectWithCableCommand.PhysicalConnectionMetaInfo CreatePhysicalConnection(Port port, IConnector connector)
        {
            return new ConnectWithCableCommand.PhysicalConnectionMetaInfo
                   {
                       Port = port,
                       Connector = connector,
                   };
        }

        /// <summary>
        /// Returns without doing anything if any of the three chooser areas is null. With an
        /// assembled cable, a fresh "Plug" connector is made for each side; otherwise each side
        /// uses the plug selected in its area.
        /// </summary>
        private void CreateConnection(CableMangerViewModel cableArea, PortManagerViewModel leftPortArea, PortManagerViewModel rightPortArea)
        {
            if (cableArea == null || leftPortArea == null || rightPortArea == null)
                return;

            ConnectWithCableCommand connectCommand = new ConnectWithCableCommand();
            connectCommand.LeftConnection = CreatePhysicalConnection(leftPortArea, cableArea.UseAssembleCable 
                                                                                       ? CreateConnector() 
                                                                                       : (IConnector)leftPortArea.SelectedPlug);
            
            connectCommand.RightConnection = CreatePhysicalConnection(rightPortArea, cableArea.UseAssembleCable 
                                                                                         ? CreateConnector() 
                                                                                         : (IConnector)rightPortArea.SelectedPlug);

            // The cable's Y position is worked out from the two ports being joined, the same way
            // stored positions are found for media loaded without one.
            connectCommand.Cable = new ConnectWithCableCommand.PhysicalConnectionMetaInfo
                                   {
                                       TransmissionMedium = cableArea.GetFinalSelectedCable(),
                                       YPosition = ConfiguratorLayoutHelper.FindTransmissionMediumYPosition(_configuratorCore.SolutionGraph, new List<Port>
                                                                                                                                             {
                                                                                                                                                 leftPortArea.CurrentPort,
                                                                                                                                                 rightPortArea.CurrentPort
                                                                                                                                             })
                                   };

            connectCommand.Execute(null);
        }

        /// <summary>
        /// Used when creating: the connector is kept only if the area chose a new plug, and the
        /// existing physical connection only if it chose an existing plug. Both can be null when
        /// neither option is set.
        /// </summary>
        private static ConnectWithCableCommand.PhysicalConnectionMetaInfo CreatePhysicalConnection(PortManagerViewModel portArea
                                                                                                    , IConnector connector)
        {
            return new ConnectWithCableCommand.PhysicalConnectionMetaInfo
                   {
                       Port = portArea.CurrentPort,
                       Connector = portArea.UseNewPlug ? connector : null,
                       PhysicalConnection = portArea.UseExistingPlug ? portArea.CurrentPhysicalConnection : null
                   };
        }

        /// <summary>
        /// Each call makes a new connector named "Plug", so the two sides of an assembled cable
        /// never share one.
        /// </summary>
        private static Connector CreateConnector() => SolutionFactory.CreateConnector("Plug");

        /// <summary>
        /// Paste does not depend on the selection, so null is passed; static because it reads no
        /// instance state.
        /// </summary>
        private static bool OnPasteCommandCanExecute()
        {
            return new PasteInNetworkConfiguratorCommand().CanExecute(null);
        }

        private void OnPasteCommandExecute()
        {
            new PasteInNetworkConfiguratorCommand().Execute(null);
            RefreshCommands();
        }

        /// <summary>
        /// Like copy and cut, a fresh command object judges the current selection.
        /// </summary>
        private bool OnRemoveCommandCanExecute()
        {
            return new RemoveFromNetworkConfiguratorCommand().CanExecute(_configuratorCore?.SelectedObjects);
        }

        private void OnRemoveCommandExecute()
        {
            new RemoveFromNetworkConfiguratorCommand().Execute(_configuratorCore?.SelectedObjects);
            RefreshCommands();
        }

        /// <summary>
        /// Deleting is refused while the selection holds a redundancy network, either chosen
        /// directly or reached as the network of a selected interface. Interfaces that belong to no
        /// network are skipped. An empty selection or a null core also disables it.
        /// </summary>
        private bool OnRemoveSelectedItemsCommandCanExecute()
        {
            if (_configuratorCore == null || !_configuratorCore.SelectedObjects.Any())
                return false;

            List<object> selectedObjects = _configuratorCore.SelectedObjects.ToList();
            if (!selectedObjects.Any())
                return false;

            List<Network> networksSelected = selectedObjects.Where(item => item is Network).Cast<Network>().ToList();
            IEnumerable<Network> networksFromSelectedInterfaces = selectedObjects.Where(item => item is NetworkInterface).Cast<NetworkInterface>()
                                                                                      .Select(networkInterface => _configuratorCore.SolutionGraph.GetNetwork(networkInterface))
                                                                                      .Where(network => null != network);
            networksSelected.AddRange(networksFromSelectedInterfaces);

            return !networksSelected.Any(network => Dc24VoltNetworkHelper.IsRedundancyNetwork(_configuratorCore.SolutionGraph, _configuratorCore.ProductService, network));
        }

        /// <summary>
        /// The selection is copied to a list first, so the lazy Where and Cast filters below read
        /// this copy even if the selection changes while the command runs. Each kind of object goes
        /// into its own property, and other types in the selection are ignored.
        /// </summary>
        private void OnRemoveSelectedItemsCommandExecute()
        {
            if (_configuratorCore == null || !_configuratorCore.SelectedObjects.Any())
                return;

            List<object> selectedObjects = _configuratorCore.SelectedObjects.ToList();
            if (!selectedObjects.Any())
                return;

            new RemoveNetworkComponentsCommand
            {
                Devices = selectedObjects.Where(item => item is Device).Cast<Device>(),
                Networks = selectedObjects.Where(item => item is Network).Cast<Network>(),
                NetworkInterfaces = selectedObjects.Where(item => item is NetworkInterface).Cast<NetworkInterface>(),
                TransmissionMediums = selectedObjects.Where(item => item is ITransmissionMedium).Cast<ITransmissionMedium>(),
                Ports = selectedObjects.Where(item => item is Port).Cast<Port>(),
                PlacementLocation = _configuratorCore.ConvertConfiguratorType()
            }.Execute(null);
        }

        /// <summary>
        /// Context-menu preselect: an item that is already selected is left alone, so
        /// right-clicking one part of a multi-selection keeps the whole selection. Otherwise it
        /// selects the item alone through the single selection command.
        /// </summary>
        private static bool OnSelectBeforContextMenuCommandCanExecute(ConfiguratorBaseViewModel selectedItem) => selectedItem != null;

        private void OnSelectBeforContextMenuCommandExecute(ConfiguratorBaseViewModel selectedItem)
        {
            if (selectedItem == null)
                return;
            if (selectedItem.IsSelected)
                return;

            SingleObjectSelectionCommand?.Execute(selectedItem);
        }

        /// <summary>
        /// Selection changes from the core only update which commands are enabled.
        /// </summary>
        private void OnSelectedObjectsChanged(IEnumerable<object> obj)
        {
            RefreshCommands();
        }

        private static bool OnSingleObjectSelectionCommandCanExecute(ConfiguratorBaseViewModel selectedItem) => selectedItem != null;

        /// <summary>
        /// Replaces the selection with one item. If its model is already in the core's selection
        /// nothing changes, which keeps a multi-selection intact when one of its members is
        /// clicked. Otherwise the marks set earlier by this class are cleared, the item is marked
        /// and the core gets a one-element selection.
        /// </summary>
        private void OnSingleObjectSelectionCommandExecute(ConfiguratorBaseViewModel selectedItem)
        {
            if (selectedItem == null || selectedItem.GetNetworkComponent() == null)
                return;
            if (_configuratorCore == null)
                return;
            if (_configuratorCore.SelectedObjects.Contains(selectedItem.GetNetworkComponent()))
                return;

            _internalSelectedObjects?.ForEach(item => item.IsSelected = false);
            selectedItem.IsSelected = true;
            _internalSelectedObjects = new List<ConfiguratorBaseViewModel> { selectedItem };

            _configuratorCore.SelectedObjects = new[] { selectedItem.GetNetworkComponent() };
        }

        /// <summary>
        /// Only device view models open a configurator; other components and null are ignored.
        /// </summary>
        private void OpenConfiguratorCommandExecute(ConfiguratorBaseViewModel viewModel)
        {
            Device device = (viewModel as DeviceViewModel)?.Device;
            if (null != device)
                _configuratorCore.OpenConfigurator(device);
        }

        /// <summary>
        /// Collects the enabled chooser entries for not-yet-placed devices, drops any whose device
        /// already has a view model, and passes the rest to ReceiveData as one item with a default
        /// insert position and offset (0, 0). When nothing is left the method returns before
        /// calling ReceiveData.
        /// </summary>
        private void PreparePlaceableDevicesForPlacement()
        {
            List<ChooserValueObject> preparedItems = CreateChooserItems().Where(item => item.IsEnabled).ToList();
            if (!preparedItems.Any())
                return;

            IEnumerable<ChooserValueObject> enabledItems = preparedItems.Where(item => NetworkComponents.OfType<DeviceViewModel>()
                                                                                                        .All(vm => vm.Device != item.Device));
            if (!enabledItems.Any())
                return;

            ReceiveData(new ReceiverData(null, default(InsertPositions), (0.0d, 0.0d), new object[] { enabledItems }));
        }

        /// <summary>
        /// Re-evaluates only copy, cut, remove and paste; the other commands are not refreshed
        /// here.
        /// </summary>
        private void RefreshCommands()
        {
            CopyCommand.RaiseCanExecuteChanged();
            CutCommand.RaiseCanExecuteChanged();
            RemoveCommand.RaiseCanExecuteChanged();
            PasteCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// For each model object, refreshes the first top-level view model that wraps it. Objects
        /// with no view model are skipped.
        /// </summary>
        public void RefreshSpecificComponents(IEnumerable<object> components)
        {
            foreach (object component in components)
            {
                NetworkComponents
                    .FirstOrDefault(vm => vm.GetNetworkComponent() == component)?.Refresh();
            }
        }

        /// <summary>
        /// The layout helper members are static and assigned with =, so they point at the most
        /// recently constructed configurator until replaced, and Dispose calls CleanPropierties on
        /// the same helper. The core events are removed again in Dispose.
        /// </summary>
        private void RegistCalulationMethod()
        {
            ConfiguratorLayoutHelper.CalculatAbsolutXPosition = GetAbsoluteXPosition;
            ConfiguratorLayoutHelper.CalculatAbsolutYPosition = GetAbsoluteYPosition;
            ConfiguratorLayoutHelper.PositionChanged = OnNetworkComponentenPositionChanged;
            ConfiguratorLayoutHelper.VisibilityChanged = OnNetworkComponentenVisibilityChanged;
            ConfiguratorLayoutHelper.CalculatWidth = OnCalculateWidth;
            ConfiguratorLayoutHelper.CalculatHeight = OnCalculateHeight;

            if(_configuratorCore.CurrentConfiguratorType == ConfiguratorTypes.Physical)
                _configuratorCore.OpenAdditionalInfoRequested += OnOpenAdditionalInfoRequested;

            _configuratorCore.SelectedObjectsChanged += OnSelectedObjectsChanged;
        }

        /// <summary>
        /// Creates every command anew. The constructor calls this before any binding can read the
        /// properties.
        /// </summary>
        public void RegistCommands()
        {
            RemoveSelectedItemsCommand = new DelayedDelegateCommand(OnRemoveSelectedItemsCommandExecute, OnRemoveSelectedItemsCommandCanExecute);

            SingleObjectSelectionCommand = new DelegateCommand<ConfiguratorBaseViewModel>(OnSingleObjectSelectionCommandExecute, OnSingleObjectSelectionCommandCanExecute);

            MultiObjectSelectionCommand = new DelayedDelegateCommand<ConfiguratorBaseViewModel>(OnMultiObjectSelectionCommandExecute, OnMultiObjectSelectionCommandCanExecute);

            SelectBeforeContextMenuCommand = new DelayedDelegateCommand<ConfiguratorBaseViewModel>(OnSelectBeforContextMenuCommandExecute, OnSelectBeforContextMenuCommandCanExecute);

            CreateUnconnectedPowerSupplyCommand
                = new DelayedDelegateCommand(OnCreateUnconnectedPowerSupplyCommandExecute, OnCreateUnconnectedPowerSupplyCommandCanExecute);

            ConfirmPositionChangedCommand = new DelegateCommand(OnConfirmPositionChangedExecute);

            MouseSelectorChangedCommand = new DelegateCommand<object>(OnMouseSelectorChangedCommandExecute);

            GraficExportCommand = new DelayedDelegateCommand(OnGraficExportCommandExecute, OnGraficExportCommandCanExecute);

            PasteCommand = new DelayedDelegateCommand(OnPasteCommandExecute, OnPasteCommandCanExecute);

            CutCommand = new DelayedDelegateCommand(OnCutCommandExecute, OnCutCommandCanExecute);

            CopyCommand = new DelayedDelegateCommand(OnCopyCommandExecute, OnCopyCommandCanExecute);

            RemoveCommand = new DelayedDelegateCommand(OnRemoveCommandExecute, OnRemoveCommandCanExecute);

            OpenConfiguratorCommand = new DelegateCommand<ConfiguratorBaseViewModel>(OpenConfiguratorCommandExecute);
        }

        /// <summary>
        /// Sets the listed command properties to null during Dispose.
        /// </summary>
        public void UnregistCommands()
        {
            RemoveSelectedItemsCommand = null;
            SelectBeforeContextMenuCommand = null;
            SingleObjectSelectionCommand = null;
            MultiObjectSelectionCommand = null;
            CreateUnconnectedPowerSupplyCommand = null;
            ConfirmPositionChangedCommand = null;
            MouseSelectorChangedCommand = null;
            GraficExportCommand = null;
            OpenConfiguratorCommand = null;
        }

        /// <summary>
        /// Syncs device view models with the graph. A device that exists in the graph and is placed
        /// is refreshed, or added when it has no view model yet. A device that no longer exists or
        /// is not placed has its view model disposed and removed. updateGrafic is passed on to the
        /// device refresh.
        /// </summary>
        public void UpdateRegionBy(IEnumerable<Device> devices, bool updateGrafic)
        {
            foreach (Device device in devices)
            {
                ConfiguratorBaseViewModel networkInterfaceViewModel = NetworkComponents.FirstOrDefault(viewModel => viewModel.GetNetworkComponent() as Device == device);
                bool placementState = _configuratorCore.GetNetworkProperties(device).IsPlaced;
                bool deviceIsOnDiagram = _configuratorCore.SolutionGraph.Exists(device);

                if (networkInterfaceViewModel != null)
                {
                    if (deviceIsOnDiagram && placementState)
                        (networkInterfaceViewModel as DeviceViewModel)?.Refresh(updateGrafic);
                    else
                    {
                        networkInterfaceViewModel.Dispose();
                        NetworkComponents.Remove(networkInterfaceViewModel);
                    }
                }
                else if (deviceIsOnDiagram && placementState)
                    NetworkComponents.Add(new DeviceViewModel(_configuratorCore.ChangeTracking, _configuratorCore.SolutionGraph, device, _configuratorCore));
            }
        }

        public void UpdateRegionBy(IEnumerable<IConnector> connectors)
        {
        }

        /// <summary>
        /// Same add, refresh or remove sync for media. A refreshed medium also refreshes its
        /// physical connections, which in turn refresh their ports.
        /// </summary>
        public void UpdateRegionBy(IEnumerable<ITransmissionMedium> transmissionMediums)
        {
            foreach (ITransmissionMedium transmissionMedium in transmissionMediums)
            {
                TransmissionMediumViewModel transmissionMediumViewModel = NetworkComponents.FirstOrDefault(viewModel => viewModel.GetNetworkComponent() == transmissionMedium) as TransmissionMediumViewModel;
                bool transmissionMediumExist = _configuratorCore.SolutionGraph.Exists(node => node == transmissionMedium as Identifiable);

                if (transmissionMediumViewModel != null)
                {
                    if (transmissionMediumExist)
                    {
                        transmissionMediumViewModel.Refresh();
                        UpdateRegionBy(_configuratorCore.SolutionGraph.GetPhysicalConnections(transmissionMedium));
                    }
                    else
                    {
                        transmissionMediumViewModel.Dispose();
                        NetworkComponents.Remove(transmissionMediumViewModel);
                    }
                }
                else if (transmissionMediumExist)
                {
                    NetworkComponents.Add(new TransmissionMediumViewModel(transmissionMedium, _configuratorCore));
                }
            }
        }

        /// <summary>
        /// Syncs logical connections. newCreated is set whenever the view model is added or
        /// removed, not only on creation; then the connection's network and interface are passed to
        /// the matching overloads if they still exist in the graph. A plain refresh does not
        /// cascade, which keeps the network and logical connection overloads from calling each
        /// other in a loop.
        /// </summary>
        public void UpdateRegionBy(IEnumerable<LogicalConnection> logicalConnections)
        {
            foreach (LogicalConnection logicalConnection in logicalConnections)
            {
                LogicalConnectionViewModel logicalConnectionViewModel
                    = NetworkComponents.FirstOrDefault(viewModel => viewModel.GetNetworkComponent() as LogicalConnection == logicalConnection) as LogicalConnectionViewModel;
                bool logicalConnectionExist = _configuratorCore.SolutionGraph.Exists(logicalConnection);
                bool newCreated = false;

                if (logicalConnectionViewModel != null)
                {
                    if (logicalConnectionExist)
                    {
                        logicalConnectionViewModel.Refresh();
                    }
                    else
                    {
                        logicalConnectionViewModel.Dispose();
                        NetworkComponents.Remove(logicalConnectionViewModel);
                        newCreated = true;
                    }
                }
                else if (logicalConnectionExist)
                {
                    NetworkComponents.Add(new LogicalConnectionViewModel(logicalConnection, _configuratorCore));
                    newCreated = true;
                }

                if (newCreated)
                {
                    if (_configuratorCore.SolutionGraph.Exists(logicalConnection.Network))
                       UpdateRegionBy(new[] {logicalConnection.Network});

                    if (_configuratorCore.SolutionGraph.Exists(logicalConnection.NetworkInterface))
                        UpdateRegionBy(new[] {logicalConnection.NetworkInterface});
                }
            }
        }

        /// <summary>
        /// Syncs networks. A refreshed network also syncs its logical connections. A removed
        /// network is also taken out of the core's selection, so no deleted network stays selected.
        /// </summary>
        public void UpdateRegionBy(IEnumerable<Network> networks)
        {
            foreach (Network network in networks)
            {
                NetworkViewModel networkViewModel = NetworkComponents.FirstOrDefault(viewModel => viewModel.GetNetworkComponent() as Network == network) as NetworkViewModel;
                bool networkExist = _configuratorCore.SolutionGraph.Exists(network);

                if (networkViewModel != null)
                {
                    if (networkExist)
                    {
                        networkViewModel.Refresh();
                        UpdateRegionBy(NetworkHelper.GetLogicalConnections(_configuratorCore.SolutionGraph, network));
                    }
                    else
                    {
                        networkViewModel.Dispose();
                        NetworkComponents.Remove(networkViewModel);
                        _configuratorCore.RemoveSelectedIdentifiable(network);
                    }
                }
                else if (networkExist)
                    NetworkComponents.Add(new NetworkViewModel(network, _configuratorCore));
            }
        }

        /// <summary>
        /// Refreshes the interface or port view model that wraps each element, searching device by
        /// device and stopping at the first match. Elements held by no device are skipped.
        /// </summary>
        public void UpdateRegionBy(IEnumerable<GraphElement> networkComponents)
        {
            foreach (GraphElement networkComponent in networkComponents)
            {
                foreach (DeviceViewModel deviceViewModel in NetworkComponents.OfType<DeviceViewModel>())
                {
                    ConfiguratorBaseViewModel childViewModel = deviceViewModel.NetworkComponents.FirstOrDefault(
                                                                   viewModel =>
                                                                       (viewModel is NetworkInterfaceViewModel && ((NetworkInterfaceViewModel) viewModel).NetworkInterface == networkComponent)
                                                                       || (viewModel is PortViewModel && ((PortViewModel) viewModel).Port == networkComponent)
                                                               );

                    if (childViewModel != null)
                    {
                        childViewModel.Refresh();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Syncs physical connections. A refreshed connection also refreshes its port. When a
        /// connection is added or removed, its medium and source are passed on if they still exist
        /// in the graph; the source must be a NetworkInterface or an IConnector, and any other type
        /// throws.
        /// </summary>
        public void UpdateRegionBy(IEnumerable<PhysicalConnection> physicalConnections)
        {
            foreach (PhysicalConnection physicalConnection in physicalConnections)
            {
                PhysicalConnectionViewModel physicalConnectionViewModel = NetworkComponents.FirstOrDefault(viewModel => viewModel.GetNetworkComponent() as PhysicalConnection == physicalConnection) as PhysicalConnectionViewModel;
                bool physicalConnectionExist = _configuratorCore.SolutionGraph.Exists(physicalConnection);
                bool newCreated = false;

                if (physicalConnectionViewModel != null)
                {
                    if (physicalConnectionExist)
                    {
                        physicalConnectionViewModel.Refresh();

                        Port port = NetworkHelper.GetPort(_configuratorCore.SolutionGraph, physicalConnection);
                        UpdateRegionBy(new GraphElement[] { port });
                    }
                    else
                    {
                        physicalConnectionViewModel.Dispose();
                        NetworkComponents.Remove(physicalConnectionViewModel);
                        newCreated = true;
                    }
                }
                else if (physicalConnectionExist)
                {
                    NetworkComponents.Add(new PhysicalConnectionViewModel(physicalConnection, _configuratorCore));
                    newCreated = true;
                }

                if (newCreated)
                {
                    if (_configuratorCore.SolutionGraph.Exists(n => n as ITransmissionMedium == physicalConnection.TransmissionMedium))
                        UpdateRegionBy(new[] { physicalConnection.TransmissionMedium });

                    if (_configuratorCore.SolutionGraph.Exists(n => n == physicalConnection.Source as Identifiable))
                    {
                        if (physicalConnection.Source is NetworkInterface)
                            UpdateRegionBy(new[] { physicalConnection.Source as NetworkInterface });
                        else if (physicalConnection.Source is IConnector)
                            UpdateRegionBy(new[] { physicalConnection.Source as IConnector });
                        else
                            throw new NetworkConfiguratorException("Unknown connection source.");
                    }
                }
            }
        }

        /// <summary>
        /// Accepts only data whose first item is a Tuple of an Identifiable and a string, where the
        /// Identifiable is a Device or a Project and the string is exactly "Library". Null data,
        /// null Datas or an empty list give false.
        /// </summary>
        public bool CanReceiveData(ReceiverData data)
        {
            return data?.Datas?.FirstOrDefault() is Tuple<Identifiable, string> item && item.Item1 is Device or Project && item.Item2 == "Library";
        }

        /// <summary>
        /// Creates the dropped library item in the module selected in the current application
        /// state, then shows the network configurator for that module. The drop position is in
        /// screen units and is divided by the zoom factor to get canvas units: a drop at (300, 150)
        /// with zoom 1.5 becomes (200, 100).
        /// </summary>
        public void ReceiveData(ReceiverData data)
        {
            if (!CanReceiveData(data))
                return;

            string selectedModule = (((ServiceLocator.Current.GetInstance<IStateMachineClientApplication>().GetCurrentState() as ModuleInProjectSelectedState))?.AppModule);
            Tuple<Identifiable, string> dataTuple = (Tuple<Identifiable, string>) (data.Datas.First());

            new LibraryCreateInNetworkConfiguratorCommand
            {
                InsertPosition = (data.Position.Item1 / ZoomFactor, data.Position.Item2 / ZoomFactor),
                Module = selectedModule,
            }.Execute(dataTuple.Item1);

            new ShowNetworkConfiguratorCommand().Execute(selectedModule);
        }

        /// <summary>
        /// Chooses which coordinate the private GetAbsoluteYPosition overload returns.
        /// </summary>
        private enum CoordinateAxes
        {
            X,
            Y,
        }
    }
}
