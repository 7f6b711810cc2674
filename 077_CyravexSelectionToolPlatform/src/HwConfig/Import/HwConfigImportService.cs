/*
 * Builds a solution graph from HW Config import devices. Import creates an empty graph, and
 * CreateSolutionGraphObjects adds one solution and one project to it. It then creates Ethernet or
 * Profibus networks from every device's master networks before importing any device, and hands
 * each device to a helper chosen by its resolved type name. After that it stamps missing
 * timestamps and links Profinet IO devices to a single IO controller. Error sets keyed by Device
 * are merged along the way, and Import finally removes every device that has an entry.
 */
using System.Globalization;
using Cyravex.Base.Locale;
using Cyravex.SelectionTool.Platform.HwConfig.Import.ET200ImportHelper;
using Cyravex.SelectionTool.Platform.HwConfig.Import.S7ImportHelper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using NetworkType = Cyravex.Plugin.NetworkType;

namespace Cyravex.SelectionTool.Platform.HwConfig.Import;
/// <summary>
/// Holds no per-import state besides the two injected services, so a single instance can run
/// several imports one after another.
/// </summary>
public class HwConfigImportService : IHwConfigImportService
{
    /// <summary>
    /// Resolves each device's type name and is passed to every import helper and to
    /// IoControllerHelper.
    /// </summary>
    private readonly IProductService _productService;
    /// <summary>
    /// Only its CurrentCulture is read, and only the ET200_S, ET200_PRO, ET200_M, S7_300 and S7_400
    /// helpers receive it.
    /// </summary>
    private readonly ILocaleAppComponent _localeAppComponent;

    public HwConfigImportService(IProductService productService, ILocaleAppComponent localeAppComponent)
    {
        _productService = productService;
        _localeAppComponent = localeAppComponent;
    }

