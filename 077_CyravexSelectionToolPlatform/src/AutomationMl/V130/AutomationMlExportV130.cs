/*
 * Exports a solution graph as a CAEX stream. Export clones the graph and removes devices that have
 * no AutomationML mapping, along with networks that are unsupported or have fewer than two
 * connected interfaces. It then gives each identifiable an AML id, gives repeated ids new ones and
 * makes device names distinct. Next it fills the wrapper's CAEX file: the instance hierarchy for
 * the solution project, subnets, top-level devices, one user folder per subproject, and links.
 * Last, it adjusts module names in the resulting device tree and serializes. The wrapper and
 * cloned graph are per-call state in fields, so the private steps depend on Export assigning them
 * first.
 */
using Cyravex.Aml.Common.IO;
using Cyravex.Aml.Common.Serialization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Aml.Common;
using Cyravex.Aml.Common.Schema;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.Model;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Network;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.ValueObjects;
 using ExportSettings = Cyravex.SelectionTool.Platform.AutomationMl.ValueObjects.AmlExportSettings;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130
{
    /// <summary>
    /// Exports as CAEX (OPC UA companion specification - AutomationML).
    /// </summary>
    /// <remarks>
    /// This class is not thread-safe!
    /// </remarks>
    internal class AutomationMlExportV130 : IAutomationMlExport
    {
        private readonly AutomationMlFactory _automationMlFactory;
        private readonly IEquipmentIdentifierService _equipmentIdentifierService;
        private readonly IProductService _productService;
        /// <summary>
        /// Assigned at the start of each Export call and read by nearly every private step, so
        /// those steps cannot run on their own and two overlapping calls on one instance would
        /// overwrite each other's state.
        /// </summary>
        private CaexWrapper _caexWrapper;
        private Cyravex.Business.SelectionTool.Model.ISolutionGraph _localSolutionGraph;

        public AutomationMlExportV130(IProductService productService, IEquipmentIdentifierService equipmentIdentifierService)
        {
            _productService = productService;
            _equipmentIdentifierService = equipmentIdentifierService;
            _automationMlFactory = new AutomationMlFactory();
        }

        private static void AdaptModuleNamesOfHeadModules(IEnumerable<IDevice> devices)
        {
            DeviceRenameHelper.AdaptModuleNames(devices);
        }

        private void AddAsiConnections(ISolutionGraph solutionGraph)
        {
            // Each connection converter writes into the CAEX file held by the wrapper, not into
            // the graph.
            new AsiExportConverter(solutionGraph, _caexWrapper.CaexFile).AddItems();
        }

        private void AddDevicesFromSolution(Project project, ExportState state)
        {
            if (project == null)
            {
                throw new AutomationMlException("project is not set.");
            }

            var allDevices = _localSolutionGraph.GetDevices(project, false);

            // Takes the first internal element of the first instance hierarchy, which
            // AddProjectInfo set as the only hierarchy. First throws if either sequence is empty,
            // so AddProjectInfo must run before this.
            var systemUnitClass = _caexWrapper.CaexFile.InstanceHierarchy.First().InternalElement.First();

            foreach (var device in allDevices)
            {
                var deviceWithItems = GetDeviceWithItems(device, state);
                // A device whose converter yields no TypeIdentifier is left out of the document
                // rather than failing the export.
                if (deviceWithItems == null)
                {
                    continue;
                }

                // InternalElement is an array, so it is copied to a list, extended and written
                // back once per device. Only entries implementing IModelBase survive the copy.
                var internalElementList = systemUnitClass.InternalElement.OfType<IModelBase>().ToList();

                internalElementList.Add(deviceWithItems);


                systemUnitClass.InternalElement = internalElementList
                    .Cast<InternalElementType>()
                    .ToArray();
            }
        }

        private void AddGroupsWithDevicesInDocument(Project project, ExportState state)
        {
            var systemUnitClass = _caexWrapper.CaexFile.InstanceHierarchy.First().InternalElement.First();

            // The root aml element "Document" contains a list of all projects on the most outer level

            var internalElementList = systemUnitClass.InternalElement.OfType<IModelBase>().ToList();

            var projects = _localSolutionGraph.GetProjects(project).ToList();
            foreach (var subProject in projects)
            {
                var userFolder = _automationMlFactory.CreateDeviceUserFolder(subProject);
                // The accumulated list is passed in and returned with the new subproject folder
                // appended, so folders appear in the order GetProjects returns them.
                internalElementList = AddGroupsWithDevicesRecursive(subProject, internalElementList, userFolder, state).ToList();
            }

            systemUnitClass.InternalElement = internalElementList.Cast<InternalElementType>().ToArray();
        }

        private IEnumerable<IModelBase> AddGroupsWithDevicesRecursive(Project project, IEnumerable<IModelBase> internalElement,
            IDeviceUserFolder userFolder, ExportState state)
        {
            // The returned list is the incoming elements plus this folder. The folder's own
            // contents are filled in below through AddElements.
            var retVal = internalElement.ToList();
            retVal.Add(userFolder);

            var devices = _localSolutionGraph.GetDevices(project, false);
            var automationDevicesOfProject = devices.Select(device => GetDeviceWithItems(device, state)).Where(automationDevice => automationDevice != null);
            userFolder.AddElements(automationDevicesOfProject);

            var projectsOfProject = _localSolutionGraph.GetProjects(project).ToList();
            if (projectsOfProject.Any())
            {
                foreach (var projectOfProject in projectsOfProject)
                {
                    var userFolderSub = _automationMlFactory.CreateDeviceUserFolder(projectOfProject);
                    // The recursive call snapshots userFolderSub.Elements as they are on entry and
                    // returns them with userFolderSub appended. All of these are added to the
                    // current folder, so each subproject folder nests under its parent.
                    userFolder.AddElements(AddGroupsWithDevicesRecursive(projectOfProject, userFolderSub.Elements, userFolderSub, state));
                }
            }

            return retVal;
        }

        private void AddLinks()
        {
            // Profinet, Profibus, AS-i and port links are written in this order, after subnets and
            // devices already exist in the file.
            AddProfinetConnections(_localSolutionGraph);
            AddProfibusConnections(_localSolutionGraph);
            AddAsiConnections(_localSolutionGraph);
            AddPortConnections(_localSolutionGraph);
        }

        private void AddPortConnections(ISolutionGraph solutionGraph)
        {
            new PortExportConverter(solutionGraph, _caexWrapper.CaexFile).AddItems();
        }

        private void AddProfibusConnections(ISolutionGraph solutionGraph)
        {
            new ProfibusExportConverter(solutionGraph, _caexWrapper.CaexFile).AddItems();
        }

        private void AddProfinetConnections(ISolutionGraph solutionGraph)
        {
            new ProfinetExportConverter(solutionGraph, _caexWrapper.CaexFile).AddItems();
        }

        private void AddProjectInfo(Project project)
        {
            if (project == null)
            {
                throw new Exception("project is null for documentinfo.");
            }

            var automationProject = _automationMlFactory.CreateProject(project);
            var instanceElement = DocumentFactory.CreateInstanceHierarchy(project.Name, automationProject);


            // Replaces any existing hierarchies with exactly one, built from the solution project.
            _caexWrapper.CaexFile.InstanceHierarchy = instanceElement.Yield().ToArray();
        }

        private void AddSubnets()
        {
            new SubnetExportConverter(_localSolutionGraph, _productService, _caexWrapper.CaexFile).AddItems();
        }

        private static ISolutionGraph CloneSolutionGraph(ISolutionGraph solutionGraph)
        {
            // Filtering, id repair and renaming all act on the graph returned here rather than on
            // settings.SolutionGraph.
            return solutionGraph.CloneGraph();
        }

        private void FillNotExistingIds()
        {
            foreach (var item in _localSolutionGraph.GetIdentifiables())
            {
                if (string.IsNullOrEmpty(item.GetAutomationMlIdProperty()))
                {
                    // Only null or empty ids are filled. Existing ids are kept even when repeated,
                    // which RegenerateDuplicateIds handles next.
                    item.SetAutomationMlIdProperty(AutomationMlFactory.GetNewId());
                }
            }
        }

        private IExportConverter GetDeviceExportConverter(Device device, ExportState state)
        {
            var factory = new ExportConverterFactory(_localSolutionGraph, _productService, _equipmentIdentifierService);
            return factory.Create(device, state);
        }

        private static string GetDeviceName(int counter, string deviceName)
        {
            // For example, counter 3 and name "Drive" give "Drive_3".
            return $"{deviceName}{"_"}{counter}";
        }

        private static IEnumerable<IDevice> GetDevices(CAEXFile caexFile)
        {
            var deviceList = new List<IDevice>();
            foreach (var instanceHierarchy in caexFile.InstanceHierarchy)
            {
                GetDevicesRecursive(instanceHierarchy.InternalElement.OfType<IModelBase>(), deviceList);
            }
            return deviceList;
        }

        private static void GetDevicesRecursive(IEnumerable<IModelBase> internalElementList, List<IDevice> deviceList)
        {
            // Walks the tree depth first. Devices are collected, and only non-device elements that
            // have children are descended into, so elements nested inside a device are never
            // searched.
            var internalList = internalElementList.ToList();
            var devices = internalList.OfType<IDevice>().ToList();
            deviceList.AddRange(devices);

            var others = internalList.Except(devices);
            foreach (var ie in others.Where(i => i.Elements.Any()))
            {
                GetDevicesRecursive(ie.Elements, deviceList);
            }
        }

        private IDevice GetDeviceWithItems(Device device, ExportState state)
        {
            var exportConverter = GetDeviceExportConverter(device, state);

            var deviceConverted = exportConverter.CreateDevice(device);
            // A null device from the converter is treated the same as an empty TypeIdentifier, and
            // callers skip the device.
            if (string.IsNullOrEmpty(deviceConverted?.TypeIdentifier))
            {
                return null;
            }

            var items = exportConverter.GetDeviceItems(device);

            deviceConverted.ReplaceElements(items);

            return deviceConverted;
        }

        private static IEnumerable<Device> GetDuplicates(IEnumerable<Device> devices, Device device)
        {
            // Names are compared with ==, which is ordinal and case sensitive. The device itself
            // is excluded from the result.
            return devices.Where(p => p.Name == device.Name).Except(device.Yield());
        }

        private void RegenerateDuplicateIds()
        {
            var allIdentifiables = _localSolutionGraph.GetIdentifiables<Cyravex.Business.SelectionTool.Model.Identifiable>();
            var presentIds = new HashSet<string>();
            foreach (var identifiable in allIdentifiables)
            {
                var id = identifiable.GetAutomationMlIdProperty();
                // The first identifiable holding an id keeps it, and each later holder of the same
                // id gets a fresh one. With ids A, A, B, only the second A changes.
                if (!presentIds.Add(id))
                {
                    id = AutomationMlFactory.GetNewId();
                    identifiable.SetAutomationMlIdProperty(id);
                }
            }
        }

        private static void RenameDevice(Device device, int counter)
        {
            var name = device.Name;
            // Drops everything from the last underscore onward before appending the counter.
            // "Pump_2" becomes "Pump", then for example "Pump_1". "My_Pump" likewise becomes "My_"
            // followed by the counter.
            if (device.Name.Contains("_"))
            {
                var index = name.LastIndexOf("_", StringComparison.Ordinal);
                name = name.Remove(index);
            }

            device.Name = GetDeviceName(counter, name);
        }

        private static void RenameDevices(IEnumerable<Device> devicesToBeRenamed, IReadOnlyCollection<Device> devices)
        {
            var counter = 1;
            foreach (var device in devicesToBeRenamed)
            {
                // Each candidate is checked against every other device, including ones renamed
                // earlier, and the counter keeps rising until the new name is unused.
                var renamedDevices = devices.Except(device.Yield()).ToList();
                do
                {
                    RenameDevice(device, counter);
                    counter++;
                }
                while (renamedDevices.Any(d => d.Name == device.Name));
            }
        }

        private void RenameDuplicates()
        {
            {
                var devices = _localSolutionGraph.GetIdentifiables<Device>().ToList();
                foreach (var device in devices)
                {
                    // Trace for three devices named "A": at the first device, the other two become
                    // "A_1" and "A_2". At each later device no duplicates remain, so the first
                    // device keeps "A".
                    var duplicates = GetDuplicates(devices, device).ToList();
                    if (duplicates.Any())
                    {
                        RenameDevices(duplicates, devices);
                    }
                }
            }
        }

        public Stream Export(CaexWrapper caexWrapper, ExportSettings settings)
        {
            _caexWrapper = caexWrapper;
            // The solution project is read from the caller's graph, while every later step works
            // on the filtered clone.
            var solution = settings.SolutionGraph.GetSolution();
            _localSolutionGraph = CloneSolutionGraph(settings.SolutionGraph);
            FilterByAmlExportSupport(_localSolutionGraph);

            // These values are written onto the caller's settings object before ExportState is
            // built from it.
            settings.ProfinetSystemCounterStartIndex = 100;
            settings.ProfinetSystemCounterIncrement = 1;

            var state = new ExportState(settings);

            // Ids are filled before duplicates are resolved, so empty ids are not counted as
            // duplicates of each other. AddProjectInfo must come before both device steps, which
            // read the hierarchy it creates.
            FillNotExistingIds();
            RegenerateDuplicateIds();
            RenameDuplicates();
            AddProjectInfo(solution);
            AddSubnets();
            AddDevicesFromSolution(solution, state);
            AddGroupsWithDevicesInDocument(solution, state);
            AddLinks();

            // rename the modules in SINAMICS there are modules, which have the same identifier but different name
            // then rename the modules two times
            var allDevices = GetDevices(_caexWrapper.CaexFile).ToList();
            AdaptModuleNamesOfHeadModules(allDevices);
            RenameDuplicateModules(allDevices);

            try
            {
                var serializer = new AutomationMlSerializer();
                // Only IOException is wrapped; any other serializer exception propagates
                // unchanged.
                return serializer.Serialize(_caexWrapper, settings.WriterHeader);
            }
            catch (IOException ex)
            {
                throw new AutomationMlException("Can not save CAx file.", ex);
            }
        }

        private static void RenameDuplicateModules(List<IDevice> devices)
        {
            DeviceRenameHelper.RenameDuplicateModuleNames(devices);
        }

        private void FilterByAmlExportSupport(Cyravex.Business.SelectionTool.Model.ISolutionGraph graph)
        {
            FilterUnsupportedDevices(graph);
            // Runs after device filtering, so interface counts are taken on a graph that already
            // lacks unsupported devices.
            FilterUnsupportedAndEmptyNetworks(graph);
        }

        private void FilterUnsupportedAndEmptyNetworks(Cyravex.Business.SelectionTool.Model.ISolutionGraph graph)
        {
            var supportedNetworkTypes = TstStructureHelper.SupportedNetworkTypes.ToList();
            var unsupportedNetworkTypes = NetworkTypes.GetAll().Except(supportedNetworkTypes);
            // The first pass removes every network whose type is not in the supported list.
            graph.Remove(unsupportedNetworkTypes
                .SelectMany(netType => graph.GetNetworks(netType)).Distinct().ToList());
            // The second pass removes supported networks with fewer than two connected interfaces.
            // For example, a subnet with only one device attached is dropped.
            graph.Remove(supportedNetworkTypes.SelectMany(
                                ofNetworkType => graph.GetNetworks(ofNetworkType)
                                     .Where(net => graph.GetConnectedNetworkInterfaces(net).Count() < 2).Distinct()).ToList());
        }

        private static void FilterUnsupportedDevices(Cyravex.Business.SelectionTool.Model.ISolutionGraph graph)
        {
            // A device is kept if its DeviceTypeId is a key in either DeviceTypes or
            // IpcExportTypes, and removed only if it appears in neither.
            var unsupportedDevices = graph.GetDevices().Where(d => AutomationMlMappings.DeviceTypes.All(map => map.Key != d.DeviceTypeId)
                                                             && AutomationMlMappings.IpcExportTypes.All(map => map.Key != d.DeviceTypeId));
            graph.Remove(unsupportedDevices);
        }
    }
}
