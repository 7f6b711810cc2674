/*
 * Supports a power-supply selection assistant for a 24 V DC network. It reads current consumption
 * from the solution graph and the calculation service, and narrows the power-supply device types
 * to those that can carry the required current for the chosen input voltage type. Setting
 * SelectedPsuProductLine, or calling UpdateOptions, recomputes AvailablePsusBySelectedProductLine,
 * and a reentrancy flag stops that recompute from triggering itself when it resets the selection.
 * Other methods query the graph for devices, modules, articles and network interfaces of type
 * "Dc24Volt", and wrap consumption values in CurrentConsumptionInfo with a validity flag that is
 * false for NaN.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Dc24Volt;
using Cyravex.Collections.Generic;
using Cyravex.ServiceLocation;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core
{
    public class PsuAssistantHelper : IPsuAssistantHelper
    {
        private readonly IDc24VoltCalculationService _dc24VoltCalculationService;
        /// <summary>
        /// Graph used by the device-bound methods; several public overloads take their own graph
        /// argument and ignore this one.
        /// </summary>
        private readonly ISolutionGraph _solutionGraph;

        /// <summary>
        /// Observable so bound views see changes, but its contents are replaced only when the
        /// computed list differs.
        /// </summary>
        public ObservableCollection<string> AvailablePsusBySelectedProductLine { get; } = new ObservableCollection<string>();

        private string _selectedPsuProductLine;

        /// <summary>
        /// True only while UpdateDeviceTypes runs, so a nested UpdateOptions call from the setter
        /// returns at once.
        /// </summary>
        private bool _updating;

        public PsuAssistantHelper(IDc24VoltCalculationService iDc24VoltCalculationService, ISolutionGraph solutionGraph, IProductService productService, Device device)
        {
            _dc24VoltCalculationService = iDc24VoltCalculationService;
            // The power-supply catalogue is loaded once here, and every later update filters this
            // fixed list.
            PowerSupplyData = Dc24VoltUpdatePsPropertiesHelper.GetAllConcretePowerSupplyData(productService).ToList();
            _solutionGraph = solutionGraph;
            Device = device;
        }

        /// <summary>
        /// The device whose network sets the current that candidate power supplies must deliver.
        /// </summary>
        private Device Device { get; }

        public CurrentConsumptionInfo GetCurrentConsumption(Device device)
        {
            return Dc24VoltNetworkHelper.GetCurrentConsumptionForDevice(_solutionGraph, device, true);
        }

        /// <summary>
        /// LoadCurrentReserve and ConcurrencyFactor are read on every call, so they need setting
        /// before an update.
        /// </summary>
        private double GetRequiredOutputCurrent()
        {
            var consumptionInfo = Dc24VoltUpdatePsPropertiesHelper.GetRequiredCurrentsFromNetwork(_dc24VoltCalculationService, _solutionGraph, Device);
            // Takes the larger of nominal and maximum consumption, e.g. 3.0 and 4.5 give 4.5. If
            // either value is NaN, Math.Max returns NaN.
            var maxCurrent = Math.Max(consumptionInfo.CurrentConsumption, consumptionInfo.CurrentConsumptionMax);
            return Dc24VoltUpdatePsPropertiesHelper.GetRequiredCurrent(LoadCurrentReserve, maxCurrent, ConcurrencyFactor);
        }

        private bool HasD24VInterface(ISolutionGraph solutionGraph, Article article)
        {
            return article.GetNetworkInterfacesDirect(solutionGraph).Any(item => item.NetworkType == "Dc24Volt");
        }

        private void UpdateDeviceTypes()
        {
            var requiredOutputCurrent = GetRequiredOutputCurrent();

            // Distinct is needed because several power-supply entries can share one device type,
            // and only types are offered.
            var availablePsusBySelectedProductLine = Dc24VoltUpdatePsPropertiesHelper
                .GetSufficientPowerSuppliesWithInputVoltageType(PowerSupplyData, requiredOutputCurrent, SelectedInputVoltageType)
                .Select(powerSupplyData => powerSupplyData.DeviceType)
                .Distinct()
                .ToList();

            // Captured before the list is cleared, so the selection can be kept if its type is
            // still offered.
            var oldValue = SelectedPsuProductLine;

            if (AvailablePsusBySelectedProductLine.SequenceEqual(availablePsusBySelectedProductLine))
            {
                return; // Neu setzen würde zu doppel update führen
            }

            AvailablePsusBySelectedProductLine.Clear();
            AvailablePsusBySelectedProductLine.AddRange(availablePsusBySelectedProductLine);

            // This assignment re-enters the setter, but UpdateOptions returns at once because
            // _updating is still true. A type no longer offered clears the selection to null.
            SelectedPsuProductLine = AvailablePsusBySelectedProductLine.Contains(oldValue) ? oldValue : null;
        }

        /// <summary>
        /// True only for a non-empty article number that the calculation service treats as a DC 24
        /// V power supply and that belongs to the device type named below.
        /// </summary>
        public bool IsPsu8600(string articleNumber, IProductService productService)
        {
            if (string.IsNullOrEmpty(articleNumber))
            {
                return false;
            }

            if (!_dc24VoltCalculationService.IsDc24VPowerSupply(articleNumber))
            {
                return false;
            }

            return productService.IsMemberOfDeviceType(articleNumber, "SitopPsu8600");
        }

        public int ConcurrencyFactor { get; set; }

        public List<PowerSupplyData> PowerSupplyData { get; }

        public double LoadCurrentReserve { get; set; }

        public string SelectedInputVoltageType { get; set; }

        public string SelectedPsuProductLine
        {
            get => _selectedPsuProductLine;
            set
            {
                // Assigning the current value again, including null over null, triggers no
                // recompute.
                if (_selectedPsuProductLine == value)
                {
                    return;
                }

                _selectedPsuProductLine = value;
                UpdateOptions();
            }
        }

        /// <summary>
        /// This is the public entry point for a recompute after LoadCurrentReserve,
        /// ConcurrencyFactor or SelectedInputVoltageType change.
        /// </summary>
        public void UpdateOptions()
        {
            if (_updating)
            {
                return;
            }

            _updating = true;

            UpdateDeviceTypes();

            _updating = false;
        }

        public CurrentConsumptionInfo GetCurrentConsumption(ISolutionGraph solutionGraph, Device device)
        {
            var currentConsumption = _dc24VoltCalculationService.GetCurrentConsumption(solutionGraph, device);
            var currentConsumptionMax = _dc24VoltCalculationService.GetCurrentConsumptionMax(solutionGraph, device);

            // Each value is passed through even when it is NaN, with its validity flag set to
            // false.
            return new CurrentConsumptionInfo(currentConsumption, !double.IsNaN(currentConsumption), currentConsumptionMax, !double.IsNaN(currentConsumptionMax));
        }

        public IEnumerable<Device> GetDevicesFromSolution(ISolutionGraph solutionGraph, IProductService productService)
        {
            // Filtering is deferred, so compatibility is checked each time the result is
            // enumerated.
            return solutionGraph.Nodes.OfType<Device>().Where(d => IsDc24VNetworkCompatible(d, solutionGraph, productService));
        }

        private bool IsDc24VNetworkCompatible(Device device, ISolutionGraph solutionGraph, IProductService productService)
        {
            return SolutionProductHelper.GetNetworkCompatibleArticles(solutionGraph, device, productService, new[] { "Dc24Volt" }).Any();
        }

        public CurrentConsumptionInfo GetCurrentConsumption(ISolutionGraph solutionGraph, Article article)
        {
            // Only the article's first "Dc24Volt" interface is measured. An article without one
            // falls back to the article-level helper.
            var networkInterface = NetworkHelper.GetNetworkInterfaces(solutionGraph, article, new[] { "Dc24Volt" }).FirstOrDefault();
            if (null == networkInterface)
            {
                return Dc24VoltNetworkHelper.GetCurrentConsumptionForArticle(solutionGraph, article, true);
            }

            var currentConsumption = _dc24VoltCalculationService.GetCurrentConsumption(solutionGraph, networkInterface);
            var currentConsumptionMax = _dc24VoltCalculationService.GetCurrentConsumptionMax(solutionGraph, networkInterface);

            return new CurrentConsumptionInfo(currentConsumption, !double.IsNaN(currentConsumption), currentConsumptionMax, !double.IsNaN(currentConsumptionMax));
        }

        public CurrentConsumptionInfo GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            var currentConsumption = _dc24VoltCalculationService.GetCurrentConsumption(solutionGraph, networkInterface);
            var currentConsumptionMax = _dc24VoltCalculationService.GetCurrentConsumptionMax(solutionGraph, networkInterface);

            return new CurrentConsumptionInfo(currentConsumption, !double.IsNaN(currentConsumption), currentConsumptionMax, !double.IsNaN(currentConsumptionMax));
        }

        /// <summary>
        /// Returns module ids paired with their rack slot position, sorted by ascending slot.
        /// </summary>
        public IEnumerable<KeyValuePair<int, string>> GetModulesInDevice(Device device)
        {
            var modules = device.GetArticlesAllWithOrderOnly<Module>(_solutionGraph);

            var moduleSlotInformation = new Dictionary<int, string>();
            foreach (var module in modules)
            {
                var slot = module.GetSlotsIncoming(_solutionGraph).FirstOrDefault();
                if (null == slot)
                {
                    // Every plugged module must have an incoming slot. One that has none aborts
                    // the whole query.
                    throw new SolutionGraphException("Plugged Module does not have a Slot.");
                }

                moduleSlotInformation.Add(new KeyValuePair<int, string>(slot.SlotPositionInRack, module.Id));
            }

            return moduleSlotInformation.OrderBy(kvp => kvp.Key).ToList();
        }

        public IEnumerable<Device> GetDc24VDevices(ISolutionGraph solutionGraph)
        {
            if (null == solutionGraph)
            {
                return Enumerable.Empty<Device>();
            }

            // A null graph yields an empty sequence. Otherwise only devices whose 24 V properties
            // mark them as placed are returned.
            return solutionGraph.GetIdentifiables<Device>().Where(device => device.Dc24VoltProperties.IsPlaced);
        }

        public IEnumerable<NetworkInterface> GetDc24VNetworkInterfaces(ISolutionGraph solutionGraph, Article article)
        {
            // Unlike HasD24VInterface, this uses GetNetworkInterfaces rather than
            // GetNetworkInterfacesDirect.
            return article.GetNetworkInterfaces(solutionGraph)
                  .Where(ni => ni.NetworkType == "Dc24Volt");
        }

        public IEnumerable<Article> GetArticlesInDevice(Device device)
        {
            // Keeps only child articles that have a direct "Dc24Volt" interface.
            return _solutionGraph.GetChildren<Article>(device).Where(a => HasD24VInterface(_solutionGraph, a));
        }

        public IEnumerable<Device> GetDevices(IEnumerable<NetworkInterface> networkInterfaces)
        {
            // As an iterator, this resolves the graph from the service locator when enumeration
            // starts, not the graph given to the constructor.
            var graph = ServiceLocator.Current.GetInstance<ISolutionGraph>();

            foreach (var ni in networkInterfaces)
            {
                var device = graph.GetParent<Device>(ni);
                yield return device;
            }
        }

        public IEnumerable<Device> GetConnectedConsumers(Device powerSupply)
        {
            if (powerSupply == null)
            {
                // A null power supply yields null rather than an empty sequence, so callers must
                // check for it.
                return null;
            }

            // Collects the devices on every network attached to the supply and drops other power
            // supplies. With no Distinct, a device on several such networks appears once per
            // network.
            return Dc24VoltNetworkHelper.GetNetworkConnectedToDevice(powerSupply, _solutionGraph)
                                        .SelectMany(network => NetworkHelper.GetConnectedDevices(_solutionGraph, network))
                                        .Where(device => !Dc24VoltNetworkHelper.IsPowerSupply(device));
        }
    }
}
