/*
 * Presents one LogicalConnection, which links a network interface to a network, as a drop target
 * and as a positioned span between the two on the canvas. RefreshNetworkingProperties derives
 * visibility from the network and the owning device's placement, then computes Y, Height and X
 * from the layout helper. Refresh also recomputes IsProfinetIoSystem, except while a drag is in
 * progress. CanReceiveData and ReceiveData connect a dragged NetworkInterfaceViewModel to this
 * network through ConnectWithNetworkCommand, and the remove command disconnects this connection's
 * interface.
 */
using Cyravex.Data;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Base.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.DesignPatterns;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Windows.DragAndDrop;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Configurator
{
    public class LogicalConnectionViewModel : ConfiguratorBaseViewModel, IDataReceiver
    {
        private bool _isProfinetIoSystem;

        private LogicalConnection _logicalConnection;

        private bool _visibility;

        #region Constructor

        public LogicalConnectionViewModel(LogicalConnection logicalConnection, ConfiguratorCore configuratorCore)
            : base(configuratorCore)
        {
            _logicalConnection = logicalConnection;
            // Runs before RegistCommands, so the null-conditional RaiseCanExecuteChanged inside it
            // finds no command yet.
            RefreshNetworkingProperties();
            RegistCommands();
            RefreshIsProfinetIoSystem();
        }

        #endregion

        #region Properties

        public bool IsProfinetIoSystem
        {
            get { return _isProfinetIoSystem; }
            set
            {
                // Notification is raised only on a real change.
                if (value.Equals(_isProfinetIoSystem))
                {
                    return;
                }

                _isProfinetIoSystem = value;
                RaisePropertyChanged("IsProfinetIoSystem");
            }
        }

        public string LogicalConnectionId => _logicalConnection.Id;
        public string MenuItemUnplugFromNetworkTextId
        {
            get
            {
                // A null or unlisted network type gives an empty text id.
                switch (NetworkType)
                {
                    case "Ethernet":
                        return "NetworkViewer.Properties.UnplugEthernet";
                    case "Profibus":
                        return "NetworkViewer.Properties.UnplugProfibus";
                    case "Profinet":
                        return "NetworkViewer.Properties.UnplugProfinet";
                    case "AsInterface":
                        return "NetworkViewer.Properties.UnplugAsInterface";
                    case "Dc24Volt":
                        return "NetworkViewer.Dc24Volt.UnplugDc24Volt";
                    case "Wireless":
                        return "NetworkViewer.Wireless.UnplugWireless";
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// The Type of the network
        /// </summary>
        public string NetworkType { get { return this._logicalConnection?.Network.NetworkType; } }

        public DelegateCommand RemoveConnectionCommand { get; private set; }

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
            // After this, GetNetworkComponent returns null.
            base.Dispose();
            _logicalConnection = null;
        }

        public override object GetNetworkComponent()
        {
            return _logicalConnection;
        }

        /// <summary>
        /// Command to remove the connection between two Network Interfaces
        /// </summary>
        private void OnRemoveConnectionCommand()
        {
            DisconnectNetworkInterface();
        }
        /// <summary>
        /// Method to disconnect the network interface.
        /// </summary>
        public void DisconnectNetworkInterface()
        {
            var command = new DisconnectNetworkInterfaceCommand();
            // Only this connection's interface is added, so the command acts on that single
            // interface.
            command.NetworkInterfaces.Add(_logicalConnection.NetworkInterface);
            command.Execute(null);
        }

        public override void OnSelectedObjectsChanged(IEnumerable<object> selectedObjects)
        {
            // The connection itself, its network and its interface are checked in that order, and
            // any match selects this view model. Selecting a network therefore selects every
            // connection view model on it.
            if (this.ConfiguratorCore.SelectedObjects.OfType<LogicalConnection>().Contains(this._logicalConnection))
            {
                if (!this.IsSelected)
                {
                    this.IsSelected = true;
                }

                return;
            }

            if (this.ConfiguratorCore.SelectedObjects.OfType<Network>().Contains(this._logicalConnection.Network))
            {
                if (!this.IsSelected)
                {
                    this.IsSelected = true;
                }

                return;
            }

            if (this.ConfiguratorCore.SelectedObjects.OfType<NetworkInterface>().Contains(this._logicalConnection.NetworkInterface))
            {
                if (!this.IsSelected)
                {
                    this.IsSelected = true;
                }

                return;
            }

            this.IsSelected = false;
        }

        public override void Refresh()
        {
            RefreshNetworkingProperties();

            // IsProfinetIoSystem is left unchanged during a drag and recomputed on the next
            // Refresh after the drag ends.
            if (!ConfiguratorCore.IsDragging)
            {
                RefreshIsProfinetIoSystem();
            }
        }

        private void RefreshIsProfinetIoSystem()
        {
            IsProfinetIoSystem = IoControllerHelper.IsProfinetIoSystem(ConfiguratorCore.SolutionGraph, _logicalConnection);
        }

        /// <summary>
        /// Informs all viewmodels about a nedd to refresh the networking properties
        /// </summary>
        public sealed override void RefreshNetworkingProperties()
        {
            // Each hidden case returns before the position code, so X, Y and Height keep their
            // previous values. RemoveConnectionCommand is not re-evaluated in these cases.
            if (this._logicalConnection.Network == null || !this._logicalConnection.Network.NetworkingVisibility)
            {
                this.Visibility = false;
                return;
            }
            //Find the network interface
            var nwInterface = this._logicalConnection.NetworkInterface;
            if (nwInterface == null)
            {
                this.Visibility = false;
                return;
            }

            //Find the device which holds the network interface to check the visibilitz property
            var device = this.ConfiguratorCore.SolutionGraph.GetParent<Device>(nwInterface);
            if (device == null)
            {
                this.Visibility = false;
                return;
            }

            var nwProps = ConfiguratorCore.GetNetworkProperties(device);
            var visible = nwProps.Visibility;
            if (!visible.HasValue || !visible.Value)
            {
                this.Visibility = false;
                return;
            }

            this.Visibility = true;

            // The command's can-execute reads Visibility, which was just set to true.
            this.RemoveConnectionCommand?.RaiseCanExecuteChanged();

            //Calc position (x is always the x position of the network interface, y depends on the network)
            var iif = ConfiguratorLayoutHelper.GetAbsoluteYPosition(nwInterface);
            var iit = iif + ConfiguratorLayoutHelper.GetHeight(nwInterface);
            var netY = ConfiguratorLayoutHelper.GetAbsoluteYPosition(this._logicalConnection.Network);
            //If the networkarea is between the two network interfaces the networkarea is safe
            if (netY > iif && netY < iit)
            {
                this.Y = netY;
                this.Height = 0;
            }
            //If the networkarea is above the network interface we have to expand the networkarea
            else if (netY > iit)
            {
                this.Y = iit;
                this.Height = netY - this.Y + 6;
            }
            //If the networkarea is below we also have to expand the networkarea
            else
            {
                this.Y = iif + 2;
                this.Height = netY - this.Y + 6;
                if (netY < this.Y)
                {
                    this.Height = this.Y - netY;
                    this.Y = netY;
                }
            }
            //Set X postion to the middle
            this.X = ConfiguratorLayoutHelper.GetAbsoluteXPosition(nwInterface) + (ConfiguratorLayoutHelper.GetWidth(nwInterface) / 2);
        }

        /// <summary>
        /// Regists the commands
        /// </summary>
        public sealed override void RegistCommands()
        {
            // The command is enabled only while this connection is visible.
            this.RemoveConnectionCommand = new DelegateCommand(this.OnRemoveConnectionCommand, () => this.Visibility);
        }

        /// <summary>
        /// Unregists the commands. Only sets them to null.
        /// </summary>
        public override void UnregistCommands()
        {
            this.RemoveConnectionCommand = null;
        }

        public bool CanReceiveData(ReceiverData data)
        {
            // Only the first dragged item is considered, and it must be a
            // NetworkInterfaceViewModel.
            if (!(data.Datas.FirstOrDefault() is NetworkInterfaceViewModel nwInterfaceViewModel))
            {
                return false;
            }

            // If either side is Dc24Volt, both sides must be Dc24Volt and the network must not be
            // a redundancy network.
            if (this.NetworkType == "Dc24Volt" || nwInterfaceViewModel.NetworkType == "Dc24Volt")
            {
                if (this.NetworkType != nwInterfaceViewModel.NetworkType)
                {
                    return false;
                }

                if (Dc24VoltNetworkHelper.IsRedundancyNetwork(this.ConfiguratorCore.SolutionGraph, this.ConfiguratorCore.ProductService, this._logicalConnection.Network))
                {
                    return false;
                }

                var f = Dc24VoltConfiguratorHelper.HasPowerSupply(this.ConfiguratorCore, this._logicalConnection.Network);
                var s = Dc24VoltConfiguratorHelper.HasPowerSupply(this.ConfiguratorCore, nwInterfaceViewModel.NetworkInterface);
                // The drop is refused only when both the network and the dragged interface already
                // have a power supply.
                return !(f && s);
            }

            // Otherwise the types must match, except that an Ethernet connection also accepts a
            // Profinet interface; a Profinet connection does not accept an Ethernet interface.
            return this.NetworkType == nwInterfaceViewModel.NetworkType
                   || (this.NetworkType == "Ethernet" && nwInterfaceViewModel.NetworkType == "Profinet");
        }

        /// <summary>
        /// Wird augerufen, wenn ein Element auf den View gedragged wird
        /// </summary>
        public void ReceiveData(ReceiverData data)
        {
            if (!(data.Datas.FirstOrDefault() is NetworkInterfaceViewModel nwInterfaceViewModel))
            {
                return;
            }

            // The full check is repeated, so a direct call with unsuitable data does nothing.
            if (!this.CanReceiveData(data))
            {
                return;
            }

            // LeftConnection carries the dragged interface, and Network carries this connection's
            // network.
            var command = new ConnectWithNetworkCommand
            {
                LeftConnection = new LogicalConnectionMetaInfo()
                {
                    NetworkInterface = nwInterfaceViewModel.NetworkInterface,
                },
                Network = new LogicalConnectionMetaInfo()
                {
                    Network = this._logicalConnection.Network,
                }
            };

            command.Execute(null);
        }
        #endregion
    }
}
