/*
 * Shows one Network on the configurator canvas as a horizontal bar whose X, Width and Y come from
 * the network's logical connections and its stored vertical position. It also tracks the bar's
 * visibility and selection, and offers commands to confirm a moved position, remove the network,
 * add a connected power supply or AS-i slave, and export. The constructor sets Network and runs
 * RefreshNetworkingProperties before RegistCommands, so that first refresh finds every command
 * null and skips it through the null-conditional calls. Later Refresh calls redo the layout and
 * re-evaluate the commands. Dropping a NetworkInterfaceViewModel on the bar becomes a
 * ConnectWithNetworkCommand through IDataReceiver, and Ethernet networks also hold one
 * ProfinetIoSystemViewModel per connection found by IoControllerHelper.
 */
using Cyravex.Talnedor.Product.NetworkConfigurator.Views.Popups;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Helper;
using static Cyravex.Base.SelectionTool.GlobalConstants;
using Cyravex.Base.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Popups;
using Cyravex.Windows.DragAndDrop;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Configurator
{
    public class NetworkViewModel : ConfiguratorBaseViewModel, IDataReceiver
    {
        #region Fields

        /// <summary>
        /// Replaced as a whole by RefreshProfinetIoSystems outside of dragging, and set to null by
        /// Dispose.
        /// </summary>
        private ObservableCollection<ProfinetIoSystemViewModel> _profinetIoSystems;
        private bool _visibility;

        #endregion Fields

        #region private Methods

        /// <summary>
        /// Dispose sets Network to null, so from then on this command is disabled.
        /// </summary>
        private bool OnConfirmPositionChangedCanExecute()
        {
            return null != Network;
        }

        /// <summary>
        /// Only the vertical position is sent, in a single tuple for this network; X is always
        /// recomputed from the connections in CalculateNetworkXDimension.
        /// </summary>
        private void OnConfirmPositionChangedExecute()
        {
            if (null == Network)
                return;

            new NetworkingPositionChangedCommand
            {
                PositionTuples = { new NetworkingPositionChangedCommand.PositionTuple
                {
                    NetworkComponent = Network,
                    Y = Y
                } }
            }.Execute(null);
        }

        private bool OnCreateConnectedAsiSlaveCommandCanExecute()
        {
            return Network.NetworkType == "AsInterface";
        }

        private void OnCreateConnectedAsiSlaveCommandExecute()
        {
            // The condition is checked again because Execute can be called without a prior
            // CanExecute.
            if (!OnCreateConnectedAsiSlaveCommandCanExecute())
                return;

            AsiChooserPopupViewModel popupViewModel = new AsiChooserPopupViewModel(ConfiguratorCore, Network);
            // When the core has no PopupService, the popup model is built but nothing is shown.
            ConfiguratorCore.PopupService?.ShowModal<AsiChooserPopup>(popupViewModel);
        }

        private bool OnCreateConnectedPowerSupplyCanExecute()
        {
            if (Network == null)
                return false;

            return Dc24VoltConfiguratorHelper.CanCreateConnectedPowerSupply(ConfiguratorCore, Network);
        }

        private void OnCreateConnectedPowerSupplyExecute()
        {
            Dc24VoltConfiguratorHelper.CreateConnectedPowerSupply(ConfiguratorCore, Network);
        }

        private bool OnRemoveNetworkCommandCanExecute()
        {
            if (Network == null)
                return false;

            // Removal also needs the bar to be visible, and is refused for a network that
            // Dc24VoltNetworkHelper reports as a redundancy network.
            return Visibility && !Dc24VoltNetworkHelper.IsRedundancyNetwork(ConfiguratorCore.SolutionGraph, ConfiguratorCore.ProductService, Network);
        }

        private void OnRemoveNetworkCommandExecute()
        {
           RemoveNetwork();
        }

        /// <summary>
        /// Static and independent of this network: each call builds a new export command and asks
        /// it.
        /// </summary>
        private static bool OnTiaPortalOpennessExportCommandCanExecute()
        {
            return new TiaPortalOpennessExportCommand().CanExecute(null);
        }

        private static void OnTiaPortalOpennessExportCommandExecute()
        {
            new TiaPortalOpennessExportCommand().Execute(null);
        }

        /// <summary>
        /// Visibility is written only when the network's flag differs, so
        /// ConfiguratorLayoutHelper.VisibilityChanged fires once per real change, and only while
        /// NotifyVisibilityChanged is set.
        /// </summary>
        private void UpdateVisibility()
        {
            if (Visibility == Network.NetworkingVisibility)
                return;

            Visibility = Network.NetworkingVisibility;

            if (ConfiguratorLayoutHelper.VisibilityChanged != null && NotifyVisibilityChanged)
                ConfiguratorLayoutHelper.VisibilityChanged(Network);
        }

        #endregion private Methods

        #region public Methods

        /// <summary>
        /// After Network is cleared, RefreshNetworkingProperties returns at once and every
        /// CanExecute that checks Network returns false.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            Network = null;
            _profinetIoSystems = null;
        }

        public override object GetNetworkComponent()
        {
            return Network;
        }

        /// <summary>
        /// Wraps this single network in a RemoveNetworkComponentsCommand, placed according to the
        /// configurator type; RemoveNetworkCommand goes through here too.
        /// </summary>
        public void RemoveNetwork()
        {
            RemoveNetworkComponentsCommand command = new RemoveNetworkComponentsCommand();
            command.Networks = new[] { Network };
            command.PlacementLocation = ConfiguratorCore.ConvertConfiguratorType();
            command.Execute(null);
        }

        public override void OnSelectedObjectsChanged(IEnumerable<object> selectedObjects)
        {
            // The passed list is ignored; membership is read from
            // ConfiguratorCore.SelectedObjects. IsSelected is written only when it actually turns
            // true, but is set to false unconditionally.
            if (ConfiguratorCore.SelectedObjects.OfType<Network>()
                .Contains(Network))
            {
                if (!IsSelected)
                {
                    IsSelected = true;
                }
            }
            else
            {
                IsSelected = false;
            }
        }

        public override void Refresh()
        {
            RefreshNetworkingProperties();
        }

        /// <summary>
        /// Order matters: the name is notified first and visibility is updated next, because layout
        /// runs only for a visible bar. NotifyPositionChanged is off while Y and then X are
        /// recalculated and comes back on afterwards. Command states and the PROFINET children are
        /// refreshed last.
        /// </summary>
        public override void RefreshNetworkingProperties()
        {
            if (null == Network)
                return;

            RaisePropertyChanged(nameof(NetworkName));

            UpdateVisibility();

            if (Visibility)
            {
                NotifyPositionChanged = false;
                CalculateNetworkYDimension();
                CalculateNetworkXDimension();
                NotifyPositionChanged = true;
            }

            TiaPortalOpennessExportCommand?.RaiseCanExecuteChanged();
            ConfirmPositionChangedCommand?.RaiseCanExecuteChanged();
            RemoveNetworkCommand?.RaiseCanExecuteChanged();
            CreateConnectedPowerSupplyCommand?.RaiseCanExecuteChanged();
            RefreshProfinetIoSystems();
        }

        /// <summary>
        /// Each call creates new command instances; UnregistCommands sets them to null, and the
        /// refresh code tolerates null.
        /// </summary>
        public sealed override void RegistCommands()
        {
            ConfirmPositionChangedCommand = new DelegateCommand(OnConfirmPositionChangedExecute, OnConfirmPositionChangedCanExecute);
            TiaPortalOpennessExportCommand = new DelayedDelegateCommand(OnTiaPortalOpennessExportCommandExecute, OnTiaPortalOpennessExportCommandCanExecute);
            RemoveNetworkCommand = new DelayedDelegateCommand(OnRemoveNetworkCommandExecute, OnRemoveNetworkCommandCanExecute);
            CreateConnectedPowerSupplyCommand = new DelayedDelegateCommand(OnCreateConnectedPowerSupplyExecute, OnCreateConnectedPowerSupplyCanExecute);
            CreateConnectedAsiSlaveCommand = new DelayedDelegateCommand(OnCreateConnectedAsiSlaveCommandExecute, OnCreateConnectedAsiSlaveCommandCanExecute);
        }

        /// <summary>
        /// Width grows by 6 per character of the name plus 40; for example a 7-character name gives
        /// Width 82 at X 20.
        /// </summary>
        public void SetDefaultDimension()
        {
            X = 20;
            Width = 6 * NetworkNameLength + 40;
        }

        public override void UnregistCommands()
        {
            ConfirmPositionChangedCommand = null;
            TiaPortalOpennessExportCommand = null;
            RemoveNetworkCommand = null;
            CreateConnectedPowerSupplyCommand = null;
            CreateConnectedAsiSlaveCommand = null;
        }

        #endregion public Methods

        #region Properties

        public DelegateCommand ConfirmPositionChangedCommand { get; private set; }
        public DelayedDelegateCommand CreateConnectedAsiSlaveCommand { get; private set; }
        public DelayedDelegateCommand CreateConnectedPowerSupplyCommand { get; private set; }

        /// <summary>
        /// Maps the network type to the text resource id for the remove menu item. Unlisted types,
        /// including Dc24VoltRedundancy, and a null Network give an empty string.
        /// </summary>
        public string MenuItemRemoveNetworkTextId
        {
            get
            {
                switch (NetworkType)
                {
                    case "Ethernet":
                        return "NetworkViewer.Properties.RemoveEthernet";

                    case "Profibus":
                        return "NetworkViewer.Properties.RemoveProfibus";

                    case "Profinet":
                        return "NetworkViewer.Properties.RemoveProfinet";

                    case "AsInterface":
                        return "NetworkViewer.Properties.RemoveAsInterface";

                    case "Dc24Volt":
                        return "NetworkViewer.Dc24Volt.RemoveDc24VoltNetwork";

                    case "Wireless":
                        return "NetworkViewer.Wireless.RemoveWirelessNetwork";

                    default:
                        return string.Empty;
                }
            }
        }

        public Network Network { get; private set; }

        public string NetworkId => Network?.Id;

        public string NetworkName
        {
            get => Network?.Name;
            // A null or empty name is ignored, so a network can't be renamed to blank. The getter
            // raises no change itself; RefreshNetworkingProperties notifies NetworkName.
            set
            {
                if (Network == null)
                    return;

                if (!string.IsNullOrEmpty(value))
                    Network.Name = value;
            }
        }

        private int NetworkNameLength
        {
            get
            {
                if (!string.IsNullOrEmpty(NetworkName))
                    return NetworkName.Length;

                return 0;
            }
        }

        public string NetworkType => Network?.NetworkType;

        public ObservableCollection<ProfinetIoSystemViewModel> ProfinetIoSystems
        {
            get => _profinetIoSystems;
            set
            {
                // Notifies only when a different collection instance is assigned, not when items
                // change inside it.
                if (Equals(value, _profinetIoSystems)) return;
                _profinetIoSystems = value;
                RaisePropertyChanged(nameof(ProfinetIoSystems));
            }
        }

        public DelayedDelegateCommand RemoveNetworkCommand { get; private set; }
        public DelayedDelegateCommand TiaPortalOpennessExportCommand { get; private set; }

        public override bool Visibility
        {
            get => _visibility;
            // Raises PropertyChanged on every set, even when the value is unchanged;
            // UpdateVisibility avoids redundant writes.
            protected internal set
            {
                _visibility = value;
                RaisePropertyChanged(nameof(Visibility));
            }
        }

        #endregion Properties

        #region private Methods

        /// <summary>
        /// With no connections, or a single connection lacking an interface, the default position
        /// and width are used.
        /// </summary>
        private void CalculateNetworkXDimension()
        {
            List<LogicalConnection> lConnections = NetworkHelper.GetLogicalConnections(ConfiguratorCore.SolutionGraph, Network)
                .ToList();

            if (!lConnections.Any())
            {
                SetDefaultDimension();
                return;
            }

            if (lConnections.Count == 1)
            {
                LogicalConnection logicalConnection = lConnections.First();

                if (null == logicalConnection || null == logicalConnection.NetworkInterface)
                {
                    SetDefaultDimension();
                    return;
                }

                // With one connection the bar is centred on the interface; 6n+40 is always even,
                // so the integer halving is exact. Example: a name of 10 characters gives 100, an
                // interface at 30 gives -20, which is below 0, so X becomes 30.
                int networkExtend = 6 * NetworkNameLength + 40;
                double networkPosition = ConfiguratorLayoutHelper.GetAbsoluteXPosition(logicalConnection.NetworkInterface);
                double linePosition = networkPosition - networkExtend / 2;

                if (linePosition < 0)
                    linePosition = networkPosition;

                X = linePosition;
                Width = networkExtend;
                return;
            }
            else
            {
                int networkExtend = 6 * NetworkNameLength + 40;

                List<double> xPositions = lConnections.Select(lConnection =>
                        ConfiguratorLayoutHelper.GetAbsoluteXPosition(lConnection.NetworkInterface))
                    .ToList();

                // A redundancy bar spans exactly from the leftmost to the rightmost interface,
                // shifted right by 3.
                if (Network.NetworkType == "Dc24VoltRedundancy")
                {
                    X = xPositions.Min() + 3;
                    Width = xPositions.Max() - xPositions.Min();
                    return;
                }

                double firstValue = xPositions.Min() + 8;
                double secondValue = xPositions.Max() + 8;

                // Other networks span the interfaces, shifted by 8, when that span is wider than
                // the name needs. Example: interfaces at 100 and 300 with a 5-character name
                // (extent 70) give X 108 and Width 200.
                if (secondValue - firstValue > networkExtend)
                {
                    X = firstValue;
                    Width = secondValue - firstValue;
                    return;
                }

                // Otherwise a bar of name width is centred on the midpoint: interfaces at 100 and
                // 150 give a midpoint of 133, so X is 98 and Width is 70.
                double midPosition = (firstValue + secondValue) / 2;
                X = midPosition - networkExtend / 2;
                Width = networkExtend;
                return;
            }
        }

        /// <summary>
        /// A redundancy network sits 148 below the first connected device. Without devices, as for
        /// every other type, the stored NetworkingPositionY is used, or 20 when that is null.
        /// </summary>
        private void CalculateNetworkYDimension()
        {
            if (Network.NetworkType == "Dc24VoltRedundancy")
            {
                List<Device> devices = NetworkHelper.GetConnectedDevices(ConfiguratorCore.SolutionGraph, Network).ToList();

                if (devices.Any())
                {
                    double yPostion = ConfiguratorLayoutHelper.CalculatAbsolutYPosition(devices.First());
                    Y = yPostion + 148;
                    return;
                }
            }

            Y = (double)(Network.NetworkingPositionY ?? 20);
        }

        #endregion private Methods

        #region Implementation of IDataReceiver

        public bool CanReceiveData(ReceiverData data)
        {
            // Only the first dragged item is considered, and it must be a network interface view
            // model.
            NetworkInterfaceViewModel draggedNetworkInterface = data.Datas.FirstOrDefault() as NetworkInterfaceViewModel;

            if (draggedNetworkInterface == null)
                return false;

            // If either side is Dc24Volt, both types must match, the target must not be a
            // redundancy network, and the two sides must not both already have a power supply.
            if (NetworkType == "Dc24Volt" || draggedNetworkInterface.NetworkType == "Dc24Volt")
            {
                if (NetworkType != draggedNetworkInterface.NetworkType)
                    return false;

                if (Dc24VoltNetworkHelper.IsRedundancyNetwork(ConfiguratorCore.SolutionGraph, ConfiguratorCore.ProductService, Network))
                    return false;

                bool networkContainsPowerSupply = Dc24VoltConfiguratorHelper.HasPowerSupply(ConfiguratorCore, Network);
                bool draggedComponentContainsPowerSupply = Dc24VoltConfiguratorHelper.HasPowerSupply(ConfiguratorCore, draggedNetworkInterface.NetworkInterface);

                return (!(networkContainsPowerSupply && draggedComponentContainsPowerSupply));
            }

            // Otherwise the types must match, with one exception: a Profinet interface may be
            // dropped on an Ethernet network, but not the other way round.
            return (NetworkType == draggedNetworkInterface.NetworkType) ||
                   ((NetworkType == "Ethernet" &&
                   draggedNetworkInterface.NetworkType == "Profinet"));
        }

        public void ReceiveData(ReceiverData data)
        {
            NetworkInterfaceViewModel draggedNetworkInterface = data.Datas.FirstOrDefault() as NetworkInterfaceViewModel;

            if (draggedNetworkInterface == null)
                return;

            // The acceptance rules are checked again, so a drop that skipped CanReceiveData can't
            // connect incompatible types.
            if (!CanReceiveData(data))
                return;

            // Connects the dragged interface to this network, with the interface as the left side
            // of the logical connection.
            new ConnectWithNetworkCommand
            {
                LeftConnection = new LogicalConnectionMetaInfo
                {
                    NetworkInterface = draggedNetworkInterface.NetworkInterface
                },
                Network = new LogicalConnectionMetaInfo
                {
                    Network = Network
                }
            }.Execute(null);
        }

        #endregion Implementation of IDataReceiver

        #region private Methods

        private void RefreshProfinetIoSystems()
        {
            // Only Ethernet networks carry IO systems; for any other type the collection is left
            // as it is.
            if (Network.NetworkType != "Ethernet")
                return;

            // While dragging, the existing children are refreshed in place instead of being
            // rebuilt.
            if (ConfiguratorCore.IsDragging && ProfinetIoSystems != null)
            {
                ProfinetIoSystems.ForEach(p => p.Refresh());
                return;
            }

            IEnumerable<Connection> profinetConnections =
                IoControllerHelper.GetConnections(ConfiguratorCore.SolutionGraph, Network);

            // A new collection instance is created each time, so the setter always notifies.
            ProfinetIoSystems = new ObservableCollection<ProfinetIoSystemViewModel>(profinetConnections
                .Select(connection => new ProfinetIoSystemViewModel(this, connection)));
        }

        #endregion private Methods

        public NetworkViewModel(Network network, ConfiguratorCore configuratorCore)
            : base(configuratorCore)
        {
            Network = network;
            RefreshNetworkingProperties();
            RegistCommands();
            // Both flags are set only after the first refresh; from then on, position and
            // visibility changes are reported during layout.
            NotifyPositionChanged = true;
            NotifyVisibilityChanged = true;
            RefreshProfinetIoSystems();
        }
    }
}
