/*
 * Builds AS-Interface devices and networks in a solution graph from the compositions of a user
 * selection model. For each composition, CreateDevicesAndNetworks takes an existing master from
 * the host or creates a master device, builds the slave list, creates one device per slave entry
 * and, when there are at least two participants, adds a network and connects their AS-Interface
 * interfaces to it. The master must be resolved before the slave list, because that list depends
 * on the master's device type and on whether its device already holds a data decoupling module.
 * MasterDevice is the only state kept between compositions.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Helper;
using Cyravex.Base.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.AsInterface;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Core
{
    public class AsiResultCalculator
    {
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IProductService _productService;

        public AsiResultCalculator(IProductService productService, ILocaleAppComponent localeAppComponent,
            IDeviceFactoryService deviceFactoryService)
        {
            _productService = productService;
            _localeAppComponent = localeAppComponent;
            _deviceFactoryService = deviceFactoryService;
        }

        /// <summary>
        /// Set only when a new master device is created. It keeps its previous value when a
        /// composition has no master or uses an integrated one, so after several compositions it
        /// holds the last master created.
        /// </summary>
        public Device MasterDevice { get; private set; }

        /// <summary>
        /// Makes the article's accessories match the requested list without rebuilding it. Rack
        /// factories first add their default accessories. Existing accessories that are not
        /// requested are removed, and only requested ones that are missing are added. Example:
        /// existing {A, B}, requested {B, C} removes A and adds C.
        /// </summary>
        private void AddAccessories(ISolutionGraph targetGraph, IEnumerable<string> accessories,
            IDeviceFactory factory, Article article)
        {
            if (factory is WithRackDeviceFactory rackDeviceFactory)
            {
                rackDeviceFactory.AddDefaultAccessories(article);
            }

            // Accessories in the BaseUnit group are left out here, so they are never removed and
            // never count as already present.
            var existingAccessories = article.GetAccessories(targetGraph).Where(item =>
                    !_productService.IsMemberOfArticleGroup(item.Mlfb, "BaseUnit")).ToList();

            var accessoryToRemove = existingAccessories.Where(acc => accessories.All(item => item != acc.Mlfb))
                .ToList();

            foreach (var accessory in accessoryToRemove)
            {
                targetGraph.Remove(accessory);
            }

            // Except also drops duplicates, so a part number requested twice is added once.
            factory.AddAccessories(article, accessories.Except(existingAccessories.Select(item => item.Mlfb)));
        }

        /// <summary>
        /// A device for which no interface can be found or created is skipped and stays outside the
        /// network.
        /// </summary>
        private static void ConnectDevices(ISolutionGraph targetGraph, IEnumerable<Device> devices, Network network)
        {
            foreach (var device in devices)
            {
                var slaveNetworkInterface = GetOrCreateNetworkInterface(targetGraph, device);
                if (null != slaveNetworkInterface)
                {
                    NetworkHelper.Connect(targetGraph, slaveNetworkInterface, network);
                }
            }
        }

        private static void ConnectMaster(ISolutionGraph targetGraph, Module master, Network network)
        {
            // Only the first AsInterface interface of the master is used. If there is none, the
            // master is not connected, but the network and slave connections are still created.
            var masterNetworkInterface =
                master.GetNetworkInterfaces(targetGraph).FirstOrDefault(ni => ni.NetworkType == "AsInterface");
            if (null == masterNetworkInterface)
            {
                return;
            }

            NetworkHelper.Connect(targetGraph, masterNetworkInterface, network);
        }

        private Device CreateDevice(ISolutionGraph targetGraph, Project target, string mlfb, string deviceType,
            IEnumerable<string> accessories)
        {
            // The name is computed before the device exists, so the check against existing device
            // names does not include the new device.
            var name = CreateDeviceName(targetGraph, target, deviceType);

            var factory = _deviceFactoryService.GetFactory(deviceType, targetGraph);
            var device = factory.CreateDevice(target, name);
            var article = factory.AddArticle(mlfb);

            AddAccessories(targetGraph, accessories, factory, article);
            return device;
        }

        private string CreateDeviceName(ISolutionGraph targetGraph, Project target, string deviceType)
        {
            var prefix = _productService.GetTextShort(deviceType, _localeAppComponent.CurrentCulture);
            return ModelHelper.CreateGraphElementName(targetGraph.GetDevices(target), "{0}_{1}", prefix, true);
        }

        private IEnumerable<Device> CreateDevices(ISolutionGraph targetGraph, Project target,
            List<ArticleWithAccessories> articlesWithAccessorieses)
        {
            // Select is lazy, so a device is created only when the result is enumerated. The
            // caller calls ToList once, which creates each device exactly once.
            return articlesWithAccessorieses.Select(articleAccessory => CreateDevice(targetGraph, target,
                articleAccessory.Mlfb, "AsInterface",
                articleAccessory.AccessoryMlfbs));
        }

        public void CreateDevicesAndNetworks(IGraph model, IAsiConfiguratorHost host, ISolutionGraph targetGraph)
        {
            foreach (var composition in host.GetAsiSystemCompositions(model))
            {
                var target = host.GetTargetProject(model, composition, targetGraph);
                var master = GetOrCreateMaster(model, host, targetGraph, composition, target);

                var slavesAndDataCouplingMlfbs = GetSlavesAndDataCouplingMlfbs(host, model, composition, master,
                    targetGraph);

                // ToList forces the devices to be created before they are counted. They stay in
                // the graph even if the composition is skipped below.
                var devices = CreateDevices(targetGraph, target, slavesAndDataCouplingMlfbs).ToList();

                // At least two participants are needed for a network. Example: no master and one
                // slave gives 0 + 1 = 1, so no network is made and that slave device stays
                // unconnected. A master and one slave gives 2, so a network is built.
                if ((devices.Count + (null != master ? 1 : 0)) < 2)
                {
                    continue;
                }

                var network = CreateNetwork(targetGraph);

                if (null != master)
                {
                    ConnectMaster(targetGraph, master, network);
                }

                ConnectDevices(targetGraph, devices, network);
            }
        }

        private Network CreateNetwork(ISolutionGraph targetGraph)
        {
            var solution = targetGraph.GetSolution();
            var network = SolutionFactory.CreateNetwork("AsInterface");
            network.Name = SolutionProductHelper.CreateNetworkName(targetGraph, _productService,
                "AsInterface", _localeAppComponent.CurrentCulture);
            // The network is added to the solution before any interface is connected to it.
            solution.Add(network, targetGraph);
            return network;
        }

        /// <summary>
        /// Returns null when the composition selects no master part number. For an integrated
        /// master, the host supplies the existing module and the accessories built here are not
        /// used. Otherwise a new device is created, and the module whose part number matches the
        /// master is returned from its first rack.
        /// </summary>
        private Module GetOrCreateMaster(IGraph model, IAsiConfiguratorHost host, ISolutionGraph targetGraph,
            UserSelectionConfiguratorComposition composition, Project target)
        {
            var deviceType = host.GetDeviceTypeForAsiMaster(model, composition);
            var masterMlfbOption = AsiStructureHelper.GetAsiMasterMlfbOption(model, composition);

            if (!masterMlfbOption.HasValue)
            {
                return null;
            }

            var masterMlfb = masterMlfbOption.Value;

            var powerSupplyMlfb = AsiStructureHelper.GetAsiPowerSupplyMlfbOption(model, composition);
            // A missing power supply or decoupling option becomes an empty string, which the
            // filter below removes.
            var powerSupplyMlfbValue = powerSupplyMlfb.HasValue ? powerSupplyMlfb.Value : string.Empty;

            var decouplingMlfb = AsiStructureHelper.GetAsiDecouplingMlfbOption(model, composition);
            var decouplingMlfbValue = decouplingMlfb.HasValue ? decouplingMlfb.Value : string.Empty;

            // This filter is lazy. It is evaluated when AddAccessories enumerates it, not here.
            var accessories = new List<string>{powerSupplyMlfbValue, decouplingMlfbValue}.Where(item => !string.IsNullOrEmpty(item));
            
            if (host.IsAsiMasterIntegrated(deviceType))
            {
                return host.GetExistingAsiMaster(targetGraph, target, deviceType, masterMlfb);
            }

            MasterDevice = CreateDevice(targetGraph, target, masterMlfb, deviceType, accessories);

            // First throws if the created device has no rack. FirstOrDefault returns null if no
            // plugged module has the master part number, and then the caller treats the
            // composition as having no master.
            return MasterDevice.GetArticlesUnplugged<Rack>(targetGraph).First().GetPluggedModules(targetGraph)
                .FirstOrDefault(m => m.Mlfb == masterMlfb);
        }

        /// <summary>
        /// An existing AsInterface interface is reused. Otherwise an interface is created only for
        /// devices of type AsInterface, on the first module plugged into any of their racks.
        /// </summary>
        private static NetworkInterface GetOrCreateNetworkInterface(ISolutionGraph targetGraph, Device device)
        {
            var asiNetworkInterface = device.GetNetworkInterfaces(targetGraph, "AsInterface")
                .FirstOrDefault();

            if (null != asiNetworkInterface)
            {
                return asiNetworkInterface;
            }

            if (device.DeviceTypeId != "AsInterface")
            {
                return null;
            }

            var module = device.GetArticlesUnplugged<Rack>(targetGraph)
                .SelectMany(rack => rack.GetPluggedModules(targetGraph))
                .FirstOrDefault();

            if (null == module)
            {
                return null;
            }

            return AsInterfaceHelper.CreateSlaveNetworkInterface(targetGraph, module);
        }

        private static IEnumerable<string> GetSlaveAccessories(IGraph model,
            UserSelectionConfiguratorListElement row)
        {
            // ToList reads all accessory options before the ones without a value are filtered out.
            return AsiStructureHelper.GetSlaveAccessoriesRows(model, row).Select(accessoryRow =>
                    AsiStructureHelper.GetSlaveAccessoryMlfb(model, accessoryRow)).ToList().Where(option => option.HasValue)
                .Select(option => option.Value);
        }

        private static IEnumerable<ArticleWithAccessories> GetSlaves(IGraph model,
            UserSelectionConfiguratorComposition composition)
        {
            var slaveRows = AsiStructureHelper.GetSlaveRows(model, composition);

            foreach (var row in slaveRows)
            {
                var slaveMlfb = AsiStructureHelper.GetSlaveMlfbOption(model, row);

                if (!slaveMlfb.HasValue)
                {
                    continue;
                }

                var slaveCount = AsiStructureHelper.GetSlaveCountOption(model, row);

                // A row with a missing count, or a count below one, adds no slaves.
                if (!slaveCount.HasValue || slaveCount.Value < 1)
                {
                    continue;
                }

                // Each copy is a separate entry and gets its own accessory sequence. Example: a
                // count of 3 yields three entries with the same part number.
                foreach (var mlfb in Enumerable.Repeat(slaveMlfb.Value, slaveCount.Value))
                {
                    var accessoryMlfbs = GetSlaveAccessories(model, row);

                    yield return new ArticleWithAccessories(mlfb, accessoryMlfbs);
                }
            }
        }

        private List<ArticleWithAccessories> GetSlavesAndDataCouplingMlfbs(IAsiConfiguratorHost host, IGraph model,
            UserSelectionConfiguratorComposition composition, Module master, ISolutionGraph targetGraph)
        {
            var slaves = GetSlaves(model, composition).ToList();

            if (null == master)
            {
                return slaves;
            }

            // The device type is read from the master's device, not asked of the host again, and
            // is then checked for an integrated master.
            var device = targetGraph.GetDevice(master);
            var deviceType = device.DeviceTypeId;

            if (host.IsAsiMasterIntegrated(deviceType))
            {
                return slaves;
            }

            var decouplingMlfb = AsiStructureHelper.GetAsiDecouplingMlfbOption(model, composition);

            // The decoupling part number is also passed to the master as an accessory. It becomes
            // a separate slave device without accessories only when the master's device does not
            // already contain a module in the DataDecouplingModule group.
            if (decouplingMlfb.HasValue && !IsDataCouplingInDevice(master, targetGraph))
            {
                slaves.Add(new ArticleWithAccessories(decouplingMlfb.Value, Enumerable.Empty<string>()));
            }

            return slaves;
        }

        private bool IsDataCouplingInDevice(Module master, ISolutionGraph targetGraph)
        {
            // The check covers every article of the master's parent device, not only the master
            // module. A single match is enough.
            var device = targetGraph.GetParent<Device>(master);

            var containsDataCoupling = targetGraph.GetArticles(device).Any(module =>
                _productService.IsMemberOfArticleGroup(module.Mlfb, "DataDecouplingModule"));
            return containsDataCoupling;
        }
    }
}
