using System.Text.Json;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V100.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V100.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V100.Import.Devices;
using Cyravex.SelectionTool.Platform.AutomationMl.V100.Import.Networks;
using static System.StringComparison;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Import;

/// <summary>
/// One instance serves one import, and the tag lists are never cleared, so calling GetImportGraph
/// again keeps the tags and Guids gathered by earlier calls.
/// </summary>
internal class AutomationMlImport
{
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IAutomationProject _automationProject;
    private readonly IDeviceFactoryService _deviceFactoryService;
    private readonly IFailsafeService _failsafeService;
    /// <summary>
    /// Location tags in order of first appearance, unique by cleaned identifier; a tag's Guid is
    /// what EquipmentLocation properties are rewritten to.
    /// </summary>
    private readonly List<EquipmentTag> _locationTags;
    private readonly IProductService _productService;
    /// <summary>
    /// Unit tags built the same way from plant-designation values; their Guids replace
    /// EquipmentUnit values.
    /// </summary>
    private readonly List<EquipmentTag> _unitTags;

    public AutomationMlImport(
        IProductService productService,
        IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService,
        IAutomationProject automationProject)
    {
        _productService = productService;
        _failsafeService = failsafeService;
        _accessoryTypeService = accessoryTypeService;
        _deviceFactoryService = deviceFactoryService;
        _automationProject = automationProject;
        // Both lists start empty and are filled only while ImportDevices runs.
        _locationTags = [];
        _unitTags = [];
    }

    /// <summary>
    ///     LocationIdentifier IEC
    ///     Identifier name: LocationIdentifier_IEC
    ///     ValueType: STRING
    ///     PlantDesignation IEC
    ///     Identifier name: PlantDesignation_IEC
    ///     ValueType: STRING
    /// </summary>
    /// <param name="automationDevice"></param>
    private void AddEquipmentIdentifierTagsRecursive(IModelBase? automationDevice)
    {
        // A null node arrives when an element is not an IDeviceItem, which ends that branch.
        if (automationDevice == null)
        {
            return;
        }

        // Attribute names are matched case-insensitively; a matching attribute whose Value is not
        // a string counts as absent.
        var locationValue = automationDevice.Attributes
            .FirstOrDefault(x => x.Name.Equals("LocationIdentifier IEC", InvariantCultureIgnoreCase))?.Value as string;
        var unitValue = automationDevice.Attributes
            .FirstOrDefault(x => x.Name.Equals("PlantDesignation IEC", InvariantCultureIgnoreCase))?.Value as string;
        AddTagValuesToList(locationValue, unitValue);

        // Leaf nodes stop here; their own values were already recorded above.
        if (automationDevice.Elements == null || !automationDevice.Elements.Any())
        {
            return;
        }

        foreach (var element in automationDevice.Elements)
        {
            // Elements that are not IDeviceItem become null, so neither they nor anything below
            // them contributes tags.
            var equipmentIdentifierIAttribute = element as IDeviceItem;
            AddEquipmentIdentifierTagsRecursive(equipmentIdentifierIAttribute);
        }
    }

