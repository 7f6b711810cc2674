/*
 * Turns an AutomationML IPC device into a selection-tool device in the local solution graph.
 * ConvertDevice first creates the device and stores its AutomationML ID. It then rewrites the
 * device's base article number. The AML type identifier is cut down to its order number,
 * characters from the processor option that matches its network type are written in, and lowercase
 * x, y and z placeholders are filled from the base MLFB. The inherited rack import runs next, and
 * a CPU 1507S or 1507S F found in the AML data becomes a separate software controller device
 * linked to the IPC.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V100.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V100.Helpers;
using Cyravex.XGraph;
using ICommunicationInterface = Cyravex.Aml.Apc.V100.Interface.ICommunicationInterface;
using Structure = Cyravex.Business.ProductDefinition.Model.Structure;

#nullable enable

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Import.Devices
{
    /// <summary>
    /// Converter for IPC devices.
    /// </summary>
    internal class IpcDeviceImportConverter : DefaultDeviceImportConverter
    {
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly IIpcService _ipcService;

        /// <summary>
        /// Creates a ipc device import converter.
        /// </summary>
        public IpcDeviceImportConverter(
            ISolutionGraph localSolutionGraph,
            IProductService productService,
            IFailsafeService failsafeService,
            IAccessoryTypeService accessoryTypeService,
            IDeviceFactoryService deviceFactoryService,
            IAutomationProject automationProject,
            string deviceTypeId)
            : base(
                localSolutionGraph,
                productService,
                failsafeService,
                accessoryTypeService,
                deviceFactoryService,
                automationProject,
                deviceTypeId)
        {
            _deviceFactoryService = deviceFactoryService;
            // The IPC service comes from the global service locator instead of the constructor; it
            // supplies the IPC type structure and later re-syncs network interfaces after the
            // article number changes.
            _ipcService = Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<IIpcService>();
        }

        private void AddSoftwareControllerIfNecessary(IDevice automationDevice, Cyravex.Business.SelectionTool.Model.Device tstDevice)
        {
            var softwareController = GetSoftwareController(automationDevice);

            if (softwareController == null)
            {
                return;
            }

            CreateSoftwareControllerDeviceWithUserSelection(tstDevice, softwareController);
        }

        /// <summary>
        /// Characters from the matching processor option are written first; only the lowercase x, y
        /// and z positions still left after that take the base MLFB's character at the same index.
        /// </summary>
        private string CalculateNewMlfb(string baseMlfb, string networkType, string newMlfb, string deviceTypeId)
        {
            newMlfb = SetNewMlfbNetworkType(newMlfb, deviceTypeId, networkType);
            newMlfb = FillNewMlfbWithBaseMlfb(newMlfb, baseMlfb);

            return newMlfb;
        }

        /// <summary>
        /// Starts from the AML type identifier trimmed to its order number, not from the device's
        /// current article, and replaces only the article whose MLFB equals the type's base MLFB.
        /// </summary>
        private void ChangeMlfb(Cyravex.Business.SelectionTool.Model.Device tstDevice, IDevice automationDevice)
        {
            var deviceTypeId = tstDevice.DeviceTypeId;
            var automationDeviceTypeIdentifier = FormatTypeIdentifier(automationDevice.TypeIdentifier);
            var baseMlfb = GetBaseMlfb(deviceTypeId);
            var networkType = Cyravex.SelectionTool.Platform.AutomationMl.Helpers.IpcHelper.GetNetworkType(automationDeviceTypeIdentifier);
            var newMlfb = automationDeviceTypeIdentifier;

            newMlfb = CalculateNewMlfb(baseMlfb, networkType, newMlfb, deviceTypeId);

            SetNewMlfb(tstDevice, automationDevice, newMlfb, baseMlfb);
        }

        /// <inheritdoc />
        public override void ConvertDevice(IDevice automationDevice, Cyravex.Business.SelectionTool.Model.Project tstProject)
        {
            var tstIpcDevice = DeviceFactory.CreateDevice(tstProject, automationDevice.Name);

            AutomationMlStructureHelper.SetAutomationMlIdProperty(tstIpcDevice, automationDevice.ID);

            // ChangeMlfb needs an article on the new device whose MLFB equals the type's
            // BasicMlfb; if the created device holds none, its article number stays unchanged.
            ChangeMlfb(tstIpcDevice, automationDevice);

            AddRackWithItems(automationDevice, tstIpcDevice);

            AddSoftwareControllerIfNecessary(automationDevice, tstIpcDevice);
        }

        /// <summary>
        /// Creates the controller through the factory registered as S7_1500_Software_Controller, in
        /// the IPC's project and named after the AML CPU item, connects it to the IPC, and only
        /// then adds the CPU's article to that factory.
        /// </summary>
        private void CreateSoftwareControllerDeviceWithUserSelection(Cyravex.Business.SelectionTool.Model.Device tstDevice, IDeviceItem softwareController)
        {
            // Create the whole S7-1500 software controller structure
            var deviceFactory = _deviceFactoryService.GetFactory("S7_1500_Software_Controller", LocalSolutionGraph);

            var tstDeviceSoftwareController = deviceFactory.CreateDevice(LocalSolutionGraph.GetProject(tstDevice), softwareController.Name);

            SetSoftwareControllerConnection(tstDeviceSoftwareController, tstDevice);

            // Last, but not least set the mlfb of the software controller
            var mlfb = AutomationMlStructureHelper.GetTstFormattedMlfb(softwareController.TypeIdentifier);

            deviceFactory.AddArticle(mlfb);
        }

        /// <summary>
        /// Copies base characters only where the identifier holds lowercase x, y or z; every other
        /// character is kept. Example: "AB-x1y" with base "AB-512" gives "AB-512", as index 3 takes
        /// '5' and index 5 takes '2'. The base MLFB must reach the last placeholder index.
        /// </summary>
        private string FillNewMlfbWithBaseMlfb(string newMlfb, string baseMlfb)
        {
            for (int i = 0; i < newMlfb.Length; i++)
            {
                var currentChar = newMlfb[i];

                if (currentChar != 'x'
                    && currentChar != 'z'
                    && currentChar != 'y')
                {
                    continue;
                }

                var currentBaseChar = baseMlfb[i].ToString();
                newMlfb = SetNewCharAtMlfbIndex(newMlfb, i, currentBaseChar);
            }

            return newMlfb;
        }

        /// <summary>
        /// Requires the identifier to contain "//Device": everything from that marker on is
        /// removed, then every "OrderNumber:" label is deleted, so "OrderNumber:ABC//Device..."
        /// becomes "ABC".
        /// </summary>
        private string FormatTypeIdentifier(string automationDeviceTypeIdentifier)
        {
            // Delete unnecessary text with the Orderdata
            var indexDelete = automationDeviceTypeIdentifier.IndexOf("//Device", System.StringComparison.Ordinal);
            return automationDeviceTypeIdentifier.Remove(indexDelete).Replace("OrderNumber:", string.Empty);
        }

        /// <summary>
        /// Reads the type's BasicMlfb property; ChangeMlfb uses it both as the placeholder source
        /// and to find the article to replace.
        /// </summary>
        private string GetBaseMlfb(string deviceTypeId)
        {
            var baseMlfb = ProductService.GetArticlePropertyValue(deviceTypeId, "BasicMlfb").AsString();
            return baseMlfb;
        }

        private static IEnumerable<ICommunicationInterface> GetCommunicationInterfaces(IDevice automationDevice)
        {
            return AutomationMlStructureHelper.GetDeviceItems(automationDevice).ToList().OfType<ICommunicationInterface>();
        }

        private IEnumerable<NetworkInterface> GetNetworkInterfaceForOption(IXNode option, IXGraph structure)
        {
            return structure.GetNodesFromOutgoingEdges<NetworkInterface>(option);
        }

        /// <summary>
        /// Of the list's values that offer the requested network type, takes the one with the
        /// lowest Sorting; null when none matches.
        /// </summary>
        private Structure.OptionListValue? GetOptionToTake(string networkType, IXGraph structure, Structure.OptionList optionList)
        {
            var possibleOptionList = structure.GetNodesFromOutgoingEdges<Structure.OptionListValue>(optionList);
            return GetPossibleOptions(networkType, structure, possibleOptionList).OrderBy(p => p.Sorting).FirstOrDefault();
        }

        /// <summary>
        /// Lazily yields values with at least one linked NetworkInterface node of equal
        /// NetworkType; values without any interface are skipped.
        /// </summary>
        private IEnumerable<Structure.OptionListValue> GetPossibleOptions(string networkType, IXGraph structure, IEnumerable<Structure.OptionListValue> values)
        {
            foreach (var value in values)
            {
                var networkInterfaces = GetNetworkInterfaceForOption(value, structure).ToList();

                if (!networkInterfaces.Any())
                {
                    continue;
                }

                var hasNetworkInterface = networkInterfaces.Any(networkInterface => networkType == networkInterface.NetworkType);

                if (hasNetworkInterface)
                {
                    yield return value;
                }
            }
        }

        /// <summary>
        /// Looks only at the AML device's first element and its direct device items; returns the
        /// first whose TypeName is exactly "CPU 1507S" or "CPU 1507S F", else null.
        /// </summary>
        private IDeviceItem? GetSoftwareController(IDevice automationDevice)
        {
            var device = automationDevice.Elements.FirstOrDefault();

            if (device == null)
            {
                return null;
            }

            var cpuDevice = device.Elements.OfType<IDeviceItem>().FirstOrDefault(p => p.TypeName == @"CPU 1507S" || p.TypeName == @"CPU 1507S F");

            return cpuDevice;
        }

        /// <summary>
        /// The product-definition helper maps the chosen option to index/character pairs, and each
        /// pair overwrites one position of the article number.
        /// </summary>
        private string SetMlfbForOption(string newMlfb, IXGraph structure, Structure.OptionListValue optionToTake)
        {
            var indices = Cyravex.Business.ProductDefinition.Helper.Ipc.IpcHelper.CharactersAtIndexSetByConfigurableIpcOption(structure as Cyravex.Business.ProductDefinition.Model.IProductDefinitionGraph, optionToTake);

            foreach (var index in indices)
            {
                newMlfb = SetNewCharAtMlfbIndex(newMlfb, index.Key, index.Value);
            }

            return newMlfb;
        }

        /// <summary>
        /// Swaps the character at index for fillChar; a longer fillChar lengthens the string and
        /// shifts later positions. Example: ("ABC", 1, "Z") gives "AZC".
        /// </summary>
        private static string SetNewCharAtMlfbIndex(string newMlfb, int index, string fillChar)
        {
            newMlfb = newMlfb.Remove(index, 1);
            newMlfb = newMlfb.Insert(index, fillChar);

            return newMlfb;
        }

        /// <summary>
        /// The matching Module object itself gets the new MLFB, is removed from the graph and added
        /// back to the device, and the IPC service then updates its network interfaces for the new
        /// number. Without a match the device keeps its articles.
        /// </summary>
        private void SetNewMlfb(Cyravex.Business.SelectionTool.Model.Device tstDevice, IDevice automationDevice, string newMlfb, string baseMlfb)
        {
            var currentArticle = tstDevice.GetArticlesAllWithOrderOnly<Module>(LocalSolutionGraph).FirstOrDefault(p => p.Mlfb == baseMlfb);

            if (currentArticle == null)
            {
                return;
            }

            var newArticle = currentArticle;
            newArticle.Mlfb = newMlfb;

            LocalSolutionGraph.Remove(currentArticle);
            tstDevice.Add(newArticle, LocalSolutionGraph);

            _ipcService.UpdateNetworkInterfaces(LocalSolutionGraph, newArticle);
        }

        /// <summary>
        /// Needs an IPC type structure with one option list named "Prozessor"; SingleOrDefault
        /// throws if several share that name. Without structure, list or matching option the number
        /// is returned unchanged.
        /// </summary>
        private string SetNewMlfbNetworkType(string newMlfb, string deviceTypeId, string networkType)
        {
            var structure = _ipcService.GetIpcTypeStructure(deviceTypeId);
            var processorOptionList = structure?.Nodes?.OfType<Structure.OptionList>().SingleOrDefault(p => p.Name == @"Prozessor");

            if (structure == null || null == processorOptionList)
            {
                return newMlfb;
            }

            var optionToTake = GetOptionToTake(networkType, structure, processorOptionList);

            if (null == optionToTake)
            {
                return newMlfb;
            }

            newMlfb = SetMlfbForOption(newMlfb, structure, optionToTake);

            return newMlfb;
        }

        /// <summary>
        /// Links controller and IPC in the solution graph through a connection of type
        /// SoftwareControllerIpc.
        /// </summary>
        private void SetSoftwareControllerConnection(Cyravex.Business.SelectionTool.Model.Identifiable softwareController, Cyravex.Business.SelectionTool.Model.Identifiable ipc)
        {
            var connection = new Connection
            {
                ConnectionType = "SoftwareControllerIpc"
            };

            ConnectionHelper.Add(LocalSolutionGraph, connection, softwareController, ipc);
        }

        private void SetUserSelectionValues(IEnumerable<KeyValuePair<string, string>> userSelections, Cyravex.Business.SelectionTool.Model.Device device)
        {
            var formattedUserSelections = UserSelectionPersistenceHelper.GetFormattedUserSelections(userSelections);
            UserSelectionPersistenceHelper.SetUserSelectionsProperty(device, formattedUserSelections);
        }
    }
}
