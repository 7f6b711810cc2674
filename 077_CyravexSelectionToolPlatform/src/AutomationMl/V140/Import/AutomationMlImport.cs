/*
 * Converts an AutomationML project into a new solution graph. GetImportGraph adds the solution and
 * builds its networks. It then converts the top-level devices, followed by the devices in user
 * folders, where each folder becomes a nested project. After that it runs a Profinet pass over the
 * graph and strips temporary AutomationMl id properties. Each device goes to a converter chosen
 * from its resolved type key. While devices are converted, the location and unit identifiers of
 * every device and sub-item are gathered into two instance lists. Those lists are finally stored
 * as JSON on the solution and used to replace each element's location and unit text with a tag
 * GUID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Networks;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import;

internal class AutomationMlImport
{
    #region Members and Constructors

    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IAutomationProject _automationProject;
    private readonly IDeviceFactoryService _deviceFactoryService;
    /// <summary>
    /// Location tags gathered from the devices' "LocationIdentifier IEC" attributes during
    /// ImportDevices. They are kept unique by identifier, later serialized onto the root solution
    /// and searched to turn EquipmentLocation values into GUIDs. Both lists live on the instance
    /// and nothing here clears them, so a second GetImportGraph call starts with the tags of the
    /// first.
    /// </summary>
    private readonly List<EquipmentTag> _locationTags;
    private readonly IProductService _productService;
    private readonly IFailsafeService _failsafeService;
    /// <summary>
    /// Unit tags, built the same way from "PlantDesignation IEC" attributes and resolved against
    /// EquipmentUnit values.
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
        _locationTags = new List<EquipmentTag>();
        _unitTags = new List<EquipmentTag>();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Walks a device and all its nested elements depth-first, handing each one's location and unit
    /// attribute values to AddTagValuesToList. Attribute names are matched ignoring case, and a
    /// value that is not a string reads as null and is skipped as blank. An element that is not an
    /// IDeviceItem becomes null through the cast and stops at the null check, so its own children
    /// are not visited.
    /// </summary>
    private void AddEquipmentIdentifierTagsRecursive(IModelBase automationDevice)
    {
        if (automationDevice == null)
        {
            return;
        }

        var locationTag = automationDevice.Attributes
            .FirstOrDefault(x => x.Name.Equals("LocationIdentifier IEC", StringComparison.InvariantCultureIgnoreCase))
            ?.Value as string;
        var unitTag = automationDevice.Attributes
            .FirstOrDefault(x => x.Name.Equals("PlantDesignation IEC", StringComparison.InvariantCultureIgnoreCase))
            ?.Value as string;
        AddTagValuesToList(locationTag, unitTag);

        if (automationDevice.Elements == null || !automationDevice.Elements.Any())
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
    /// Stores a tag list as JSON text on the root solution, under a property chosen by the
    /// equipment type, so an empty list is stored as "[]". Only Location and Unit are handled; any
    /// other value throws.
    /// </summary>
    private void AddEquipmentIdentifierToGraph(SolutionGraph localSolutionGraph, IEnumerable<EquipmentTag> tags,
        EquipmentTypeEnum equipmentType)
    {
        var rootSolution = localSolutionGraph.GetSolution();
        var serializedTags = System.Text.Json.JsonSerializer.Serialize(tags);
        switch (equipmentType)
        {
            case EquipmentTypeEnum.Location:
                rootSolution.SetProperty("EquipmentIdentifierLocations", serializedTags);
                break;
            case EquipmentTypeEnum.Unit:
                rootSolution.SetProperty("EquipmentIdentifierUnits", serializedTags);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Every non-blank value not yet in the list gets a tag with a fresh GUID, so the same
    /// identifier seen on two devices yields one tag.
    /// </summary>
    private void AddTagValuesToList(string locationValue, string unitValue)
    {
        // Both values are cleaned first, so "+A1-K3" is stored as "A1", and "-K3" becomes empty
        // and adds nothing. The duplicate check is exact and case sensitive, so "a1" and "A1" give
        // two tags.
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
    /// Mirrors the folder tree as nested projects. Each folder becomes a project named after it
    /// under the given parent, and its devices are converted into that project. Its subfolders are
    /// then handled the same way with that project as their parent, depth-first.
    /// </summary>
    private void BuildDeviceUserFoldersDevicesRecursive(ISolutionGraph solutionGraph,
        IEnumerable<IDeviceUserFolder> deviceUserFolders, Project project)
    {
        foreach (var deviceUserFolder in deviceUserFolders)
        {
            var projectFolder = SolutionFactory.CreateProject(deviceUserFolder.Name);
            ProjectHelper.AddProject(solutionGraph, project, projectFolder);
            var automationDevices = AutomationMlStructureHelper.GetDevices(deviceUserFolder);
            ImportDevices(solutionGraph, automationDevices, projectFolder);

            var deviceUserFolderList = AutomationMlStructureHelper.GetSubDeviceUserFolders(deviceUserFolder).ToList();
            if (deviceUserFolderList.Any())
            {
                BuildDeviceUserFoldersDevicesRecursive(solutionGraph, deviceUserFolderList, projectFolder);
            }
        }
    }

    /// <summary>
    /// Keeps only the text before the first '-', then drops leading '+', '=' and '-' and finally
    /// surrounding whitespace. Example: "=U1-M2" gives "=U1", then "U1". Null or blank input
    /// returns an empty string.
    /// </summary>
    private string CleanIdentifierValue(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return string.Empty;
        }

        value = value.Split('-').First();
        value = value.TrimStart('+', '=', '-');
        return value.Trim();
    }

    /// <summary>
    /// Removes the four AutomationMl id properties from every identifiable in the graph. It is
    /// called only after all device conversions and the Profinet pass, so those properties are
    /// present throughout those steps and absent from the returned graph.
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
    /// The Profinet converter is called with no device and no project; its other inputs are only
    /// the graph and services passed to its constructor.
    /// </summary>
    private void CreateProfinets(ISolutionGraph localSolutionGraph)
    {
        var profil = new ProfinetImportConverter(localSolutionGraph, _productService,
            _accessoryTypeService, _automationProject);
        profil.ConvertDevice(null, null);
    }

    /// <summary>
    /// Returns the graph nodes that carry equipment identifiers: accessories, modules and devices.
    /// Nodes of any other type are left out.
    /// </summary>
    public IEnumerable<Identifiable> GetEquipmentIdentifierIdentifiables(ISolutionGraph graph)
    {
        return graph.Nodes.OfType<Identifiable>().Where(i => i is Accessory || i is Module || i is Device);
    }

    /// <summary>
    /// Resolves a type key for the device and picks its converter. The key starts as the device
    /// type looked up through the product service. A GSD device is then forced to "OtherDevice";
    /// otherwise an HR device takes the type of its base device. Because the GSD check comes first,
    /// a device that is both ends up as OtherDevice.
    /// </summary>
    private IImportConverter GetImportConverter(ISolutionGraph solutionGraph, IDevice automationDevice)
    {
        var arNumber = AutomationMlStructureHelper.GetAutomationDeviceType(automationDevice, _productService);
        if (AutomationMlStructureHelper.IsGsdDevice(automationDevice))
        {
            arNumber = "OtherDevice";
        }
        else if (AutomationMlStructureHelper.IsHrDevice(automationDevice))
        {
            arNumber = AutomationMlStructureHelper.GetBaseDeviceTypeOfHrDevice(automationDevice);
        }

        // An empty or null key, which can also come from the HR base type lookup, goes straight to
        // the unknown-device converter with the key "UnknownDeviceType".
        if (string.IsNullOrEmpty(arNumber))
        {
            arNumber = "UnknownDeviceType";
            return new UnknownDeviceImportConverter(solutionGraph, _productService, _failsafeService,
                _accessoryTypeService, _deviceFactoryService, _automationProject, arNumber);
        }

        // Three families are refined by their article numbers, and when a lookup returns null the
        // generic key is kept. A refined key is matched by the switch below like any other. A key
        // the switch does not list, such as a kept "S7_300", falls to the default converter.
        if (arNumber == "ScalanceX200")
        {
            arNumber = AutomationMlStructureHelper.GetCorrectScalanceX200DeviceTypeByArticles(
                           _productService, automationDevice) ?? arNumber;
        }

        if (arNumber == "S7_1500")
        {
            arNumber = AutomationMlStructureHelper.GetCorrectS71500DeviceTypeByArticles(_productService,
                           automationDevice) ?? arNumber;
        }

        if (arNumber == "S7_300")
        {
            arNumber = AutomationMlStructureHelper.GetCorrectS7300DeviceTypeByArticles(_productService,
                           automationDevice) ?? arNumber;
        }

        // Several keys share one converter, which receives the key as its last argument; the
        // Simocode and KeyPanel converters get no key.
        switch (arNumber)
        {
            case "S7_1500":
                return new S71500DeviceImportConverter(solutionGraph, _productService,
                    _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject,
                    arNumber);
            case "S7_1200":
                return new S71200DeviceImportConverter(
                    solutionGraph, _productService, _failsafeService, _accessoryTypeService,
                    _deviceFactoryService, _automationProject, arNumber);
            case "S7_1200_G2":
                return new S71200G2DeviceImportConverter(
                    solutionGraph, _productService, _failsafeService, _accessoryTypeService,
                    _deviceFactoryService, _automationProject, arNumber);
            case "ET200_M":
                return new Et200MDeviceImportConverter(solutionGraph, _productService,
                    _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject,
                    arNumber);
            case "ET200_SP":
                return new Et200SpDeviceImportConverter(solutionGraph, _productService,
                    _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject,
                    arNumber);
            case "ET200_S":
                return new Et200SDeviceImportConverter(solutionGraph, _productService, _failsafeService,
                    _accessoryTypeService, _deviceFactoryService, _automationProject, arNumber);
            case "ET200_AL":
                return new Et200AlDeviceImportConverter(solutionGraph, _productService,
                    _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject,
                    arNumber);
            case "ET200_PRO":
                return new Et200ProDeviceImportConverter(
                    solutionGraph, _productService, _failsafeService, _accessoryTypeService,
                    _deviceFactoryService, _automationProject, arNumber);
            case "ET200_ISP":
                return new Et200IspDeviceImportConverter(
                    solutionGraph, _productService, _failsafeService, _accessoryTypeService,
                    _deviceFactoryService, _automationProject, arNumber);
            case "ET200_CLEAN":
                return new Et200CleanDeviceImportConverter(
                    solutionGraph, _productService, _failsafeService, _accessoryTypeService,
                    _deviceFactoryService, _automationProject, arNumber);
            case "SimocodeProS":
            case "SimocodeProV":
                return new SimocodeImportConverterWrapper(solutionGraph, _productService,
                    _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject);
            case "SimocodeMCP":
                return new SimocodeMCPImportConverter(solutionGraph, _productService,
                    _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject);
            case "ScalanceX200":
            case "ScalanceX300":
            case "ScalanceXB000":
            case "ScalanceXB200":
            case "ScalanceXC200":
            case "ScalanceXP200":
            case "ScalanceXR300WG":
            case "NetworkSecurity":
                return new ScalanceDeviceImportConverter(solutionGraph, _productService, _failsafeService,
                    _accessoryTypeService, _deviceFactoryService, _automationProject, arNumber);
            case "ScalanceX500":
            case "ScalanceXF200":
            case "ScalanceXR300":
                return new ScalanceModularDeviceImportConverter(
                    solutionGraph, _productService, _failsafeService, _accessoryTypeService,
                    _deviceFactoryService, _automationProject, arNumber);
            case "ScalanceXM400":
                return new ScalanceMultiRackDeviceImportConverter(
                    solutionGraph, _productService, _failsafeService, _accessoryTypeService,
                    _deviceFactoryService, _automationProject, arNumber);
            case "IWLAN":
                return new IwlanDeviceImportConverter(solutionGraph, _productService, _failsafeService,
                    _accessoryTypeService, _deviceFactoryService, _automationProject, arNumber);
            case "RfidSystems":
            case "CodeReadingSystems":
            case "IdentCommunication":
                return new IdentImportConverter(solutionGraph, _productService, _failsafeService,
                    _accessoryTypeService, _deviceFactoryService, _automationProject, arNumber);
            case "3RW50":
            case "3RW52":
            case "3RW55":
                return new Dalrilin3Rw5ImportConverter(solutionGraph, _productService, _failsafeService,
                    _accessoryTypeService, _deviceFactoryService, _automationProject, arNumber);
            case "BoxIpc127E":
            case "BoxIpc227E":
            case "BoxIpc227G":
            case "BoxIpc327G":
            case "BoxIpc527G":
            case "BoxIpc627E":
            case "BoxIpc427E":
            case "RackIpc3000":
            case "RackIpc347G":
            case "RackIpc547J":
            case "RackIpc647E":
            case "RackIpc847E":
            case "PanelIpc277E":
            case "PanelIpc277G":
            case "PanelIpc477E":
            case "PanelIpc677E":
            case "RackIpc1047E":
            case "RackIpc1047-X":
            case "PanelIpc477EPro":
            case "IndustrialFlatPanel":
            case "IndustrialFlatPanelBasic":
            case "IndustrialFlatPanelPro":
            case "Ipc277EproINOX":
                return new IpcDeviceImportConverter(solutionGraph, _productService, _failsafeService,
                    _accessoryTypeService, _deviceFactoryService, _automationProject, arNumber);
            case "IndustrialThinClients":
                return new ThinClientDeviceImportConverter(solutionGraph, _productService,
                    _failsafeService, _accessoryTypeService, _deviceFactoryService, _automationProject,
                    arNumber);
            case "OtherDevice":
                return new OtherDeviceImportConverter(solutionGraph,
                    _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService,
                    _automationProject, arNumber);
            case "KeyPanel":
                return new KeyPanelImportConverter(solutionGraph, _productService, _failsafeService,
                    _accessoryTypeService, _deviceFactoryService, _automationProject);
            default:
                return new DefaultDeviceImportConverter(solutionGraph,
                    _productService, _failsafeService, _accessoryTypeService, _deviceFactoryService,
                    _automationProject, arNumber);
        }
    }

    /// <summary>
    /// Builds and returns a fresh graph on each call, in a fixed order. The solution must be in the
    /// graph before networks and devices are added to it. All devices must be converted before the
    /// Profinet pass and the id cleanup. The tag lists must be complete before they are written to
    /// the solution and used to replace identifiers.
    /// </summary>
    public ISolutionGraph GetImportGraph()
    {
        var localSolutionGraph = new SolutionGraph();
        var solution = AutomationMlStructureHelper.GetSolution(_automationProject);
        localSolutionGraph.Add(solution);

        // networks
        var networkImportConverter = new NetworkImportConverter(localSolutionGraph);
        networkImportConverter.BuildNetworks(_automationProject, solution);

        // devices
        var automationDevices = AutomationMlStructureHelper.GetDevices(_automationProject);
        ImportDevices(localSolutionGraph, automationDevices, solution);

        // devices in folders
        var deviceUserFolders = AutomationMlStructureHelper.GetDeviceUserFolders(_automationProject);
        BuildDeviceUserFoldersDevicesRecursive(localSolutionGraph, deviceUserFolders, solution);

        //create profientcompos
        CreateProfinets(localSolutionGraph);
        CleanUnnecessaryGuid(localSolutionGraph);

        // Equipment labels and units
        AddEquipmentIdentifierToGraph(localSolutionGraph, _locationTags, EquipmentTypeEnum.Location);
        AddEquipmentIdentifierToGraph(localSolutionGraph, _unitTags, EquipmentTypeEnum.Unit);

        // Runs last, so every device, module and accessory from both the top level and the folders
        // is covered.
        ReplaceIdentifierWithGuids(localSolutionGraph);
        return localSolutionGraph;
    }

    /// <summary>
    /// Converts each device with the converter chosen for it, then collects equipment identifier
    /// tags from that device and all its nested items.
    /// </summary>
    private void ImportDevices(
        ISolutionGraph solutionGraph,
        IEnumerable<IDevice> automationDevices,
        Project project)
    {
        foreach (var automationDevice in automationDevices)
        {
            var importConverter = GetImportConverter(solutionGraph, automationDevice);
            importConverter.ConvertDevice(automationDevice, project);

            AddEquipmentIdentifierTagsRecursive(automationDevice);
        }
    }

    /// <summary>
    /// For each accessory, module and device, EquipmentLocation is resolved first, because that
    /// step can write the text after '-' into EquipmentLabel. The EquipmentLabel step then reads
    /// that value back and sets it unchanged. After that the IEC source properties and DeviceTag
    /// are removed from the element.
    /// </summary>
    private void ReplaceIdentifierWithGuids(SolutionGraph solutionGraph)
    {
        var identifiables = GetEquipmentIdentifierIdentifiables(solutionGraph);
        foreach (var identifiable in identifiables)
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
    /// Replaces one equipment property of an element by its resolved value; missing, non-string or
    /// blank values leave the element untouched. Example for EquipmentLocation "+A1-K3": the split
    /// gives location "A1" and label "K3". EquipmentLabel becomes "K3", and EquipmentLocation
    /// becomes the GUID of the location tag "A1".
    /// </summary>
    private void SetEquipmentIdentifierProperty(Identifiable identifiable, string devicePropertyKey)
    {
        identifiable.TryGetValue(devicePropertyKey, out var location);
        var tiapLocationString = location as string;
        if (string.IsNullOrWhiteSpace(tiapLocationString))
        {
            return;
        }

        string guidAsString;
        if (devicePropertyKey.Equals("EquipmentLocation"))
        {
            SplitLocationStringFromTiap(tiapLocationString, out string equipmentLocation, out string equipmentLabel);
            // The lookup is exact and case sensitive; with no matching tag the GUID is null, and
            // null is what gets set.
            guidAsString = _locationTags.FirstOrDefault(x => x.Identifier.Equals(equipmentLocation))?.Guid;
            if (!string.IsNullOrWhiteSpace(equipmentLabel))
            {
                identifiable.SetProperty("EquipmentLabel", equipmentLabel);
            }
        }
        else if (devicePropertyKey.Equals("EquipmentUnit"))
        {
            // The value is cleaned like the tag identifiers by CleanIdentifierValue; the comparison
            // is exact and case sensitive.
            if (tiapLocationString.StartsWith("="))
            {
                // Example: "=U1-M2" becomes "U1-M2" here and "U1" after cleaning, which is then
                // looked up among the unit tags.
                tiapLocationString = tiapLocationString.Substring(1);
            }
            var cleanedUnit = CleanIdentifierValue(tiapLocationString);
            guidAsString = _unitTags.FirstOrDefault(x => x.Identifier.Equals(cleanedUnit))?.Guid;
        }
        else if (devicePropertyKey.Equals("EquipmentLabel"))
        {
            // Labels are not mapped to tags; the text is written back as it is.
            guidAsString = tiapLocationString;
        }
        else
        {
            guidAsString = string.Empty;
        }

        identifiable.SetProperty(devicePropertyKey, guidAsString);
    }

    /// <summary>
    /// Splits a location string at its first '-': the part before it is the location and the rest
    /// is the label. One leading '+' is removed from the location and the leading '-' from the
    /// label. So "+A1-K3" gives "A1" and "K3", and "+A1" gives "A1" with an empty label. Unlike
    /// CleanIdentifierValue it does not trim whitespace or '=', so "=A1" stays "=A1".
    /// </summary>
    private void SplitLocationStringFromTiap(string s, out string location, out string label)
    {
        if (string.IsNullOrWhiteSpace(s))
        {
            location = string.Empty;
            label = string.Empty;
        }
        else
        {
            var indexOfStrich = s.IndexOf("-", StringComparison.InvariantCultureIgnoreCase);
            if (indexOfStrich == -1)
            {
                location = s;
                label = string.Empty;
            }
            else
            {
                location = s.Substring(0, indexOfStrich);
                label = s.Substring(indexOfStrich);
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

    #endregion
}
