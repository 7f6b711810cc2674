/*
 * Builds a solution graph from an AutomationML project: the root solution gets the networks first,
 * then the devices at project level and inside nested user folders, each converted by a converter
 * picked from its device type. While devices are converted, location and unit identifiers are
 * collected from their IEC attributes into two tag lists. After the Profinet pass and the removal
 * of the AutomationML id properties, these lists are stored on the solution as JSON, and each
 * device, module and accessory gets the matching tag Guids in place of its raw identifiers. The
 * tag lists live on the instance and are never cleared, so they carry over if GetImportGraph runs
 * again.
 */
using System.Text.Json;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Devices;
using Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Networks;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Import;

/// <summary>
/// Holds the services handed on to each device converter, and the two tag lists that tag collection
/// fills and the later Guid replacement reads.
/// </summary>
internal class AutomationMlImport
{
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IAutomationProject _automationProject;
    private readonly IDeviceFactoryService _deviceFactoryService;
    /// <summary>
    /// Tags are appended once per distinct identifier, each with a new Guid. An identifier therefore
    /// appears only once, and a lookup resolves to that single entry.
    /// </summary>
    private readonly List<EquipmentTag> _locationTags;
    private readonly IProductService _productService;
    private readonly IFailsafeService _failsafeService;
    /// <summary>
    /// The unit counterpart of the location tags: one entry per distinct cleaned PlantDesignation
    /// identifier, looked up by SetEquipmentIdentifierProperty.
    /// </summary>
    private readonly List<EquipmentTag> _unitTags;

    public AutomationMlImport(IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject)
    {
        _productService = productService;
        _failsafeService = failsafeService;
        _accessoryTypeService = accessoryTypeService;
        _deviceFactoryService = deviceFactoryService;
        _automationProject = automationProject;

        _locationTags = new List<EquipmentTag>();
        _unitTags = new List<EquipmentTag>();
    }

    /// <summary>
    /// Walks a device and its nested elements depth-first, feeding the LocationIdentifier IEC and
    /// PlantDesignation IEC attribute values into the tag lists; the names match
    /// case-insensitively, and a non-string value reads as null. An element that is not an
    /// IDeviceItem becomes null through the cast and is dropped by the null check, so its subtree
    /// is not visited.
    /// </summary>
    private void AddEquipmentIdentifierTagsRecursive(IModelBase automationDevice)
    {
        if (automationDevice is null)
        {
            return;
        }

        var locationValue = automationDevice.Attributes.FirstOrDefault(x => x.Name.Equals("LocationIdentifier IEC", StringComparison.InvariantCultureIgnoreCase))?.Value as string;
        var unitValue = automationDevice.Attributes.FirstOrDefault(x => x.Name.Equals("PlantDesignation IEC", StringComparison.InvariantCultureIgnoreCase))?.Value as string;
        AddTagValuesToList(locationValue, unitValue);

        if (automationDevice.Elements is null || !automationDevice.Elements.Any())
        {
            return;
        }

        foreach (var element in automationDevice.Elements)
        {
            var deviceItem = element as IDeviceItem;
            AddEquipmentIdentifierTagsRecursive(deviceItem);
        }
    }

