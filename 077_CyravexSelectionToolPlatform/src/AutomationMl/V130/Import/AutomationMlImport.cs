using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Services;
using Cyravex.Graph;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Networks;
using Cyravex.Base.Services;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import;

internal class AutomationMlImport
{

    private readonly IAccessoryTypeService _accessoryTypeService;

    private readonly IAutomationProject _automationProject;

    private readonly IDeviceFactoryService _deviceFactoryService;

    /// <summary>
    /// Location tags gathered from the "LocationIdentifier IEC" attribute of devices and their
    /// items, later read to turn EquipmentLocation values into Guids. Nothing clears this list, so
    /// it keeps growing if GetImportGraph runs more than once on the same instance.
    /// </summary>
    private readonly List<EquipmentTag> _locationTags;

    private readonly IProductService _productService;

    private readonly IFailsafeService _failsafeService;

    /// <summary>
    /// Unit tags gathered from the "PlantDesignation IEC" attribute and used the same way for
    /// EquipmentUnit; like the location list, it is never cleared.
    /// </summary>
    private readonly List<EquipmentTag> _unitTags;

    public AutomationMlImport(IProductService productService, IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService,
        IAutomationProject automationProject)
    {
        _productService = productService;
        _failsafeService = failsafeService;
        _accessoryTypeService = accessoryTypeService;
        _deviceFactoryService = deviceFactoryService;
        _automationProject = automationProject;
        _locationTags = [];
        _unitTags = [];
    }

    /// <summary>
    /// Collects location and unit tags from a device and, depth first, from every nested element.
    /// Attribute names are matched ignoring case, and an attribute whose value is not a string
    /// counts as absent.
    /// </summary>
    private void AddEquipmentIdentifierTagsRecursive(IModelBase automationDevice)
    {
        if (automationDevice == null)
        {
            return;
        }

        var locationValue = automationDevice.Attributes.FirstOrDefault(x => x.Name.Equals("LocationIdentifier IEC", StringComparison.InvariantCultureIgnoreCase))?.Value as string;
        var unitValue = automationDevice.Attributes.FirstOrDefault(x => x.Name.Equals("PlantDesignation IEC", StringComparison.InvariantCultureIgnoreCase))?.Value as string;

        AddTagValuesToList(locationValue, unitValue);

        if (automationDevice.Elements == null || !automationDevice.Elements.Any())
        {
            return;
        }
        foreach (var deviceItem in automationDevice.Elements)
        {
            // An element that is not an IDeviceItem becomes null here, and the null check at the
            // top then skips it together with everything beneath it.
            var deviceItemAsDevice = deviceItem as IDeviceItem;
            AddEquipmentIdentifierTagsRecursive(deviceItemAsDevice);
        }
    }

