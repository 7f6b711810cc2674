/*
 * Draws the cable between a device's port and its transmission medium on the configurator canvas
 * as a vertical segment, with X, Y and Height taken from ConfiguratorLayoutHelper. The constructor
 * resolves the first-level port and the network type once, then lays the segment out and registers
 * the single remove command. Later Refresh calls only redo the layout. The segment is hidden when
 * the medium is missing or hidden, when the source or its parent device is missing or hidden, or
 * when no port is found. Selection follows the connection, its medium, its source interface or the
 * first-level port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Helper;
using static Cyravex.Base.SelectionTool.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Configurator
{
    public class PhysicalConnectionViewModel : ConfiguratorBaseViewModel
    {
        #region Fields

        /// <summary>
        /// Resolved once in the constructor and left null when the edge source isn't an IConnector,
        /// which turns off the port branch of the selection check.
        /// </summary>
        private Port _firstLevelPort;

        private PhysicalConnection _physicalConnection;

        private bool _visibility;

        #endregion Fields

        #region private Methods

        private void GetNetworkType()
        {
            NetworkInterface networkInterface =
                NetworkHelper.GetNetworkInterface(ConfiguratorCore.SolutionGraph, _physicalConnection);

            // When no interface is found, NetworkType keeps its current value, null on first use.
            if (null != networkInterface)
                NetworkType = networkInterface.NetworkType;
        }

        private void OnRemoveConnectionCommand()
        {
            RemoveNetworkComponentsCommand command = new RemoveNetworkComponentsCommand();
            // Removal targets the connection's transmission medium rather than the connection
            // object, and is placed according to the configurator type.
            command.TransmissionMediums = new[] { _physicalConnection.TransmissionMedium };
            command.PlacementLocation = ConfiguratorCore.ConvertConfiguratorType();
            command.Execute(null);
        }

        #endregion private Methods

        #region public Methods

        public override void Dispose()
        {
            base.Dispose();
            _physicalConnection = null;
            _firstLevelPort = null;
            NetworkType = null;
        }

        public override object GetNetworkComponent()
        {
            return _physicalConnection;
        }

        public override void OnSelectedObjectsChanged(IEnumerable<object> selectedObjects)
        {
            // Checked in order, and the first match selects. IsSelected is written only when it
            // turns true.
            if (ConfiguratorCore.SelectedObjects.OfType<PhysicalConnection>()
                .Contains(_physicalConnection))
            {
                if (!IsSelected)
                {
                    IsSelected = true;
                }
            }
            else if (ConfiguratorCore.SelectedObjects.OfType<ITransmissionMedium>()
                .Contains(_physicalConnection.TransmissionMedium))
            {
                if (!IsSelected)
                {
                    IsSelected = true;
                }
            }
            else if (ConfiguratorCore.SelectedObjects.OfType<NetworkInterface>()
                .Contains(_physicalConnection.Source))
            {
                if (!IsSelected)
                {
                    IsSelected = true;
                }
            }
            else if (null != _firstLevelPort && ConfiguratorCore.SelectedObjects.OfType<Port>()
                .Contains(_firstLevelPort))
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

        public sealed override void RefreshNetworkingProperties()
        {
            // Each hiding case returns without touching X, Y or Height, so a hidden segment keeps
            // its last geometry.
            if (null == _physicalConnection.TransmissionMedium || !_physicalConnection.TransmissionMedium.NetworkingVisibility)
            {
                Visibility = false;
                return;
            }

            INode source = _physicalConnection.Source;

            if (null == source)
            {
                Visibility = false;
            }
            else
            {
                // The source is cast to IIdentifiable<string> to find its parent device. The
                // device's Visibility is read through Convert.ToBoolean.
                Device sourceDevice = ConfiguratorCore.SolutionGraph.GetParent<Device>((IIdentifiable<string>)source);

                if (null == sourceDevice || !Convert.ToBoolean(sourceDevice.PhysicalNetworkProperties.Visibility))
                {
                    Visibility = false;
                }
                else
                {
                    Port sourcefirstLevelPort = NetworkHelper.GetPort(ConfiguratorCore.SolutionGraph, _physicalConnection);

                    if (null == sourcefirstLevelPort)
                    {
                        Visibility = false;
                    }
                    else
                    {
                        Visibility = true;
                        // This is null during the constructor's refresh, because RegistCommands
                        // runs after it.
                        RemoveConnectionCommand?.RaiseCanExecuteChanged();

                        double sourceFirstLevelPortPosition = ConfiguratorLayoutHelper.GetAbsoluteYPosition(sourcefirstLevelPort);
                        double sourceFirstLevelPortEndPosition = sourceFirstLevelPortPosition + ConfiguratorLayoutHelper.GetHeight(sourcefirstLevelPort);

                        double transmissionMediaPosition = ConfiguratorLayoutHelper.GetAbsoluteYPosition(_physicalConnection.TransmissionMedium);

                        // A medium strictly inside the port's span gives a zero-height segment.
                        // Boundary example with the port from 100 to 120: a medium at exactly 100
                        // falls through to the last branch and ends with Y 100 and Height 2.
                        if (transmissionMediaPosition > sourceFirstLevelPortPosition && transmissionMediaPosition < sourceFirstLevelPortEndPosition)
                        {
                            Y = transmissionMediaPosition;
                            Height = 0;
                        }
                        else
                        {
                            // A medium below the port runs down from the port's end, plus 6.
                            // Example: a port from 100 to 120 with the medium at 150 gives Y 120
                            // and Height 36.
                            if (transmissionMediaPosition > sourceFirstLevelPortEndPosition)
                            {
                                Y = sourceFirstLevelPortEndPosition;
                                Height = (transmissionMediaPosition - Y) + 6;
                            }
                            else
                            {
                                // When the medium lies above the port, the cable runs up from the
                                // port to the medium; for example a port at 100 and a medium at 40
                                // give Y = 40 and Height = 62.
                                Y = sourceFirstLevelPortPosition + 2;
                                Height = (transmissionMediaPosition - Y) + 6;
                                if (transmissionMediaPosition < Y)
                                {
                                    Height = Y - transmissionMediaPosition;
                                    Y = transmissionMediaPosition;
                                }
                            }
                        }

                        // X is set only on the visible path, from the helper's position for the
                        // connection's source.
                        X = ConfiguratorLayoutHelper.GetXPositionForConnectionSource(ConfiguratorCore.SolutionGraph, _physicalConnection);
                    }
                }
            }
        }

        public sealed override void RegistCommands()
        {
            // The remove command is enabled exactly when the segment is visible.
            RemoveConnectionCommand = new DelegateCommand(OnRemoveConnectionCommand, () => Visibility);
        }

        public override void UnregistCommands()
        {
            RemoveConnectionCommand = null;
        }

        #endregion public Methods

        #region Properties

        /// <summary>
        /// Decides the menu text: a WirelessLan medium gets the wireless wording, and anything else
        /// gets the cable-plug wording.
        /// </summary>
        public bool IsWireless => _physicalConnection.TransmissionMedium is WirelessLan;

        public string MenuItemUnplugFromNetworkTextId
        {
            get
            {
                if (IsWireless)
                    return "NetworkConfigurator.Remove.Wireless";

                return "NetworkConfigurator.Remove.CablePlug";
            }
        }

        public string NetworkType { get; private set; }

        public DelegateCommand RemoveConnectionCommand { get; private set; }

        public override bool Visibility
        {
            get => _visibility;
            protected internal set
            {
                _visibility = value;
                // Notifies on every set, so the hiding branches raise PropertyChanged on every
                // refresh.
                RaisePropertyChanged(nameof(Visibility));
            }
        }

        #endregion Properties

        public PhysicalConnectionViewModel(PhysicalConnection physicalConnection,
            ConfiguratorCore configuratorCore)
            : base(configuratorCore)
        {
            _physicalConnection = physicalConnection;

            // The connection is read as a graph edge to get its Source; only an IConnector source
            // can yield a first-level port.
            if (((Edge<INode>) _physicalConnection).Source is IConnector)
            {
                _firstLevelPort = NetworkHelper.GetFirstLevelPort(ConfiguratorCore.SolutionGraph, (IConnector) ((Edge<INode>) _physicalConnection).Source);
            }

            GetNetworkType();
            RefreshNetworkingProperties();
            RegistCommands();
        }
    }
}
