/*
 * Builds a TST device from an imported AutomationML IPC device. ConvertDevice creates the device
 * and copies its AutomationML id and equipment identifiers. It then rewrites the IPC article's
 * MLFB from the imported order number and adds the rack. Last, it adds a linked software
 * controller device when a CPU 1507S or CPU 1507S F item is present. The new MLFB is built in
 * three passes over the order number: characters from the matching processor option, wildcard
 * replacement, then filling of any remaining x, y or z from the base MLFB at the same index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;
using Cyravex.ServiceLocation;
using Cyravex.XGraph;
using ProductDefinitionIpcHelper = Cyravex.Business.ProductDefinition.Helper.Ipc.IpcHelper;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;

/// <summary>
/// The converter needed for importing the IPC.
/// </summary>
internal class IpcDeviceImportConverter : DefaultDeviceImportConverter
{
    private readonly IDeviceFactoryService _deviceFactoryService;
    private readonly IIpcService _ipcService;

    /// <summary>
    /// Initializes a new instance of the <see cref="IpcDeviceImportConverter" /> class.
    /// </summary>
    /// <param name="localSolutionGraph">The local solution graph.</param>
    /// <param name="productService">The product service.</param>
    /// <param name="failsafeService">The fail-safe service.</param>
    /// <param name="accessoryTypeService">The accessory service.</param>
    /// <param name="deviceFactoryService">The device factory.</param>
    /// <param name="automationProject">The automation project.</param>
    /// <param name="deviceTypeId">The device type id.</param>
    public IpcDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
        _deviceFactoryService = deviceFactoryService;
        // The IPC service is resolved through the service locator rather than passed in, and only
        // SetNewMlfbNetworkType uses it.
        _ipcService = ServiceLocator.Current.GetInstance<IIpcService>();
    }

    /// <summary>
    /// Does nothing when GetSoftwareController finds no CPU 1507S or CPU 1507S F item.
    /// </summary>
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
    /// The pass order matters: wildcards still left after the option and helper passes are filled
    /// from the base MLFB. For example, "ABxzC" filled from base "ABCDE" becomes "ABCDC".
    /// </summary>
    private string CalculateNewMlfb(string baseMlfb, string networkType, string newMlfb, string deviceTypeId, string typeIdentifier)
    {
        newMlfb = SetNewMlfbNetworkType(newMlfb, deviceTypeId, networkType);
        newMlfb = AutomationMlIpcMlfbImportHelper.ReplaceMlfbWildcards(deviceTypeId, newMlfb, typeIdentifier);
        newMlfb = FillNewMlfbWithBaseMlfb(newMlfb, baseMlfb);
        return newMlfb;
    }

    private void ChangeMlfb(Device tstDevice, IDevice automationDevice)
    {
        var deviceTypeId = tstDevice.DeviceTypeId;
        // The network type is read from the formatted order number before any option characters
        // are written into it.
        var newMlfb = FormatTypeIdentifier(automationDevice.TypeIdentifier);
        var baseMlfb = GetBaseMlfb(deviceTypeId);
        var networkType = IpcHelper.GetNetworkType(newMlfb);
        newMlfb = CalculateNewMlfb(baseMlfb, networkType, newMlfb, deviceTypeId, automationDevice.TypeIdentifier);

        SetNewMlfb(tstDevice, automationDevice, newMlfb, baseMlfb);
    }

    /// <inheritdoc />
    public override void ConvertDevice(IDevice automationDevice, Project tstProject)
    {
        // The device is named after the automation device, and ExtractAndAddEquipmentIdentifiers
        // relies on that name to find the matching child element.
        var tstDevice = DeviceFactory.CreateDevice(tstProject, automationDevice.Name);
        
        AutomationMlStructureHelper.SetAutomationMlIdProperty(tstDevice, automationDevice.ID);
        tstDevice = ExtractAndAddEquipmentIdentifiers(tstDevice, automationDevice);
        // ChangeMlfb runs before AddRackWithItems and the software controller step.
        ChangeMlfb(tstDevice, automationDevice);
        AddRackWithItems(automationDevice, tstDevice);
        
        AddSoftwareControllerIfNecessary(automationDevice, tstDevice);
    }

    private void CreateSoftwareControllerDeviceWithUserSelection(Device tstDevice, IDeviceItem softwareController)
    {
        // The same factory instance that creates the controller device also receives the
        // controller's article.
        var softwarecontrollerFactory = _deviceFactoryService.GetFactory("S7_1500_Software_Controller", LocalSolutionGraph);

        var softwareControllerDevice = softwarecontrollerFactory.CreateDevice(LocalSolutionGraph.GetProject(tstDevice), softwareController.Name);
        // Links the new controller device to the IPC device through a "SoftwareControllerIpc"
        // connection.
        SetSoftwareControllerConnection(softwareControllerDevice, tstDevice);

        var mlfb = AutomationMlStructureHelper.GetTstFormattedMlfb(softwareController.TypeIdentifier);
        softwarecontrollerFactory.AddArticle(mlfb);
    }

    /// <summary>
    /// Only lowercase 'x', 'z' and 'y' are replaced. The base MLFB must be at least as long as the
    /// index of each wildcard, or indexing throws.
    /// </summary>
    private static string FillNewMlfbWithBaseMlfb(string newMlfb, string baseMlfb)
    {
        for (int i = 0; i < newMlfb.Length; i++)
        {
            var c = newMlfb[i];

            if (c != 'x' && c != 'z' && c != 'y')
            {
                continue;
            }

            var fillChar = baseMlfb[i].ToString();
            newMlfb = SetNewCharAtMlfbIndex(newMlfb, i, fillChar);
        }

        return newMlfb;
    }

    private static string FormatTypeIdentifier(string automationDeviceTypeIdentifier)
    {
        // The identifier must contain "//Device". Otherwise IndexOf returns -1 and Remove throws.
        // For example, "OrderNumber:ABC//Device/X" becomes "ABC".
        var index = automationDeviceTypeIdentifier.IndexOf("//Device", StringComparison.Ordinal);
        return automationDeviceTypeIdentifier.Remove(index).Replace("OrderNumber:", string.Empty);
    }

    private string GetBaseMlfb(string deviceTypeId)
    {
        // The base MLFB is the article's "BasicMlfb" property for the device type.
        return ProductService.GetArticlePropertyValue(deviceTypeId, "BasicMlfb").AsString();
    }

    private static IEnumerable<NetworkInterface> GetNetworkInterfaceForOption(IXNode option, IXGraph structure)
    {
        return structure.GetNodesFromOutgoingEdges<NetworkInterface>(option);
    }

    private OptionListValue GetOptionToTake(string networkType, IXGraph structure, OptionList optionList)
    {
        var optionValues = structure.GetNodesFromOutgoingEdges<OptionListValue>(optionList);

        // Chooses the matching option with the lowest Sorting. MinBy gives null when no option
        // matches, so the caller leaves the MLFB unchanged.
        return GetPossibleOptions(networkType, structure, optionValues).MinBy(p => p.Sorting);
    }

    private IEnumerable<OptionListValue> GetPossibleOptions(string networkType, IXGraph structure, IEnumerable<OptionListValue> values)
    {
        foreach (var optionListValue in values)
        {
            var networkInterfaces = GetNetworkInterfaceForOption(optionListValue, structure).ToList();
        
            // An option qualifies only if at least one of its linked network interfaces has
            // exactly the requested network type.
            if (!networkInterfaces.Any() || !networkInterfaces.Any(networkInterface => networkType == networkInterface.NetworkType))
            {
                continue;
            }
        
            yield return optionListValue;
        }
    }

    private static IDeviceItem GetSoftwareController(IDevice automationDevice)
    {
        var baseElement = automationDevice.Elements.FirstOrDefault();

        if (baseElement == null)
        {
            return null;
        }

        // Only the direct children of the device's first element are searched, and the type names
        // must match exactly.
        return baseElement.Elements.OfType<IDeviceItem>().FirstOrDefault(p => p.TypeName == "CPU 1507S" || p.TypeName == "CPU 1507S F");
    }

    private static string SetMlfbForOption(string newMlfb, IXGraph structure, OptionListValue optionToTake)
    {
        // The helper yields index-to-character pairs, and each pair overwrites one position of the
        // MLFB.
        var pairs = ProductDefinitionIpcHelper.CharactersAtIndexSetByConfigurableIpcOption(structure as IProductDefinitionGraph, optionToTake);

        foreach (var kvp in pairs)
        {
            newMlfb = SetNewCharAtMlfbIndex(newMlfb, kvp.Key, kvp.Value);
        }

        return newMlfb;
    }

    /// <summary>
    /// Replaces the single character at the index with the given string. A longer string would
    /// lengthen the MLFB and shift the later indices.
    /// </summary>
    private static string SetNewCharAtMlfbIndex(string newMlfb, int index, string fillChar)
    {
        newMlfb = newMlfb.Remove(index, 1);
        newMlfb = newMlfb.Insert(index, fillChar);
        return newMlfb;
    }

    private void SetNewMlfb(Device tstDevice, IDevice automationDevice, string newMlfb, string baseMlfb)
    {
        // The IPC article is found by its base MLFB. If none matches, the MLFB stays as it is and
        // no network connections are built.
        var tstArticle = tstDevice.GetArticlesAllWithOrderOnly<Module>(LocalSolutionGraph).FirstOrDefault(p => p.Mlfb == baseMlfb);

        if (tstArticle == null)
        {
            return;
        }

        tstArticle.Mlfb = newMlfb;
        // The article is removed from the graph and added back to the device before network
        // interfaces are attached to it.
        LocalSolutionGraph.Remove(tstArticle);
        tstDevice.Add(tstArticle, LocalSolutionGraph);
        var ipcIOs = automationDevice.Elements.ToList();
        BuildNetworkConnections(tstDevice, ipcIOs, tstArticle);
    }

    private void BuildNetworkConnections(Device tstDevice, List<IModelBase> ipcItems, Article article)
    {
        foreach (var rack in ipcItems)

        {
            var ports = rack.Elements.OfType<IDeviceItem>();

            // Uses the sequence directly when it is already a list, so it is not enumerated twice.
            foreach (var ioDeviceItem in ports is IList<IDeviceItem> list ? list : ports.ToList())
            {
                // Interfaces named "CM DP Master/Slave" are skipped when building network
                // interfaces and ports.
                var deviceInterfaces = GetInterfaces(ioDeviceItem).Where(commInterface => commInterface.TypeName != "CM DP Master/Slave");

                BuildNetworkInterfacesAndPorts(tstDevice, deviceInterfaces, article);
            }
        }
    }

    private static IEnumerable<ICommunicationInterface> GetInterfaces(IDeviceItem deviceItem)
    {
        foreach (var communicationInterface in TstStructureHelper.GetDeviceItemInterfaces(deviceItem))
        {
            yield return communicationInterface;
        }
    }

    private string SetNewMlfbNetworkType(string newMlfb, string deviceTypeId, string networkType)
    {
        var structure = _ipcService.GetIpcTypeStructure(deviceTypeId);
        // SingleOrDefault throws if more than one option list is named "Prozessor".
        var optionList = structure?.Nodes?.OfType<OptionList>().SingleOrDefault(p => p.Name == "Prozessor");
        
        // Without a type structure or a "Prozessor" option list, the MLFB is returned unchanged
        // for the later wildcard passes.
        if (structure == null || optionList == null)
        {
            return newMlfb;
        }
        
        var optionToTake = GetOptionToTake(networkType, structure, optionList);

        if (optionToTake == null)
        {
            return newMlfb;
        }
        
        // set the value in the IPC mlfb
        newMlfb = SetMlfbForOption(newMlfb, structure, optionToTake);

        return newMlfb;
    }

    private void SetSoftwareControllerConnection(Identifiable softwareController, Identifiable ipc)
    {
        var connection = new Connection
        {
            ConnectionType = "SoftwareControllerIpc"
        };

        ConnectionHelper.Add(LocalSolutionGraph, connection, softwareController, ipc);
    }

    /// <summary>
    /// Extracts the EquipmentIdentifier out of the Automation Device and adds them to the TST Device.
    /// </summary>
    /// <param name="tstDevice">The tst device.</param>
    /// <param name="amlDevice">The automation ml device.</param>
    /// <returns>The tst device.</returns>
    protected Device ExtractAndAddEquipmentIdentifiers(Device tstDevice, IDevice amlDevice)
    {
        // Looks for the child element named like the TST device. If none exists, no equipment
        // identifiers are added and the device is returned unchanged.
        var deviceAutomationMlModel = amlDevice.Elements.FirstOrDefault(e => e.Name == tstDevice.Name);

        if (deviceAutomationMlModel == null)
        {
            return tstDevice;
        }

        TstStructureHelper.AddEquipmentIdentifiers(deviceAutomationMlModel.Attributes, tstDevice);

        return tstDevice;
    }
}
