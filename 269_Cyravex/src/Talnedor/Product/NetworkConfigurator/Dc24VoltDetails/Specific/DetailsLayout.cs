/*
 * Builds the data behind a 24 V DC details view for one device. The static factory picks a
 * device-specific subclass from the device type id, and the shared base logic groups the device's
 * module columns into supply networks for the own circuit (1L) and the load circuit (2L). The
 * constructor resolves the calculation, product and locale services through the service locator,
 * so the locator must be configured before any layout is created. On the load circuit, modules are
 * split into segments that each start at a head module, and each segment becomes one network with
 * its power supply, infeed flag and error state. An error state is Ok, a warning above 40 A, or an
 * error when the supplying power supply is insufficient.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.ServiceLocation;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.SelectionTool.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Specific
{
    internal abstract class DetailsLayout
    {
        /// <summary>
        /// Tells which load phases have at least one column showing a current load; subclasses use
        /// it to decide which phase data to show.
        /// </summary>
        protected enum PhaseVisibility
        {
            None,
            L1,
            L2,
            Both
        }

        /// <summary>
        /// Text id for the warning raised when a current goes above 40 A.
        /// </summary>
        private const string TextIdOver40Ampere = "NetworkConfigurator.Dc24VoltPopup.Over40Volt";
        protected const string TextIdPowerSupplyInsufficient = "NetworkConfigurator.Dc24VoltPopup.PowerSupplyInsufficient";
        protected const string PhaseCurrentExceededTextId = "NetworkConfigurator.Dc24VoltPopup.PhaseCurrentExceeded";

        public abstract object GetCellData(CircuitRowViewModel row, IModuleColumn moduleColumn);
        public abstract IEnumerable<ICircuit> GetCircuits();

        protected DetailsLayout(ISolutionGraph graph, Device device, IEnumerable<ModuleColumnBase> modules)
        {
            // Copied into a list once, because Modules is enumerated several times per call to
            // GetNetworks and must not re-run the caller's query.
            Modules = modules.ToList();
            Graph = graph;
            Device = device;
            var locator = ServiceLocator.Current.GetInstance<ICalculationServiceLocator>();
            ProductService = ServiceLocator.Current.GetInstance<IProductService>();
            CalculationService = locator.GetDc24VoltCalculationService(ProductService);
            Culture = ServiceLocator.Current.GetInstance<ILocaleAppComponent>().CurrentCulture;
        }

        protected IDc24VoltCalculationService CalculationService { get; }
        protected CultureInfo Culture { get; }
        protected Device Device { get; }
        protected ISolutionGraph Graph { get; }
        protected IEnumerable<ModuleColumnBase> Modules { get; }
        protected IProductService ProductService { get; }

        public static DetailsLayout For(ISolutionGraph graph, Device device, IEnumerable<ModuleColumnBase> moduleColumns)
        {
            // An exact string match on the device type id; any id not listed here falls back to
            // DefaultLayout.
            switch (device.DeviceTypeId)
            {
                case "S7_1200":
                    return new LayoutS71200(graph, device, moduleColumns);
                case "ET200_AL":
                    return new LayoutEt200Al(graph, device, moduleColumns);
                case "ET200_SP":
                    return new LayoutEt200Sp(graph, device, moduleColumns);
                case "ET200_S":
                    return new LayoutEt200S(graph, device, moduleColumns);
                case "ET200_ECOPN":
                    return new LayoutEt200EcoPn(graph, device, moduleColumns);
                default:
                    return new DefaultLayout(graph, device, moduleColumns);
            }
        }

        /// <summary>
        /// Both wins whenever some column shows 1L and some column shows 2L, even if no single
        /// column shows both; an empty list gives None.
        /// </summary>
        protected PhaseVisibility GetPhaseVisibility(IList<TwoPhaseModuleColumn> moduleColumns)
        {
            if (moduleColumns.Any(col => col.ShowCurrentLoad1L) && moduleColumns.Any(col => col.ShowCurrentLoad2L))
            {
                return PhaseVisibility.Both;
            }

            if (moduleColumns.Any(col => col.ShowCurrentLoad1L))
            {
                return PhaseVisibility.L1;
            }

            if (moduleColumns.Any(col => col.ShowCurrentLoad2L))
            {
                return PhaseVisibility.L2;
            }

            return PhaseVisibility.None;
        }

        /// <summary>
        /// Falls through in stages: with no 2L interface the result is Ok; with an interface but no
        /// network, the module's own modified current sum is checked against 40 A (for example 45
        /// gives Warning); with a network but no supplying device, the network's maximum
        /// consumption is checked instead; otherwise the power supply's sufficiency decides between
        /// Ok and Error.
        /// </summary>
        protected virtual ErrorStateViewModel GetErrorStatus2L(ModuleColumnBase module)
        {
            var networkIf = module.Module.GetNetworkInterfaces(Graph).FirstOrDefault(ni => HasDc24VoltType(ni, "Dc24Volt2L"));
            if (null == networkIf)
            {
                return new ErrorStateViewModel("Ok", null);
            }
            var network = NetworkHelper.GetNetwork(Graph, networkIf);
            if (null == network)
            {
                return WarnOver40Ampere(module.ModifiedCurrentSum);
            }
            var current = CalculationService.GetCurrentConsumption(Graph, network);
            var currentMax = CalculationService.GetCurrentConsumptionMax(Graph, network);
            var powerSupply = Dc24VoltNetworkInterfaceHelper.GetSupplyingPowerSupplyDevice(ProductService, Graph, network);
            if (null == powerSupply)
            {
                return WarnOver40Ampere(currentMax);
            }
            var currentInfo = new CurrentConsumptionInfo(current, true, currentMax, true);
            if (Dc24VoltNetworkHelper.IsPowerSupplySufficient(Graph, powerSupply, currentInfo))
            {
                return new ErrorStateViewModel("Ok", null);
            }
            return new ErrorStateViewModel("Error", TextIdPowerSupplyInsufficient);
        }

        /// <summary>
        /// The own circuit yields at most one network, and none when no module supplies 1L or is
        /// supplied by it; its power supply is found through the device's own 1L interfaces rather
        /// than the modules'.
        /// </summary>
        public virtual IEnumerable<IDetailsNetwork> GetNetworks(CircuitViewModel circuitViewModel)
        {
            if (circuitViewModel.Circuit == Circuits.CircuitOwn)
            {
                var modulesConnectedTo1L = new List<ModuleColumnBase>();
                foreach (var module in Modules)
                {
                    var isHeadTo1L = CalculationService.IsSuppliedBy1L(Graph, module.Module);
                    if (CalculationService.IsSupplyFor1L(Graph, module.Module) || isHeadTo1L)
                    {
                        modulesConnectedTo1L.Add(module);
                    }
                }
                if (!modulesConnectedTo1L.Any())
                {
                    yield break;
                }

                var infeed1L = Modules.Any(m => CalculationService.IsSupplyFor1L(Graph, m.Module));
                var networkIfs1L = Device.GetNetworkInterfaces(Graph).Where(ni => HasDc24VoltType(ni, "Dc24Volt1L"));
                var powerSupply = GetPowerSupply(networkIfs1L);
                yield return new DetailsNetwork(modulesConnectedTo1L, powerSupply, infeed1L, null, null);
            }
            else if (circuitViewModel.Circuit == Circuits.CircuitLoad)
            {
                // Flattens each top-level column followed by its sub-module columns, then keeps
                // only ModuleColumn instances, so other column types never reach the 2L
                // segmentation.
                var moduleColumns = Modules.SelectMany(m => m.Yield().Concat<IModuleColumn>(m.SubModules)).OfType<ModuleColumn>();
                foreach (var network in GetNetworks2L(moduleColumns))
                {
                    yield return network;
                }
            }
        }

        /// <summary>
        /// Yields one network per segment; the error state comes from the first module only, and
        /// First cannot fail because empty segments are never produced.
        /// </summary>
        protected virtual IEnumerable<IDetailsNetwork> GetNetworks2L(IEnumerable<ModuleColumnBase> modules)
        {
            foreach (var connectedModules in GetSegments2L(modules))
            {
                var networkIfs2L = connectedModules.SelectMany(module => module.Module.GetNetworkInterfaces(Graph)).Where(ni => HasDc24VoltType(ni, "Dc24Volt2L"));
                var powerSupply = GetPowerSupply(networkIfs2L);
                var infeed2L = connectedModules.Any(m => CalculationService.IsSupplyFor2L(Graph, m.Module));
                ModuleColumnBase first = connectedModules.First();
                var errorState2L = GetErrorStatus2L(first);
                yield return new DetailsNetwork(connectedModules, powerSupply, infeed2L, errorState2L?.Status, errorState2L?.TextId);
            }
        }

        /// <summary>
        /// A column starts a new 2L segment when it supplies 2L itself or when the user has
        /// selected infeed on it.
        /// </summary>
        private bool IsHead(ModuleColumnBase moduleColumn)
        {
            return CalculationService.IsSupplyFor2L(Graph, moduleColumn.Module) || moduleColumn.InfeedSelection.Value;
        }

        /// <summary>
        /// Virtual so that a device layout can change which columns count as belonging to a 2L
        /// network.
        /// </summary>
        protected virtual bool DoesShowInfeed2L(ModuleColumnBase moduleColumn)
        {
            return moduleColumn.ShowInfeedLoad;
        }

        /// <summary>
        /// Only the first interface is consulted: if its network is null, the result is null even
        /// when later interfaces have a network.
        /// </summary>
        private Identifiable GetPowerSupply(IEnumerable<NetworkInterface> networkInterfaces)
        {
            var network = networkInterfaces
                .Select(ni => NetworkHelper.GetNetwork(Graph, ni))
                .FirstOrDefault();
            if (null == network)
                return null;
            var powerSupplyDevice = Dc24VoltNetworkInterfaceHelper.GetSupplyingPowerSupplyDevice(ProductService, Graph, network);
            if (powerSupplyDevice == null)
            {
                return null;
            }

            // A supplying power supply is replaced by its article; any other supplying device is
            // returned as is.
            return powerSupplyDevice.IsPowerSupply() ? Dc24VoltNetworkHelper.GetPowerSupplyArticle(powerSupplyDevice, Graph) : powerSupplyDevice;
        }

        /// <summary>
        /// Each segment runs from a head up to, but not including, the next head, and is then cut
        /// at its last column that shows infeed and filtered to columns that show infeed. For
        /// example, with columns A (head), B, C (head) and D, where only B shows infeed, A's
        /// segment is A and B, which yields just B; C's segment has no column showing infeed and is
        /// skipped.
        /// </summary>
        private IEnumerable<IList<ModuleColumnBase>> GetSegments2L(IEnumerable<ModuleColumnBase> modules)
        {
            var allModules = modules.ToList();
            var heads = allModules.Where(IsHead).ToList();
            foreach (var head in heads)
            {
                var moduleSegment = allModules
                    .SkipWhile(m => m != head)
                    .TakeWhile(m => m == head || !heads.Contains(m))
                    .ToList();
                var end = moduleSegment.LastOrDefault(DoesShowInfeed2L);
                if (end == null)
                {
                    continue;
                }
                var connectedModules = moduleSegment.Until(m => m == end).Where(DoesShowInfeed2L).ToList();
                if (!connectedModules.Any())
                    continue;
                yield return connectedModules;
            }
        }

        /// <summary>
        /// The interface must be on a Dc24Volt network and its Dc24VoltInterfaceType property must
        /// equal the given text; a missing or non-string property gives false.
        /// </summary>
        private static bool HasDc24VoltType(NetworkInterface networkInterface, string dc24VoltType)
        {
            if (networkInterface.NetworkType != "Dc24Volt")
            {
                return false;
            }
            return networkInterface.GetProperty("Dc24VoltInterfaceType") as string == dc24VoltType;
        }

        /// <summary>
        /// The test is strictly greater, so a current of exactly 40 A is still Ok.
        /// </summary>
        private static ErrorStateViewModel WarnOver40Ampere(double current)
        {
            if (current > 40d)
            {
                return new ErrorStateViewModel("Warning", TextIdOver40Ampere);
            }
            return new ErrorStateViewModel("Ok", null);
        }
    }
}