    /// <summary>
    /// Stores the whole tag list as one JSON string property on the solution; an empty list is
    /// still written, as an empty JSON array. Any equipment type other than Location or Unit
    /// throws.
    /// </summary>
    private void AddEquipmentIdentifierToGraph(SolutionGraph localSolutionGraph, IEnumerable<EquipmentTag> tags, EquipmentTypeEnum equipmentType)
    {
        var solution = localSolutionGraph.GetSolution();

        var tagsJson = JsonSerializer.Serialize(tags);
        switch (equipmentType)
        {
            case EquipmentTypeEnum.Location:
                solution.SetProperty("EquipmentIdentifierLocations", tagsJson, true);
                break;
            case EquipmentTypeEnum.Unit:
                solution.SetProperty("EquipmentIdentifierUnits", tagsJson, true);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Cleans both values, then appends a tag for each one that is not empty and whose identifier
    /// is not yet in its list. The identifier check is an ordinal, case-sensitive comparison, so
    /// "L1" and "l1" give two tags. The Guid is what SetEquipmentIdentifierProperty later writes
    /// onto the devices.
    /// </summary>
    private void AddTagValuesToList(string locationValue, string unitValue)
    {
        locationValue = CleanIdentifierValue(locationValue);
        unitValue = CleanIdentifierValue(unitValue);

        if (!string.IsNullOrWhiteSpace(locationValue) && !_locationTags.Any(x => x.Identifier.Equals(locationValue.Trim())))
        {
            _locationTags.Add(new EquipmentTag { Guid = Guid.NewGuid().ToString(), Identifier = locationValue.Trim(), Description = string.Empty });
        }

        if (!string.IsNullOrWhiteSpace(unitValue) && !_unitTags.Any(x => x.Identifier.Equals(unitValue.Trim())))
        {
            _unitTags.Add(new EquipmentTag { Guid = Guid.NewGuid().ToString(), Identifier = unitValue.Trim(), Description = string.Empty });
        }
    }

    /// <summary>
    /// Mirrors the folder tree as nested projects: each folder becomes a project under the given
    /// parent, and its devices are imported into it before its subfolders are handled, so the walk
    /// is depth-first in folder order.
    /// </summary>
    private void BuildDeviceUserFoldersDevicesRecursive(ISolutionGraph solutionGraph, IEnumerable<IDeviceUserFolder> deviceUserFolders, Project project)
    {
        foreach (var deviceUserFolder in deviceUserFolders)
        {
            var newProject = SolutionFactory.CreateProject(deviceUserFolder.Name);
            ProjectHelper.AddProject(solutionGraph, project, newProject);

            var devices = AutomationMlStructureHelper.GetDevices(deviceUserFolder);
            ImportDevices(solutionGraph, devices, newProject);

            var subDeviceUserFolders = AutomationMlStructureHelper.GetSubDeviceUserFolders(deviceUserFolder).ToList();
            if (subDeviceUserFolders.Any())
            {
                BuildDeviceUserFoldersDevicesRecursive(solutionGraph, subDeviceUserFolders, newProject);
            }
        }
    }

    /// <summary>
    /// Reduces an IEC identifier to its leading part: everything from the first '-' on is cut when
    /// that '-' is not the first character, then any leading '+', '=' or '-' characters are
    /// stripped and the rest is trimmed. For example "+L1-K2" becomes "+L1" and then "L1". "-A1-B"
    /// is not cut, because its '-' is at index 0, and ends as "A1-B". Null or whitespace gives an
    /// empty string.
    /// </summary>
    private string CleanIdentifierValue(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return string.Empty;
        }

        var indexOfMinusChar = value.IndexOf("-", StringComparison.Ordinal);

        if (indexOfMinusChar > 0)
        {
            value = value.Substring(0, indexOfMinusChar);
        }

        while (value.StartsWith("+") || value.StartsWith("=") || value.StartsWith("-"))
        {
            value = value.Substring(1);
        }

        return value.Trim();
    }

    /// <summary>
    /// Removes the AutomationML id properties from every identifiable. GetImportGraph calls this
    /// after CreateProfinets, so the properties are still present during the Profinet conversion.
    /// </summary>
    private static void CleanUnnecessaryGuid(ISolutionGraph solutionGraph)
    {
        foreach (var identifiable in solutionGraph.GetIdentifiables())
        {
            identifiable.RemoveProperty("AutomationMlIoSystemId");
            identifiable.RemoveProperty("AutomationMlNodeId");
            identifiable.RemoveProperty("AutomationMlPortId");
            identifiable.RemoveProperty("AutomationMlCommunicationInterfaceId");
        }
    }

    /// <summary>
    /// Runs the Profinet converter once over the whole graph, with no single device or project
    /// passed to it.
    /// </summary>
    private void CreateProfinets(ISolutionGraph localSolutionGraph)
    {
        var profinetConverter = new ProfinetImportConverter(localSolutionGraph, _productService, _accessoryTypeService, _automationProject);
        profinetConverter.ConvertDevice(null, null);
    }

    /// <summary>
    /// Selects the graph nodes that carry equipment identifiers: accessories, modules and devices.
    /// </summary>
    public IEnumerable<Identifiable> GetEquipmentIdentifierIdentifiables(ISolutionGraph graph)
    {
        return graph.Nodes.OfType<Identifiable>().Where(i => i is Accessory or Module or Device);
    }

    /// <summary>
    /// Picks the converter from the device type. A GSD device is always treated as "OtherDevice",
    /// even if it is also an HR device, while an HR device uses its base type. With no type, the
    /// unknown converter is returned at once.
    /// </summary>
    private IImportConverter GetImportConverter(ISolutionGraph solutionGraph, IDevice automationDevice)
    {
        var deviceType = AutomationMlStructureHelper.GetAutomationDeviceType(automationDevice);

        if (AutomationMlStructureHelper.IsGsdDevice(automationDevice))
        {
            deviceType = "OtherDevice";
        }
        else if (AutomationMlStructureHelper.IsHrDevice(automationDevice))
        {
            deviceType = AutomationMlStructureHelper.GetBaseDeviceTypeOfHrDevice(automationDevice);
        }

        if (string.IsNullOrEmpty(deviceType))
        {
            deviceType = "UnknownDeviceType";
            return new UnknownDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType);
        }

        // ScalanceX200, S7_1500 and S7_300 are refined from the device's articles; when the helper
        // returns null, the original type is kept.
        if (deviceType.Equals("ScalanceX200"))
        {
            deviceType = AutomationMlStructureHelper.GetCorrectScalanceX200DeviceTypeByArticles(_productService, automationDevice) ?? deviceType;
        }

        if (deviceType.Equals("S7_1500"))
        {
            deviceType = AutomationMlStructureHelper.GetCorrectS71500DeviceTypeByArticles(_productService, automationDevice) ?? deviceType;
        }

        if (deviceType.Equals("S7_300"))
        {
            deviceType = AutomationMlStructureHelper.GetCorrectS7300DeviceTypeByArticles(_productService, automationDevice) ?? deviceType;
        }

        // Any type not listed here falls to the default converter, including an S7_300 left
        // unrefined. For example, a GSD device arrives here as "OtherDevice" and gets an
        // OtherDeviceImportConverter.
        switch (deviceType)
        {
            case "S7_1500":
                return new S71500DeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType);
            case "S7_1200":
                return new S71200DeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType);
            case "ET200_M":
                return new Et200MDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType);
            case "ET200_SP":
                return new Et200SpDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType);
            case "ET200_S":
                return new Et200SDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType);
            case "ET200_AL":
                return new Et200AlDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType);
            case "ET200_PRO":
                return new Et200ProDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType);
            case "ET200_ISP":
                return new Et200IspDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType);
            case "SimocodeProS":
                return new SimocodeProSDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType);
            case "ScalanceX200":
            case "ScalanceX300":
            case "ScalanceXB200":
            case "ScalanceXC200":
            case "ScalanceXP200":
            case "ScalanceXR300WG":
            case "NetworkSecurity":
                return new ScalanceDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType);
            case "ScalanceX500":
            case "ScalanceXF200":
            case "ScalanceXR300":
                return new ScalanceModularDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType);
            case "ScalanceXM400":
                return new ScalanceMultiRackDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType);
            case "IWLAN":
                return new IwlanDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType);
            case "CodeReadingSystems":
            case "IdentCommunication":
            case "RfidSystems":
                return new IdentImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType);
            case "FieldPgM4":
            case "FieldPgM5":
            case "PanelIpc277E":
            case "PanelIpc477E":
            case "BoxIpc227E":
            case "BoxIpc427D":
            case "BoxIpc427E":
            case "IndustrialFlatPanel":
                return new IpcDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType);
            case "OtherDevice":
                return new OtherDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType);
            // The key panel converter is the only one built without the type string.
            case "KeyPanel":
                return new KeyPanelImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject);
            default:
                return new DefaultDeviceImportConverter(solutionGraph, _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType);
        }
    }

    /// <summary>
    /// The order of steps matters: devices must be imported before the tags are written, because
    /// ImportDevices fills the tag lists, and ReplaceIdentifierWithGuids needs those lists to look
    /// up the Guids.
    /// </summary>
    public ISolutionGraph GetImportGraph()
    {
        var solutionGraph = new SolutionGraph();

        var solution = AutomationMlStructureHelper.GetSolution(_automationProject);
        solutionGraph.Add(solution);

        // Networks are added to the solution before any device is converted.
        var networkImportConverter = new NetworkImportConverter(solutionGraph);
        networkImportConverter.BuildNetworks(_automationProject, solution);

        var devices = AutomationMlStructureHelper.GetDevices(_automationProject);
        ImportDevices(solutionGraph, devices, solution);

        var deviceUserFolders = AutomationMlStructureHelper.GetDeviceUserFolders(_automationProject);
        BuildDeviceUserFoldersDevicesRecursive(solutionGraph, deviceUserFolders, solution);

        CreateProfinets(solutionGraph);
        CleanUnnecessaryGuid(solutionGraph);

        AddEquipmentIdentifierToGraph(solutionGraph, _locationTags, EquipmentTypeEnum.Location);
        AddEquipmentIdentifierToGraph(solutionGraph, _unitTags, EquipmentTypeEnum.Unit);

        ReplaceIdentifierWithGuids(solutionGraph);

        foreach (var device in solutionGraph.GetDevices())
        {
            device.SetProperty("AutoGenerated", true, true);
        }

        return solutionGraph;
    }

    /// <summary>
    /// For each device, a fresh converter is chosen and run into the given project, and then the
    /// device's identifier attributes are collected. The collection reads the AutomationML device,
    /// not the converted node.
    /// </summary>
    private void ImportDevices(ISolutionGraph solutionGraph, IEnumerable<IDevice> automationDevices, Project project)
    {
        foreach (var automationDevice in automationDevices)
        {
            var converter = GetImportConverter(solutionGraph, automationDevice);
            converter.ConvertDevice(automationDevice, project);
            AddEquipmentIdentifierTagsRecursive(automationDevice);
        }
    }

    /// <summary>
    /// Rewrites the identifier properties of each accessory, module and device. EquipmentLocation
    /// is handled first because it may set EquipmentLabel from the part after the '-', and the
    /// EquipmentLabel call then writes that value back unchanged. Afterwards the raw IEC and
    /// DeviceTag properties are removed.
    /// </summary>
    private void ReplaceIdentifierWithGuids(SolutionGraph solutionGraph)
    {
        foreach (var identifiable in GetEquipmentIdentifierIdentifiables(solutionGraph))
        {
            SetEquipmentIdentifierProperty(identifiable, "EquipmentLocation");
            SetEquipmentIdentifierProperty(identifiable, "EquipmentUnit");
            SetEquipmentIdentifierProperty(identifiable, "EquipmentLabel");
            identifiable.RemoveProperty("PlantDesignation IEC");
            identifiable.RemoveProperty("LocationIdentifier IEC");
            identifiable.RemoveProperty("ProductDesignation IEC");
            identifiable.RemoveProperty("DeviceTag");
        }
    }

    /// <summary>
    /// Replaces a raw identifier with the Guid of its tag; a missing or blank value leaves the
    /// property untouched. For "+L1-K2", the location splits into "L1" and the label "K2"; "L1" is
    /// looked up in the location tags and its Guid is written, and EquipmentLabel becomes "K2".
    /// When no tag matches, the lookup yields null and null is written.
    /// </summary>
    private void SetEquipmentIdentifierProperty(Identifiable identifiable, string devicePropertyKey)
    {
        identifiable.TryGetValue(devicePropertyKey, out var value);
        var originalTag = value as string;
        if (string.IsNullOrWhiteSpace(originalTag))
        {
            return;
        }

        string guidTag;
        if (devicePropertyKey.Equals("EquipmentLocation"))
        {
            SplitLocationStringFromTiap(originalTag, out var location, out var label);
            guidTag = _locationTags.FirstOrDefault(x => x.Identifier.Equals(location))?.Guid;

            if (!string.IsNullOrWhiteSpace(label))
            {
                identifiable.SetProperty("EquipmentLabel", label, true);
            }
        }
        else if (devicePropertyKey.Equals("EquipmentUnit"))
        {
            // The value is cleaned like the tag identifiers by CleanIdentifierValue, so a unit
            // like "=U1-X" matches the tag "U1".
            if (originalTag.StartsWith("="))
            {
                originalTag = originalTag.Substring(1);
            }

            var cleanedUnit = CleanIdentifierValue(originalTag);
            guidTag = _unitTags.FirstOrDefault(x => x.Identifier.Equals(cleanedUnit))?.Guid;
        }
        else if (devicePropertyKey.Equals("EquipmentLabel"))
        {
            // A label is not mapped to a Guid; it is written back as it is.
            guidTag = originalTag;
        }
        else
        {
            // Any other key clears the property to an empty string.
            guidTag = string.Empty;
        }

        identifiable.SetProperty(devicePropertyKey, guidTag, true);
    }

    /// <summary>
    /// Splits at the first '-' into location and label, removing one leading '+' from the location
    /// and the '-' from the label. "+L1-K2" gives "L1" and "K2", "L1" gives "L1" and an empty
    /// label, and "-K2" gives an empty location and "K2". Unlike CleanIdentifierValue, nothing is
    /// trimmed.
    /// </summary>
    private void SplitLocationStringFromTiap(string s, out string location, out string label)
    {
        if (string.IsNullOrWhiteSpace(s))
        {
            location = string.Empty;
            label = string.Empty;
            return;
        }

        var indexOfMinusChar = s.IndexOf("-", StringComparison.InvariantCultureIgnoreCase);
        if (indexOfMinusChar == -1)
        {
            location = s;
            label = string.Empty;
        }
        else
        {
            location = s.Substring(0, indexOfMinusChar);
            label = s.Substring(indexOfMinusChar);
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
