/*
 * Turns an AutomationML automation project into a solution graph. The solution node enters the
 * graph first and networks are built from subnets. Then the project's devices and its nested
 * device user folders are walked, and each device is handed to a converter picked from its
 * resolved device type. While devices are converted, location and unit identifiers from each
 * device tree are gathered into two tag lists held on the instance. After a Profinet pass and
 * removal of AutomationML id properties, the tag lists are stored as JSON on the solution, and the
 * location and unit properties of devices, modules and accessories are replaced by the GUIDs of
 * matching tags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Networks;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import;

/// <summary>
/// Builds one import graph from one automation project. Location and unit tags pile up across the
/// whole run, so an instance is meant for a single GetImportGraph call.
/// </summary>
internal class AutomationMlImport
{
    private readonly IAccessoryTypeService                _accessoryTypeService;
    private readonly IAutomationProject                   _automationProject;
    private readonly IDeviceFactoryService                _deviceFactoryService;
    /// <summary>
    /// Location tags with unique identifiers: appended while devices are imported, read when
    /// location values are swapped for tag GUIDs, and serialized onto the solution.
    /// </summary>
    private readonly List<EquipmentTag>                   _locationTags;
    private readonly IProductService                      _productService;
    private readonly IFailsafeService                     _failsafeService;
    /// <summary>
    /// Unit tags, kept under the same rules as the location tags.
    /// </summary>
    private readonly List<EquipmentTag>                   _unitTags;

    /// <summary>
    /// Only stores the services and the project; no work happens until GetImportGraph. The services
    /// are passed on to every converter this class creates.
    /// </summary>
    public AutomationMlImport(IProductService productService,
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
        _locationTags = new List<EquipmentTag>();
        _unitTags = new List<EquipmentTag>();
    }

    /// <summary>
    /// Collects the location and unit identifiers of a device and of every descendant reached
    /// through IDeviceItem children, depth first. Attribute names match case-insensitively. A
    /// missing attribute or a non-string value gives null, which AddTagValuesToList ignores.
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

        foreach (IModelBase element in automationDevice.Elements)
        {
            // Children that are not device items are skipped together with their whole subtree, so
            // identifiers below them are not collected.
            if (element is not IDeviceItem deviceItem)
            {
                continue;
            }

            AddEquipmentIdentifierTagsRecursive(deviceItem);
        }
    }

    /// <summary>
    /// Stores the whole tag list as one JSON string on the solution node, under a property name
    /// chosen by equipment type. The list is written even when it is empty.
    /// </summary>
    private void AddEquipmentIdentifierToGraph(SolutionGraph localSolutionGraph, IEnumerable<EquipmentTag> tags, EquipmentTypeEnum equipmentType)
    {
        var solution = localSolutionGraph.GetSolution();
        var serializedTags = JsonSerializer.Serialize(tags);
        switch (equipmentType)
        {
            case EquipmentTypeEnum.Location:
                solution.SetProperty("EquipmentIdentifierLocations", serializedTags, true);
                break;
            case EquipmentTypeEnum.Unit:
                solution.SetProperty("EquipmentIdentifierUnits", serializedTags, true);
                break;
            default:
                // Only Location and Unit have a property; any other enum value throws.
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Tags are deduplicated by identifier, so two devices with the same identifier share one tag.
    /// </summary>
    private void AddTagValuesToList(string locationValue, string unitValue)
    {
        // Both values go through CleanIdentifierValue first, so "+L1-K2" is stored as tag "L1".
        // The later lookup in SetEquipmentIdentifierProperty has to reduce device values the same
        // way to find the tag.
        locationValue = CleanIdentifierValue(locationValue);
        unitValue = CleanIdentifierValue(unitValue);

        // The duplicate check uses ordinal, case-sensitive equality, so "L1" and "l1" become two
        // separate tags. Each new tag gets a fresh GUID, which is what device properties later
        // point to.
        if (!string.IsNullOrWhiteSpace(locationValue) && !_locationTags.Any(x => x.Identifier.Equals(locationValue.Trim())))
        {
            _locationTags.Add(new EquipmentTag
                              {
                                  Guid = Guid.NewGuid().ToString(),
                                  Identifier = locationValue.Trim(),
                                  Description = string.Empty
                              });
        }

        if (!string.IsNullOrWhiteSpace(unitValue) && !_unitTags.Any(x => x.Identifier.Equals(unitValue.Trim())))
        {
            _unitTags.Add(new EquipmentTag
                          {
                              Guid = Guid.NewGuid().ToString(),
                              Identifier = unitValue.Trim(),
                              Description = string.Empty
                          });
        }
    }

    /// <summary>
    /// Mirrors the folder tree as nested projects. Each folder becomes a sub-project under the
    /// given project and its own devices are imported into it. Its subfolders are then handled the
    /// same way beneath it, depth first.
    /// </summary>
    private void BuildDeviceUserFoldersDevicesRecursive(ISolutionGraph solutionGraph, IEnumerable<IDeviceUserFolder> deviceUserFolders, Project project)
    {
        foreach (IDeviceUserFolder deviceUserFolder in deviceUserFolders)
        {
            var subProject = SolutionFactory.CreateProject(deviceUserFolder.Name);
            // The sub-project is attached to the graph before its devices are converted into it.
            ProjectHelper.AddProject(solutionGraph, project, subProject);
            IEnumerable<IDevice> automationDevices = AutomationMlStructureHelper.GetDevices(deviceUserFolder);
            ImportDevices(solutionGraph, automationDevices, subProject);

            List<IDeviceUserFolder> subDeviceUserFolders = AutomationMlStructureHelper.GetSubDeviceUserFolders(deviceUserFolder).ToList();
            if (subDeviceUserFolders.Any())
            {
                BuildDeviceUserFoldersDevicesRecursive(solutionGraph, subDeviceUserFolders, subProject);
            }
        }
    }

    /// <summary>
    /// Reduces a raw identifier to its first segment: text from the first '-' on is dropped, then
    /// leading '+', '=' or '-' characters and surrounding whitespace are removed. Example: "=U1-X"
    /// becomes "=U1" and then "U1". A value starting with '-' has an empty first segment and yields
    /// an empty string, as do null and blank input.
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
    /// Strips four AutomationML id properties from every identifiable in the graph. It runs after
    /// all device converters and the Profinet pass, so those steps can still read the ids. The cast
    /// requires every identifiable to be a GraphElement; any other type throws
    /// InvalidCastException.
    /// </summary>
    private static void CleanUnnecessaryGuid(ISolutionGraph solutionGraph)
    {
        foreach (Identifiable identifiable in solutionGraph.GetIdentifiables())
        {
            var graphElement = (GraphElement)identifiable;
            graphElement.RemoveProperty("AutomationMlIoSystemId");
            graphElement.RemoveProperty("AutomationMlNodeId");
            graphElement.RemoveProperty("AutomationMlPortId");
            graphElement.RemoveProperty("AutomationMlCommunicationInterfaceId");
        }
    }

    /// <summary>
    /// Runs one Profinet conversion over the graph after all devices and folders are imported. The
    /// converter gets the graph and project through its constructor, and ConvertDevice is called
    /// with no device and no project.
    /// </summary>
    private void CreateProfinets(ISolutionGraph localSolutionGraph)
    {
        var profinetImportConverter = new ProfinetImportConverter(localSolutionGraph,
                                                                  _productService,
                                                                  _accessoryTypeService,
                                                                  _automationProject);
        profinetImportConverter.ConvertDevice(null, null);
    }

    /// <summary>
    /// Selects the nodes whose equipment identifier properties get rewritten: accessories, modules
    /// and devices. The query is lazy and is evaluated when enumerated.
    /// </summary>
    public IEnumerable<Identifiable> GetEquipmentIdentifierIdentifiables(ISolutionGraph graph)
    {
        return graph.Nodes.OfType<Identifiable>()
                    .Where(i => i is Accessory or Module or Device);
    }

    /// <summary>
    /// Resolves the device type string in steps and maps it to a converter. GSD devices are forced
    /// to "OtherDevice" before the HR check, so a device matching both is treated as GSD. HR
    /// devices take the type of their base device.
    /// </summary>
    private IImportConverter GetImportConverter(ISolutionGraph solutionGraph, IDevice automationDevice)
    {
        string automationDeviceType = AutomationMlStructureHelper.GetAutomationDeviceType(automationDevice, _productService);
        if (AutomationMlStructureHelper.IsGsdDevice(automationDevice))
        {
            automationDeviceType = "OtherDevice";
        }
        else if (AutomationMlStructureHelper.IsHrDevice(automationDevice))
        {
            automationDeviceType = AutomationMlStructureHelper.GetBaseDeviceTypeOfHrDevice(automationDevice);
        }

        // An empty type, including an HR device whose base type is empty, gets the unknown-device
        // converter and never reaches the switch below.
        if (string.IsNullOrEmpty(automationDeviceType))
        {
            automationDeviceType = "UnknownDeviceType";
            return new UnknownDeviceImportConverter(solutionGraph,
                                                    _productService,
                                                    _failsafeService,
                                                    _accessoryTypeService,
                                                    _deviceFactoryService,
                                                    _automationProject,
                                                    automationDeviceType);
        }

        // These three families are narrowed by the device's article numbers, and a null result
        // keeps the family name. A name with no case below, such as "S7_300" itself, ends in the
        // default converter.
        if (automationDeviceType == "ScalanceX200")
        {
            automationDeviceType = AutomationMlStructureHelper.GetCorrectScalanceX200DeviceTypeByArticles(_productService, automationDevice) ?? automationDeviceType;
        }

        if (automationDeviceType == "S7_1500")
        {
            automationDeviceType = AutomationMlStructureHelper.GetCorrectS71500DeviceTypeByArticles(_productService, automationDevice) ?? automationDeviceType;
        }

        if (automationDeviceType == "S7_300")
        {
            automationDeviceType = AutomationMlStructureHelper.GetCorrectS7300DeviceTypeByArticles(_productService, automationDevice) ?? automationDeviceType;
        }

        // Each group of type names shares one converter class. Most converters receive the
        // resolved name, so one class can serve several types.
        switch (automationDeviceType)
        {
            case "S7_1500":
                return new S71500DeviceImportConverter(solutionGraph,
                                                       _productService,
                                                       _failsafeService,
                                                       _accessoryTypeService,
                                                       _deviceFactoryService,
                                                       _automationProject,
                                                       automationDeviceType);

            case "S7_1200":
                return new S71200DeviceImportConverter(solutionGraph,
                                                       _productService,
                                                       _failsafeService,
                                                       _accessoryTypeService,
                                                       _deviceFactoryService,
                                                       _automationProject,
                                                       automationDeviceType);

            case "ET200_M":
                return new Et200MDeviceImportConverter(solutionGraph,
                                                       _productService,
                                                       _failsafeService,
                                                       _accessoryTypeService,
                                                       _deviceFactoryService,
                                                       _automationProject,
                                                       automationDeviceType);

            case "ET200_SP":
                return new Et200SpDeviceImportConverter(solutionGraph,
                                                        _productService,
                                                        _failsafeService,
                                                        _accessoryTypeService,
                                                        _deviceFactoryService,
                                                        _automationProject,
                                                        automationDeviceType);

            case "ET200_S":
                return new Et200SDeviceImportConverter(solutionGraph,
                                                       _productService,
                                                       _failsafeService,
                                                       _accessoryTypeService,
                                                       _deviceFactoryService,
                                                       _automationProject,
                                                       automationDeviceType);

            case "ET200_AL":
                return new Et200AlDeviceImportConverter(solutionGraph,
                                                        _productService,
                                                        _failsafeService,
                                                        _accessoryTypeService,
                                                        _deviceFactoryService,
                                                        _automationProject,
                                                        automationDeviceType);

            case "ET200_PRO":
                return new Et200ProDeviceImportConverter(solutionGraph,
                                                         _productService,
                                                         _failsafeService,
                                                         _accessoryTypeService,
                                                         _deviceFactoryService,
                                                         _automationProject,
                                                         automationDeviceType);

            case "ET200_ISP":
                return new Et200IspDeviceImportConverter(solutionGraph,
                                                         _productService,
                                                         _failsafeService,
                                                         _accessoryTypeService,
                                                         _deviceFactoryService,
                                                         _automationProject,
                                                         automationDeviceType);

            // The Simocode converter is built without the type name, so Pro V and Pro S reach it
            // alike.
            case "SimocodeProV":
            case "SimocodeProS":
                return new SimocodeImportConverterWrapper(solutionGraph,
                                                          _productService,
                                                          _failsafeService,
                                                          _accessoryTypeService,
                                                          _deviceFactoryService,
                                                          _automationProject);

            case "ScalanceX200":
            case "ScalanceX300":
            case "ScalanceXB200":
            case "ScalanceXC200":
            case "ScalanceXP200":
            case "ScalanceXR300WG":
            case "NetworkSecurity":
                return new ScalanceDeviceImportConverter(solutionGraph,
                                                         _productService,
                                                         _failsafeService,
                                                         _accessoryTypeService,
                                                         _deviceFactoryService,
                                                         _automationProject,
                                                         automationDeviceType);

            case "ScalanceX500":
            case "ScalanceXF200":
            case "ScalanceXR300":
                return new ScalanceModularDeviceImportConverter(solutionGraph,
                                                                _productService,
                                                                _failsafeService,
                                                                _accessoryTypeService,
                                                                _deviceFactoryService,
                                                                _automationProject,
                                                                automationDeviceType);

            case "ScalanceXM400":
                return new ScalanceMultiRackDeviceImportConverter(solutionGraph,
                                                                  _productService,
                                                                  _failsafeService,
                                                                  _accessoryTypeService,
                                                                  _deviceFactoryService,
                                                                  _automationProject,
                                                                  automationDeviceType);

            case "IWLAN":
                return new IwlanDeviceImportConverter(solutionGraph,
                                                      _productService,
                                                      _failsafeService,
                                                      _accessoryTypeService,
                                                      _deviceFactoryService,
                                                      _automationProject,
                                                      automationDeviceType);

            case "RfidSystems":
            case "IdentCommunication":
            case "CodeReadingSystems":
                return new IdentImportConverter(solutionGraph,
                                                _productService,
                                                _failsafeService,
                                                _accessoryTypeService,
                                                _deviceFactoryService,
                                                _automationProject,
                                                automationDeviceType);

            case "3RW50":
            case "3RW52":
            case "3RW55":
                return new Dalrilin3Rw5ImportConverter(solutionGraph,
                                                     _productService,
                                                     _failsafeService,
                                                     _accessoryTypeService,
                                                     _deviceFactoryService,
                                                     _automationProject,
                                                     automationDeviceType);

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
                return new IpcDeviceImportConverter(solutionGraph,
                                                    _productService,
                                                    _failsafeService,
                                                    _accessoryTypeService,
                                                    _deviceFactoryService,
                                                    _automationProject,
                                                    automationDeviceType);

            case "IndustrialThinClients":
                return new ThinClientDeviceImportConverter(solutionGraph,
                                                           _productService,
                                                           _failsafeService,
                                                           _accessoryTypeService,
                                                           _deviceFactoryService,
                                                           _automationProject,
                                                           automationDeviceType);

            case "OtherDevice":
                return new OtherDeviceImportConverter(solutionGraph,
                                                      _productService,
                                                      _failsafeService,
                                                      _accessoryTypeService,
                                                      _deviceFactoryService,
                                                      _automationProject,
                                                      automationDeviceType);

            // Like Simocode, the key panel converter is built without the type name.
            case "KeyPanel":
                return new KeyPanelImportConverter(solutionGraph,
                                                   _productService,
                                                   _failsafeService,
                                                   _accessoryTypeService,
                                                   _deviceFactoryService,
                                                   _automationProject);

            // Any unlisted type name gets the default converter together with that name.
            default:
                return new DefaultDeviceImportConverter(solutionGraph,
                                                        _productService,
                                                        _failsafeService,
                                                        _accessoryTypeService,
                                                        _deviceFactoryService,
                                                        _automationProject,
                                                        automationDeviceType);
        }
    }

    /// <summary>
    /// Runs the full import in a fixed order: the solution node is added, then networks are built,
    /// then root devices and folder devices are converted. The tag lists fill only during device
    /// import, so storing tags and swapping identifiers for GUIDs must come after every import
    /// step.
    /// </summary>
    public ISolutionGraph GetImportGraph()
    {
        var localSolutionGraph = new SolutionGraph();
        Solution solution = AutomationMlStructureHelper.GetSolution(_automationProject);
        localSolutionGraph.Add(solution);
        var networkImportConverter = new NetworkImportConverter(localSolutionGraph);
        networkImportConverter.BuildNetworks(_automationProject, solution);

        IEnumerable<IDevice> automationDevices = AutomationMlStructureHelper.GetDevices(_automationProject);
        // Devices directly under the project are imported into the solution itself, which serves
        // as their project.
        ImportDevices(localSolutionGraph, automationDevices, solution);

        IEnumerable<IDeviceUserFolder> deviceUserFolders = AutomationMlStructureHelper.GetDeviceUserFolders(_automationProject);
        BuildDeviceUserFoldersDevicesRecursive(localSolutionGraph, deviceUserFolders, solution);
        CreateProfinets(localSolutionGraph);
        CleanUnnecessaryGuid(localSolutionGraph);

        AddEquipmentIdentifierToGraph(localSolutionGraph, _locationTags, EquipmentTypeEnum.Location);
        AddEquipmentIdentifierToGraph(localSolutionGraph, _unitTags, EquipmentTypeEnum.Unit);
        // Runs after all conversion, because it looks up tags gathered during import and rewrites
        // properties on the converted nodes.
        ReplaceIdentifierWithGuids(localSolutionGraph);

        foreach (Device device in localSolutionGraph.GetDevices())
        {
            device.SetProperty("AutoGenerated", true, true);
        }

        return localSolutionGraph;
    }

    /// <summary>
    /// Each device gets a newly built converter chosen by its type. After conversion, the
    /// identifiers of the device and its device-item subtree are added to the shared tag lists.
    /// </summary>
    private void ImportDevices(ISolutionGraph solutionGraph, IEnumerable<IDevice> automationDevices, Project project)
    {
        foreach (IDevice automationDevice in automationDevices)
        {
            IImportConverter converter = GetImportConverter(solutionGraph, automationDevice);
            converter.ConvertDevice(automationDevice, project);
            AddEquipmentIdentifierTagsRecursive(automationDevice);
        }
    }

    /// <summary>
    /// Location is rewritten before label because the location step can set EquipmentLabel from the
    /// label part of the location string; the label step then writes that value back unchanged.
    /// Afterwards the raw IEC designation and tag properties are removed.
    /// </summary>
    private void ReplaceIdentifierWithGuids(SolutionGraph solutionGraph)
    {
        var identifiables = GetEquipmentIdentifierIdentifiables(solutionGraph);
        foreach (Identifiable identifiable in identifiables)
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
    /// Replaces one identifier property with the value the import keeps: a tag GUID for location
    /// and unit, plain text for label. A missing, non-string or blank value leaves the property
    /// untouched. When no tag matches, the lookup gives null and null is written into the property.
    /// </summary>
    private void SetEquipmentIdentifierProperty(Identifiable identifiable, string devicePropertyKey)
    {
        identifiable.TryGetValue(devicePropertyKey, out var value);
        var propertyString = value as string;
        if (string.IsNullOrWhiteSpace(propertyString))
        {
            return;
        }

        string guidValue;
        if (devicePropertyKey.Equals("EquipmentLocation"))
        {
            // Location is split rather than cleaned, so "+L1-K2" gives location "L1" and label
            // "K2", and "L1" must equal a tag identifier exactly. Only one leading '+' is removed
            // and no whitespace is trimmed, while tag identifiers came from CleanIdentifierValue.
            SplitLocationStringFromTiap(propertyString, out string location, out string label);
            guidValue = _locationTags.FirstOrDefault(x => x.Identifier.Equals(location))?.Guid;

            // A label taken from the location string overwrites any existing EquipmentLabel.
            // Without a '-' the label is empty and the existing label stays.
            if (!string.IsNullOrWhiteSpace(label))
            {
                identifiable.SetProperty("EquipmentLabel", label, true);
            }
        }
        else if (devicePropertyKey.Equals("EquipmentUnit"))
        {
            // The value is cleaned like the tag identifiers by CleanIdentifierValue, so "=U1-X"
            // matches the tag "U1".
            if (propertyString.StartsWith("="))
            {
                propertyString = propertyString.Substring(1);
            }

            var cleanedUnit = CleanIdentifierValue(propertyString);
            guidValue = _unitTags.FirstOrDefault(x => x.Identifier.Equals(cleanedUnit))?.Guid;
        }
        else if (devicePropertyKey.Equals("EquipmentLabel"))
        {
            // Labels have no tag list; the text is written back as it is.
            guidValue = propertyString;
        }
        else
        {
            guidValue = string.Empty;
        }

        identifiable.SetProperty(devicePropertyKey, guidValue, true);
    }

    /// <summary>
    /// Splits at the first '-': the part before is the location, the rest is the label. Example:
    /// "+L1-K2" has its '-' at index 3, giving "+L1" and "-K2"; then one leading '+' and one
    /// leading '-' are removed, leaving "L1" and "K2". Without a '-', the whole string is the
    /// location and the label is empty.
    /// </summary>
    private void SplitLocationStringFromTiap(string s, out string location, out string label)
    {
        if (string.IsNullOrWhiteSpace(s))
        {
            location = string.Empty;
            label = string.Empty;
            return;
        }

        var separatorIndex = s.IndexOf("-", StringComparison.InvariantCultureIgnoreCase);
        if (separatorIndex == -1)
        {
            location = s;
            label = string.Empty;
        }
        else
        {
            location = s.Substring(0, separatorIndex);
            label = s.Substring(separatorIndex);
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
