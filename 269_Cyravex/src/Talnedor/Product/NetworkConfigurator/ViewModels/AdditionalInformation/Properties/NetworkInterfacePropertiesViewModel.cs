/*
 * Shows one network interface in the properties panel: the article and device that hold it, its id
 * and name, an editable network type, and a multi-field protocol value when the article belongs to
 * that group. A type-specific sub-view-model for Profibus, Profinet, Ethernet or AsInterface sits
 * in NetworkTypeArea and is rebuilt or refreshed by ChangedNetworkTypeArea whenever the interface
 * or its type changes. RefreshIfSameObject accepts an interface or a connection, maps a connection
 * to its interface, and refreshes for the shown interface or when none is held.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Windows.Prism;
using NetworkInterface=Cyravex.Business.SelectionTool.Model.Network.NetworkInterface;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties
{
    public class NetworkInterfacePropertiesViewModel : InformationBaseViewModel
    {
        private NetworkInterface _networkInterface;

        /// <summary>
        /// Sub-view-model for the current network type, or null when none is shown; set through
        /// NetworkTypeArea so that clearing it resets the old area.
        /// </summary>
        private NetworkTypeBaseViewModel _networkTypeArea;

        public NetworkInterfacePropertiesViewModel(ConfiguratorCore configuratorCore, NetworkInterface networkInterface)
            : base(configuratorCore, string.Empty)
        {
            _networkInterface = networkInterface;
            ChangedNetworkTypeArea(_networkInterface.NetworkType);
        }

        public string ArticleText
        {
            get
            {
                // Both parent lookups run against the graph on each read, so they reflect the
                // graph at the time of reading.
                var article = ConfiguratorCore.SolutionGraph.GetParent<Article>(_networkInterface);
                return article.Name;
            }
        }

        public string DeviceName
        {
            get
            {
                var device = ConfiguratorCore.SolutionGraph.GetParent<Device>(_networkInterface);
                return device.Name;
            }
        }

        public string NetworkPortId
        {
            get { return _networkInterface.Id; }
        }

        public string NetworkPortName
        {
            get { return _networkInterface.Name; }
        }

        public IEnumerable<string> NetworkPortTypes
        {
            get
            {
                // A fresh array of the four names that ChangedNetworkTypeArea handles is built on
                // each read.
                var networkPortTypes = new[]
                {
                    "Profibus",
                    "Profinet",
                    "Ethernet",
                    "AsInterface"
                };

               return networkPortTypes;
            }
        }

        public NetworkTypeBaseViewModel NetworkTypeArea
        {
            get
            {
                return _networkTypeArea;
            }
            set
            {
                // if a network is currently displayed but it should be hidden -> call reset (so the content can be removed from the event manager)
                if (value == null)
                {
                    _networkTypeArea?.Reset();
                }

                _networkTypeArea = value;
                RaisePropertyChanged();
            }
        }

        public string SelectedNetworkPortType
        {
            get { return _networkInterface.NetworkType; }

            set
            {
                // A null choice is ignored; otherwise the type area is switched first and the new
                // type is then written to the interface.
                if (value == null)
                {
                    return;
                }

                ChangedNetworkTypeArea(value);
                _networkInterface.NetworkType = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Computed on each access, so ShowMultiFieldProtocolProperty and MultiFieldProtocol each
        /// look the article up again instead of caching it.
        /// </summary>
        private IArticle CurrentArticle => GetArticleForNetworkInterface();

        /// <summary>
        /// False when there is no article, or when ConfiguratorCore or its ProductService is null,
        /// through the null-conditional chain ending in ?? false.
        /// </summary>
        public bool ShowMultiFieldProtocolProperty => CurrentArticle != null 
                                                      && (ConfiguratorCore?.ProductService?.IsMemberOfArticleGroup(CurrentArticle.Mlfb, "MultiField") ?? false);

        public string MultiFieldProtocol
        {
            get
            {
                if (!ShowMultiFieldProtocolProperty)
                {
                    return string.Empty;
                }
                // Falls back to an empty string when the property is missing or not a string.
                return CurrentArticle?.GetProperty("MultiFieldProtocol") as string ?? string.Empty;
            }
        }

        private Article GetArticleForNetworkInterface()
        {
            var article = NetworkHelper.GetArticleForNetworkInterface(ConfiguratorCore.SolutionGraph, _networkInterface);
            if (null == article)
            {
                return null;
            }

            // A bus adapter article is swapped for its module, so the group check and the protocol
            // property are read from the module.
            if (IsBusAdapter(article))
            {
                return GetModuleForBusAdapter(article);
            }

            return article;
        }
        private Module GetModuleForBusAdapter(Article article)
        {
            return ConfiguratorCore.SolutionGraph.GetModule(article);
        }

        private bool IsBusAdapter(IArticle article)
        {
            return ConfiguratorCore.ProductService.IsMemberOfArticleGroup(article.Mlfb, "BusAdapter");
        }

        private void ChangedNetworkTypeArea(string networkType)
        {
            // Types outside NetworkTypes.GetAll() leave the current area unchanged, so the default
            // branch clears the area only for a type that list contains but this switch does not
            // name.
            if (!NetworkTypes.GetAll().Contains(networkType))
                return;

            // An area of the right kind for the same interface id is only refreshed and keeps its
            // state; otherwise a new one is built, which is what happens on the constructor's call
            // since no area exists yet.
            switch (networkType)
            {
                case "Profibus":
                    if (NetworkTypeArea is ProfibusViewModel && ((ProfibusViewModel) NetworkTypeArea).CurrentNetworkInterface.Id == _networkInterface.Id )
                    {
                        NetworkTypeArea.Refresh(_networkInterface);
                        return;
                    }
                    NetworkTypeArea = new ProfibusViewModel(ConfiguratorCore, _networkInterface);
                    break;
                case "Profinet":
                    if (NetworkTypeArea is ProfinetViewModel && ((ProfinetViewModel)NetworkTypeArea).CurrentNetworkInterface.Id == _networkInterface.Id)
                    {
                        NetworkTypeArea.Refresh(_networkInterface);
                        return;
                    }
                    NetworkTypeArea = new ProfinetViewModel(ConfiguratorCore, _networkInterface);
                    break;
                case "Ethernet":
                    if (NetworkTypeArea is EthernetViewModel && ((EthernetViewModel)NetworkTypeArea).CurrentNetworkInterface.Id == _networkInterface.Id)
                    {
                        NetworkTypeArea.Refresh(_networkInterface);
                        return;
                    }
                    NetworkTypeArea = new EthernetViewModel(ConfiguratorCore, _networkInterface);
                    break;
                case "AsInterface":
                    if (NetworkTypeArea is AsInterfaceViewModel && ((AsInterfaceViewModel)NetworkTypeArea).CurrentNetworkInterface.Id == _networkInterface.Id)
                    {
                        NetworkTypeArea.Refresh(_networkInterface);
                        return;
                    }
                    NetworkTypeArea = new AsInterfaceViewModel(ConfiguratorCore, _networkInterface);
                    break;
                default:
                    NetworkTypeArea = null;
                    break;
            }
        }

        public override bool IsIdentifiableStillInGraph()
        {
            if (_networkInterface == null)
            {
                return false;
            }

            return ConfiguratorCore.SolutionGraph.ExistsIdentifiable(_networkInterface);
        }

        public override void Refresh(object newObject)
        {
            // The new interface replaces the old one whatever its id, and the type area is rebuilt
            // or refreshed for it before name and type are re-announced.
            if (newObject is NetworkInterface)
            {
                _networkInterface = newObject as NetworkInterface;
                ChangedNetworkTypeArea(_networkInterface.NetworkType);

                RaisePropertyChanged("NetworkPortName");
                RaisePropertyChanged("SelectedNetworkPortType");
            }
            else
            {
                GLog.Warning("new object is not from type NetworkPort", this);
            }
        }

        public override void RefreshIfSameObject(object newObject)
        {
            var refreshNetworkPort = newObject as NetworkInterface;
            var refreshConnection = newObject as Connection;
            // A connection is resolved to its network interface through the graph, so connection
            // changes refresh this view as well.
            if (refreshConnection != null)
            {
                refreshNetworkPort = IoControllerHelper.GetNetzwerkInterfaceForConnection(ConfiguratorCore.SolutionGraph, refreshConnection);
            }

            if (null != refreshNetworkPort)
            {
                // With no interface held, for example after Reset, any incoming interface is
                // adopted; otherwise only one with the same id. The null test comes first, so
                // NetworkPortId is not read from a null interface.
                if (null == _networkInterface || NetworkPortId == refreshNetworkPort.Id)
                {
                    Refresh(refreshNetworkPort);
                }
            }
        }

        public override void Reset()
        {
            _networkInterface = null;
            base.Reset();
            SelectedNetworkPortType = null; // shouldn't be called in base class -> hanging view when Reset is called from network interface without network type
        }
    }
}