    /// <summary>
    /// Returns device names that matched no case, plus unknown GSD files reported by the helpers.
    /// The out dictionary maps each failed Device to its error texts, including those from Profinet
    /// linking.
    /// </summary>
    public IEnumerable<string> CreateSolutionGraphObjects(ISolutionGraph solutionGraph, IEnumerable<HwConfigImportDevice> devices,
        IReadOnlyDictionary<string, IReadOnlyDictionary<string, object>> importPropertyDataList,
        out Dictionary<Device, HashSet<string>> wrongConfiguredDevices)
    {
        List<string> unknownGsdFiles = new List<string>();

        wrongConfiguredDevices = new Dictionary<Device, HashSet<string>>();

        // Every device in this call is imported into this one project, and the solution and
        // project share the same fixed name.
        Solution solution = solutionGraph.CreateSolution("HW Config Import");
        Project project = solutionGraph.CreateProject(solution, "HW Config Import");

        //In case of S7 300 or S7 400, we have to create subnetworks before importing the devices
        List<HwConfigImportDevice> deviceList = devices.ToList();
        // CreateNetworks checks the graph for an existing network of a type before creating one of
        // that type.
        foreach (HwConfigImportDevice device in deviceList)
        {
            if (device.MasterNetworks.Any())
            {
                CreateNetworks(solutionGraph, solution, device.MasterNetworks);
            }
        }

        // This initial value is only a definite assignment, because each loop pass replaces it.
        Dictionary<Device, HashSet<string>> deviceContainerWrongConfiguredDevices = new Dictionary<Device, HashSet<string>>();
        foreach (HwConfigImportDevice device in deviceList)
        {
            // The reset matters for the default case, which never assigns the out parameter.
            // Without it, the previous device's errors would be added again, and Dictionary.Add
            // would throw on the duplicate key.
            deviceContainerWrongConfiguredDevices = new Dictionary<Device, HashSet<string>>();
            // An empty list for the same reason, so the default case adds no leftover GSD names
            // from the previous device.
            List<string> deviceUnknownGsdFiles = new List<string>();

            string deviceTypeName = device.GetDeviceTypeForHwConfigImportDevice(_productService);
            // Each case reads importPropertyDataList with a key equal to its own label. A missing
            // key throws KeyNotFoundException, and ET200_AL takes no property data at all.
            switch (deviceTypeName)
            {
                case "ET200_AL":
                    HwConfigEt200AlImportHelper.ImportDevice(device, solutionGraph, _productService, project, out deviceContainerWrongConfiguredDevices, out deviceUnknownGsdFiles);
                    break;

                case "ET200_S":
                    HwConfigEt200SImportHelper.ImportDevice(device, solutionGraph, _productService, project, importPropertyDataList["ET200_S"], _localeAppComponent.CurrentCulture, out deviceContainerWrongConfiguredDevices, out deviceUnknownGsdFiles);
                    break;

                case "ET200_SP":
                    HwConfigEt200SpImportHelper.ImportDevice(device, solutionGraph, _productService, project, importPropertyDataList["ET200_SP"], out deviceContainerWrongConfiguredDevices, out deviceUnknownGsdFiles);
                    break;

                case "ET200_PRO":
                    HwConfigEt200ProImportHelper.ImportDevice(device, solutionGraph, _productService, project, importPropertyDataList["ET200_PRO"], _localeAppComponent.CurrentCulture, out deviceContainerWrongConfiguredDevices, out deviceUnknownGsdFiles);
                    break;

                case "ET200_ISP":
                    HwConfigEt200IspImportHelper.ImportDevice(device, solutionGraph, _productService, project, importPropertyDataList["ET200_ISP"], out deviceContainerWrongConfiguredDevices, out deviceUnknownGsdFiles);
                    break;

                case "ET200_ECOPN":
                    HwConfigEt200EcoPnImportHelper.ImportDevice(device, solutionGraph, _productService, project, importPropertyDataList["ET200_ECOPN"], out deviceContainerWrongConfiguredDevices, out deviceUnknownGsdFiles);
                    break;

                case "ET200_MP":
                    HwConfigEt200MpImportHelper.ImportDevice(device, solutionGraph, _productService, project, importPropertyDataList["ET200_MP"], out deviceContainerWrongConfiguredDevices, out deviceUnknownGsdFiles);
                    break;

                case "ET200_M":
                    HwConfigEt200MImportHelper.ImportDevice(device, solutionGraph, _productService, project, importPropertyDataList["ET200_M"], _localeAppComponent.CurrentCulture,out deviceContainerWrongConfiguredDevices, out deviceUnknownGsdFiles);
                    break;

                case "S7_300":
                    HwConfigS7300ImportHelper.ImportDevice(device, solutionGraph, _productService, project, importPropertyDataList["S7_300"], _localeAppComponent.CurrentCulture, out deviceContainerWrongConfiguredDevices, out deviceUnknownGsdFiles);
                    break;
                
                case "S7_400":
                    HwConfigS7400ImportHelper.ImportDevice(device, solutionGraph, _productService, project, importPropertyDataList["S7_400"], _localeAppComponent.CurrentCulture, out deviceContainerWrongConfiguredDevices, out deviceUnknownGsdFiles);
                    break;

                default:
                    // The device gets no graph objects, and its name is reported the same way as
                    // an unknown GSD file.
                    unknownGsdFiles.Add(device.DeviceName);
                    break;
            }

            // Guards against a helper setting its out list to null.
            if (deviceUnknownGsdFiles != null)
            {
                unknownGsdFiles.AddRange(deviceUnknownGsdFiles);
            }

            if (deviceContainerWrongConfiguredDevices.Any())
            {
                foreach (KeyValuePair<Device, HashSet<string>> wrongConfiguredDevice in deviceContainerWrongConfiguredDevices)
                {
                    // Add throws ArgumentException if one Device is reported by two helpers, so
                    // each Device must come from only one import.
                    wrongConfiguredDevices.Add(wrongConfiguredDevice.Key, wrongConfiguredDevice.Value);
                }
            }
        }

        // Only values still at DateTime.MinValue are replaced, so timestamps set by the helpers
        // are kept. The value is local time, read separately for each field.
        foreach (var device in solutionGraph.GetIdentifiables<Device>())
        {
            if (device.CreationTime == default(DateTime))
            {
                device.CreationTime = DateTime.Now;
            }

            if (device.LastWriteTime == default(DateTime))
            {
                device.LastWriteTime = DateTime.Now;
            }
        }

        // Runs after all devices exist, so controllers and IO devices from different import
        // devices can be paired.
        var profinetDeviceErrors = CreateProfinetConnections(solutionGraph);
        wrongConfiguredDevices = HwConfigImportHelper.MergeTwoDictionaryWithErrors(wrongConfiguredDevices, profinetDeviceErrors);
        return unknownGsdFiles;
    }

    /// <summary>
    /// Pairs interfaces using the RunningMode strings the helpers left on them. It returns one
    /// error per IO device whose linking threw an exception.
    /// </summary>
    private Dictionary<Device, HashSet<string>> CreateProfinetConnections(ISolutionGraph solutionGraph)
    {
        var deviceErrors = new Dictionary<Device, HashSet<string>>();

        // Exact, case-sensitive match on the network type string.
        List<NetworkInterface> profinetNetworkInterfaces = solutionGraph.GetIdentifiables<NetworkInterface>()
                            .Where(n => n.NetworkType == "Profinet").ToList();

        // Running modes are stored as enum names, so the comparison uses ToString() of
        // IONetworkRunningMode.
        List<NetworkInterface> profinetNetworkInterfacesMaster = profinetNetworkInterfaces.Where(n => n.RunningMode == IONetworkRunningMode.IoController.ToString()).ToList();
        List<NetworkInterface> profinetNetworkInterfacesSlaves = profinetNetworkInterfaces.Where(n => n.RunningMode == IONetworkRunningMode.IoDevice.ToString()).ToList();

        //Remove the Runningmode. It was just used for connection between.
        foreach (var master in profinetNetworkInterfacesMaster)
        {
            master.RunningMode = null;
        }

        foreach (var slave in profinetNetworkInterfacesSlaves)
        {
            slave.RunningMode = null;
        }

        //There should only be one profinet master. Otherwise no connections are created
        if (profinetNetworkInterfacesMaster.Count != 1)
        {
            // With zero or several controller interfaces, no links are made and no errors are
            // returned. The markers have already been cleared above either way.
            return deviceErrors;
        }

        // The controller is the Device that owns the one controller interface.
        Device controller = solutionGraph.GetParent<Device>(profinetNetworkInterfacesMaster.First());

        // Slave interfaces whose parent is not a Device are skipped.
        foreach (Device slave in profinetNetworkInterfacesSlaves.Select(solutionGraph.GetParent<Device>).Where(device => device != null!))
        {
            try
            {
                // The slave is first flagged as an IO device and then assigned to the controller.
                IoControllerHelper.SetIoDevice(solutionGraph, _productService, slave, true);
                IoControllerHelper.SetIoController(solutionGraph, _productService, slave, controller!);
            }
            catch
            {
                // Any exception is recorded as a Device-type error for this slave, and the loop
                // goes on with the remaining slaves.
                HwConfigImportHelper.AddErrorToDictionaryWithErrors(deviceErrors, slave, null, HwConfigImportErrorType.Device);
            }
        }
        return deviceErrors;
    }

