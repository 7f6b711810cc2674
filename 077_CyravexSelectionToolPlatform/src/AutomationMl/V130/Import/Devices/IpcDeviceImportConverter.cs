/*
 * Converts an AutomationML IPC device into a selection-tool device and rewrites its module MLFB,
 * the article number string, so the network type, option wildcards and base article agree.
 * ConvertDevice drives a fixed sequence: create the device, copy identifiers, change the MLFB, add
 * the rack, then attach an optional software controller as a separate device. The MLFB rewrite
 * reads the IPC type structure graph from the IPC service and the BasicMlfb property from the
 * product service. It then swaps the matching module for one carrying the new MLFB and wires every
 * communication interface of the device's elements to that module.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Platform.AutomationMl.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using Cyravex.XGraph;
using ProductDefinitionIpcHelper = Cyravex.Business.ProductDefinition.Helper.Ipc.IpcHelper;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices
{
    internal class IpcDeviceImportConverter : DefaultDeviceImportConverter
    {
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly IIpcService _ipcService;

        public IpcDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService,
            IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService,
            IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) :
            base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService,
                automationProject, deviceTypeId)
        {
            _deviceFactoryService = deviceFactoryService;
            // The IPC service is resolved through the service locator when the converter is
            // constructed, so it must be registered before any IPC converter is created.
            _ipcService = ServiceLocator.Current.GetInstance<IIpcService>();
        }

        /// <summary>
        /// When no CPU 1507S item exists under the device, nothing is created and the IPC stays
        /// without a controller connection.
        /// </summary>
        private void AddSoftwareControllerIfNecessary(IDevice automationDevice, Device tstDevice)
        {
            IDeviceItem? softwareController = GetSoftwareController(automationDevice);

            if (softwareController is null)
            {
                return;
            }

            CreateSoftwareControllerDeviceWithUserSelection(tstDevice, softwareController);
        }

        /// <summary>
        /// Order matters here: processor characters are set first, then wildcards are replaced, and
        /// only the x, y and z placeholders still left are filled from the base MLFB.
        /// </summary>
        private string CalculateNewMlfb(string baseMlfb, string networkType, string newMlfb, string deviceTypeId, string typeIdentifier)
        {
            newMlfb = SetNewMlfbNetworkType(newMlfb, deviceTypeId, networkType);
            newMlfb = AutomationMlIpcMlfbImportHelper.ReplaceMlfbWildcards(deviceTypeId, newMlfb, typeIdentifier);

            newMlfb = FillNewMlfbWithBaseMlfb(newMlfb, baseMlfb);
            return newMlfb;
        }

        /// <summary>
        /// The network type is read from the formatted type identifier before any rewriting. The
        /// raw identifier, not the formatted one, is handed on for wildcard replacement.
        /// </summary>
        private void ChangeMlfb(Device tstDevice, IDevice automationDevice)
        {
            string deviceTypeId = tstDevice.DeviceTypeId;
            string newMlfb = FormatTypeIdentifier(automationDevice.TypeIdentifier);
            string baseMlfb = GetBaseMlfb(deviceTypeId);
            string networkType = IpcHelper.GetNetworkType(newMlfb);

            string newMlfbProcessed = CalculateNewMlfb(baseMlfb, networkType, newMlfb, deviceTypeId, automationDevice.TypeIdentifier);


            SetNewMlfb(tstDevice, automationDevice, newMlfbProcessed, baseMlfb);
        }

        /// <summary>
        /// The MLFB change runs before AddRackWithItems, so the rack is built after the module
        /// carries its new MLFB and network connections.
        /// </summary>
        public override void ConvertDevice(IDevice automationDevice, Project tstProject)
        {
            Device tstDevice = DeviceFactory.CreateDevice(tstProject, automationDevice.Name);

            AutomationMlStructureHelper.SetAutomationMlIdProperty(tstDevice, automationDevice.ID);

            tstDevice = ExtractAndAddEquipmentIdentifiers(tstDevice, automationDevice);

            ChangeMlfb(tstDevice, automationDevice);

            AddRackWithItems(automationDevice, tstDevice);

            AddSoftwareControllerIfNecessary(automationDevice, tstDevice);
        }

        /// <summary>
        /// The controller becomes its own device in the IPC's project. It is linked to the IPC by a
        /// "SoftwareControllerIpc" connection, and its article is added through the factory using
        /// the controller's formatted type identifier.
        /// </summary>
        private void CreateSoftwareControllerDeviceWithUserSelection(Device tstDevice, IDeviceItem softwareController)
        {
            IDeviceFactory softwareControllerDeviceFactory = _deviceFactoryService.GetFactory(
                "S7_1500_Software_Controller", LocalSolutionGraph);

            Device device = softwareControllerDeviceFactory.CreateDevice(
                LocalSolutionGraph.GetProject(tstDevice),
                softwareController.Name);

            SetSoftwareControllerConnection(device, tstDevice);

            string mlfb = AutomationMlStructureHelper.GetTstFormattedMlfb(softwareController.TypeIdentifier);

            softwareControllerDeviceFactory.AddArticle(mlfb);
        }

        /// <summary>
        /// Each x, z or y in newMlfb is replaced by the base MLFB character at the same index. For
        /// example, "12x4y" with base "12345" becomes "12345". The base must be at least as long as
        /// the last placeholder position.
        /// </summary>
        private static string FillNewMlfbWithBaseMlfb(string newMlfb, string baseMlfb)
        {
            for (int i = 0; i < newMlfb.Length; i++)
            {
                char mlfbChar = newMlfb[i];

                switch (mlfbChar)
                {
                    case 'x':
                    case 'z':
                    case 'y':
                        string fillChar = baseMlfb[i].ToString();
                        newMlfb = SetNewCharAtMlfbIndex(newMlfb, i, fillChar);
                        break;
                }
            }

            return newMlfb;
        }

        /// <summary>
        /// Keeps the text before the first "//Device" and strips "OrderNumber:". For example,
        /// "OrderNumber:ABC//Device/1" becomes "ABC". The identifier is expected to contain
        /// "//Device".
        /// </summary>
        private static string FormatTypeIdentifier(string automationDeviceTypeIdentifier)
        {
            int indexOfDevice = automationDeviceTypeIdentifier.IndexOf("//Device", StringComparison.Ordinal);

            return automationDeviceTypeIdentifier.Remove(indexOfDevice).Replace("OrderNumber:", string.Empty);
        }

        /// <summary>
        /// Reads the BasicMlfb article property of the device type from the product catalog.
        /// </summary>
        private string GetBaseMlfb(string deviceTypeId)
        {
            var baseMlfbValue = ProductService.GetArticlePropertyValue(deviceTypeId, "BasicMlfb");

            return baseMlfbValue.AsString();
        }

        private static IEnumerable<NetworkInterface> GetNetworkInterfaceForOption(IXNode option, IXGraph structure)
        {
            return structure.GetNodesFromOutgoingEdges<NetworkInterface>(option);
        }

        /// <summary>
        /// Among all values of the option list, keeps those that GetPossibleOptions matches to the
        /// network type and returns the one with the smallest Sorting. The caller checks the result
        /// for null.
        /// </summary>
        private OptionListValue GetOptionToTake(string networkType, IXGraph structure, OptionList optionList)
        {
            IEnumerable<OptionListValue> possOptions = structure.GetNodesFromOutgoingEdges<OptionListValue>(optionList);

            return GetPossibleOptions(networkType, structure, possOptions).MinBy(p => p.Sorting);
        }



        /// <summary>
        /// An option qualifies only if at least one of its outgoing network interface nodes has
        /// exactly the requested network type. Results are produced lazily, option by option.
        /// </summary>
        private IEnumerable<OptionListValue> GetPossibleOptions(string networkType, IXGraph structure, IEnumerable<OptionListValue> values)
        {
            foreach (OptionListValue value in values)
            {
                List<NetworkInterface> networkInterface = GetNetworkInterfaceForOption(value, structure).ToList();

                if (!networkInterface.Any())
                {
                    continue;
                }

                if (!networkInterface.Any(networkInterface => networkType == networkInterface.NetworkType))
                {
                    continue;
                }

                yield return value;
            }
        }

        /// <summary>
        /// Only the direct device items of the device's first element are searched, and the first
        /// item typed "CPU 1507S" or "CPU 1507S F" is returned.
        /// </summary>
        private static IDeviceItem? GetSoftwareController(IDevice automationDevice)
        {
            IModelBase? subDeviceOfDevice = automationDevice.Elements.FirstOrDefault();

            if (subDeviceOfDevice is null)
            {
                return null;
            }

            return
                // ReSharper disable once SuggestVarOrType_SimpleTypes
                subDeviceOfDevice.Elements.OfType<IDeviceItem>()
                    .FirstOrDefault(p =>
                        p.TypeName is "CPU 1507S" or "CPU 1507S F");
        }

        /// <summary>
        /// Applies each index and character pair that the chosen IPC option defines to the MLFB, in
        /// the order the helper yields them.
        /// </summary>
        private static string SetMlfbForOption(string mlfb, IXGraph structure, OptionListValue option)
        {
            // ReSharper disable once SuggestVarOrType_SimpleTypes
            foreach (KeyValuePair<int, string> kvp in ProductDefinitionIpcHelper.CharactersAtIndexSetByConfigurableIpcOption(structure as IProductDefinitionGraph, option))
            {
                mlfb = SetNewCharAtMlfbIndex(mlfb, kvp.Key, kvp.Value);
            }

            return mlfb;
        }

        /// <summary>
        /// Replaces exactly one character with fillChar. For example, "ABxD" with index 2 and "C"
        /// gives "ABCD". A longer fillChar would lengthen the string and shift later indices.
        /// </summary>
        private static string SetNewCharAtMlfbIndex(string newMlfb, int index, string fillChar)
        {
            newMlfb = newMlfb.Remove(index, 1);
            newMlfb = newMlfb.Insert(index, fillChar);

            return newMlfb;
        }

        /// <summary>
        /// Only a module whose MLFB equals the base MLFB is updated. Without one, no MLFB is
        /// written and no network connections are built. The module is removed from the graph and
        /// added to the device again with its new MLFB.
        /// </summary>
        private void SetNewMlfb(Device tstDevice, IDevice automationDevice, string newMlfb, string baseMlfb)
        {
            Module? module = tstDevice.
                GetArticlesAllWithOrderOnly<Module>(LocalSolutionGraph)
                .FirstOrDefault(p => p.Mlfb == baseMlfb);

            if (module == null)
            {
                return;
            }

            module.Mlfb = newMlfb;

            LocalSolutionGraph.Remove(module);

            tstDevice.Add(module, LocalSolutionGraph);

            List<IModelBase> ipcItems = automationDevice.Elements.ToList();

            BuildNetworkConnections(tstDevice, ipcItems, module);
        }

        /// <summary>
        /// Interfaces from every device item of every element are attached to the one given
        /// article. Interfaces typed "CM DP Master/Slave" are left out.
        /// </summary>
        private void BuildNetworkConnections(Device tstDevice, List<IModelBase> ipcItems, Article article)
        {
            foreach (IModelBase ipcItem in ipcItems)
            {
                IEnumerable<IDeviceItem> deviceItems = ipcItem.Elements.OfType<IDeviceItem>();

                foreach (IDeviceItem deviceItem in deviceItems as IList<IDeviceItem> ?? deviceItems.ToList())
                {
                    IEnumerable<ICommunicationInterface> deviceInterfaces = GetInterfaces(deviceItem)
                        .Where(commInterface => commInterface.TypeName != "CM DP Master/Slave");

                    BuildNetworkInterfacesAndPorts(tstDevice, deviceInterfaces, article);
                }
            }
        }

        private static IEnumerable<ICommunicationInterface> GetInterfaces(IDeviceItem deviceItem)
        {
            foreach (ICommunicationInterface deviceInterface in TstStructureHelper.GetDeviceItemInterfaces(deviceItem))
            {
                yield return deviceInterface;
            }
        }

        /// <summary>
        /// Without an IPC type structure, a "Prozessor" option list or a matching option, the MLFB
        /// is returned unchanged. SingleOrDefault throws if the structure holds more than one list
        /// with that name.
        /// </summary>
        private string SetNewMlfbNetworkType(string newMlfb, string deviceTypeId, string networkType)
        {
            IXGraph? structure = _ipcService.GetIpcTypeStructure(deviceTypeId);
            OptionList? processor = structure?.Nodes?.OfType<OptionList>()
                .SingleOrDefault(p => p.Name == "Prozessor");

            if (structure == null!
                || null == processor!)
            {
                return newMlfb;
            }

            OptionListValue? optionToTake = GetOptionToTake(networkType, structure, processor);
            if (null == optionToTake!)
            {
                return newMlfb;
            }

            newMlfb = SetMlfbForOption(newMlfb, structure, optionToTake);

            return newMlfb;
        }

        private void SetSoftwareControllerConnection(Identifiable softwareController, Identifiable ipc)
        {
            Connection connection = new Connection
            {
                ConnectionType = "SoftwareControllerIpc"
            };

            ConnectionHelper.Add(LocalSolutionGraph, connection, softwareController, ipc);
        }

        /// <summary>
        /// The equipment identifiers come from the element whose name equals the device name. The
        /// same device instance is returned whether or not a match is found.
        /// </summary>
        protected Device ExtractAndAddEquipmentIdentifiers(Device tstDevice, IDevice amlDevice)
        {
            IModelBase? equipment = amlDevice.Elements.FirstOrDefault(e => e.Name == tstDevice.Name);

            if (equipment is null)
            {
                return tstDevice;
            }

            TstStructureHelper.AddEquipmentIdentifiers(equipment.Attributes, tstDevice);

            return tstDevice;
        }
    }
}