    private void AddEquipmentIdentifierToGraph(SolutionGraph localSolutionGraph,
        IEnumerable<EquipmentTag> tags,
        EquipmentTypeEnum equipmentType)
    {
        // Tags are stored on the solution node, one JSON property per equipment type.
        var solution = localSolutionGraph.GetSolution();
        // The whole list becomes one JSON array string; an empty list is stored as "[]" rather
        // than leaving the property unset.
        var serializedTags = JsonSerializer.Serialize(tags);
        switch (equipmentType)
        {
            case EquipmentTypeEnum.Location: solution.SetProperty("EquipmentIdentifierLocations", serializedTags); break;
            case EquipmentTypeEnum.Unit: solution.SetProperty("EquipmentIdentifierUnits", serializedTags); break;
            // Only Location and Unit have a target property; any other value throws.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Every non-blank value not yet in the list adds a new tag with a fresh Guid, so a location
    /// shared by many devices appears once in the serialized list.
    /// </summary>
    private void AddTagValuesToList(string? locationValue, string? unitValue)
    {
        locationValue = CleanIdentifierValue(locationValue);
        unitValue = CleanIdentifierValue(unitValue);
        // The duplicate check is ordinal and case-sensitive, so "U1" and "u1" give two separate
        // tags.
        if (!string.IsNullOrWhiteSpace(locationValue) && !_locationTags.Any(x => x.Identifier.Equals(locationValue.Trim())))
        {
            _locationTags.Add(new EquipmentTag
            {
                Guid = Guid.NewGuid().ToString(), Identifier = locationValue.Trim(), Description = string.Empty
            });
        }

        if (!string.IsNullOrWhiteSpace(unitValue) && !_unitTags.Any(x => x.Identifier.Equals(unitValue.Trim())))
        {
            _unitTags.Add(new EquipmentTag
            {
                Guid = Guid.NewGuid().ToString(), Identifier = unitValue.Trim(), Description = string.Empty
            });
        }
    }

    private void BuildDeviceUserFoldersDevicesRecursive(
        ISolutionGraph solutionGraph,
        IEnumerable<IDeviceUserFolder> deviceUserFolders,
        Project project)
    {
        foreach (var deviceUserFolder in deviceUserFolders)
        {
            // Each folder becomes a project under the parent project, so the folder tree is
            // mirrored depth first as nested projects, and the folder's devices are converted into
            // that new project.
            var newProject = SolutionFactory.CreateProject(deviceUserFolder.Name);
            ProjectHelper.AddProject(solutionGraph, project, newProject);

            var automationDevices = AutomationMlStructureHelper.GetDevices(deviceUserFolder);
            ImportDevices(solutionGraph, automationDevices, newProject);

            var subDeviceUserFolders = AutomationMlStructureHelper.GetSubDeviceUserFolders(deviceUserFolder).ToList();

            if (subDeviceUserFolders.Any())
            {
                BuildDeviceUserFoldersDevicesRecursive(solutionGraph, subDeviceUserFolders, newProject);
            }
        }
    }

    /// <summary>
    ///     Cleans up the string inside the export
    ///     - Remove everything behind the "-" and the "-" itself
    ///     - Remove leading "+", "=" and "-"
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private string CleanIdentifierValue(string? value)
    {
        // Null, empty or whitespace-only input gives an empty string, which AddTagValuesToList
        // then ignores.
        if (string.IsNullOrWhiteSpace(value))
        {
            return string.Empty;
        }

        // remove everything behind the "-"
        var firstDashIndex = value.IndexOf("-", StringComparison.Ordinal);
        // Only a dash after the first character cuts the value: "=U1-X" becomes "=U1" here and
        // "U1" after the loop, while "-A-B" is not cut, loses its leading dash below and ends as
        // "A-B".
        if (firstDashIndex > 0)
        {
            value = value.Substring(0, firstDashIndex);
        }

        // remove leading "+", "=" and "-"
        while (value.StartsWith("+") || value.StartsWith("=") || value.StartsWith("-"))
        {
            value = value.Substring(1);
        }

        return value.Trim();
    }

    private static void CleanUnnecessaryGuid(ISolutionGraph solutionGraph)
    {
        // This runs after every converter in GetImportGraph, so these AutomationML ids are present
        // during device and Profinet conversion and absent from the returned graph.
        foreach (var identifiable in solutionGraph.GetIdentifiables())
        {
            identifiable.RemoveProperty("AutomationMlIoSystemId");
            identifiable.RemoveProperty("AutomationMlNodeId");
            identifiable.RemoveProperty("AutomationMlPortId");
            identifiable.RemoveProperty("AutomationMlCommunicationInterfaceId");
        }
    }

    private void CreateProfinets(ISolutionGraph localSolutionGraph)
    {
        var profinetImportConverter =
            new ProfinetImportConverter(localSolutionGraph, _productService, _accessoryTypeService, _automationProject);
        // The converter gets the graph and project through its constructor and is invoked with no
        // device and no target project.
        profinetImportConverter.ConvertDevice(null, null);
    }

    public IEnumerable<Identifiable> GetEquipmentIdentifierIdentifiables(ISolutionGraph graph)
    {
        // Evaluated lazily over the graph nodes; only accessories, modules and devices have their
        // equipment identifier properties rewritten by ReplaceIdentifierWithGuids.
        return graph.Nodes.OfType<Identifiable>()
            .Where(i => i is Accessory or Module or Device);
    }

    private IImportConverter GetImportConverter(ISolutionGraph solutionGraph, IDevice? automationDevice)
    {
        var deviceType =
            AutomationMlStructureHelper.GetAutomationDeviceType(automationDevice);

        // The GSD check comes first, so a device that is both GSD and HR is imported as
        // OtherDevice.
        if (AutomationMlStructureHelper.IsGsdDevice(automationDevice))
        {
            deviceType = "OtherDevice";
        }
        else if (AutomationMlStructureHelper.IsHrDevice(automationDevice))
        {
            deviceType = AutomationMlStructureHelper.GetBaseDeviceTypeOfHrDevice(automationDevice);
        }

        // Also reached when the HR base-type lookup yields null or empty; such devices get the
        // unknown-device converter with the type "UnknownDeviceType".
        if (string.IsNullOrEmpty(deviceType))
        {
            deviceType = "UnknownDeviceType";
            return new UnknownDeviceImportConverter(solutionGraph, _productService, _failsafeService,
                _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType);
        }


        // Each of the three refinements asks the helper to pick a more specific type from the
        // device's articles; a null answer keeps the generic type.
        if (deviceType == "ScalanceX200")
        {
            deviceType = AutomationMlStructureHelper.GetCorrectScalanceX200DeviceTypeByArticles(_productService,
                             automationDevice)
                         ?? deviceType;
        }

        if (deviceType == "S7_1500")
        {
            deviceType =
                AutomationMlStructureHelper.GetCorrectS71500DeviceTypeByArticles(_productService, automationDevice) ??
                deviceType;
        }

        // "S7_300" has no case of its own in the switch below, so unless the article lookup
        // returns a listed type, such a device ends in DefaultDeviceImportConverter.
        if (deviceType == "S7_300")
        {
            deviceType =
                AutomationMlStructureHelper.GetCorrectS7300DeviceTypeByArticles(_productService, automationDevice) ??
                deviceType;
        }

        // Matching is exact and case-sensitive, and any unlisted type uses
        // DefaultDeviceImportConverter; KeyPanelImportConverter is the only converter not given
        // the device type string.
        return deviceType switch
        {
            "S7_1500" => new S71500DeviceImportConverter(solutionGraph, _productService, _failsafeService,
                _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType),

            "S7_1200" => new S71200DeviceImportConverter(solutionGraph, _productService, _failsafeService,
                _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType),

            "ET200_M" => new Et200MDeviceImportConverter(solutionGraph, _productService, _failsafeService,
                _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType),

            "ET200_SP" => new Et200SpDeviceImportConverter(solutionGraph, _productService, _failsafeService,
                _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType),

            "ET200_S" => new Et200SDeviceImportConverter(solutionGraph, _productService, _failsafeService,
                _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType),

            "ET200_AL" => new Et200AlDeviceImportConverter(solutionGraph, _productService, _failsafeService,
                _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType),

            "ET200_PRO" => new Et200ProDeviceImportConverter(solutionGraph, _productService, _failsafeService,
                _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType),

            "ET200_ISP" => new Et200IspDeviceImportConverter(solutionGraph, _productService, _failsafeService,
                _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType),

            "SimocodeProS" => new SimocodeProSDeviceImportConverter(solutionGraph, _productService, _failsafeService,
                _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType),

            "ScalanceX200" or
                "ScalanceX300" or
                "ScalanceXB200" or
                "ScalanceXC200" or
                "ScalanceXP200" or
                "ScalanceXR300WG" or
                "NetworkSecurity" => new ScalanceDeviceImportConverter(solutionGraph, _productService,
                _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType),

            "ScalanceX500" or
                "ScalanceXF200" or
                "ScalanceXR300" => new ScalanceModularDeviceImportConverter(solutionGraph, _productService,
                _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType),

            "ScalanceXM400" => new ScalanceMultiRackDeviceImportConverter(solutionGraph, _productService,
                _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType),

            "IWLAN" => new IwlanDeviceImportConverter(solutionGraph, _productService, _failsafeService,
                _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType),

            "CodeReadingSystems" or
                "IdentCommunication" or
                "RfidSystems" => new IdentImportConverter(solutionGraph, _productService, _failsafeService,
                _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType),

            "FieldPgM4" or
                "FieldPgM5" or
                "PanelIpc277E" or
                "PanelIpc477E" or
                "BoxIpc227E" or
                "BoxIpc427D" or
                "BoxIpc427E" or
                "IndustrialFlatPanel" => new IpcDeviceImportConverter(solutionGraph, _productService,
                _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType),

            "OtherDevice" => new OtherDeviceImportConverter(solutionGraph, _productService, _failsafeService,
                _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType),

            "KeyPanel" => new KeyPanelImportConverter(solutionGraph, _productService, _failsafeService,
                _accessoryTypeService, _deviceFactoryService, _automationProject),

            _ => new DefaultDeviceImportConverter(solutionGraph, _productService, _failsafeService,
                _accessoryTypeService, _deviceFactoryService, _automationProject, deviceType)
        };
    }

    public ISolutionGraph GetImportGraph()
    {
        var localSolutionGraph = new SolutionGraph();
        var solution = AutomationMlStructureHelper.GetSolution(_automationProject);
        localSolutionGraph.Add(solution);

        // Networks are added to the solution before any device is converted.
        var networkImportConverter = new NetworkImportConverter(localSolutionGraph);
        networkImportConverter.BuildNetworks(_automationProject, solution);

        // The solution itself is passed as the target project for top-level devices.
        var automationDevices = AutomationMlStructureHelper.GetDevices(_automationProject);
        ImportDevices(localSolutionGraph, automationDevices, solution);

        var deviceUserFolders =
            AutomationMlStructureHelper.GetDeviceUserFolders(_automationProject);
        BuildDeviceUserFoldersDevicesRecursive(localSolutionGraph, deviceUserFolders, solution);

        // Runs after all devices, including those in folders, are in the graph.
        CreateProfinets(localSolutionGraph);

        CleanUnnecessaryGuid(localSolutionGraph);

        // The tag lists are complete only after both device import passes, so serializing them and
        // the Guid replacement below must come after those passes.
        AddEquipmentIdentifierToGraph(localSolutionGraph, _locationTags, EquipmentTypeEnum.Location);
        AddEquipmentIdentifierToGraph(localSolutionGraph, _unitTags, EquipmentTypeEnum.Unit);

        ReplaceIdentifierWithGuids(localSolutionGraph);

        // Only nodes returned by GetDevices are flagged; modules and accessories are not.
        foreach (var device in localSolutionGraph.GetDevices())
        {
            device.SetProperty("AutoGenerated", true);
        }

        return localSolutionGraph;
    }

    private void ImportDevices(ISolutionGraph solutionGraph,
        IEnumerable<IDevice> automationDevices,
        Project project)
    {
        foreach (var automationDevice in automationDevices)
        {
            // A new converter is chosen and created for each device.
            var importConverter = GetImportConverter(solutionGraph, automationDevice);
            importConverter.ConvertDevice(automationDevice, project);
            // Tags are read from the AutomationML device and its nested items, not from the
            // converted graph nodes.
            AddEquipmentIdentifierTagsRecursive(automationDevice);
        }
    }

    private void ReplaceIdentifierWithGuids(SolutionGraph solutionGraph)
    {
        var elements = GetEquipmentIdentifierIdentifiables(solutionGraph);
        foreach (var identifiable in elements)
        {
            // Location is handled before Label because it may write a new EquipmentLabel, which
            // the Label call then stores again unchanged.
            SetEquipmentIdentifierProperty(identifiable, "EquipmentLocation");
            SetEquipmentIdentifierProperty(identifiable, "EquipmentUnit");
            SetEquipmentIdentifierProperty(identifiable, "EquipmentLabel");

            // The raw IEC attribute copies and DeviceTag are dropped once the Guid-based
            // properties are set.
            identifiable.RemoveProperty("PlantDesignation IEC");
            identifiable.RemoveProperty("LocationIdentifier IEC");
            identifiable.RemoveProperty("ProductDesignation IEC");

            identifiable.RemoveProperty("DeviceTag");
        }
    }

    private void SetEquipmentIdentifierProperty(Identifiable identifiable,
        string devicePropertyKey)
    {
        // A missing key, a non-string value or a blank string leaves the property as it is.
        identifiable.TryGetValue(devicePropertyKey, out var readValue);

        var readString = readValue as string;
        if (string.IsNullOrWhiteSpace(readString))
        {
            return;
        }

        string? propertyValue;
        if (devicePropertyKey.Equals("EquipmentLocation"))
        {
            // Example: "+L1-K2" splits into location "L1" and label "K2", and "L1" is then looked
            // up against the tag identifiers.
            SplitLocationStringFromTiap(readString, out var location, out var label);
            // Matching is ordinal and case-sensitive.
            propertyValue = _locationTags.FirstOrDefault(x => x.Identifier.Equals(location))?.Guid;
            if (!string.IsNullOrWhiteSpace(label))
            {
                // A non-blank label from the location string overwrites any EquipmentLabel already
                // set on the node.
                identifiable.SetProperty("EquipmentLabel", label);
            }
        }
        else if (devicePropertyKey.Equals("EquipmentUnit"))
        {
            // The value is cleaned the same way as the tag identifiers (leading "+", "=" and "-"
            // stripped and cut at the first dash), so "=U1-X" matches the tag "U1".
            if (readString.StartsWith("="))
            {
                readString = readString.Substring(1);
            }

            var cleanedUnit = CleanIdentifierValue(readString);
            propertyValue = _unitTags.FirstOrDefault(x => x.Identifier.Equals(cleanedUnit))?.Guid;
        }
        else if (devicePropertyKey.Equals("EquipmentLabel"))
        {
            // Labels are not tags, so the string is stored back as it is.
            propertyValue = readString;
        }
        else
        {
            propertyValue = string.Empty;
        }

        // When no tag matches, the Guid lookup gives null and null is stored, replacing the
        // original text.
        identifiable.SetProperty(devicePropertyKey, propertyValue);
    }

    private void SplitLocationStringFromTiap(string s, out string location, out string label)
    {
        if (string.IsNullOrWhiteSpace(s))
        {
            location = string.Empty;
            label = string.Empty;
            return;
        }

        // Splits at the first dash only: "+L1-K2-3" gives location "+L1" and label "-K2-3" before
        // the prefix trimming below.
        var locationLabelSplitterIndex = s.IndexOf("-", InvariantCultureIgnoreCase);
        if (locationLabelSplitterIndex == -1)
        {
            location = s;
            label = string.Empty;
        }
        else
        {
            location = s.Substring(0, locationLabelSplitterIndex);
            label = s.Substring(locationLabelSplitterIndex);
        }

        // Only one leading "+" is removed, so "+L1-K2-3" ends as location "L1" and label "K2-3"; a
        // value starting with a dash gives an empty location.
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
