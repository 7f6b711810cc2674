/*
 * Base for the per-type network areas of an interface's properties: it lists the networks the
 * interface may join, reports the one it is joined to, and turns a choice in that list into
 * connect, reconnect or disconnect operations. Networks is rebuilt from the solution on
 * construction and on Refresh, starting with a localized empty entry that stands for no network.
 * CurrentNetwork is never stored; each read matches the graph's network for the interface against
 * that list by id. SelectedRunningMode writes the interface's running mode and raises
 * SelectedRunningModeChanged.
 */
using System.Collections.Generic;
using System.Linq;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism;

using Cyravex.Talnedor.Product.NetworkConfigurator.Core;

using Cyravex.Base.Prism.SelectionTool.Helper;

using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using NetworkInterface=Cyravex.Business.SelectionTool.Model.Network.NetworkInterface;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties
{
    public class NetworkTypeBaseViewModel : ViewModelBase
    {
        /// <summary>
        /// Raised with this area as argument after SelectedRunningMode has written a new mode to
        /// the interface; internal, so only this assembly can subscribe.
        /// </summary>
        internal event System.Action<NetworkTypeBaseViewModel> SelectedRunningModeChanged; 

        private IEnumerable<string> _runningModes;

        public NetworkTypeBaseViewModel(ConfiguratorCore configuratorCore, NetworkInterface networkInterface)
        {
            // Interface and core are set before the command and the list are built, because
            // UpdateNetworkList reads both.
            CurrentNetworkInterface = networkInterface;
            ConfiguratorCore = configuratorCore;
            CreateNetworkCommand = new DelegateCommand(OnCreateNetworkCommandExecute, OnCreateNetworkCommandCanExecute);

            UpdateNetworkList();
            RaisePropertyChanged("CurrentNetwork");
            RaisePropertyChanged("CurrentNetworkInterface");
        }

        public DelegateCommand CreateNetworkCommand { get; private set; }

        public NetworkValueObject CurrentNetwork
        {
            get
            {
                if (null == CurrentNetworkInterface)
                {
                    return null;
                }

                // If the graph reports no network for the interface, the empty entry is returned;
                // a network absent from the list yields null.
                var network = NetworkHelper.GetNetwork(ConfiguratorCore.SolutionGraph, CurrentNetworkInterface);
                var networks = Networks.ToList();

                if (null == network)
                {
                    // first entry is always the empty network -> match for empty element
                    return networks.FirstOrDefault(item => null == item.Network);
                }
                return networks.FirstOrDefault(item => null != item.Network && item.Network.Id == network.Id);
            }

            set
            {
                // Three cases: choosing null or the empty entry disconnects only when a network is
                // joined now; joining from an unconnected state goes straight through
                // ConfiguratorCore; moving between two networks runs ConnectWithNetworkCommand,
                // while choosing the current one does nothing.
                if (null == value || null == value.Network)
                {
                    if (null != CurrentNetwork && null != CurrentNetwork.Network)
                    {
                        DisconnectNetworkPort();
                    }
                }
                else
                {
                    if (null != value.Network && (null == CurrentNetwork || null == CurrentNetwork.Network))
                    {
                        ConfiguratorCore.ConnectNetworkInterfaceWithNetwork(value.Network, CurrentNetworkInterface, null);
                        return;
                    }
                    
                    // if not current network must be the same reference -> id equals
                    if (CurrentNetwork.Network.Id != value.Network.Id)
                    {
                        var connectWithNetworkCommand = new ConnectWithNetworkCommand
                        {
                            LeftConnection = new LogicalConnectionMetaInfo
                            {
                                NetworkInterface = CurrentNetworkInterface,
                            },
                            Network = new LogicalConnectionMetaInfo
                            {
                                Network = value.Network,
                            },
                        };

                        connectWithNetworkCommand.Execute(null);
                    }
                }
            }
        }

        protected ConfiguratorCore ConfiguratorCore { get; set; }

        public NetworkInterface CurrentNetworkInterface { get; private set; }

        private void DisconnectNetworkPort()
        {
            var disconnectCommand = new DisconnectNetworkInterfaceCommand();
            disconnectCommand.NetworkInterfaces.Add(CurrentNetworkInterface);
            disconnectCommand.Execute(null);
        }

        private string GetEmptyNetworkName()
        {
            return ConfiguratorCore.LocaleText.GetText("NetworkViewer.Properties.EmptyNetwork");
        }

        public string NetworkPortType
        {
            get { return CurrentNetworkInterface.NetworkType; }
        }

        public List<NetworkValueObject> Networks { get; private set; }

        /// <summary>
        /// Enabled only while the interface's type is one of NetworkTypes.GetAll().
        /// </summary>
        private bool OnCreateNetworkCommandCanExecute()
        {
            return NetworkTypes.GetAll().Contains(NetworkPortType);
        }

        private void OnCreateNetworkCommandExecute()
        {
            var wrapper = new List<NetworkInterface>();
            wrapper.Add(CurrentNetworkInterface);

            // The vertical position is computed from a one-element list that holds just this
            // interface.
            var yPosition = ConfiguratorLayoutHelper.FindNetworkYPosition(ConfiguratorCore.SolutionGraph, wrapper);

            // No existing network is given here, only the computed YPosition.
            var connectWithNetworkCommand = new ConnectWithNetworkCommand
            {
                LeftConnection = new LogicalConnectionMetaInfo
                {
                    NetworkInterface = CurrentNetworkInterface,
                },
                Network = new LogicalConnectionMetaInfo
                {
                    YPosition = yPosition
                },
            };

            connectWithNetworkCommand.Execute(null);
        }

        public virtual void Refresh(NetworkInterface networkInterface)
        {
            CurrentNetworkInterface = networkInterface;
            UpdateNetworkList();
        }
        private void UpdateNetworkList()
        {
            var networks = new List<NetworkValueObject>();

            // An interface without a type gets no list at all: Networks becomes null rather than
            // empty.
            if (string.IsNullOrEmpty(NetworkPortType))
            {
                networks = null;
            }
            else
            {
                networks.Add(new NetworkValueObject(GetEmptyNetworkName(), null));

                var availableNetworks = ConfiguratorCore.SolutionGraph.GetSolution().GetNetworks(ConfiguratorCore.SolutionGraph);

                // Profinet ports also accept Ethernet networks; with networks A (Profinet), B
                // (Ethernet) and C (Profibus), a Profinet port lists the empty entry, A and B,
                // while a Profibus port lists the empty entry and C.
                if (NetworkPortType == "Profinet")
                {
                    var networkTypes = availableNetworks.Where(network => network.NetworkType == "Profinet" ||
                                                                          network.NetworkType == "Ethernet");

                    networks.AddRange(networkTypes.Select(network => new NetworkValueObject(network.Name, network)));
                }
                else
                {
                    var filteredNetworks = availableNetworks.Where(network => network.NetworkType == NetworkPortType);

                    networks.AddRange(filteredNetworks.Select(network => new NetworkValueObject(network.Name, network)));
                }
            }

            Networks = networks;

            // CurrentNetwork is re-announced because its value is matched against the new list.
            RaisePropertyChanged("CurrentNetwork");
            RaisePropertyChanged("Networks");
        }

        public override void Reset()
        {
            // After this, CurrentNetwork and SelectedRunningMode read as null.
            CreateNetworkCommand = null;
            ConfiguratorCore = null;
            CurrentNetworkInterface = null;
            _runningModes = null;
        }

        public IEnumerable<string> RunningModes
        {
            get { return _runningModes; }
            set
            {
                _runningModes = value;
                RaisePropertyChanged();
            }
        }

        public string SelectedRunningMode
        {
            get
            {
                return null == CurrentNetworkInterface ? null : CurrentNetworkInterface.RunningMode;
            }
            set
            {
                // Writing the same mode is a no-op, so the event and notification fire only on a
                // real change, the event before the notification.
                if (CurrentNetworkInterface.RunningMode == value)
                {
                    return;
                }

                CurrentNetworkInterface.RunningMode = value;
                SelectedRunningModeChanged?.Invoke(this);

                RaisePropertyChanged();
            }
        }
    }
}
