/*
 * Exports a solution graph into the CAEX document held by a CaexWrapper and returns that document
 * serialized as a stream. Export works on a cloned graph. It removes device and network types the
 * export does not handle, then fills in missing or duplicate AutomationML ids and renames devices
 * whose names clash. It then builds the instance hierarchy in a fixed order: the project element,
 * subnets, top-level devices, user-folder groups and network links. After that it adjusts module
 * names in the devices it finds and serializes the wrapper. The wrapper and graph fields are
 * assigned by each Export call, so every private helper relies on Export having set them and on
 * the order in which Export calls them.
 */
namespace Cyravex.SelectionTool.Platform.AutomationMl.V140;

using Cyravex.Aml.Common.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aml.Apc.V140.Interface;
using Aml.Common;
using Aml.Common.Schema;
using Aml.Apc.Common.Extensions;
using Aml.Apc.Common.Interface;
using Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Collections;
using Export;
using Export.Network;
using Helpers;
using JetBrains.Annotations;
using Cyravex.Aml.Common.Serialization;
using Cyravex.SelectionTool.Platform.AutomationMl.Model;
using ValueObjects;

/// <summary>
/// AutomationMl export handling based on version 140
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal class AutomationMlExportV140 : IAutomationMlExport
{
    private readonly AutomationMlFactory _automationMlFactory;
    private readonly IEquipmentIdentifierService _equipmentIdentifierService;
    private readonly IProductService _productService;
    /// <summary>
    /// Holds null until Export assigns the caller's wrapper; all document-building helpers write
    /// into its CaexFile.
    /// </summary>
    private CaexWrapper _caexWrapper = null!;
    /// <summary>
    /// Set by Export to the clone of the settings graph; filtering, id repair and renaming all act
    /// on this graph.
    /// </summary>
    private ISolutionGraph? _localSolutionGraph;
    private readonly ILocaleAppComponent _localeAppComponent;

    public AutomationMlExportV140(IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ILocaleAppComponent localeAppComponent)
    {
        _productService = productService;
        _equipmentIdentifierService = equipmentIdentifierService;
        _localeAppComponent = localeAppComponent;
        _automationMlFactory = new AutomationMlFactory();
    }

    /// <summary>
    /// For each head module amongst the given devices, the module names of I/O modules are adapted.<br/>
    /// I/O modules that are configured to be plugged to head modules have a certain name,<br/>
    /// which must match the plugged module number, to ensure the correct module order on import into TIA.
    /// </summary>
    /// <param name="devices">The original list of involved devices.</param>
    [PublicAPI]
    private static void AdaptModuleNamesOfHeadModules([NotNull] [ItemNotNull] IEnumerable<IDevice> devices)
    {
        DeviceRenameHelper.AdaptModuleNamesOfHeadModules(devices);
    }

    [NotNull]
    private void AddAsiConnections([NotNull] ISolutionGraph solutionGraph)
    {
        var converter = new AsiExportConverter(solutionGraph, _caexWrapper.CaexFile);
        converter.AddItems();
    }

    [NotNull]
    private void AddDevicesFromSolution([NotNull] Project project, [NotNull] ExportState state)
    {
        if (null == project)
        {
            throw new AutomationMlException("project is not set.");
        }

        // The project element read below is the one AddProjectInfo placed first in the first
        // instance hierarchy, so AddProjectInfo must run before this method.
        var devices = ProjectHelper.GetDevices(_localSolutionGraph!, project);

        var projectModel = _caexWrapper.CaexFile.InstanceHierarchy.First().InternalElement.First();
        foreach (var device in devices)
        {
            var externalDevice = GetDeviceWithItems(device, state);
            if (externalDevice is null)
            {
                // A device with no converter result or an empty type identifier is left out of the
                // document entirely.
                continue;
            }

            // The element list is copied, extended by one device and written back as a new array
            // on each iteration, so devices end up after any existing elements in graph order.
            var list = projectModel.InternalElement.OfType<IModelBase>().ToList();
            list.Add(externalDevice);
            (projectModel as SystemUnitClassType)!.InternalElement = list.Cast<InternalElementType>().ToArray();
        }
    }

    [NotNull]
    private void AddGroupsWithDevicesInDocument([NotNull] Project project, [NotNull] ExportState state)
    {
        var projectModel = _caexWrapper.CaexFile.InstanceHierarchy.First().InternalElement.First();
        var items = projectModel.InternalElement.OfType<IModelBase>().ToList();

        // The list grows across iterations: each recursive call returns the current list with that
        // child project's folder appended.
        foreach (var p in _localSolutionGraph!.GetProjects(project).ToList())
        {
            var userFolder = _automationMlFactory.CreateDeviceUserFolder(p);
            items = AddGroupsWithDevicesRecursive(p, items, userFolder, state).ToList();
        }

        (projectModel as SystemUnitClassType)!.InternalElement = items.Cast<InternalElementType>().ToArray();
    }

    [NotNull]
    [ItemNotNull]
    private IEnumerable<IModelBase> AddGroupsWithDevicesRecursive([NotNull] Project project, [NotNull] [ItemNotNull] IEnumerable<IModelBase> internalElement, [NotNull] IDeviceUserFolder userFolder, [NotNull] ExportState state)
    {
        // Returns the incoming elements plus this folder, while the folder itself is filled in
        // place with its devices and nested folders.
        var itemList = internalElement.ToList();
        itemList.Add(userFolder);

        // add devices
        var automationDevices = _localSolutionGraph!.GetDevices(project).Select(device => GetDeviceWithItems(device, state)).Where(automationDevice => null != automationDevice);
        userFolder.AddElements(automationDevices!);

        // add user folders
        var projects = _localSolutionGraph.GetProjects(project).ToList();
        if (projects.Any())
        {
            foreach (var p in projects)
            {
                var newUserFolder = _automationMlFactory.CreateDeviceUserFolder(p);
                // The parent receives what the recursion returns: the new folder's Elements as
                // they were before it was filled, followed by the new folder itself.
                userFolder.AddElements(AddGroupsWithDevicesRecursive(p, newUserFolder.Elements, newUserFolder, state));
            }
        }

        return itemList;
    }

    private void AddLinks()
    {
        // Each converter appends its own kind of connection to the shared CAEX file, and runs once
        // devices and groups are already in the document.
        AddProfinetConnections(_localSolutionGraph!);
        AddProfibusConnections(_localSolutionGraph!);
        AddAsiConnections(_localSolutionGraph!);
        AddPortConnections(_localSolutionGraph!);
    }

    private void AddPortConnections([NotNull] ISolutionGraph solutionGraph)
    {
        var converter = new PortExportConverter(solutionGraph, _caexWrapper.CaexFile);
        converter.AddItems();
    }

    private void AddProfibusConnections([NotNull] ISolutionGraph solutionGraph)
    {
        var converter = new ProfibusExportConverter(solutionGraph, _caexWrapper.CaexFile);
        converter.AddItems();
    }

    private void AddProfinetConnections([NotNull] ISolutionGraph solutionGraph)
    {
        var converter = new ProfinetExportConverter(solutionGraph, _caexWrapper.CaexFile);
        converter.AddItems();
    }

    [NotNull]
    private void AddProjectInfo([JetBrains.Annotations.NotNull] Project project)
    {
        if (null == project)
        {
            throw new Exception("project is null for documentinfo.");
        }

        var automationProject = _automationMlFactory.CreateProject(project);

        var caexFileInstanceHierarchy = DocumentFactory.CreateInstanceHierarchy(project.Name, automationProject);

        // Replaces any existing instance hierarchies with one that holds just this project, which
        // later steps reach through First().
        _caexWrapper.CaexFile.InstanceHierarchy = new[] { caexFileInstanceHierarchy }.ToArray();
    }

    [NotNull]
    private void AddSubnets()
    {
        var converter = new SubnetExportConverter(_localSolutionGraph!, _productService, _caexWrapper.CaexFile);
        converter.AddItems();
    }

    [NotNull]
    private static ISolutionGraph CloneSolutionGraph([NotNull] ISolutionGraph solutionGraph)
    {
        return solutionGraph.CloneGraph();
    }

    private void FillNotExistingIds()
    {
        // Only ids that are null or empty are replaced, so ids already present in the graph keep
        // their values.
        foreach (var g in _localSolutionGraph!.GetIdentifiables())
        {
            if (string.IsNullOrEmpty(g.GetAutomationMlIdProperty()))
            {
                g.SetAutomationMlIdProperty(AutomationMlFactory.GetNewId());
            }
        }
    }

    private IExportConverter GetDeviceExportConverter(Device device, ExportState state)
    {
        return new ExportConverterFactory(_localSolutionGraph!, _productService, _equipmentIdentifierService, _localeAppComponent).Create(device, state);
    }

    [NotNull]
    private static string GetDeviceName([NotNull] int counter, [NotNull] string deviceName)
    {
        // Joins name and counter with an underscore, for example "Pump" and 3 give "Pump_3".
        return $"{deviceName}{"_"}{counter}";
    }

    /// <summary>
    /// Returns all devices contained in a CAEX file.
    /// </summary>
    [NotNull] [ItemNotNull]
    private static IEnumerable<IDevice> GetDevices([NotNull] CAEXFile caexFile)
    {
        // Searches every instance hierarchy. Devices are collected, and only non-device elements
        // are searched further, so no device nested inside another device is returned.
        var devices = new List<IDevice>();
        foreach (var item in caexFile.InstanceHierarchy)
        {
            GetDevicesRecursive(item.InternalElement.OfType<IModelBase>(), devices);
        }

        return devices;
    }

    [NotNull]
    private static void GetDevicesRecursive([NotNull] [ItemNotNull] IEnumerable<IModelBase> internalElementList, [NotNull] [ItemNotNull] List<IDevice> deviceList)
    {
        var elements = internalElementList.ToList();
        var devices = elements.OfType<IDevice>().ToList();
        deviceList.AddRange(devices);
        foreach (var elem in elements.Except(devices))
        {
            if (elem.Elements!.Any())
            {
                GetDevicesRecursive(elem.Elements!, deviceList);
            }
        }
    }

    [CanBeNull]
    private IDevice GetDeviceWithItems([NotNull] Device device, ExportState state)
    {
        var exportConverter = GetDeviceExportConverter(device, state);
        var externalDevice = exportConverter.CreateDevice(device);

        // A null device or an empty type identifier both yield null, which the callers treat as
        // "skip this device".
        if (string.IsNullOrEmpty(externalDevice?.TypeIdentifier))
        {
            return null;
        }

        // The converter's items replace the device's elements before the open-controller check,
        // because that check reads the article numbers of these items.
        var items = exportConverter.GetDeviceItems(device);
        externalDevice.ReplaceElements(items);

        SetOpenControllerDeviceTypeIdentifier(device, externalDevice);

        return externalDevice;
    }

    private void SetOpenControllerDeviceTypeIdentifier(Device device, [NotNull] IDevice externalDevice)
    {
        // Only ET200_SP devices whose item articles identify an open controller get the PC type
        // identifier; all other devices keep the one the converter set.
        if (device.DeviceTypeId == "ET200_SP" && AutomationMlStructureHelper.IsOpenController(AutomationMlStructureHelper.GetDeviceItemArticles(_productService, externalDevice), _productService))
        {
            externalDevice.TypeIdentifier = "System:Device.PC/ET200SP_OC";
        }
    }

    [CanBeNull] [ItemNotNull]
    private static IEnumerable<Device> GetDuplicates([CanBeNull] IEnumerable<Device>? devices, Device device)
    {
        // CRAMTST-1737
        // to compare devices, they are compared by name to use the same sorting order on import (sorted by name) as in the generated plc (in TST).
        return devices!.Where(p => p.Name == device.Name).Except(device.Yield());
    }

    private void RegenerateDuplicateIds()
    {
        // The first identifiable seen with a given id keeps it, and each later one with that id
        // gets a new id. For example, ids "A", "A", "B" keep the first "A" and "B" and replace the
        // second "A".
        var identifiables = _localSolutionGraph!.GetIdentifiables<Identifiable>();
        var ids = new HashSet<string>();
        foreach (var identifiable in identifiables)
        {
            var id = identifiable.GetAutomationMlIdProperty();
            if (!ids.Add(id!))
            {
                id = AutomationMlFactory.GetNewId();
                identifiable.SetAutomationMlIdProperty(id);
            }
        }
    }

    private static void RenameDevice(Device device, int counter)
    {
        var deviceName = device.Name;
        // Text from the last underscore onward is dropped before the counter is added, so
        // "Valve_7" with counter 2 becomes "Valve_2" and "Valve" becomes "Valve_2".
        if (device.Name.Contains("_"))
        {
            var index = deviceName.LastIndexOf("_", StringComparison.Ordinal);
            deviceName = deviceName.Remove(index);
        }

        device.Name = GetDeviceName(counter, deviceName);
    }

    private static void RenameDevices([CanBeNull] IEnumerable<Device>? devicesToBeRenamed, [NotNull] IReadOnlyCollection<Device> devices)
    {
        // The counter is shared by all devices in the list and only increases, so each renamed
        // device gets a number not tried before.
        var i = 1;
        // CRAMTST-1737
        // to compare devices, they are compared by name to use the same sorting order on import (sorted by name) as in the generated plc (in TST).
        foreach (var device in devicesToBeRenamed!)
        {
            var compareList = devices.Except(device.Yield()).ToList();

            // The counter keeps rising until no other device in the full list has the new name.
            // For devices "Pump", "Pump", "Pump_1", the second "Pump" first becomes "Pump_1",
            // which clashes, and then becomes "Pump_2".
            do
            {
                RenameDevice(device, i);
                i++;
            } while (compareList.Any(d => d.Name == device.Name));
        }
    }

    private void RenameDuplicates()
    {
        // Names change while the loop runs, so later calls to GetDuplicates see the names already
        // changed. The first device of each name group keeps its name and the later ones are
        // renamed.
        var devices = _localSolutionGraph!.GetIdentifiables<Device>().ToList();
        foreach (var device in devices)
        {
            var duplicates = GetDuplicates(devices, device).ToList();
            if (duplicates.Any())
            {
                RenameDevices(duplicates, devices);
            }
        }
    }

    /// <inheritdoc cref="IAutomationMlExport.Export"/>
    [NotNull]
    public Stream Export(CaexWrapper caexWrapper, AmlExportSettings settings)
    {
        _caexWrapper = caexWrapper;
        var solution = settings.SolutionGraph.GetSolution();
        _localSolutionGraph = CloneSolutionGraph(settings.SolutionGraph);
        // Filtering runs before id repair and renaming, so removed devices and networks are not
        // given ids or new names.
        FilterByAmlExportSupport(_localSolutionGraph, settings.Selection);

        // Use profinet offset when exporting everything
        settings.ProfinetSystemCounterStartIndex = 100;
        settings.ProfinetSystemCounterIncrement = 1;
        var state = new ExportState(settings);
        // Missing ids are filled before duplicates are checked, so the duplicate pass compares ids
        // that have been set.
        FillNotExistingIds();
        RegenerateDuplicateIds();
        RenameDuplicates();
        AddProjectInfo(solution);

        AddSubnets();
        AddDevicesFromSolution(solution, state);
        AddGroupsWithDevicesInDocument(solution, state);
        AddLinks();

        // Devices are collected from the finished document rather than from the graph, so the
        // module-name passes act on the exported elements.
        var devices = GetDevices(_caexWrapper.CaexFile).ToList();
        AdaptModuleNamesOfHeadModules(devices);
        RenameDuplicateModules(devices);

        try
        {
            // Only IOException is wrapped in AutomationMlException; other exceptions from
            // serialization pass through unchanged.
            return new AutomationMlSerializer().Serialize(_caexWrapper, settings.WriterHeader);
        }
        catch (IOException e)
        {
            throw new AutomationMlException("Can not save CAx file.", e);
        }
    }

    private static void RenameDuplicateModules(List<IDevice> devices)
    {
        DeviceRenameHelper.RenameDuplicateModuleNames(devices);
    }

    private void FilterByAmlExportSupport(ISolutionGraph graph, ExportSelection exportSelection)
    {
        FilterUnsupportedDevices(graph, exportSelection);
        FilterUnsupportedAndEmptyNetworks(graph);
    }

    private void FilterUnsupportedAndEmptyNetworks(ISolutionGraph graph)
    {
        // Networks of any type outside the supported list are removed outright. Supported networks
        // are removed when they have fewer than two connected network interfaces, for example one
        // with only a single connected device.
        var mls = TstStructureHelper.SupportedNetworkTypes.ToList();
        var otherNetworkTypes = NetworkTypes.GetAll().Except(mls);

        // Remove all networks that are not supported by AML Export
        graph.Remove(otherNetworkTypes.SelectMany(netType => graph.GetNetworks(netType)).Distinct().ToList());

        // Remove all M-LAN networks that are empty or have only one connection
        graph.Remove(mls.SelectMany(ofNetworkType => graph.GetNetworks(ofNetworkType)
                                                          .Where(net => graph.GetConnectedNetworkInterfaces(net).Count() < 2)
                                                          .Distinct()
                                                          .ToList()));
    }

    private static void FilterUnsupportedDevices(ISolutionGraph graph, ExportSelection exportSelection)
    {
        // A device is unsupported when its DeviceTypeId matches no key in either DeviceTypes or
        // IpcExportTypes.
        IEnumerable<Device> unsupported = graph.GetDevices()
                                               .Where(d => AutomationMlMappings.DeviceTypes.All(map => map.Key != d.DeviceTypeId) &&
                                                           AutomationMlMappings.IpcExportTypes.All(map => map.Key != d.DeviceTypeId));

        if (exportSelection == ExportSelection.TiaPortalV20)
        {
            // For a TIA Portal V20 selection, device types that only appear in the V20 map are
            // also kept.
            unsupported = unsupported.Where(d => AutomationMlMappings.DeviceTypesV20Only.All(map => map.Key != d.DeviceTypeId));
        }

        graph.Remove(unsupported);
    }
}
