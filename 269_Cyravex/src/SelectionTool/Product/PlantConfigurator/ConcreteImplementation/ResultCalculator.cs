/*
 * Builds a plant configuration from the user selections in Model as a device graph, then wraps it
 * in a PlantConfiguratorResult. CreateAllDevices starts a fresh SolutionGraph and fills it in a
 * fixed order: controller, inside and outside periphery, AS-Interface, network addressing,
 * engineering software with its connections, and power supply. It checks for cancellation between
 * these stages. Every stage adds problems to ErrorMessages instead of throwing, and OnDoWork turns
 * a non-empty list into a failed result. Start runs that work on the calling thread and returns
 * the result. StartAsync runs it on a ResultWorker and reports through Completed.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Core;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.Net;
using Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Net;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation {
    /// <summary>
    /// ServiceWrapper, Model, SolutionGraph and ErrorMessages are not declared here, so they come
    /// from ResultCalculatorBase and are shared by every step of one run.
    /// </summary>
    public class ResultCalculator : ResultCalculatorBase {
        /// <summary>
        /// Supplies the CompositionToProjectMapping that each run clears and the device creators
        /// fill, and is passed to the AS-Interface calculator.
        /// </summary>
        private readonly AsiConfiguratorHost _host;

        /// <summary>
        /// Set by OnDoWork before CreateSuccessfulResult reads it with the null-forgiving operator,
        /// so that order must be kept.
        /// </summary>
        private IEnumerable<OverviewRow>? _overviewRows;

        /// <summary>
        /// Holds a lazy iterator; the preview is only built when CreateSuccessfulResult calls
        /// ToList, which still happens inside the calculation lock.
        /// </summary>
        private IEnumerable<PreviewDevice>? _previewDevices;

        /// <summary>
        /// The worker of the latest Start or StartAsync call; Cancel and the busy checks only ever
        /// reach this one.
        /// </summary>
        private IResultWorker? _worker;

        // Shared by all calculators: the result page starts a new calculator while a cancelled one
        // may still run, and both fill the host's composition to project mapping.
        private static readonly object _calculationLock = new object();

        public ResultCalculator(ServiceWrapper serviceWrapper, IGraph model, AsiConfiguratorHost host) : base(serviceWrapper, model) {
            _host = host;
        }

        /// <summary>
        /// Raised only from OnRunWorkerCompleted, so only runs started with StartAsync report here;
        /// Start hands its result back directly.
        /// </summary>
        public event EventHandler<ResultCalculatedEventArgs>? Completed;

        /// <summary>
        /// Only requests cancellation; the work stops at the next CancellationPending check between
        /// stages, not in the middle of one.
        /// </summary>
        public void Cancel() {
            _worker?.CancelAsync();
        }

        /// <summary>
        /// A cancelled run returns with a partly built graph, and OnDoWork then marks the work as
        /// cancelled instead of building a result. Calling StartNewNetworkingGroup after each
        /// hardware stage keeps controller, inside and outside devices in separate groups.
        /// </summary>
        private void CreateAllDevices(IResultWorker worker) {
            ErrorMessages.Clear();

            var rootProjectName = ServiceWrapper.GetProgramText("PlantConfigurator.RootProjectNameId");

            // Each run gets a new graph object, so a result from an earlier run keeps the graph it
            // was built on.
            SolutionGraph = SolutionFactory.CreateGraphWithSolutionAndProject("tempSolution", rootProjectName);
            // Cleared here because the device creators of this run fill it again for the new
            // graph.
            _host.CompositionToProjectMapping.Clear();

            var deviceCollector = new DeviceCollector();

            if (worker.CancellationPending) {
                return;
            }

            CreateSystemDevices(_host.CompositionToProjectMapping, worker, deviceCollector);
            deviceCollector.StartNewNetworkingGroup();

            if (worker.CancellationPending) {
                return;
            }

            CreatePeripheryInsideDevices(_host.CompositionToProjectMapping, worker, deviceCollector);
            deviceCollector.StartNewNetworkingGroup();

            if (worker.CancellationPending) {
                return;
            }

            CreatePeripheryOutsideDevices(_host.CompositionToProjectMapping, worker, deviceCollector);
            deviceCollector.StartNewNetworkingGroup();

            if (worker.CancellationPending) {
                return;
            }

            // Runs before CreateNetworkingGroupIds, which reads the AS-Interface networks this
            // call adds to the graph.
            var asiDevice = CreateAsiDevicesAndNetworks();

            if (worker.CancellationPending) {
                return;
            }

            CreateNetworkingGroupIds(deviceCollector);

            // Copies the collected devices now, so devices created by later stages are not part of
            // network addressing.
            var deviceCreators = deviceCollector.AllDevices.ToList();

            // The AS-Interface master goes last in the list and is therefore addressed after all
            // collected devices.
            if (asiDevice != null) {
                deviceCreators.Add(asiDevice);
            }

            CreateNetwork(deviceCreators);

            if (worker.CancellationPending) {
                return;
            }

            // Software devices are created after addressing, so they never receive a network
            // address.
            var softwareDeviceCreators
                = CreateSoftwareDevices(_host.CompositionToProjectMapping, worker, deviceCollector).ToList();

            if (worker.CancellationPending) {
                return;
            }

            var panels = GetAllPanelsForSoftwareConnection(deviceCollector);
            var contollerDevices = GetAllControllerDevicesForSoftwareConnection(deviceCollector);

            // STEP 7 is connected to the chosen controller devices and WinCC to the panels; the
            // selector picks which software device each call uses.
            CreateSoftwareDevicesConnections(contollerDevices,
                                             softwareDeviceCreators,
                                             dc => dc.Step7SoftwareDevice);

            CreateSoftwareDevicesConnections(panels,
                                             softwareDeviceCreators,
                                             dc => dc.WinCcSoftwareDevice);

            if (worker.CancellationPending) {
                return;
            }

            // Power supply devices come last, after networking and software, so they are neither
            // addressed nor connected to software.
            if (StructureHelper.ShouldCreatePowerSupply(Model)) {
                CreatePowerSupplyDevices(_host.CompositionToProjectMapping, worker, deviceCollector);
            }
        }

        /// <summary>
        /// Returns null when the AS-Interface option is hidden or not set to true. Otherwise
        /// AsiResultCalculator adds devices and networks to SolutionGraph and the host, and its
        /// master device is returned for addressing.
        /// </summary>
        private Device? CreateAsiDevicesAndNetworks() {
            var asInterfaceOption = StructureHelper.GetAsInterfaceOption(Model);

            if (!asInterfaceOption.Visible || !asInterfaceOption.ValueIsEqualTo(true)) {
                return null;
            }

            var calculator = new AsiResultCalculator(ServiceWrapper.ProductService,
                                                     ServiceWrapper.LocaleAppComponent,
                                                     ServiceWrapper.DeviceFactoryService);

            calculator.CreateDevicesAndNetworks(Model, _host, SolutionGraph);

            return calculator.MasterDevice;
        }

        /// <summary>
        /// Every collection is empty rather than null and ResultGraph is null; ToList copies the
        /// messages, so later changes to ErrorMessages do not alter this result.
        /// </summary>
        private static PlantConfiguratorResult CreateFailedResult(IEnumerable<string> errorMessages) {
            return new PlantConfiguratorResult {
                SubGraphRoots = Array.Empty<Identifiable>(),
                Successful = false,
                ErrorMessages = errorMessages.ToList(),
                ResultGraph = null,
                OverviewRows = Array.Empty<OverviewRow>(),
                PreviewDevices = Array.Empty<PreviewDevice>()
            };
        }

        /// <summary>
        /// The list order is the address order, so the first device with a matching interface gets
        /// the base address.
        /// </summary>
        private void CreateNetwork(IEnumerable<Device> orderedDevices) {
            var devices = orderedDevices.ToList();

            var selectedType = StructureHelper.GetSelectedNetworkType(Model);
            var baseIpAddressOption = StructureHelper.GetBaseIpAddressOption(Model);
            var baseProfibusAddressOption = StructureHelper.GetBaseProfibusAddressOption(Model);

            // && binds tighter than ||, so this reads as (Profinet with a visible, filled IP
            // option) or (Profibus with a visible, filled Profibus option); any other network type
            // creates no network.
            var shouldCreateNetwork
                = (selectedType == "Profinet") && baseIpAddressOption.Visible
                                        && baseIpAddressOption.HasValue
                                          ||
                                          (selectedType == "Profibus")
                                       && baseProfibusAddressOption.Visible
                                       && baseProfibusAddressOption.HasValue;

            if (!shouldCreateNetwork) {
                return;
            }

            var network = NetworkHelper.CreateNetworkInLocalGraph(SolutionGraph,
                                                                  selectedType,
                                                                  ServiceWrapper.CurrentCulture,
                                                                  ServiceWrapper.ProductService);

            // IPAddress.Parse throws on text that is not an address; OnDoWork or Start catches
            // that and reports CalculationError.
            var address = (selectedType == "Profinet") ? IPAddress.Parse(baseIpAddressOption.Value) : null;
            var profibusAddress = (selectedType == "Profibus") ? baseProfibusAddressOption.Value : 0;

            var masterCreated = false;

            foreach (var device in devices) {
                var networkInterface = device.GetNetworkInterfaces(SolutionGraph, selectedType)
                                             .FirstOrDefault();

                // Devices without an interface of the selected type are skipped and do not use up
                // an address.
                if (networkInterface == null) {
                    continue;
                }

                NetworkHelper.Connect(SolutionGraph, networkInterface, network);

                // The check runs for every device because the address moves on after each one;
                // when it fails, the error is recorded and the remaining devices are left
                // unconnected.
                if ((selectedType == "Profinet") && !IsValidProfinetAddress(address)) {
                    ErrorMessages.Add("PlantConfigurator.ErrorMessage.InvalidProfinetAddress");

                    return;
                }

                networkInterface.Address = (selectedType == "Profinet")
                                               ? address.ToString()
                                               : profibusAddress.ToString(CultureInfo.InvariantCulture);

                // Every connected interface gets the class C mask, for Profibus as well.
                networkInterface.SubnetMask = IpAddressHelper.SubnetMasks.ClassC.ToString();

                if (selectedType == "Profinet") {
                    address = IpAddressHelper.IncrementAddress(address);
                }

                if (selectedType == "Profibus") {
                    // Wraps at the option's limits: with MinValue 1 and MaxValue 125, address 125
                    // is followed by 1.
                    profibusAddress = GetIncrementedProfibusAddress(profibusAddress, baseProfibusAddressOption);
                }

                // Only non-Profinet interfaces get a running mode here; masterCreated lets at most
                // the first master-capable interface become master.
                if (selectedType != "Profinet") {
                    SetRunningMode(SolutionGraph, device, masterCreated, networkInterface);
                }

                if (networkInterface.RunningMode == RunningModes.GetMaster(networkInterface.NetworkType)) {
                    masterCreated = true;
                }
            }

            // Runs after every device is connected, because the IO roles are assigned over the
            // whole list.
            if (selectedType == "Profinet") {
                SetIoContollerAndIoDevices(devices);
            }
        }

        /// <summary>
        /// Gives each device on an AS-Interface network placement data below the device that owns
        /// the network. Numbers start above the current maxima: with max group 3 and max sort 10, a
        /// device with two networks and two other devices on the first gets group 4 with sorts 11
        /// and 12 for those devices, and its second network gets group 5.
        /// </summary>
        private void CreateNetworkingGroupIds(DeviceCollector collector) {
            var plotInformations
                = collector.AllDevices.Select(NetworkingGroupHelper.GetPlacementInfo).ToList();

            // Max throws on an empty sequence, so an empty collector has nothing to group.
            if (!plotInformations.Any()) {
                return;
            }

            var maxGroup = plotInformations.Max(info => info.Group);
            var maxSort = plotInformations.Max(info => info.DeviceSort);

            foreach (var device in collector.AllDevices) {
                var info = NetworkingGroupHelper.GetPlacementInfo(device);

                foreach (var network in device.GetNetworks(SolutionGraph,
                                                           new List<string> {"AsInterface"})) {
                    // Increased per network even when no other device is connected, so group
                    // numbers can skip.
                    maxGroup += 1;

                    // Distinct makes a device that appears more than once on a network get only
                    // one placement.
                    var connectedDevices = NetworkHelper.GetConnectedDevices(SolutionGraph, network).Distinct();

                    foreach (var connectedDevice in connectedDevices) {
                        if (connectedDevice == device) {
                            continue;
                        }

                        maxSort += 1;

                        // The connected device keeps the owner's group and orientation, and is
                        // placed in the new subgroup with the next sort number.
                        var plotInfo = new NetworkingGroupHelper.DevicePlacementInfo(info.Group,
                                                                                     maxGroup,
                                                                                     maxSort,
                                                                                     info.ChildrenGroupsOrientation);

                        NetworkingGroupHelper.SetPlacementInfo(connectedDevice, plotInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the devices for the selected inside periphery type, or does nothing if no type
        /// is chosen.
        /// </summary>
        private void CreatePeripheryInsideDevices(
            CompositionToProjectMapping compositionToProjectMapping,
            IResultWorker worker,
            DeviceCollector deviceCollector
        ) {
            if (!StructureHelper.HasPeripheryInsideDeviceType(Model)) {
                return;
            }

            var unitImPairs = StructureHelper.GetUnitImPairsInside(Model).ToList();
            // True when at least one unit/IM pair has no IM article value; then no inside devices
            // are created and the run later fails on the recorded error.
            var hasIm = unitImPairs.Any(pair => !StructureHelper.GetImMlfbOption(Model, pair.Im).HasValue);

            if (hasIm) {
                ErrorMessages.Add("PlantConfigurator.ErrorMessage.NoImAvailable");

                return;
            }

            var deviceType = StructureHelper.GetSelectedPeripheryInsideDeviceType(Model);

            var deviceCreator
                = DeviceCreator.Create(deviceType,
                                       this,
                                       compositionToProjectMapping,
                                       deviceCollector);

            deviceCreator.CreateDevices(worker);
        }

        /// <summary>
        /// Same as the inside periphery but without the IM check, since no unit/IM pairs are read
        /// here.
        /// </summary>
        private void CreatePeripheryOutsideDevices(
            CompositionToProjectMapping compositionToProjectMapping,
            IResultWorker worker,
            DeviceCollector deviceCollector
        ) {
            if (!StructureHelper.HasPeripheryOutsideDeviceType(Model)) {
                return;
            }

            var deviceType = StructureHelper.GetSelectedPeripheryOutsideDeviceType(Model);

            var deviceCreator
                = DeviceCreator.Create(deviceType,
                                       this,
                                       compositionToProjectMapping,
                                       deviceCollector);

            deviceCreator.CreateDevices(worker);
        }

        /// <summary>
        /// Always uses the fixed "SitopModular" device type; the caller decides whether it runs.
        /// </summary>
        private void CreatePowerSupplyDevices(
            CompositionToProjectMapping compositionToProjectMapping,
            IResultWorker worker,
            DeviceCollector deviceCollector
        ) {
            var creator
                = DeviceCreator.Create("SitopModular",
                                       this,
                                       compositionToProjectMapping,
                                       deviceCollector);

            creator.CreateDevices(worker);
        }

        /// <summary>
        /// Lazy: the graph is only read when the sequence is enumerated. For each device, its
        /// ordered articles are counted per Mlfb; three ordered articles, two sharing one Mlfb,
        /// give two entries with counts 2 and 1.
        /// </summary>
        private IEnumerable<PreviewDevice> CreatePreviewDevices() {
            foreach (var device in GetDevices()) {
                var previewArticles =
                    from article in device.GetArticlesAllWithOrderOnly<Article>(SolutionGraph).Where(article => article.IsOrder)
                        group article by article.Mlfb into grouping
                        select new PreviewArticle(grouping.Key, grouping.Count());

                var projectName = SolutionGraph.GetParent<Project>(device).Name;

                yield return new PreviewDevice(device.DeviceTypeId, device.Name, previewArticles, projectName);
            }
        }

        /// <summary>
        /// The software device is the source and the hardware device the target of an
        /// "EngineeringSoftware" connection.
        /// </summary>
        private static void CreateSoftwareConnection(ISolutionGraph solutionGraph, Identifiable source, Identifiable target) {
            var connection = SolutionFactory.CreateConnection();
            connection.ConnectionType = "EngineeringSoftware";

            ConnectionHelper.Add(solutionGraph, connection, source, target);
        }

        /// <summary>
        /// Returns no creators when software was not chosen. A cancel between STEP 7 and WinCC also
        /// returns none, though STEP 7 devices may already be in the graph.
        /// </summary>
        private IEnumerable<DeviceCreator> CreateSoftwareDevices(CompositionToProjectMapping compositionToProjectMapping,
                                                                 IResultWorker worker,
                                                                 DeviceCollector deviceCollector) {
            var creators = new List<DeviceCreator>();

            if (!StructureHelper.IsChooseSoftwareSelected(Model)) {
                return Array.Empty<DeviceCreator>();
            }

            var step7Creator = DeviceCreator.Create("STEP7V20",
                                                    this,
                                                    compositionToProjectMapping,
                                                    deviceCollector);

            step7Creator.CreateDevices(worker);
            creators.Add(step7Creator);

            if (worker.CancellationPending) {
                return Array.Empty<DeviceCreator>();
            }

            var winccCreator = DeviceCreator.Create("WinCCV20",
                                                    this,
                                                    compositionToProjectMapping,
                                                    deviceCollector);

            winccCreator.CreateDevices(worker);
            creators.Add(winccCreator);

            return creators;
        }

        /// <summary>
        /// Both software creators are passed in, so the selector decides which device is used: the
        /// first creator whose selected device is not null. Without one, no connections are made.
        /// </summary>
        private void CreateSoftwareDevicesConnections(
            IEnumerable<Device> devices,
            IEnumerable<DeviceCreator> softwareCreators,
            Func<DeviceCreator, Device> deviceSelector
        ) {
            var softwareDevice = softwareCreators.Select(deviceSelector)
                                                 .FirstOrDefault(d => null != d);

            if (null == softwareDevice) {
                return;
            }

            foreach (var device in devices) {
                CreateSoftwareConnection(SolutionGraph, softwareDevice, device);
            }
        }

        /// <summary>
        /// Only valid after OnDoWork has set both fields; enumerating _previewDevices here is when
        /// the preview is actually built.
        /// </summary>
        private PlantConfiguratorResult CreateSuccessfulResult() {
            var successfulResult = new PlantConfiguratorResult {
                SubGraphRoots = GetSubGraphRoots().ToList(),
                ResultGraph = SolutionGraph,
                Successful = true,
                PreviewDevices = _previewDevices!.ToList(),
                OverviewRows = _overviewRows!.ToList(),
                ErrorMessages = Array.Empty<string>()
            };

            return successfulResult;
        }

        /// <summary>
        /// Fails with NoCpuAvailable when neither a CPU article nor a software controller type is
        /// set; otherwise the creator for the selected control type builds the devices.
        /// </summary>
        private void CreateSystemDevices(CompositionToProjectMapping compositionToProjectMapping,
                                         IResultWorker worker,
                                         DeviceCollector deviceCollector) {
            if (!StructureHelper.HasControlDeviceType(Model)) {
                return;
            }

            var cpuMlfbOption = StructureHelper.GetCpuMlfbOption(Model);
            var controllerTypeMlfb = StructureHelper.GetTypeOfSoftwareControllerOption(Model);

            if (!cpuMlfbOption.HasValue && !controllerTypeMlfb.HasValue) {
                ErrorMessages.Add("PlantConfigurator.ErrorMessage.NoCpuAvailable");

                return;
            }

            var deviceTypeId = StructureHelper.GetSelectedControlDeviceType(Model);

            var deviceCreator
                = DeviceCreator.Create(deviceTypeId,
                                       this,
                                       compositionToProjectMapping,
                                       deviceCollector);

            deviceCreator.CreateDevices(worker);
        }

        private static IEnumerable<Device> GetAllControllerDevicesForSoftwareConnection(
            DeviceCollector deviceCollector
        ) {
            // Only the first device in the collector's order gets the STEP 7 connection.
            return deviceCollector.AllDevices.Take(1);
        }

        private static IEnumerable<Device> GetAllPanelsForSoftwareConnection(
            DeviceCollector deviceCollector
        ) {
            return deviceCollector.Panels;
        }

        private IEnumerable<Device> GetDevices() {
            return SolutionGraph.GetDevices();
        }


        /// <summary>
        /// Takes the address one higher, or MinValue once that would pass MaxValue.
        /// </summary>
        private static int GetIncrementedProfibusAddress(
            int profibusAddress,
            UserSelectionConfiguratorOptionalInt baseProfibusAddressOption
        ) {
            if (profibusAddress + 1 > baseProfibusAddressOption.MaxValue) {
                return baseProfibusAddressOption.MinValue;
            }

            return profibusAddress + 1;
        }

        /// <summary>
        /// Roots are the direct children of the first project followed by all networks of the
        /// solution; First throws if the graph has no project.
        /// </summary>
        private IEnumerable<Identifiable> GetSubGraphRoots() {
            var solution = SolutionGraph.GetSolution();
            var project = SolutionGraph.GetProjects(solution).First();

            foreach (var child in SolutionGraph.GetDirectChildren<Identifiable>(project)) {
                yield return child;
            }

            foreach (var network in solution.GetNetworks(SolutionGraph)) {
                yield return network;
            }
        }

        /// <summary>
        /// Accepts only IPv4 addresses inside the class C range.
        /// </summary>
        private static bool IsValidProfinetAddress(IPAddress profinetAddress) {
            return IpAddressHelper.IsIpV4(profinetAddress)
                && IpAddressHelper.NetworkRanges.ClassC.IsInRange(profinetAddress);
        }

        /// <summary>
        /// Unsubscribes first so the handler runs once per worker; for the synchronous path it was
        /// never subscribed and removing it has no effect.
        /// </summary>
        private void OnDoWork(object? sender, DoWorkEventArgs e) {
            var worker = (IResultWorker) sender!;
            worker.DoWork -= OnDoWork;

            // The try statement is the lock's body, so the whole run, including building the
            // result, waits until any other calculator has finished.
            lock (_calculationLock)
            try {
                CreateAllDevices(worker);

                if (worker.CancellationPending) {
                    e.Cancel = true;

                    return;
                }

                _previewDevices = CreatePreviewDevices();
                // Preview and overview are prepared even when errors exist, but CreateFailedResult
                // does not use them.
                _overviewRows = OverviewRowHelper.GetOverviewData(ServiceWrapper, SolutionGraph, Model, GetDevices());

                // Any message from any stage fails the whole result, even if a complete graph was
                // built.
                if (ErrorMessages.Any()) {
                    e.Result = CreateFailedResult(ErrorMessages);
                } else {
                    e.Result = CreateSuccessfulResult();
                }
            } catch (Exception ex) {
                GLog.Error(this, ex);
                ErrorMessages.Add("PlantConfigurator.ErrorMessage.CalculationError");
                e.Result = CreateFailedResult(ErrorMessages);
            }
        }

        /// <summary>
        /// Result is read only when not cancelled, because RunWorkerCompletedEventArgs throws when
        /// Result is read after cancellation. A cancelled run reports a failed result with
        /// CalculationError, and a Result of another type arrives as null.
        /// </summary>
        private void OnRunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e) {
            PlantConfiguratorResult? result;

            if (!e.Cancelled) {
                result = e.Result as PlantConfiguratorResult;
            } else {
                result = CreateFailedResult(new[] {"PlantConfigurator.ErrorMessage.CalculationError"});
            }

            Completed?.Invoke(this, new ResultCalculatedEventArgs(result));
        }

        /// <summary>
        /// The first device that can be an IO controller is chosen. All others are marked as IO
        /// devices, and only those that then count as IO devices are assigned to it.
        /// </summary>
        private void SetIoContollerAndIoDevices(List<Device> devices) {
            var ioController = devices.FirstOrDefault(device =>
                                                          IoControllerHelper.CanBeIoController(SolutionGraph,
                                                              ServiceWrapper.ProductService,
                                                              device));

            var ioDevices = devices.Where(device => device != ioController).ToList();

            foreach (var ioDevice in ioDevices) {
                IoControllerHelper.SetIoDevice(SolutionGraph, ServiceWrapper.ProductService, ioDevice, true);
            }

            ioDevices = ioDevices.Where(ioDevice =>
                                            IoControllerHelper.IsIoDevice(SolutionGraph,
                                                ServiceWrapper.ProductService,
                                                ioDevice)).ToList();

            foreach (var ioDevice in ioDevices) {
                IoControllerHelper.SetIoController(SolutionGraph,
                    ServiceWrapper.ProductService,
                    ioDevice,
                    ioController);
            }
        }


        /// <summary>
        /// Makes the interface master only if no master exists yet and its article allows it;
        /// unknown capability counts as not master-capable.
        /// </summary>
        private void SetRunningMode(
            ISolutionGraph solutionGraph,
            Device device,
            bool hasController,
            NetworkInterface networkInterface
        ) {
            var article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);

            var properties
                = ServiceWrapper.ProductService.GetNetworkInterfaceProperties(article.Mlfb,
                                                                              networkInterface,
                                                                              device.DeviceTypeId);

            var isMaster = !hasController && properties.RunningModeMaster.GetValueOrDefault();

            networkInterface.RunningMode = isMaster
                                               ? RunningModes.GetMaster(networkInterface.NetworkType)
                                               : RunningModes.GetSlave(networkInterface.NetworkType);
        }

        /// <summary>
        /// Asks a running async worker to cancel, then does the work on the calling thread. It
        /// waits on the shared lock until that worker has finished.
        /// </summary>
        public PlantConfiguratorResult? Start() {
            if (_worker != null && _worker.IsBusy) {
                _worker.CancelAsync();
            }

            _worker = new DefaultResultWorker();

            var args = new DoWorkEventArgs(null);

            try {
                OnDoWork(_worker, args);

                // OnDoWork leaves Result null after cancellation, so a cancelled synchronous run
                // ends here, is logged and returns null.
                if (!(args.Result is PlantConfiguratorResult result)) {
                    throw new Exception($"No result or invalid type of calculation (TYPE:{args.Result?.GetType()})");
                }

                return result;
            } catch (Exception ex) {
                GLog.Error(this, ex);
                ErrorMessages.Add("PlantConfigurator.ErrorMessage.CalculationError");

                return null;
            } finally {
                // Disposes the worker, but _worker still refers to it after the call.
                _worker?.Dispose();
            }
        }

        public void StartAsync() {
            // A running calculation is only asked to cancel; the new worker starts at once but
            // waits in OnDoWork until the old one has finished, and the old one still raises
            // RunWorkerCompleted.
            if (_worker != null && _worker.IsBusy) {
                _worker.CancelAsync();
            }

            // The handlers are attached before RunWorkerAsync so that neither the work nor its
            // completion is missed.
            _worker = new ResultWorker {WorkerSupportsCancellation = true};
            _worker.DoWork += OnDoWork;
            _worker.RunWorkerCompleted += OnRunWorkerCompleted;

            _worker.RunWorkerAsync();
        }
    }
}
