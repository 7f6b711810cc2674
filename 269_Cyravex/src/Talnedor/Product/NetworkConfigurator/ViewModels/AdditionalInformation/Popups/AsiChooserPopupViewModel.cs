/*
 * Opens an article chooser for devices of type "AsInterface" and, once an article is picked, adds
 * a new device built from it to the solution and links it to an AsInterface network. The popup is
 * bound either to an existing Network or to a NetworkInterface; the public constructors set
 * exactly one of the two fields, and that choice drives both the target project lookup and how the
 * connection is made. Init builds the chooser presenter and subscribes to its Finished and Aborted
 * events, which UnregistEvents removes again. On Finished the device is assembled in a temporary
 * graph and wrapped, together with any new network, into an AddConnectedSubGraphsCommand. That
 * command is executed against the real solution graph, and the view then navigates back with the
 * previous selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Popups
{
    internal class AsiChooserPopupViewModel : BasePopupViewModel
    {
        #region constructors

        /// <summary>
        /// Binds the popup to an existing network, which new devices are connected to directly; a
        /// network of any other type is rejected.
        /// </summary>
        public AsiChooserPopupViewModel(ConfiguratorCore configuratorCore,
            Network network)
            : this(configuratorCore, network, null)
        {
            ArgumentNullException.ThrowIfNull(configuratorCore);

            ArgumentNullException.ThrowIfNull(network);

            if (network.NetworkType != "AsInterface")
                throw new NetworkConfiguratorException("Network is not of type AsInterface");
        }

        /// <summary>
        /// Binds the popup to an existing device interface instead of a network; the network the
        /// new device joins is then looked up or created later in ConnectWithNetwork.
        /// </summary>
        public AsiChooserPopupViewModel(ConfiguratorCore configuratorCore,
            NetworkInterface networkInterface)
            : this(configuratorCore, null, networkInterface)
        {
            ArgumentNullException.ThrowIfNull(configuratorCore);

            ArgumentNullException.ThrowIfNull(networkInterface);

            if (networkInterface.NetworkType != "AsInterface")
                throw new NetworkConfiguratorException("NetworkInterface is not of type AsInterface");
        }

        /// <summary>
        /// Shared constructor: stores whichever of network or interface was given, leaving the
        /// other null, and builds the chooser content right away.
        /// </summary>
        private AsiChooserPopupViewModel(ConfiguratorCore configuratorCore,
            Network network, NetworkInterface networkInterface)
        {
            _network = network;
            _networkInterface = networkInterface;
            _core = configuratorCore;
            Init();
        }

        #endregion

        #region properties

        /// <summary>
        /// Chooser presenter shown by the view; Init sets it, and the setter raises a change only
        /// when a different instance is assigned.
        /// </summary>
        public IArticlesChooserPresenter Content
        {
            get => _content;

            private set
            {
                if (Equals(value, _content))
                    return;

                _content = value;
                RaisePropertyChanged("Content");
            }
        }

        #endregion

        #region fields

        private readonly ConfiguratorCore _core;
        private IArticlesChooserPresenter _content;
        private readonly Network _network;
        private readonly NetworkInterface _networkInterface;

        #endregion

        #region private methods

        /// <summary>
        /// Adds to the command the logical connections that link the new device's first
        /// "AsInterface" interface to a network; a device without such an interface gets no
        /// connection. When _network is set, the device is linked to it directly. Otherwise the
        /// network already attached to _networkInterface in the real graph is reused. If there is
        /// none, a new named network is created in the local graph, queued as its own subgraph
        /// targeting the real solution, and both the original interface and the new device
        /// interface are connected to it.
        /// </summary>
        private void ConnectWithNetwork(Device device, AddConnectedSubGraphsCommand command,
            ISolutionGraph localGraph, Solution localSolution)
        {
            var deviceNetworkInterface = device.GetNetworkInterfaces(localGraph, "AsInterface").FirstOrDefault();
            if (null == deviceNetworkInterface)
                return;

            if (null == _network)
            {
                var myNetwork = NetworkHelper.GetNetwork(_core.SolutionGraph, _networkInterface);
                if (null != myNetwork)
                {
                    command.Connections.Add(SolutionFactory.CreateLogicalConnection(
                        deviceNetworkInterface, myNetwork));
                }
                else
                {
                    var newNetwork = SolutionFactory.CreateNetwork("AsInterface");
                    newNetwork.Name = SolutionProductHelper.CreateNetworkName(_core.SolutionGraph, _core.ProductService,
                        "AsInterface", _core.LocaleAppComponent.CurrentCulture);

                    // The network must exist in the local graph before CreateSubGraph can cut it
                    // out for the command.
                    localSolution.Add(newNetwork, localGraph);

                    var subGraph = _core.SolutionGraph.GetSolution();
                    var metaInfo = CreateSubGraphMetaInfo(newNetwork, localGraph, subGraph);

                    command.SubGraphMetaInfos.Add(metaInfo);
                    command.Connections.Add(SolutionFactory.CreateLogicalConnection(_networkInterface, newNetwork));
                    command.Connections.Add(
                        SolutionFactory.CreateLogicalConnection(deviceNetworkInterface, newNetwork));
                }

                return;
            }

            command.Connections.Add(SolutionFactory.CreateLogicalConnection(deviceNetworkInterface, _network));
        }

        /// <summary>
        /// Builds the device in the given temporary graph through the factory for its device type,
        /// then adds the chosen main article; the returned article is the parent the accessories
        /// are attached to.
        /// </summary>
        private Device CreateDevice(ISolutionGraph targetGraph, Project target,
            ArticleChooserResult result, string deviceType, string deviceName)
        {
            //add new device
            var factory = _core.DeviceFactoryService.GetFactory(deviceType, targetGraph);
            var device = factory.CreateDevice(target, deviceName);
            var article = factory.AddArticle(result.MainArticleMlfb);
            factory.AddAccessories(article, result.AccessoryMlfbs);
            return device;
        }

        /// <summary>
        /// The name is generated against the real solution graph and target project, so it depends
        /// on their contents rather than on the empty temporary graph.
        /// </summary>
        private string CreateDeviceName(Project target)
        {
            var name = BusinessCommandHelper.CreateDeviceName(_core.ProductService, _core.SolutionGraph, target,
                "AsInterface", _core.LocaleAppComponent.CurrentCulture);

            return name;
        }

        /// <summary>
        /// Cuts a subgraph rooted at root out of localGraph and pairs it with the object in the
        /// real graph it is attached to when the command runs.
        /// </summary>
        private static SubGraphMetaInfo CreateSubGraphMetaInfo(
            Identifiable root, ISolutionGraph localGraph, Identifiable target)
        {
            var subGraph = localGraph.CreateSubGraph(root);
            return new SubGraphMetaInfo
            {
                SubGraph = subGraph,
                Target = target
            };
        }

        /// <summary>
        /// Chooser filter: folders and other non-article items always pass, so the tree can still
        /// be browsed; articles pass only when the product service reports their article type as
        /// "M".
        /// </summary>
        private bool Filter(CatalogItem item)
        {
            if (!item.IsArticle)
                return true;

            return _core.ProductService.GetArticleType(item.Mlfb) ==
                   "M";
        }

        /// <summary>
        /// Picks the project for the new device in priority order: the project holding
        /// _networkInterface, then the parent project of the first device connected to _network,
        /// and otherwise the graph's default project, for example for a network with no connected
        /// devices.
        /// </summary>
        private Project GetTargetProject()
        {
            //if device exists in graph, return its project
            if (null != _networkInterface)
            {
                var project = _core.SolutionGraph.GetParent<Project>(_networkInterface);

                if (null != project)
                    return project;
            }

            //else if its part of a network, return project of a new connected device
            if (null != _network)
            {
                var devices = NetworkHelper.GetConnectedDevices(_core.SolutionGraph, _network);
                var project =
                    devices.Select(d => _core.SolutionGraph.GetParent<Project>(d)).FirstOrDefault();

                if (null != project)
                    return project;
            }

            //else return default project
            return _core.SolutionGraph.GetDefaultProject();
        }

        /// <summary>
        /// Configures the chooser for the "AsInterface" device type with the core's services and
        /// Filter, then subscribes to its events; UnregistEvents must detach these same handlers.
        /// </summary>
        private void Init()
        {
            var metaInfos = new ArticleChooserMetaInfos
            {
                LocaleAppComponent = _core.LocaleAppComponent,
                ProductService = _core.ProductService,
                AccessoryTypeService = _core.AccessoryTypeService,
                MlfbSearchService = _core.MlfbSearchService,
                ConfigurationWizardService = _core.ConfigurationWizardService,
                DeviceTypeId = "AsInterface",
                Filter = Filter
            };

            Content = ArticleChooserPresenterFactory.GetSelectorPresenter(metaInfos);
            Content.Finished += OnFinished;
            Content.Aborted += OnAborted;
        }

        /// <summary>
        /// Aborting the chooser cancels the popup without changing the solution.
        /// </summary>
        private void OnAborted()
        {
            CancelCommand.Execute();
        }

        /// <summary>
        /// An empty main article means nothing was chosen, so the popup only closes. Otherwise the
        /// popup closes first, the device is built in a throwaway graph, and the command then moves
        /// it into the real graph.
        /// </summary>
        private void OnFinished(ArticleChooserResult result)
        {
            if (string.IsNullOrEmpty(result.MainArticleMlfb))
            {
                CloseCommand.Execute();
                return;
            }

            //close popup
            CloseCommand.Execute();

            //empty graph as container
            ISolutionGraph graph =
                SolutionFactory.CreateGraphWithSolutionAndProject(
                    "tempSolution",
                    "tempProject");

            var localSolution = graph.GetSolution();
            // The factory graph has one solution with one project, and First takes that project as
            // the device's temporary parent.
            var localProject = graph.GetProjects(localSolution).First();

            var targetProject = GetTargetProject();

            var deviceName = CreateDeviceName(targetProject);

            var device = CreateDevice(graph, localProject, result,
                "AsInterface", deviceName);

            var command = new AddConnectedSubGraphsCommand();
            // The device subgraph is added to the command before ConnectWithNetwork may add a new
            // network subgraph and the connections.
            command.SubGraphMetaInfos.Add(CreateSubGraphMetaInfo(device, graph, targetProject));

            ConnectWithNetwork(device, command, graph, localSolution);

            // Copies the selection before the command runs, so NavigateBack receives the selection
            // as it was before the change.
            var oldSelection = new List<object>(_core.SelectedObjects);
            command.Execute(null);
            _core.NavigateBack(oldSelection, "LogicalNetworkConfigurator");
        }

        /// <summary>
        /// Detaches the handlers attached in Init so the presenter no longer holds a reference to
        /// this popup.
        /// </summary>
        protected override void UnregistEvents()
        {
            Content.Finished -= OnFinished;
            Content.Aborted -= OnAborted;
        }

        #endregion
    }
}