    /// <summary>
    /// Matches networks by substrings of their property keys and creates at most one network per
    /// master network. Each network is named from the second property key with commas and double
    /// quotes removed, and fewer than two keys makes ElementAt throw.
    /// </summary>
    private static void CreateNetworks(ISolutionGraph solutionGraph, Solution solution, IEnumerable<HwConfigImportNetwork> masterNetworks)
    {
        foreach (HwConfigImportNetwork network in masterNetworks)
        {
            Network? createdNetwork = null;

            // Ethernet is created only if no Ethernet network exists yet. If one does exist,
            // control falls through to the Profibus test, so a network whose keys match both kinds
            // can still yield a Profibus network.
            if (network.Properties.Keys.Any(k => k.Contains("IOSUBSYSTEM"))
                && !solutionGraph.GetNetworks(NetworkType.Ethernet.Id).Any())
            {
                // ReSharper disable once VariableHidesOuterVariable
                createdNetwork = new Network(NetworkType.Ethernet.Id)
                {
                    Name = network.Properties.Keys.ElementAt(1)
                        .Replace(",", "")
                        .Replace("\"", ""),
                };
            }
            else if (network.Properties.Keys.Any(k => k.Contains("DPSUBSYSTEM"))
                     || network.Properties.Keys.Any(k => k.Contains("PROFIBUS")))
            {
                // The existing-network test sits inside the branch, so a DP or PROFIBUS match with
                // Profibus already present creates nothing.
                if (!solutionGraph.GetNetworks(NetworkType.Profibus.Id).Any())
                {
                    // ReSharper disable once VariableHidesOuterVariable
                    createdNetwork = new Network(NetworkType.Profibus.Id)
                    {
                        Name = network.Properties.Keys.ElementAt(1)
                            .Replace(",", "")
                            .Replace("\"", ""),
                    };
                }
            }

            // Null here means no key matched or the network type already existed.
            if (null != createdNetwork)
            {
                solution.Add(createdNetwork, solutionGraph);
            }
        }
    }

    public ISolutionGraph Import(string filename, IEnumerable<HwConfigImportDevice> hwConfigImportDevices,
        IReadOnlyDictionary<string, IReadOnlyDictionary<string, object>> importPropertyDataList,
        CultureInfo currentCulture,
        out Dictionary<Device, HashSet<string>> wrongConfiguredDevices,
        out IEnumerable<string> unknownGsdFiles)
    {
        ISolutionGraph solutionGraph = new SolutionGraph();

        // Replaced by the out argument of the next call, so only its declared type matters.
        var wrongConfiguredDevicesContainer = new Dictionary<Device, HashSet<string>>();
        wrongConfiguredDevices = new Dictionary<Device, HashSet<string>>();
        unknownGsdFiles = CreateSolutionGraphObjects(solutionGraph, hwConfigImportDevices, importPropertyDataList,
            out wrongConfiguredDevicesContainer);

        // Removal comes after Profinet linking, so devices that failed linking are removed too,
        // along with any connections made to them.
        RemoveWrongConfiguredDevicesAfterImport(wrongConfiguredDevicesContainer.Keys, solutionGraph);

        // wrongConfiguredDevices is still empty here, so the result holds the same entries as the
        // container, including those for the devices just removed.
        wrongConfiguredDevices = HwConfigImportHelper.MergeTwoDictionaryWithErrors(wrongConfiguredDevices, wrongConfiguredDevicesContainer);
        
        return solutionGraph;
    }

    private static void RemoveWrongConfiguredDevicesAfterImport(IEnumerable<Device> wrongConfiguredDevices, ISolutionGraph solutionGraph)
    {
        foreach (Device device in wrongConfiguredDevices)
        {
            // Each Device is removed once, because dictionary keys are unique.
            HwConfigImportHelper.RemoveDevice(solutionGraph, device);
        }
    }
}
