/*
 * Converts an AutomationML IPC device into a selection-tool device and derives its article number
 * (MLFB) from the device's type identifier. ConvertDevice creates the device, copies equipment
 * identifiers, then ChangeMlfb builds the new MLFB in three passes: processor option, wildcard
 * replacement, and base-MLFB fill-in. SetNewMlfb then swaps that article onto the device and wires
 * network interfaces. Finally, when the first element holds a CPU 1507S or CPU 1507S F item, a
 * separate software-controller device is created and connected to the IPC.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.Helpers;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.XGraph;
using ProductDefinitionIpcHelper = Cyravex.Business.ProductDefinition.Helper.Ipc.IpcHelper;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices;

internal class IpcDeviceImportConverter : DefaultDeviceImportConverter
{
    private readonly IDeviceFactoryService _deviceFactoryService;
    private readonly IIpcService _ipcService;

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
        // The IPC service is resolved from the global ServiceLocator rather than injected, so
        // ServiceLocator.Current must be configured before this converter is constructed.
        _ipcService = ServiceLocator.Current.GetInstance<IIpcService>();
    }

    private void AddSoftwareControllerIfNecessary(IDevice automationDevice, Device tstDevice)
    {
        var softwareController = GetSoftwareController(automationDevice);
        if (softwareController == null)
        {
            return;
        }

        CreateSoftwareControllerDeviceWithUserSelection(tstDevice, softwareController);
    }

    /// <summary>
    /// The order of passes matters: network-type option characters go in first, then wildcards are
    /// replaced, and only then are the remaining x/y/z placeholders copied from the base MLFB.
    /// </summary>
    private string CalculateNewMlfb(
        string baseMlfb,
        string networkType,
        string newMlfb,
        string deviceTypeId,
        string typeIdentifier)
    {
        newMlfb = SetNewMlfbNetworkType(newMlfb, deviceTypeId, networkType);
        newMlfb = AutomationMlIpcMlfbImportHelper.ReplaceMlfbWildcards(deviceTypeId, newMlfb, typeIdentifier);
        newMlfb = FillNewMlfbWithBaseMlfb(newMlfb, baseMlfb);
        return newMlfb;
    }

    /// <summary>
    /// The formatted type identifier is the starting MLFB; the raw, unformatted type identifier is
    /// passed separately for wildcard replacement.
    /// </summary>
    private void ChangeMlfb(Device tstDevice, IDevice automationDevice)
    {
        var deviceTypeId = tstDevice.DeviceTypeId;
        var typeIdentifier = FormatTypeIdentifier(automationDevice.TypeIdentifier);
        var baseMlfb = GetBaseMlfb(deviceTypeId);
        var networkType = AutomationMl.Helpers.IpcHelper.GetNetworkType(typeIdentifier);

        // The arguments reach CalculateNewMlfb in a different order from its parameter list:
        // typeIdentifier lands in newMlfb, and automationDevice.TypeIdentifier lands in
        // typeIdentifier.
        var newMlfb = CalculateNewMlfb(baseMlfb, networkType, typeIdentifier, deviceTypeId, automationDevice.TypeIdentifier);

        SetNewMlfb(tstDevice, automationDevice, newMlfb, baseMlfb);
    }

    public override void ConvertDevice(IDevice automationDevice, Project tstProject)
    {
        var device = DeviceFactory.CreateDevice(tstProject, automationDevice.Name);
        device.SetAutomationMlIdProperty(automationDevice.ID);

        device = ExtractAndAddEquipmentIdentifiers(device, automationDevice);
        // ChangeMlfb only has an effect when the device already holds an article whose MLFB equals
        // the base MLFB for its device type; otherwise SetNewMlfb returns without changes.
        ChangeMlfb(device, automationDevice);
        AddRackWithItems(automationDevice, device);

        // This runs last, after the IPC device and its rack exist, because the software controller
        // is created in the IPC's project and connected to the IPC device.
        AddSoftwareControllerIfNecessary(automationDevice, device);
    }

    private void CreateSoftwareControllerDeviceWithUserSelection(Device tstDevice, IDeviceItem softwareController)
    {
        // The factory for this fixed device type id creates the controller device; the
        // controller's article MLFB comes from its own type identifier.
        const string softwareControllerId = "S7_1500_Software_Controller";
        var softwareControllerFactory = _deviceFactoryService.GetFactory(softwareControllerId, LocalSolutionGraph);
        var deviceController = softwareControllerFactory.CreateDevice(
            LocalSolutionGraph.GetProject(tstDevice),
            softwareController.Name);
        SetSoftwareControllerConnection(deviceController, tstDevice);
        var mlfb = softwareController.TypeIdentifier.GetTstFormattedMlfb();
        softwareControllerFactory.AddArticle(mlfb);
    }

    /// <summary>
    /// Only lowercase 'x', 'z' and 'y' count as placeholders. For example, "12x4y" with base
    /// "ABCDE" becomes "12C4E": index 2 takes 'C' and index 4 takes 'E'. baseMlfb must be long
    /// enough to cover every placeholder position, or the indexing throws.
    /// </summary>
    private static string FillNewMlfbWithBaseMlfb(string newMlfb, string baseMlfb)
    {
        for (var i = 0; i < newMlfb.Length; i++)
        {
            var valueFromBaseMlfb = false;
            switch (newMlfb[i])
            {
                case 'x':
                case 'z':
                case 'y':
                    valueFromBaseMlfb = true;
                    break;
            }

            if (!valueFromBaseMlfb)
            {
                continue;
            }

            var baseMlfbChar = baseMlfb[i].ToString();
            newMlfb = SetNewCharAtMlfbIndex(newMlfb, i, baseMlfbChar);
        }

        return newMlfb;
    }

    /// <summary>
    /// The input must contain "//Device", because IndexOf returns -1 otherwise and Remove(-1)
    /// throws. Example: "OrderNumber:A-B//Device/1" becomes "A-B".
    /// </summary>
    private static string FormatTypeIdentifier(string automationDeviceTypeIdentifier)
    {
        var index = automationDeviceTypeIdentifier.IndexOf("//Device", System.StringComparison.Ordinal);
        return automationDeviceTypeIdentifier.Remove(index).Replace("OrderNumber:", string.Empty);
    }

    private string GetBaseMlfb(string deviceTypeId)
    {
        return ProductService.GetArticlePropertyValue(deviceTypeId, "BasicMlfb").AsString();
    }

    private static IEnumerable<ICommunicationInterface> GetCommunicationInterfaces(IDevice automationDevice)
    {
        return automationDevice.GetDeviceItems().ToList().OfType<ICommunicationInterface>();
    }

    private IEnumerable<NetworkInterface> GetNetworkInterfaceForOption(IXNode option, IXGraph structure)
    {
        return structure.GetNodesFromOutgoingEdges<NetworkInterface>(option);
    }

    /// <summary>
    /// Among the processor options whose network interfaces match the network type, the one with
    /// the lowest Sorting wins. The result is null when no option matches.
    /// </summary>
    private OptionListValue GetOptionToTake(string networkType, IXGraph structure, OptionList optionList)
    {
        var values = structure.GetNodesFromOutgoingEdges<OptionListValue>(optionList);
        return GetPossibleOptions(networkType, structure, values).OrderBy(p => p.Sorting).FirstOrDefault();
    }

    private IEnumerable<OptionListValue> GetPossibleOptions(
        string networkType,
        IXGraph structure,
        IEnumerable<OptionListValue> values)
    {
        // Options without any network interface are skipped. The enumeration is lazy, so the graph
        // is queried only as GetOptionToTake consumes it.
        foreach (var option in values)
        {
            var networkInterfaces = GetNetworkInterfaceForOption(option, structure).ToList();
            if (!networkInterfaces.Any())
            {
                continue;
            }

            if (networkInterfaces.Any(networkInterface => networkType == networkInterface.NetworkType))
            {
                yield return option;
            }
        }
    }

    /// <summary>
    /// Only the children of the device's first element are searched, matching by exact type name.
    /// The result is null when the device has no elements or no matching CPU.
    /// </summary>
    private static IDeviceItem GetSoftwareController(IDevice automationDevice)
    {
        var deviceItem = automationDevice.Elements.FirstOrDefault();
        if (deviceItem == null)
        {
            return null;
        }

        return deviceItem.Elements.OfType<IDeviceItem>()
            .FirstOrDefault(p => p.TypeName == "CPU 1507S" || p.TypeName == "CPU 1507S F");
    }

    private static string SetMlfbForOption(string newMlfb, IXGraph structure, OptionListValue optionToTake)
    {
        // The helper supplies a map from MLFB index to replacement text for the chosen option, and
        // each entry overwrites the character at that index.
        var charactersAtIndexSet =
            ProductDefinitionIpcHelper.CharactersAtIndexSetByConfigurableIpcOption(structure as IProductDefinitionGraph, optionToTake);

        foreach (var characterAtIndexSet in charactersAtIndexSet)
        {
            newMlfb = SetNewCharAtMlfbIndex(newMlfb, characterAtIndexSet.Key, characterAtIndexSet.Value);
        }

        return newMlfb;
    }

    /// <summary>
    /// Replaces exactly one character with fillChar, so a multi-character fillChar lengthens the
    /// string. Example: "abc" at index 1 with "Z" becomes "aZc".
    /// </summary>
    private static string SetNewCharAtMlfbIndex(string newMlfb, int index, string fillChar)
    {
        newMlfb = newMlfb.Remove(index, 1);
        newMlfb = newMlfb.Insert(index, fillChar);
        return newMlfb;
    }

    private void SetNewMlfb(Device tstDevice, IDevice automationDevice, string newMlfb, string baseMlfb)
    {
        // The article is located by the base MLFB, so it must run before anything else renames
        // that article.
        var originalArticle = tstDevice.GetArticlesAllWithOrderOnly<Module>(LocalSolutionGraph)
            .FirstOrDefault(p => p.Mlfb == baseMlfb);
        if (originalArticle == null)
        {
            return;
        }

        var newArticle = originalArticle;
        newArticle.Mlfb = newMlfb;
        // The article is removed from the graph and re-added to the device under its new MLFB.
        LocalSolutionGraph.Remove(originalArticle);
        tstDevice.Add(newArticle, LocalSolutionGraph);

        var ipcElements = automationDevice.Elements.ToList();
        BuildNetworkConnections(tstDevice, ipcElements, originalArticle);
    }

    /// <summary>
    /// For every top-level element, the communication interfaces of each child device item are
    /// built onto the given article, except those whose type name is "CM DP Master/Slave".
    /// </summary>
    private void BuildNetworkConnections(Device tstDevice, List<IModelBase> ipcItems, Article article)
    {
        foreach (var ipcItem in ipcItems)
        {
            var ipcItems2 = ipcItem.Elements.OfType<IDeviceItem>();
            foreach (var compInterface in ipcItems2 as IList<IDeviceItem> ?? ipcItems2.ToList())
            {
                var interfaces = GetInterfaces(compInterface).Where(
                    commInterface => commInterface.TypeName != "CM DP Master/Slave");

                BuildNetworkInterfacesAndPorts(tstDevice, interfaces, article);
            }
        }
    }

    private static IEnumerable<ICommunicationInterface> GetInterfaces(IDeviceItem deviceItem)
    {
        foreach (var communicationInterface in deviceItem.GetDeviceItemInterfaces())
        {
            yield return communicationInterface;
        }
    }

    private string SetNewMlfbNetworkType(string newMlfb, string deviceTypeId, string networkType)
    {
        var structure = _ipcService.GetIpcTypeStructure(deviceTypeId);
        // SingleOrDefault throws if the structure contains more than one option list named
        // "Prozessor".
        var configurableIpcOption =
            structure?.Nodes?.OfType<OptionList>().SingleOrDefault(p => p.Name == "Prozessor");

        // Without an IPC structure, a processor option list or a matching option, the MLFB is
        // returned unchanged.
        if (structure == null || null == configurableIpcOption)
        {
            return newMlfb;
        }

        var optionToTake = GetOptionToTake(networkType, structure, configurableIpcOption);
        if (null == optionToTake)
        {
            return newMlfb;
        }

        newMlfb = SetMlfbForOption(newMlfb, structure, optionToTake);
        return newMlfb;
    }

    private void SetSoftwareControllerConnection(Identifiable softwareController, Identifiable ipc)
    {
        var connectionObject = new Connection { ConnectionType = "SoftwareControllerIpc" };
        ConnectionHelper.Add(LocalSolutionGraph, connectionObject, softwareController, ipc);
    }

    private void SetUserSelectionValues(IEnumerable<KeyValuePair<string, string>> userSelections, Device device)
    {
        var formattedUserSelections = UserSelectionPersistenceHelper.GetFormattedUserSelections(userSelections);
        UserSelectionPersistenceHelper.SetUserSelectionsProperty(device, formattedUserSelections);
    }

    /// <summary>
    /// Matches the AML element whose name equals the device name, which ConvertDevice sets from the
    /// AML device name. The same device is returned whether or not a match is found.
    /// </summary>
    protected Device ExtractAndAddEquipmentIdentifiers(Device tstDevice, IDevice amlDevice)
    {
        var deviceElement = amlDevice.Elements.FirstOrDefault(e => e.Name == tstDevice.Name);
        if (deviceElement == null)
        {
            return tstDevice;
        }

        TstStructureHelper.AddEquipmentIdentifiers(deviceElement.Attributes, tstDevice);
        return tstDevice;
    }
}
