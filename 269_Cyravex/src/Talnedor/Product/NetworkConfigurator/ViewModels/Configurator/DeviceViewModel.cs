/*
 * Wraps one Device for the network configurator canvas. The constructor subscribes to the
 * change-tracking manager and to the device's ObjectChanged event, reads the device's placement,
 * creates the commands, builds the graphic with child view models for its interfaces and ports,
 * and then fills the IO-controller list. Refresh repeats the placement, graphic and controller
 * steps on demand, and Dispose undoes both subscriptions and disposes the child view models.
 * Picking an entry in CurrentIoController executes an UpdateConnectionCommand. Assignments made
 * while IoControllers is raising its change notification are dropped, so swapping the list does
 * not by itself issue a command.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Talnedor.Product.NetworkConfigurator.Views.Commands;
using Cyravex.Windows.Controls.PropertyGrid;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Configurator
{
    public class DeviceViewModel : ConfiguratorBaseViewModel, IObserver
    {
        /// <summary>
        /// Added to both X and Y of every interface and port area in SetGraphic, which shifts the
        /// child inward; width and height are taken unchanged from the area size.
        /// </summary>
        private const double NetworkComponentMargin = 2.5;

        /// <summary>
        /// The manager on this service has this instance attached in the constructor and detached
        /// in Dispose; each notification only re-evaluates ConnectConsumersCommand.
        /// </summary>
        private readonly IChangeTrackingService _changeTracking;

        private readonly ISolutionGraph _solutionGraph;

        private IoControllerViewModel _currentIoController;

        private IGraphicPresenterArea _graphicPresenter;

        /// <summary>
        /// True only inside the IoControllers setter; while it is set, the CurrentIoController
        /// setter returns before storing the value or executing any command.
        /// </summary>
        private bool _ignoreCurrentIoControllerChange;

        private List<IoControllerViewModel> _ioControllers;

        private bool _isIoControllerEnabled;

        private IEnumerable<ConfiguratorBaseViewModel> _networkComponents;

        private bool _visibility;

        public DeviceViewModel(IChangeTrackingService changeTracking, ISolutionGraph solutionGraph, Device device, ConfiguratorCore configuratorCore)
            : base(configuratorCore)
        {
            _changeTracking = changeTracking;
            _solutionGraph = solutionGraph;
            // Registers this as an observer so that ObserverSubjectUpdated is called; Dispose must
            // detach it again.
            _changeTracking.Manager.Attach(this);

            Device = device;
            // Any change on the device re-raises ErrorStatus and ErrorText; the handler is removed
            // in Dispose before Device is cleared.
            Device.ObjectChanged += OnDeviceChanged;

            
            // Runs before RegistCommands, so its null-conditional RaiseCanExecuteChanged calls
            // find no commands yet; this call only sets X, Y and Visibility.
            RefreshNetworkingProperties();
            RegistCommands();
            

            // These flags are set only after the first RefreshNetworkingProperties;
            // UpdateVisibility checks NotifyVisibilityChanged before it raises the layout
            // callback.
            NotifyPositionChanged = true;
            NotifyVisibilityChanged = true;

            SetGraphic();
            // _currentIoController starts as null, so assigning a non-null entry here already
            // executes an UpdateConnectionCommand. For a device that is not an IO device, that
            // command carries NewController null.
            UpdateIoController();
        }

        #region Properties

        public DelegateCommand ConfigurDeviceCommand { get; private set; }

        public AutoConnectCommand ConnectConsumersCommand { get; private set; }

        /// <summary>
        /// Parameter for connect all networks
        /// </summary>
        public AutoConnectCommandParameter AllParameter => CreateConnectCommandParameterFor(ConnectModes.All);

        /// <summary>
        /// Parameter for connect only the Dc24volt 1L+ network
        /// </summary>
        public AutoConnectCommandParameter Dc24Volt1LParameter => CreateConnectCommandParameterFor(ConnectModes.Dc24Volt1L);

        /// <summary>
        /// Parameter for connect only the Dc24volt 2L+ network
        /// </summary>
        public AutoConnectCommandParameter Dc24Volt2LParameter => CreateConnectCommandParameterFor(ConnectModes.Dc24Volt2L);

        /// <summary>
        /// Each read of AllParameter, Dc24Volt1LParameter or Dc24Volt2LParameter builds a new
        /// parameter from the current Device and graph.
        /// </summary>
        private AutoConnectCommandParameter CreateConnectCommandParameterFor(ConnectModes mode)
        {
            return new AutoConnectCommandParameter(Device, _solutionGraph, mode);
        }

        public IoControllerViewModel CurrentIoController
        {
            get { return _currentIoController; }
            set
            {
                if (_ignoreCurrentIoControllerChange)
                {
                    return;
                }

                // The comparison is by reference. UpdateIoController creates new entry instances
                // on every run, so re-selecting the same controller after a refresh still passes
                // this check and executes the command again.
                if (_currentIoController == value)
                {
                    return;
                }

                _currentIoController = value;
                RaisePropertyChanged("CurrentIoController");

                // trigger UpdateConnectionCommand to change io controller  
                new UpdateConnectionCommand
                {
                    // NewController is null both when value is null and when value is the "not
                    // assigned" entry, whose Device is null.
                    IoDevice = Device,
                    NewController = value?.Device
                }.Execute(null);
            }
        }

        public Device Device { get; private set; }

        /// <summary>
        /// Null when the solution graph has no parent for the device; DeviceName then shows only
        /// the device name.
        /// </summary>
        public string DeviceGroupName => _solutionGraph.GetParent(Device)?.Name;

        /// <summary>
        /// Name of the device
        /// </summary>
        public string DeviceName => !string.IsNullOrEmpty(DeviceGroupName) ? Device.Name + " (" + DeviceGroupName + ")" : Device.Name;

        /// <summary>
        /// Size of the device
        /// </summary>
        public (double width, double height) DeviceSize
        {
            get
            {
                // Unlike RefreshNetworkingProperties, this getter does not check Device for null.
                var nwProps = ConfiguratorCore.GetNetworkProperties(this.Device);
                (double width, double height) size = new(0d, 0d);

                // A size is produced only when both dimensions are set; otherwise (0, 0) is
                // returned. For example, 120 by 200 gives (100, 140).
                if (nwProps.Width.HasValue && nwProps.Height.HasValue)
                {
                    size.width = nwProps.Width.Value - 20d;
                    size.height = nwProps.Height.Value - 60d;
                }

                return size;
            }
        }

        public string DeviceType => Device.DeviceTypeId;

        /// <summary>
        /// The error text for the error status to show to the user.
        /// </summary>
        public string ErrorStatus => Device.GetProperty("Dc24VoltNetworkErrorStatus") as string;

        /// <summary>
        /// Re-raised with ErrorStatus on every device change.
        /// </summary>
        public string ErrorText => Dc24VoltNetworkHelper.GetDc24VoltNetworkErrorText(Device);

        public IGraphicPresenterArea GraphicPresenter
        {
            get { return _graphicPresenter; }
            set
            {
                _graphicPresenter = value;
                RaisePropertyChanged("GraphicPresenter");
            }
        }

        public List<IoControllerViewModel> IoControllers
        {
            get { return _ioControllers; }
            set
            {
                // Raising IoControllers can make a bound selector write CurrentIoController; the
                // flag makes the setter drop such writes until the new list is in place.
                _ignoreCurrentIoControllerChange = true;
                _ioControllers = value;
                RaisePropertyChanged("IoControllers");
                _ignoreCurrentIoControllerChange = false;
            }
        }

        /// <summary>
        /// Is the current configurator mode the dc24volt configurator?
        /// </summary>
        public bool IsDc24VoltConfigurator => ConfiguratorCore.CurrentConfiguratorType == ConfiguratorTypes.Dc24Volt;

        /// <summary>
        /// Normally, a user can't configure a locked device, but it`s possible to set the Dc-24V-U_L+ or Dc-24V-U_2+ connections.
        /// This property tells if the device is fully configurable or not.
        /// </summary>
        public bool IsDeviceLocked => IdentifiableHelper.IsCurrentItemLocked(Device);

        /// <summary>
        /// Checks if the device is a fail safe device
        /// </summary>
        public bool IsFailSafe => Device["Failsafe"].IsTruthy();

        /// <summary>
        /// Private, so it raises only the two public properties that depend on it.
        /// </summary>
        private bool IsIoControllerEnabled
        {
            get { return _isIoControllerEnabled; }
            set
            {
                _isIoControllerEnabled = value;
                RaisePropertyChanged("IsIoControllerVisible");
                RaisePropertyChanged("IsIoControllerHidden");
            }
        }

        /// <summary>
        /// Both this and IsIoControllerVisible are false unless the configurator type is All; under
        /// All, exactly one of them is true.
        /// </summary>
        public bool IsIoControllerHidden => ConfiguratorCore.CurrentConfiguratorType == ConfiguratorTypes.All && !IsIoControllerEnabled;

        public bool IsIoControllerVisible => ConfiguratorCore.CurrentConfiguratorType == ConfiguratorTypes.All && IsIoControllerEnabled;

        /// <summary>
        /// Set of all network components which are needed to network the device
        /// </summary>
        public IEnumerable<ConfiguratorBaseViewModel> NetworkComponents
        {
            get { return _networkComponents; }
            set
            {
                _networkComponents = value;
                RaisePropertyChanged("NetworkComponents");
            }
        }
        
        /// <summary>
        /// True when the device type id is in the power-supply type list.
        /// </summary>
        public bool IsDc24VPowerSupply => Business.SelectionTool.Model.DeviceTypes.PowerSupplies.All.Contains(DeviceType);

        public DelegateCommand TiaPortalOpennessExportCommand { get; private set; }

        /// <summary>
        /// Should this be visible?
        /// </summary>
        public override bool Visibility
        {
            get { return _visibility; }
            protected internal set
            {
                _visibility = value;
                RaisePropertyChanged("Visibility");
            }
        }

        #endregion

        #region Public methods

        public override void Dispose()
        {
            // Detach comes first so that no observer callback reaches this instance while it is
            // being torn down.
            _changeTracking.Manager.Detach(this);

            // NetworkComponents is assigned by SetGraphic in the constructor and is not
            // null-checked here.
            foreach (var networkComponent in NetworkComponents)
            {
                networkComponent.Dispose();
            }


            if (null != Device)
            {
                Device.ObjectChanged -= OnDeviceChanged;
            }

            // Once Device is null, RefreshNetworkingProperties returns early, but most getters
            // that read Device would fail.
            Device = null;

            base.Dispose();
        }

        public override object GetNetworkComponent()
        {
            return Device;
        }

        /// <summary>
        /// Observers have been notified about a change. Depending on the context of this observer, they can now update 
        /// their view or view model or take any other action.
        /// </summary>
        /// <param name="sender">The subject that notified all observers. Can act as a payload with the subject's state.</param>
        /// <param name="arg">additional arguments</param>
        public void ObserverSubjectUpdated(object sender, object arg)
        {
            // Null-conditional, because UnregistCommands sets the command to null.
            ConnectConsumersCommand?.RaiseCanExecuteChanged();
        }

        private bool OnConfigurDeviceCommandCanExecute()
        {
            // get configurator plugin
            var moduleName = ServiceLocator.Current.GetInstance<IProductApplicationService>().GetModule("Configurator", this.Device, ConfiguratorCore.SolutionGraph);

            // if a configurator for the type is not found return false
            return  !string.IsNullOrEmpty(moduleName);
        }

        private void OnConfigurDeviceCommandExecute()
        {
            new ConfigureDeviceCommand { Device = Device }.Execute(null);
        }


        private void OnDeviceChanged(object sender, ObjectChangedEventArgs e)
        {
            RaisePropertyChanged("ErrorStatus");
            RaisePropertyChanged("ErrorText");
        }

        public override void OnSelectedObjectsChanged(IEnumerable<object> selectedObjects)
        {
            // The argument is ignored, and the shared selection on ConfiguratorCore is read
            // instead. IsSelected is set to true only if it is not already true, but false is
            // assigned unconditionally.
            if (this.ConfiguratorCore.SelectedObjects.OfType<Device>().Contains(this.Device))
            {
                if (!this.IsSelected)
                {
                    this.IsSelected = true;
                }
            }
            else
            {
                this.IsSelected = false;
            }
        }

        private static bool OnTiaPortalOpennessExportCommandCanExecute()
        {
            // Static and stateless: a new command instance answers each query and each execution.
            return new TiaPortalOpennessExportCommand().CanExecute(null);
        }

        private static void OnTiaPortalOpennessExportCommandExecute()
        {
            new TiaPortalOpennessExportCommand().Execute(null);
        }

        /// <summary>
        /// Refreshes the device view model
        /// </summary>
        public override void Refresh()
        {
            Refresh(true);
        }
        /// <summary>
        /// Refreshes the device view model
        /// </summary>
        /// <param name="updateGrafic"> Sets if the graphic should refresh. (If the device moves this can be set to false)</param>
        public void Refresh(Boolean updateGrafic)
        {
            RaisePropertyChanged("DeviceName");
            RaisePropertyChanged("DeviceType");
            RaisePropertyChanged("IsDc24VPowerSupply");
            RaisePropertyChanged("Visibility");
            RaisePropertyChanged("IsFailSafe");
            // Not null-guarded, so Refresh expects RegistCommands to have run and UnregistCommands
            // not to have run since.
            this.ConnectConsumersCommand.RaiseCanExecuteChanged();
            RefreshNetworkingProperties();
            // With false, the existing graphic and child view models are kept, and only the
            // placement, notifications and controller list are refreshed.
            if (updateGrafic)
            {
                SetGraphic();
                // Position notifications go to the children that SetGraphic has just built.
                UpdateNetworkComponentPositions();
            }
            // Rebuilds the controller entries each time, which can execute UpdateConnectionCommand
            // through the CurrentIoController setter.
            UpdateIoController();
        }
        /// <summary>
        /// Informs all viewmodels about a nedd to refresh the networking properties
        /// </summary>
        public sealed override void RefreshNetworkingProperties()
        {
            if (null == Device)
            {
                return;
            }

            var nwProperties = ConfiguratorCore.GetNetworkProperties(Device);

            // A missing coordinate becomes 0.
            X = nwProperties.X.GetValueOrDefault();
            Y = nwProperties.Y.GetValueOrDefault();

            UpdateVisibility(nwProperties);

            // Null-conditional because these commands do not yet exist on the constructor's first
            // call.
            this.TiaPortalOpennessExportCommand?.RaiseCanExecuteChanged();
            this.ConfigurDeviceCommand?.RaiseCanExecuteChanged();
        }

        public sealed override void RegistCommands()
        {
            ConfigurDeviceCommand = new DelegateCommand(OnConfigurDeviceCommandExecute, OnConfigurDeviceCommandCanExecute);
            TiaPortalOpennessExportCommand = new DelegateCommand(OnTiaPortalOpennessExportCommandExecute, OnTiaPortalOpennessExportCommandCanExecute);
            ConnectConsumersCommand = new AutoConnectCommand(ConfiguratorCore.ProductService);
        }

        /// <summary>
        /// Creates the graphic for this device
        /// </summary>
        private void SetGraphic()
        {
            //set graphic
            var graphicMetaInfos = new GraphicMetaInfos(ConfiguratorCore.SolutionGraph, ConfiguratorCore.ProductService, ConfiguratorCore.ImageType);

            // Passed as a fallback identifier alongside the graph, product service and image type.
            graphicMetaInfos.FallbackIdentifier = Device.DeviceTypeId;
            GraphicPresenter = GraphicPresenterFactory.GetGraphicPresenter(Device, graphicMetaInfos);
            // Each area's identifiable is tested as a NetworkInterface and then as a Port; an area
            // that is neither produces no child view model.
            var allAreas = GraphicPresenter.GetNetworkComponents().ToList();

            var networkComponents = new List<ConfiguratorBaseViewModel>();

            foreach (var overlay in allAreas)
            {
                var networkComponent = overlay.GetIdentifiable();

                var nwInterface = networkComponent as NetworkInterface;
                if (null != nwInterface)
                {
                    // Flagged only when the property's string form is exactly "True"; a missing
                    // property gives false.
                    var isBlockedByRedundancy = nwInterface.GetProperty("IsBlockedByRedundancy")?.ToString() is "True";
                    var networkInterfaceViewModel = new NetworkInterfaceViewModel(nwInterface, overlay, ConfiguratorCore)
                    {
                        X = overlay.AreaPosition.Item1 + NetworkComponentMargin,
                        Y = overlay.AreaPosition.Item2 + NetworkComponentMargin,
                        Width = overlay.AreaSize.Item1,
                        Height = overlay.AreaSize.Item2,
                        IsBlockedByRedundancy = isBlockedByRedundancy
                    };
                    networkComponents.Add(networkInterfaceViewModel);
                }

                var port = networkComponent as Port;
                if (null != port)
                {
                    var portViewModel = new PortViewModel(port, overlay, ConfiguratorCore)
                    {
                        X = overlay.AreaPosition.Item1 + NetworkComponentMargin,
                        Y = overlay.AreaPosition.Item2 + NetworkComponentMargin,
                        Width = overlay.AreaSize.Item1,
                        Height = overlay.AreaSize.Item2
                    };
                    networkComponents.Add(portViewModel);
                }
            }

            // Replaces the whole child list and raises NetworkComponents.
            NetworkComponents = networkComponents;
        }

        public override void UnregistCommands()
        {
            // Only drops the references; Refresh and RefreshNetworkingProperties reach these
            // through ConnectConsumersCommand and the null-conditional calls.
            ConfigurDeviceCommand = null;
            TiaPortalOpennessExportCommand = null;
            ConnectConsumersCommand = null;
        }
        #endregion

        #region Private methods

        // Update the IO device controller view model
        private void UpdateIoController()
        {
            // A device that is not an IO device gets a one-entry list holding the "not assigned"
            // entry. That entry is selected, and the selector is marked as disabled.
            if (!IoControllerHelper.IsIoDevice(ConfiguratorCore.SolutionGraph, ConfiguratorCore.ProductService, Device))
            {
                IsIoControllerEnabled = false;
                IoControllers = new List<IoControllerViewModel> { new IoControllerViewModel(ConfiguratorCore.LocaleText, null) };
                CurrentIoController = IoControllers.First();
                return;
            }

            IsIoControllerEnabled = true;
            // The "not assigned" entry is always first, followed by one entry per possible
            // controller in the helper's order.
            var ioControllers = new List<IoControllerViewModel> { new IoControllerViewModel(ConfiguratorCore.LocaleText, null) };
            var possibleIoControllers = IoControllerHelper.GetPossibleIoControllers(ConfiguratorCore.SolutionGraph, ConfiguratorCore.ProductService, Device);
            ioControllers.AddRange(possibleIoControllers.Select(controller => new IoControllerViewModel(ConfiguratorCore.LocaleText, controller)));
            IoControllers = ioControllers;

            var currentController = IoControllerHelper.GetCurrentIoController(ConfiguratorCore.SolutionGraph, ConfiguratorCore.ProductService, Device);
            // Entries are matched by Device reference, so a null current controller selects the
            // "not assigned" entry. If the current controller is not among the possible ones, the
            // result is null, and the setter then executes the command with NewController null.
            CurrentIoController = IoControllers.FirstOrDefault(viewModel => viewModel.Device == currentController);
        }

        private void UpdateNetworkComponentPositions()
        {
            foreach (var networkComponent in NetworkComponents)
            {
                networkComponent.RaisePositionChange();
            }
        }

        private void UpdateVisibility(NetworkPlacement networkProperties)
        {
            // A missing Visibility counts as hidden.
            var visible = networkProperties.Visibility.HasValue && networkProperties.Visibility.Value;
            // Returning early means the layout callback fires only when the visibility actually
            // changes.
            if (this.Visibility == visible)
            {
                return;
            }

            this.Visibility = visible;
            if (ConfiguratorLayoutHelper.VisibilityChanged != null && NotifyVisibilityChanged)
            {
                ConfiguratorLayoutHelper.VisibilityChanged(this.Device);
            }
        }

        #endregion
    }
}
