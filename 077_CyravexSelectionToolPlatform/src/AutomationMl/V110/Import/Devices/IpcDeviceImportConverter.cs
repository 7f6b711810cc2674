/*
 * Imports an Ipc device from an AutomationML model. It creates the target Device, records the
 * source ID and rewrites the article number of the device's base module, then adds rack items
 * through the inherited logic. When the rack holds a CPU 1507S or CPU 1507S F item, it also adds a
 * linked software-controller device. The new article number starts from the source type
 * identifier. Characters fixed by the lowest-sorted "Prozessor" option whose network interface
 * matches the source network type are written in first, then remaining x, y and z placeholders are
 * filled from the base article number. All changes go into the shared local solution graph.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.SelectionTool.Platform.AutomationMl.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;
using Cyravex.ServiceLocation;
using Cyravex.XGraph;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Devices;

internal class IpcDeviceImportConverter : DefaultDeviceImportConverter
{
    private readonly IDeviceFactoryService _deviceFactoryService;
    private readonly IIpcService _ipcService;

    public IpcDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject,
        string deviceTypeId)
        : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
        _deviceFactoryService = deviceFactoryService;
        // Resolved from the global service locator rather than injected, so ServiceLocator.Current
        // must already be able to supply an IIpcService when the converter is constructed.
        _ipcService = ServiceLocator.Current.GetInstance<IIpcService>();
    }

    /// <summary>
    /// A software-controller device is added only when the rack holds one of the two CPU 1507S type
    /// names; otherwise nothing more happens.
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
    /// Order matters: option characters are written first, then placeholders are filled. A position
    /// set by the option keeps its value unless the option itself wrote x, y or z there.
    /// </summary>
    private string CalculateNewMlfb(string baseMlfb, string networkType, string newMlfb, string deviceTypeId)
    {
        newMlfb = SetNewMlfbNetworkType(newMlfb, deviceTypeId, networkType);
        newMlfb = FillNewMlfbWithBaseMlfb(newMlfb, baseMlfb);

        return newMlfb;
    }

    /// <summary>
    /// The source type identifier, reduced to its bare order number, is the starting template. Its
    /// network type selects the processor option. The device type's BasicMlfb property supplies the
    /// fill characters and identifies which existing module is replaced.
    /// </summary>
    private void ChangeMlfb(Device tstDevice, IDevice automationDevice)
    {
        var deviceTypeId = tstDevice.DeviceTypeId;
        var deviceTypeIdentifier = FormatTypeIdentifier(automationDevice.TypeIdentifier);
        var baseMlfb = GetBaseMlfb(deviceTypeId);
        var networkType = IpcHelper.GetNetworkType(deviceTypeIdentifier);
        var newMlfb = deviceTypeIdentifier;

        newMlfb = CalculateNewMlfb(baseMlfb, networkType, newMlfb, deviceTypeId);

        SetNewMlfb(tstDevice, automationDevice, newMlfb, baseMlfb);
    }

    /// <summary>
    /// The article-number change only sees modules present before AddRackWithItems adds the rack
    /// items, and the software controller is linked to the device created here.
    /// </summary>
    public override void ConvertDevice(IDevice automationDevice, Project tstProject)
    {
        var tstDevice = DeviceFactory.CreateDevice(tstProject, automationDevice.Name);

        AutomationMlStructureHelper.SetAutomationMlIdProperty(tstDevice, automationDevice.ID);

        ChangeMlfb(tstDevice, automationDevice);

        AddRackWithItems(automationDevice, tstDevice);
        AddSoftwareControllerIfNecessary(automationDevice, tstDevice);
    }

    private void CreateSoftwareControllerDeviceWithUserSelection(Device tstDevice, IDeviceItem softwareController)
    {
        // The factory is looked up by a fixed key. The controller becomes a separate device in the
        // same project as the Ipc, named after the source rack item.
        var factory = _deviceFactoryService.GetFactory("S7_1500_Software_Controller", LocalSolutionGraph);
        var deviceSoftwareController = factory.CreateDevice(LocalSolutionGraph.GetProject(tstDevice), softwareController.Name);

        SetSoftwareControllerConnection(deviceSoftwareController, tstDevice);

        var articleMlfb = AutomationMlStructureHelper
            .GetTstFormattedMlfb(softwareController.TypeIdentifier);

        // The controller's article comes from the source item's type identifier, formatted by the
        // helper.
        factory.AddArticle(articleMlfb);
    }

    /// <summary>
    /// Each x, z or y in the template is replaced by the character at the same index of baseMlfb;
    /// other characters stay. Example: template "1x3y" with base "ABCD" gives "1B3D". The base must
    /// reach every placeholder index.
    /// </summary>
    private string FillNewMlfbWithBaseMlfb(string newMlfb, string baseMlfb)
    {
        for (int i = 0; i < newMlfb.Length; i++)
        {
            char c = newMlfb[i];
            switch (c)
            {
                case 'x':
                case 'z':
                case 'y':
                    var newValue = baseMlfb[i] + "";
                    newMlfb = SetNewCharAtMlfbIndex(newMlfb, i, newValue);
                    break;
            }
        }

        return newMlfb;
    }

    /// <summary>
    /// Keeps only the text before the first "//Device" and drops every "OrderNumber:". Example:
    /// "OrderNumber:1234-5//Device:a" becomes "1234-5". Without "//Device", IndexOf returns -1,
    /// which Remove rejects with an exception.
    /// </summary>
    private string FormatTypeIdentifier(string automationDeviceTypeIdentifier)
    {
        var bracket = automationDeviceTypeIdentifier.IndexOf("//Device", StringComparison.Ordinal);

        return automationDeviceTypeIdentifier.Remove(bracket).Replace("OrderNumber:", string.Empty);
    }

    private string GetBaseMlfb(string deviceTypeId)
    {
        return ProductService.GetArticlePropertyValue(deviceTypeId, "BasicMlfb").AsString(null, false);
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
    /// Picks, among the option list's values, the one with the smallest Sorting whose network
    /// interfaces include the requested network type. Returns null when none qualifies.
    /// </summary>
    private OptionListValue? GetOptionToTake(string networkType, IXGraph structure, OptionList optionList)
    {
        var values = structure.GetNodesFromOutgoingEdges<OptionListValue>(optionList);

        return GetPossibleOptions(networkType, structure, values).OrderBy(p => p.Sorting).FirstOrDefault();
    }

    /// <summary>
    /// Lazily yields values with at least one linked NetworkInterface whose NetworkType equals
    /// networkType by exact string comparison. Values with no interfaces are skipped.
    /// </summary>
    private IEnumerable<OptionListValue> GetPossibleOptions(string networkType, IXGraph structure, IEnumerable<OptionListValue> values)
    {
        foreach (var value in values)
        {
            var networkInterfaces = GetNetworkInterfaceForOption(value, structure).ToList();

            if (!networkInterfaces.Any())
            {
                continue;
            }

            if (networkInterfaces.Any(networkInterface => networkType == networkInterface.NetworkType))
            {
                yield return value;
            }
        }
    }

    /// <summary>
    /// The device's first element is treated as the rack. A device with no elements yields null, as
    /// does a rack with no item of the two CPU type names.
    /// </summary>
    private IDeviceItem? GetSoftwareController(IDevice automationDevice)
    {
        var rack = automationDevice.Elements.FirstOrDefault();

        if (rack == null)
        {
            return null;
        }

        return rack.Elements.OfType<IDeviceItem>().FirstOrDefault(p => p.TypeName == "CPU 1507S" || p.TypeName == "CPU 1507S F");
    }

    private string SetMlfbForOption(string newMlfb, IXGraph structure, OptionListValue optionToTake)
    {
        // The product-definition helper maps string positions to replacement text for the chosen
        // option. Each entry overwrites one character of the template in enumeration order.
        var keyValuePairs = Cyravex.Business.ProductDefinition.Helper.Ipc.IpcHelper.CharactersAtIndexSetByConfigurableIpcOption(structure as IProductDefinitionGraph, optionToTake);

        foreach (var characterIndex in keyValuePairs)
        {
            newMlfb = SetNewCharAtMlfbIndex(newMlfb, characterIndex.Key, characterIndex.Value);
        }

        return newMlfb;
    }

    /// <summary>
    /// Replaces exactly one character at index with fillChar, which may be longer or empty and then
    /// shifts later positions. Example: ("ABC", 1, "Z") gives "AZC".
    /// </summary>
    private static string SetNewCharAtMlfbIndex(string newMlfb, int index, string fillChar)
    {
        newMlfb = newMlfb.Remove(index, 1);
        newMlfb = newMlfb.Insert(index, fillChar);
        return newMlfb;
    }

    /// <summary>
    /// Finds the first order-relevant Module whose Mlfb equals the base article number. If there is
    /// none, the device's articles and network interfaces stay unchanged.
    /// </summary>
    private void SetNewMlfb(Device tstDevice, IDevice automationDevice, string newMlfb, string baseMlfb)
    {
        var module = tstDevice.GetArticlesAllWithOrderOnly<Module>(LocalSolutionGraph).FirstOrDefault(p => p.Mlfb == baseMlfb);

        if (module == null)
        {
            return;
        }

        var newModule = module;
        newModule.Mlfb = newMlfb;

        // The module is removed from the graph and added back to the device once its Mlfb is set.
        // The Ipc service then updates the network interfaces for the module with its new article
        // number.
        LocalSolutionGraph.Remove(module);
        tstDevice.Add(newModule, LocalSolutionGraph);

        _ipcService.UpdateNetworkInterfaces(LocalSolutionGraph, newModule);
    }

    /// <summary>
    /// Expects at most one OptionList named "Prozessor" in the Ipc type structure; SingleOrDefault
    /// throws if there are several. A missing structure, list or matching option leaves the
    /// template unchanged.
    /// </summary>
    private string SetNewMlfbNetworkType(string newMlfb, string deviceTypeId, string networkType)
    {
        var structure = _ipcService.GetIpcTypeStructure(deviceTypeId);
        var optionList = structure?.Nodes?.OfType<OptionList>().SingleOrDefault(p => p.Name == "Prozessor");

        if (structure == null || optionList == null)
        {
            return newMlfb;
        }

        var optionToTake = GetOptionToTake(networkType, structure, optionList);

        if (optionToTake == null)
        {
            return newMlfb;
        }

        newMlfb = SetMlfbForOption(newMlfb, structure, optionToTake);
        return newMlfb;
    }

    private void SetSoftwareControllerConnection(Identifiable softwareController, Identifiable ipc)
    {
        // This connection type links the software controller to the Ipc device in the local
        // solution graph.
        var connection = new Connection {ConnectionType = "SoftwareControllerIpc"};
        ConnectionHelper.Add(LocalSolutionGraph, connection, softwareController, ipc);
    }

    private void SetUserSelectionValues(IEnumerable<KeyValuePair<string, string>> userSelections, Device device)
    {
        var formattedUserSelection = Cyravex.Business.SelectionTool.Helper.UserSelectionPersistenceHelper.GetFormattedUserSelections(userSelections);
        Cyravex.Business.SelectionTool.Helper.UserSelectionPersistenceHelper.SetUserSelectionsProperty(device, formattedUserSelection);
    }
}