    /// <summary>
    /// Stores the whole tag list as one JSON string on the solution node, under a property name
    /// chosen by the equipment type. Any type other than Location or Unit throws.
    /// </summary>
    private void AddEquipmentIdentifierToGraph(SolutionGraph localSolutionGraph, IEnumerable<EquipmentTag> tags, EquipmentTypeEnum equipmentType)
    {
        var solution = localSolutionGraph.GetSolution();
        string jsonString = JsonSerializer.Serialize(tags);
        switch (equipmentType)
        {
            case EquipmentTypeEnum.Location:
                solution.SetProperty("EquipmentIdentifierLocations", jsonString, true);
                break;
            case EquipmentTypeEnum.Unit:
                solution.SetProperty("EquipmentIdentifierUnits", jsonString, true);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Every non-blank value not yet in the list adds a new tag with a fresh Guid, so an identifier
    /// appears only once.
    /// </summary>
    private void AddTagValuesToList(string locationValue, string unitValue)
    {
        locationValue = CleanIdentifierValue(locationValue);
        unitValue = CleanIdentifierValue(unitValue);

        // The duplicate check compares identifiers ordinally and case-sensitively, so "U1" and
        // "u1" become two separate tags.
        if (!string.IsNullOrWhiteSpace(locationValue) && !_locationTags.Any(x => x.Identifier.Equals(locationValue.Trim())))
        {
            _locationTags.Add(new EquipmentTag()
            {
                Guid = Guid.NewGuid().ToString(),
                Identifier = locationValue.Trim(),
                Description = string.Empty
            });
        }

        if (!string.IsNullOrWhiteSpace(unitValue) && !_unitTags.Any(x => x.Identifier.Equals(unitValue.Trim())))
        {
            _unitTags.Add(new EquipmentTag()
            {
                Guid = Guid.NewGuid().ToString(),
                Identifier = unitValue.Trim(),
                Description = string.Empty
            });
        }
    }

    /// <summary>
    /// Mirrors the folder tree as nested projects. Each folder becomes a sub-project under its
    /// parent, and its own devices are imported into it. Its sub-folders are then handled the same
    /// way one level deeper.
    /// </summary>
    private void BuildDeviceUserFoldersDevicesRecursive(ISolutionGraph solutionGraph, IEnumerable<IDeviceUserFolder> deviceUserFolders, Project project)
    {
        foreach (var deviceUserFolder in deviceUserFolders)
        {
            var subProject = SolutionFactory.CreateProject(deviceUserFolder.Name);
            ProjectHelper.AddProject(solutionGraph, project, subProject);

            var automationDevices = AutomationMlStructureHelper.GetDevices(deviceUserFolder);
            ImportDevices(solutionGraph, automationDevices, subProject);

            var subDeviceUserFolders = AutomationMlStructureHelper.GetSubDeviceUserFolders(deviceUserFolder).ToList();
            if (subDeviceUserFolders.Any())
            {
                BuildDeviceUserFoldersDevicesRecursive(solutionGraph, subDeviceUserFolders, subProject);
            }
        }
    }

    /// <summary>
    /// Reduces a raw designation to the identifier used for tags, and blank input gives an empty
    /// string. The text is cut before the first '-' only when that '-' is not the first character;
    /// then every leading '+', '=' or '-' is dropped and the rest is trimmed. Examples: "=U1-K2"
    /// becomes "U1", "+L1" becomes "L1", and "--A-B" is not cut, loses both leading hyphens and
    /// stays "A-B".
    /// </summary>
    private string CleanIdentifierValue(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return string.Empty;
        }

        var index = value.IndexOf("-", StringComparison.Ordinal);
        if (index > 0)
        {
            value = value.Substring(0, index);
        }

        while (value.StartsWith("+") || value.StartsWith("=") || value.StartsWith("-"))
        {
            value = value.Substring(1);
        }

        return value.Trim();
    }

    /// <summary>
    /// Removes the AutomationML id properties from every identifiable in the graph. GetImportGraph
    /// calls it after all converters, including the Profinet pass, have run, so these ids exist
    /// while conversion is under way but not in the returned graph.
    /// </summary>
    private static void CleanUnnecessaryGuid(ISolutionGraph solutionGraph)
    {
        foreach (var identifiable in solutionGraph.GetIdentifiables())
        {
            var graphElement = (GraphElement)identifiable;
            graphElement.RemoveProperty("AutomationMlIoSystemId");
            graphElement.RemoveProperty("AutomationMlNodeId");
            graphElement.RemoveProperty("AutomationMlPortId");
            graphElement.RemoveProperty("AutomationMlCommunicationInterfaceId");
        }
    }

    /// <summary>
    /// Runs the Profinet converter once for the whole graph, passing no device and no project. It
    /// is called only after every device has been imported.
    /// </summary>
    private void CreateProfinets(ISolutionGraph localSolutionGraph)
    {
        var profinetConverter = new ProfinetImportConverter(localSolutionGraph, _productService, _accessoryTypeService, _automationProject);
        profinetConverter.ConvertDevice(null, null);
    }

    /// <summary>
    /// Selects the nodes whose equipment properties get rewritten: accessories, modules and
    /// devices.
    /// </summary>
    public IEnumerable<Identifiable> GetEquipmentIdentifierIdentifiables(ISolutionGraph graph)
    {
        return graph.Nodes.OfType<Identifiable>().Where(i =>
            i is Accessory || i is Module || i is Device);
    }

    /// <summary>
    /// Picks the converter for one device from its type string. A device for which IsGsdDevice
    /// holds is always treated as "OtherDevice", whatever the type lookup returned. A device for
    /// which IsHrDevice holds takes the type of its base device. The IsGsdDevice check wins when
    /// both apply.
    /// </summary>
    private IImportConverter GetImportConverter(ISolutionGraph solutionGraph, IDevice automationDevice)
    {
        var deviceTypePropertyValue = AutomationMlStructureHelper.GetAutomationDeviceType(automationDevice, _productService);
        if (AutomationMlStructureHelper.IsGsdDevice(automationDevice))
        {
            deviceTypePropertyValue = "OtherDevice";
        }
        else if (AutomationMlStructureHelper.IsHrDevice(automationDevice))
        {
            deviceTypePropertyValue = AutomationMlStructureHelper.GetBaseDeviceTypeOfHrDevice(automationDevice);
        }

        // Checked after both overrides, so a device whose base device type comes back empty also
        // ends up with the unknown-device converter.
        if (string.IsNullOrEmpty(deviceTypePropertyValue))
        {
            deviceTypePropertyValue = "UnknownDeviceType";
            return new UnknownDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceTypePropertyValue);
        }

        // The three refinements below ask the product service for a more exact type based on the
        // device's articles, and a null answer keeps the coarse type. For example, "ScalanceX200"
        // with no better match stays "ScalanceX200" and gets the ScalanceDeviceImportConverter.
        if (deviceTypePropertyValue == "ScalanceX200")
        {
            deviceTypePropertyValue = AutomationMlStructureHelper.GetCorrectScalanceX200DeviceTypeByArticles(_productService, automationDevice) ?? deviceTypePropertyValue;
        }

        if (deviceTypePropertyValue == "S7_1500")
        {
            deviceTypePropertyValue = AutomationMlStructureHelper.GetCorrectS71500DeviceTypeByArticles(_productService, automationDevice) ?? deviceTypePropertyValue;
        }

        // "S7_300" has no case in the switch, so unless this refinement returns one of the listed
        // types, the device goes to DefaultDeviceImportConverter.
        if (deviceTypePropertyValue == "S7_300")
        {
            deviceTypePropertyValue = AutomationMlStructureHelper.GetCorrectS7300DeviceTypeByArticles(_productService, automationDevice) ?? deviceTypePropertyValue;
        }

        switch (deviceTypePropertyValue)
        {
            case "S7_1500":
                return new S71500DeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceTypePropertyValue);
            case "S7_1200":
                return new S71200DeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceTypePropertyValue);
            case "ET200_M":
                return new Et200MDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceTypePropertyValue);
            case "ET200_SP":
                return new Et200SpDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceTypePropertyValue);
            case "ET200_S":
                return new Et200SDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceTypePropertyValue);
            case "ET200_AL":
                return new Et200AlDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceTypePropertyValue);
            case "ET200_PRO":
                return new Et200ProDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceTypePropertyValue);
            case "ET200_ISP":
                return new Et200IspDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceTypePropertyValue);
            // The Simocode and KeyPanel converters are built without the type string.
            case "SimocodeProS":
            case "SimocodeProV":
                return new SimocodeImportConverterWrapper(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject);
            case "ScalanceX200":
            case "ScalanceX300":
            case "ScalanceXB200":
            case "ScalanceXC200":
            case "ScalanceXP200":
            case "ScalanceXR300WG":
            case "NetworkSecurity":
                return new ScalanceDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceTypePropertyValue);
            case "ScalanceX500":
            case "ScalanceXF200":
            case "ScalanceXR300":
                return new ScalanceModularDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceTypePropertyValue);
            case "ScalanceXM400":
                return new ScalanceMultiRackDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceTypePropertyValue);
            case "IWLAN":
                return new IwlanDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceTypePropertyValue);
            case "CodeReadingSystems":
            case "IdentCommunication":
            case "RfidSystems":
                return new IdentImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceTypePropertyValue);
            case "3RW50":
            case "3RW52":
            case "3RW55":
                return new Dalrilin3Rw5ImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceTypePropertyValue);
            case "PanelIpc277E":
            case "PanelIpc277G":
            case "PanelIpc477E":
            case "PanelIpc677E":
            case "RackIpc1047E":
            case "RackIpc1047-X":
            case "PanelIpc477EPro":
            case "RackIpc3000":
            case "RackIpc347G":
            case "RackIpc547J":
            case "RackIpc647E":
            case "RackIpc847E":
            case "BoxIpc127E":
            case "BoxIpc227E":
            case "BoxIpc227G":
            case "BoxIpc327G":
            case "BoxIpc527G":
            case "BoxIpc627E":
            case "BoxIpc427E":
            case "IndustrialFlatPanel":
            case "IndustrialFlatPanelBasic":
            case "IndustrialFlatPanelPro":
            case "Ipc277EproINOX":
                return new IpcDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceTypePropertyValue);
            case "IndustrialThinClients":
                return new ThinClientDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceTypePropertyValue);
            case "OtherDevice":
                return new OtherDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceTypePropertyValue);
            case "KeyPanel":
                return new KeyPanelImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject);
            // Every other non-empty type string lands here and is passed on to the default
            // converter.
            default:
                return new DefaultDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceTypePropertyValue);
        }
    }

    /// <summary>
    /// Builds and returns the graph. Tags are collected only while devices are imported. Writing
    /// the tag lists and replacing identifiers must therefore come after both device imports, or
    /// the lists would be empty and no Guid could be found.
    /// </summary>
    public ISolutionGraph GetImportGraph()
    {
        var solutionGraph = new SolutionGraph();

        var solution = AutomationMlStructureHelper.GetSolution(_automationProject);
        solutionGraph.Add(solution);

        var networkImportConverter = new NetworkImportConverter(solutionGraph);
        networkImportConverter.BuildNetworks(_automationProject, solution);

        var automationDevices = AutomationMlStructureHelper.GetDevices(_automationProject);
        // Devices directly under the project are imported into the solution itself, which serves
        // as their project.
        ImportDevices(solutionGraph, automationDevices, solution);


        var deviceUserFolders = AutomationMlStructureHelper.GetDeviceUserFolders(_automationProject);
        BuildDeviceUserFoldersDevicesRecursive(solutionGraph, deviceUserFolders, solution);

        CreateProfinets(solutionGraph);
        CleanUnnecessaryGuid(solutionGraph);

        AddEquipmentIdentifierToGraph(solutionGraph, _locationTags, EquipmentTypeEnum.Location);
        AddEquipmentIdentifierToGraph(solutionGraph, _unitTags, EquipmentTypeEnum.Unit);
        ReplaceIdentifierWithGuids(solutionGraph);

        foreach (var device in solutionGraph.GetDevices())
        {
            ((GraphElement)device).SetProperty("AutoGenerated", true, true);
        }

        return solutionGraph;
    }

    /// <summary>
    /// Converts each device with a freshly chosen converter and then harvests its tags. Every
    /// converter built here collects all internal links of the whole project in its base
    /// constructor, so that walk repeats once per device.
    /// </summary>
    private void ImportDevices(ISolutionGraph solutionGraph, IEnumerable<IDevice> automationDevices, Project project)
    {
        foreach (var automationDevice in automationDevices)
        {
            var importConverter = GetImportConverter(solutionGraph, automationDevice);
            importConverter.ConvertDevice(automationDevice, project);

            AddEquipmentIdentifierTagsRecursive(automationDevice);
        }
    }

    /// <summary>
    /// Rewrites location, unit and label in that order, then removes the raw IEC attributes and
    /// DeviceTag. The order matters because handling EquipmentLocation may write a label taken from
    /// the location string. The following EquipmentLabel step then reads that label and writes it
    /// back unchanged.
    /// </summary>
    private void ReplaceIdentifierWithGuids(SolutionGraph solutionGraph)
    {
        foreach (var equipmentIdentifierIdentifiable in GetEquipmentIdentifierIdentifiables(solutionGraph))
        {
            SetEquipmentIdentifierProperty(equipmentIdentifierIdentifiable, "EquipmentLocation");
            SetEquipmentIdentifierProperty(equipmentIdentifierIdentifiable, "EquipmentUnit");
            SetEquipmentIdentifierProperty(equipmentIdentifierIdentifiable, "EquipmentLabel");

            var graphElement = (GraphElement)equipmentIdentifierIdentifiable;
            graphElement.RemoveProperty("PlantDesignation IEC");
            graphElement.RemoveProperty("LocationIdentifier IEC");
            graphElement.RemoveProperty("ProductDesignation IEC");
            graphElement.RemoveProperty("DeviceTag");
        }
    }

    /// <summary>
    /// Replaces one equipment property with its final value, and a missing, non-string or blank
    /// value leaves the property untouched. A location is split into location and label, and the
    /// location part is replaced by the Guid of the tag with exactly that identifier. Example:
    /// "+L1-K2" becomes the Guid of tag "L1" and sets EquipmentLabel to "K2".
    /// </summary>
    private void SetEquipmentIdentifierProperty(Identifiable identifiable, string devicePropertyKey)
    {
        identifiable.TryGetValue(devicePropertyKey, out var tagValueObject);
        var tagValueString = tagValueObject as string;
        if (string.IsNullOrWhiteSpace(tagValueString))
        {
            return;
        }

        string value;
        if (devicePropertyKey.Equals("EquipmentLocation"))
        {
            SplitLocationStringFromTiap(tagValueString, out var location, out var label);
            // The match is exact and case-sensitive against the cleaned tag identifiers. When no
            // tag matches, null is written as the location.
            value = _locationTags.FirstOrDefault(x => x.Identifier.Equals(location))?.Guid;

            if (!string.IsNullOrWhiteSpace(label))
            {
                identifiable.SetProperty("EquipmentLabel", label, true);
            }
        }
        else if (devicePropertyKey.Equals("EquipmentUnit"))
        {
            // The value is cleaned like the collected tags (all leading '+', '=' and '-' stripped
            // and cut at '-'), so "==U1" or "U1-X" finds the tag "U1".
            if (tagValueString.StartsWith("="))
            {
                tagValueString = tagValueString.Substring(1);
            }
            var cleanedUnit = CleanIdentifierValue(tagValueString);
            // As with locations, a unit without a matching tag is written as null.
            value = _unitTags.FirstOrDefault(x => x.Identifier.Equals(cleanedUnit))?.Guid;
        }
        else if (devicePropertyKey.Equals("EquipmentLabel"))
        {
            // A label is written back as it is, which also keeps one set by the location step.
            value = tagValueString;
        }
        else
        {
            // Any other key would be overwritten with an empty string.
            value = string.Empty;
        }

        identifiable.SetProperty(devicePropertyKey, value, true);
    }

    /// <summary>
    /// Splits a location string at its first '-' into the location before it and the label after
    /// it, then drops one leading '+' from the location and the '-' from the label. Blank input
    /// gives two empty strings, and without a '-' the label is empty. Example: "+L1-K2-X" gives
    /// location "L1" and label "K2-X".
    /// </summary>
    private void SplitLocationStringFromTiap(string s, out string location, out string label)
    {
        if (string.IsNullOrWhiteSpace(s))
        {
            location = string.Empty;
            label = string.Empty;
            return;
        }
        var index = s.IndexOf("-", StringComparison.InvariantCultureIgnoreCase);
        if (index == -1)
        {
            location = s;
            label = string.Empty;
        }
        else
        {
            location = s.Substring(0, index);
            label = s.Substring(index);
        }

        if (location.StartsWith("+"))
        {
            location = location.Substring(1);
        }
        if (label.StartsWith("-"))
        {
            label = label.Substring(1);
        }
    }

}
