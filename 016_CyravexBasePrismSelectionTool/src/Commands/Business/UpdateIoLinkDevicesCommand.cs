/*
 * Synchronises the IO-Link devices attached to a master article with requested additions and
 * removals, working directly on the solution graph. ExecuteInternal sets the order of work. It
 * finds or creates the master's IoLink network and finds or creates the project that holds the
 * attached devices. It then removes the requested articles and adds or reuses one device per port
 * address. Last, it deletes devices left with an empty slot 0, the network if no device
 * connections remain, and the project if it holds no devices. _masterNetwork and
 * _ioLinkDevicesProject are set early in that order and read by the later helpers. Devices touched
 * along the way are collected in _changeDevices and returned as the command's facts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoLink;
using Cyravex.Graph;
using Cyravex.Messaging;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    /// <summary>
    /// Inputs are supplied through write-only properties before execution and validated in
    /// CheckExecuteParameter.
    /// </summary>
    public class UpdateIoLinkDevicesCommand : BusinessCommand
    {
        private const string UpdateIoLinkDevices = "SGA.UpdateIoLinkDevices";
        /// <summary>
        /// Pattern passed to NameHelper.CreateUniqueName together with the localized IoLink text
        /// and the names already in use.
        /// </summary>
        private const string UniqueFormat = "{0}_{1}";

        /// <summary>
        /// Devices added, renamed or kept after module removal. The same device can be added more
        /// than once, which ExecuteInternal collapses with Distinct.
        /// </summary>
        private readonly List<Device> _changeDevices = new List<Device>();
        /// <summary>
        /// Set by CreateOrGetIoLinkDevicesProject. New devices are created in it, and it is removed
        /// at the end if it holds no devices.
        /// </summary>
        private Project _ioLinkDevicesProject;
        /// <summary>
        /// Set at the start of ExecuteInternal, before any helper that connects to it or queries
        /// it.
        /// </summary>
        private Network _masterNetwork;

        protected override string CommandActionContext => UpdateIoLinkDevices;

        public IEnumerable<IoLinkDevice> IoDevicesToAdd { private get; set; }
        public IEnumerable<Article> IoDevicesToRemove { private get; set; }
        public Article MasterArticle { private get; set; }
        public Project TargetProject { private get; set; }

        protected override void ActionAfterTransactionContextAction()
        {
        }

        private void AddMissingDevicesAndConnectToMaster()
        {
            // A device already connected to the master at the same port address is reused;
            // otherwise a new one is created.
            foreach (IoLinkDevice ioLinkDevice in IoDevicesToAdd)
            {
                var (ioBlock, isExisting) = GetOrCreateDevice(ioLinkDevice);
                // Devices of type RfidSystems skip article plugging and the IoLinkDevice
                // connection here. New devices of that type are set up in CreateIdentReader
                // instead.
                if (ioBlock.DeviceTypeId != "RfidSystems")
                {
                    AddIoLinkArticles(ioBlock, ioLinkDevice);
                    // A reused device was found through its existing IoLinkDevice connection, so
                    // adding another connection would duplicate it.
                    if (!isExisting)
                    {
                        CreateBusinessConnection(ioBlock, ioLinkDevice.Address);
                    }
                }

                // Both new and reused devices are renamed. The comparison ignores case, so a name
                // that differs only in case is left as it is.
                var properName = GetProperDeviceName(ioLinkDevice);
                if (!ioBlock.Name.Equals(properName, StringComparison.InvariantCultureIgnoreCase))
                {
                    ioBlock.Name = properName;
                }

                _changeDevices.Add(ioBlock);
            }
        }

        private void AddIoLinkArticles(Device device, IoLinkDevice ioDevice)
        {
            var deviceModifier = DeviceFactoryService.GetDeviceModifier(SolutionGraph, device);
            // A rack with slots is added only when the device has none, so reused devices keep
            // their current rack.
            if (!device.GetArticlesUnplugged<Rack>(SolutionGraph).Any())
            {
                deviceModifier.AddRackWithSlots();
            }

            foreach (IoLinkArticle ioLinkArticle in ioDevice.IoLinkArticles)
            {
                // Invariant culture keeps the slot string independent of the user's culture. The
                // string is used as the target slot and, for slot 0, as the network address.
                var slotPosition = ioLinkArticle.SlotPositionInRack.ToString(CultureInfo.InvariantCulture);

                var addedArticle = device.DeviceTypeId != "RfidSystems"
                    ? deviceModifier.AddArticleToSpecificSlot(ioLinkArticle.Mlfb, null, slotPosition)
                    : deviceModifier.AddArticleToAnySlot(ioLinkArticle.Mlfb);

                deviceModifier.AddAccessories(addedArticle, ioLinkArticle.AccessoryMlfbs);
                // Only the article in slot 0 is connected to the master network. For example,
                // SlotPositionInRack 0 sets the address "0" on its IoLink interface.
                if (ioLinkArticle.SlotPositionInRack == 0)
                {
                    ConnectArticleToMasterNetwork(addedArticle, slotPosition);
                }
            }
        }

        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }

        protected override bool CheckExecuteParameter(object parameter)
        {
            // Any is called on both lists, so both must be non-null here. An empty pair is
            // reported as an error rather than treated as nothing to do.
            if (!IoDevicesToAdd.Any() && !IoDevicesToRemove.Any())
            {
                throw new CommandException("No Articles to add or remove");
            }

            if (TargetProject == null)
            {
                throw new CommandException("target project is not set");
            }

            // A master article missing from the graph makes the check return false instead of
            // throwing.
            if (!SolutionGraph.ExistsIdentifiable(MasterArticle))
            {
                return false;
            }

            return true;
        }

        private void ConnectArticleToMasterNetwork(Article article, string? slotPosition = null)
        {
            // Only the first interface whose network type is IoLink is used. An article without
            // one is left unconnected and no error is raised.
            var networkInterface = article.GetNetworkInterfaces(SolutionGraph).FirstOrDefault(networkInterface => networkInterface.NetworkType == "IoLink");
            if (networkInterface == null)
            {
                return;
            }

            // With a slot position, the interface address is overwritten before connecting.
            // Without one, as for the master itself, the current address is kept.
            if (slotPosition != null)
            {
                networkInterface.Address = slotPosition;
                NetworkHelper.Connect(SolutionGraph, networkInterface, _masterNetwork);
                return;
            }

            NetworkHelper.Connect(SolutionGraph, networkInterface, _masterNetwork);
        }

        /// <summary>
        /// Links the master article to the device and stores the port address as IoLinkPortNumber.
        /// FindDeviceFromNetwork and OnlyMasterInNetwork later look up these connections.
        /// </summary>
        private void CreateBusinessConnection(Identifiable identifiable, int address)
        {
            var connection = SolutionFactory.CreateConnection();
            connection.ConnectionType = "IoLinkDevice";
            connection.AddProperty("IoLinkPortNumber", address);

            ConnectionHelper.Add(SolutionGraph, connection, MasterArticle, identifiable);
        }

        private string CreateDeviceName(int address)
        {
            return string.Format(TextAppComponent.GetText("IoLinkDeviceNamePort"), address);
        }

        private string CreateIoLinkUniqueName(IEnumerable<string> existingNames)
        {
            return NameHelper.CreateUniqueName(ProductService.GetText("IoLink", LocaleAppComponent.CurrentCulture), UniqueFormat, existingNames, true);
        }

        private Network CreateMasterNetwork()
        {
            // The name is made unique against all IoLink networks in the graph before the network
            // is added to the solution.
            var network = SolutionFactory.CreateNetwork("IoLink");
            var existingNetworkNames = NetworkHelper.GetNetworks(SolutionGraph, "IoLink").Select(item => item.Name);

            var name = CreateIoLinkUniqueName(existingNetworkNames);
            network.Name = name;
            SolutionGraph.GetSolution().Add(network, SolutionGraph);
            return network;
        }

        private void CreateOrGetIoLinkDevicesProject()
        {
            // Devices already on the master network are found through its slave interfaces. If any
            // exist, the first one's project is reused so that new devices join the same project.
            var existingDevices = NetworkHelper.GetSlaveNetworkInterfaces(SolutionGraph, _masterNetwork)
                .Select(networkInterface => NetworkHelper.GetArticleForNetworkInterface(SolutionGraph, networkInterface))
                .ToList();

            if (!existingDevices.Any())
            {
                // Names are made unique only among the projects under TargetProject, which is
                // where the new project is added.
                var existingProjectNames = ProjectHelper.GetProjects(SolutionGraph, TargetProject).Select(item => item.Name);
                var name = CreateProjectName(existingProjectNames);
                _ioLinkDevicesProject = SolutionFactory.CreateProject(name);
                ProjectHelper.AddProject(SolutionGraph, TargetProject, _ioLinkDevicesProject);
            }
            else
            {
                var firstDevice = existingDevices.FirstOrDefault();
                _ioLinkDevicesProject = SolutionGraph.GetProject(firstDevice);
            }
        }

        private string CreateProjectName(IEnumerable<string> existingProjectsNames)
        {
            var uniqueName = CreateIoLinkUniqueName(existingProjectsNames);
            var device = SolutionGraph.GetDevice(MasterArticle);
            // The localized unique name and the master's device name are joined with a space, and
            // the helper shortens the result with an ellipsis to a length of 100.
            return BusinessCommandHelper.AddCharacterEllipsis(uniqueName + " " + device.Name, 100);
        }

        protected override CommandResult ExecuteInternal(object parameter)
        {
            // Only the master's first network of type IoLink is reused. If there is none, a new
            // network is created and the master's own IoLink interface is connected to it.
            var network = MasterArticle.GetNetworks(SolutionGraph)
                .FirstOrDefault(network => network.NetworkType == "IoLink");
            if (network == null)
            {
                _masterNetwork = CreateMasterNetwork();
                ConnectArticleToMasterNetwork(MasterArticle);
            }
            else
            {
                _masterNetwork = network;
            }

            // Must follow the network lookup, because existing devices are found through
            // _masterNetwork.
            CreateOrGetIoLinkDevicesProject();

            var devicesToRemove = new List<Device>();
            if (IoDevicesToRemove.Any())
            {
                // Devices emptied here are only collected; they are deleted after the additions,
                // so RemoveDevices sees the state of slot 0 after any new articles are plugged.
                devicesToRemove = RemoveIoLinkDevices();
            }

            if (IoDevicesToAdd.Any())
            {
                AddMissingDevicesAndConnectToMaster();
            }

            if (devicesToRemove.Any())
            {
                RemoveDevices(devicesToRemove);
            }

            // Network and project clean-up run last, once all removals and additions are done.
            if (OnlyMasterInNetwork())
            {
                SolutionGraph.Remove(_masterNetwork);
            }

            if (IsProjectEmpty())
            {
                SolutionGraph.Remove(_ioLinkDevicesProject);
            }

            var transactionContext = new TransactionContext(UpdateIoLinkDevices);
            // Distinct removes duplicates, so a device added in the loop and again in
            // RemoveDevices is reported once.
            return new CommandResult { TransactionContext = transactionContext, Facts = _changeDevices.Distinct() };
        }

        private Device? FindDeviceFromNetwork(int address)
        {
            // Returns the target of the first IoLinkDevice connection from the master whose port
            // equals the address. Returns null if nothing matches or the target is not a Device.
            return ConnectionHelper.GetConnections(SolutionGraph, MasterArticle, false, connection => connection.ConnectionType == "IoLinkDevice")
                .FirstOrDefault(conn =>
                {
                    // Connections with no port value, or with a port whose text is not an integer,
                    // never match.
                    conn.TryGetValue("IoLinkPortNumber", out var port);
                    if (port == null)
                    {
                        return false;
                    }

                    if (!int.TryParse(port.ToString(), out var addressFromConnection))
                    {
                        return false;
                    }

                    return addressFromConnection == address;
                })?.Target as Device;
        }

        private (Device ioBlock, bool isExisting) GetOrCreateDevice(IoLinkDevice ioLinkDevice)
        {
            var existingDevice = FindDeviceFromNetwork(ioLinkDevice.Address);
            if (existingDevice != null)
            {
                return (existingDevice, true);
            }

            // A device counts as an ident reader when any of its articles is in the Reader article
            // group. Only the first such article is used.
            var identReader = ioLinkDevice.IoLinkArticles.FirstOrDefault(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Reader"));
            if (identReader != null)
            {
                return CreateIdentReader(ioLinkDevice, identReader);
            }

            var deviceFactory = DeviceFactoryService.GetFactory("IoLink", SolutionGraph);
            var name = CreateDeviceName(ioLinkDevice.Address);
            // New devices go into _ioLinkDevicesProject, so CreateOrGetIoLinkDevicesProject must
            // have run before this.
            return (deviceFactory.CreateDevice(_ioLinkDevicesProject, name), false);
        }

        private (Device ioBlock, bool isExisting) CreateIdentReader(IoLinkDevice ioLinkDevice, IoLinkArticle identReader)
        {
            var deviceFactory = DeviceFactoryService.GetFactory("RfidSystems", SolutionGraph);
            var name = CreateDeviceName(ioLinkDevice.Address);
            var device = deviceFactory.CreateDevice(_ioLinkDevicesProject, name);

            deviceFactory.AddArticle(identReader.Mlfb);

            // Two outgoing connections are created: one with the master's Id, and one with the
            // port address plus one. For example, address 2 gives "3".
            deviceFactory.CreateOutgoingConnection(device, MasterArticle.Id);
            deviceFactory.CreateOutgoingConnection(device, (ioLinkDevice.Address + 1).ToString());

            return (device, false);
        }

        private string GetProperDeviceName(IoLinkDevice ioDevice)
        {
            var moduleArticle = ioDevice.IoLinkArticles.FirstOrDefault();
            // The name is built from the first article's Mlfb and the address. A device with no
            // articles passes an empty Mlfb.
            return IoLinkCommandAndRuleHelper.CreateProperDeviceName(moduleArticle?.Mlfb ?? string.Empty, ioDevice.Address, ProductService, TextAppComponent);
        }

        private bool IsProjectEmpty()
        {
            return !SolutionGraph.GetDevices(_ioLinkDevicesProject).Any();
        }

        private bool OnlyMasterInNetwork()
        {
            // True when no IoLinkDevice connection from the master remains, including when none
            // was ever created.
            return !ConnectionHelper.GetConnections(SolutionGraph, MasterArticle, false, connection => connection.ConnectionType == "IoLinkDevice").Any();
        }

        private void RemoveAdditionalModules(IArticle firstModule, IReadOnlyCollection<Slot> slots)
        {
            var ioLinkPlugOnPortCountAdonMlfb = ProductService.GetArticlePropertyValue(firstModule.Mlfb, "IoLinkAdditionalPortCount");
            // Nothing is removed when the first module has an IoLinkAdditionalPortCount value, or
            // when the rack has at most one slot.
            if (!ioLinkPlugOnPortCountAdonMlfb.IsNull || slots.Count <= 1)
            {
                return;
            }

            // Only modules in slots after position 0 are removed, and empty slots are skipped.
            var additionalModules = slots
                .Where(slot => slot.SlotPositionInRack > 0)
                .ToList()
                .Select(additionalSlot => additionalSlot.PluggedModule(SolutionGraph))
                .Where(module => module != null);

            foreach (var module in additionalModules)
            {
                SolutionGraph.Remove(module);
            }
        }

        private void RemoveDevices(IEnumerable<Device> possibleDevicesToRemove)
        {
            // Handles each device collected as emptied. A device whose slot 0 was refilled is kept
            // and loses only its additional modules; a device whose slot 0 is still empty is
            // deleted.
            foreach (var device in possibleDevicesToRemove)
            {
                var racks = device.GetArticlesUnplugged<Rack>(SolutionGraph).ToList();
                // Devices without a rack, or whose first rack has no slot 0, are left unchanged.
                if (racks.Any())
                {
                    var slots = racks.FirstOrDefault()!.GetSlots(SolutionGraph).ToList();
                    var slotOne = slots.FirstOrDefault(slot => slot.SlotPositionInRack == 0);

                    if (slotOne is null)
                    {
                        continue;
                    }

                    var firstModule = slotOne.PluggedModule(SolutionGraph);
                    if (firstModule != null)
                    {
                        RemoveAdditionalModules(firstModule, slots);
                        _changeDevices.Add(device);
                    }
                    else
                    {
                        SolutionGraph.Remove(device);
                    }
                }
            }
        }

        private List<Device> RemoveIoLinkDevices()
        {
            List<Device> emptyDevicesToRemove = [];
            foreach (var ioDeviceToRemove in IoDevicesToRemove)
            {
                // The owning device is looked up first, while the article is still in the graph.
                var device = SolutionGraph.GetDevice(ioDeviceToRemove);

                var logicalConnections = device.GetLogicalConnections(SolutionGraph);
                var physicalConnections = device.GetPhysicalConnections(SolutionGraph);

                // All logical and physical connections of the device are removed, not only those
                // of the article.
                SolutionGraph.Remove(logicalConnections);
                SolutionGraph.Remove(physicalConnections);
                SolutionGraph.Remove(ioDeviceToRemove);

                // A device counts as emptied when any of its racks has a slot 0 with no plugged
                // module.
                var hasEmptyFirstSlot = device.GetArticlesUnplugged<Rack>(SolutionGraph).Any(rack =>
                {
                    var slotOne = rack.GetSlot(SolutionGraph, slot => slot.SlotPositionInRack == 0);
                    return slotOne != null && slotOne.PluggedModule(SolutionGraph) == null;
                });

                if (hasEmptyFirstSlot)
                {
                    emptyDevicesToRemove.Add(device);
                }

                // RfidSystems devices are deleted immediately rather than waiting for
                // RemoveDevices.
                if (device.DeviceTypeId == "RfidSystems")
                {
                    SolutionGraph.Remove(device);
                }
            }

            return emptyDevicesToRemove;
        }
    }
}
