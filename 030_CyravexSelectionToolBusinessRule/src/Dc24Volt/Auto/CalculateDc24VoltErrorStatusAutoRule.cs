/*
 * Works out warning and error states for 24 V DC devices and networks, and writes them onto each
 * object only when they differ from what is stored. When waits for the redundancy-module rule. It
 * records every resolved Network as a constraint and, if there is any work, starts device
 * iteration, which feeds device graphs back through OnDeviceSelected. Then handles device graphs
 * first: each device is checked as a power supply or as a consumer, then each of its Dc24Volt
 * networks and every device on them. Networks left over from When are handled after that. Shared
 * devices and networks lists make sure each object is evaluated at most once per run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Dc24Volt.Auto
{
    public class CalculateDc24VoltErrorStatusAutoRule : BaseDeviceAutoRule
    {
        /// <summary>
        /// Message keys that go into the error-state tuples, each paired with a severity of
        /// "Warning" or "Error". The ChooseConcretePowerSupply and ChooseLargerPowerSupply keys are
        /// written inline instead.
        /// </summary>
        private const string PowerSupplyNotConnectedWithDevice      = "NetworkViewer.Dc24Volt.PowerSupplyNotConnectedWithDevice";
        private const string DeviceNotConnectedWithPowerSupply      = "NetworkViewer.Dc24Volt.DeviceNotConnectedWithPowerSupply";
        private const string ConsumptionNotDefined                  = "NetworkViewer.Dc24Volt.ConsumptionNotDefined";
        private const string ConsumptionNotDefinedInNetwork         = "NetworkViewer.Dc24Volt.ConsumptionNotDefinedInNetwork";
        private const string NetworkNotConnectedWithPowerSupply     = "NetworkViewer.Dc24Volt.NetworkNotConnectedWithPowerSupply";
        private const string NetworkNotConnectedWithDevice          = "NetworkViewer.Dc24Volt.NetworkNotConnectedWithDevice";

        /// <summary>
        /// The getter runs on every access, so each use resolves the service again through
        /// CalculationServiceLocator for the current ProductService.
        /// </summary>
        private IDc24VoltCalculationService CalculationService =>
            CalculationServiceLocator
               .GetDc24VoltCalculationService(ProductService);

        /// <summary>
        /// Returns true only when the stored error state of the consumer was changed. Callers use
        /// this to decide whether the device subgraph must be replaced.
        /// </summary>
        private bool CalculateConsumerErrorStatus(Device device)
        {
            var errorStates = new List<Tuple<string, string>>();

            // This flag starts true when every Dc24Volt interface has a logical connection, which
            // includes the case of no interfaces at all. Below, it also turns false for any
            // network that has no supplying power supply.
            var allInterfacesLogicalConnected = device.GetNetworkInterfaces(SolutionGraph, "Dc24Volt")
                                                     .All(ni => NetworkHelper.GetLogicalConnection(SolutionGraph, ni) != null);
            foreach (var network in device.GetNetworks(SolutionGraph, new[] { "Dc24Volt" }))
            {
                var powerSupplyDevice = Dc24VoltNetworkInterfaceHelper.GetSupplyingPowerSupplyDevice(ProductService, SolutionGraph, network);
                allInterfacesLogicalConnected = allInterfacesLogicalConnected && powerSupplyDevice != null;
                // A network without a supply adds no per-network entry here. It is reported only
                // once, through the DeviceNotConnectedWithPowerSupply warning after the loop.
                // Entries are added per network, so two networks fed by unspecified supplies add
                // the same warning twice.
                if (powerSupplyDevice == null)
                    continue;

                if (Dc24VoltNetworkHelper.IsUnspecifiedPowerSupply(powerSupplyDevice))
                {
                    errorStates.Add(Tuple.Create("Warning", "NetworkViewer.Dc24Volt.ChooseConcretePowerSupply"));
                }

                if (!Dc24VoltNetworkHelper.IsPowerSupplySufficient(CalculationService, SolutionGraph, powerSupplyDevice, network))
                {
                    errorStates.Add(Tuple.Create("Error", "NetworkViewer.Dc24Volt.ChooseLargerPowerSupply"));
                }
            }

            if (!allInterfacesLogicalConnected)
            {
                errorStates.Add(Tuple.Create("Warning", DeviceNotConnectedWithPowerSupply));
            }

            // Consumption data is checked even when the device has no networks.
            if (!CalculationService.IsDataValid(device))
            {
                errorStates.Add(Tuple.Create("Error", ConsumptionNotDefined));
            }

            // Comparing before writing leaves the object untouched when the states are the same,
            // so an unchanged device is not reported as changed.
            var errorStateChanged = Dc24VoltNetworkHelper.IsErrorStatusChanged(device, errorStates);
            if (errorStateChanged)
            {
                Dc24VoltNetworkHelper.SetErrorProperties(device, errorStates);
            }

            return errorStateChanged;
        }

        /// <summary>
        /// Redundancy networks return before any state is computed, so their stored error
        /// properties are left exactly as they were. Unlike the device methods, this one reports no
        /// change flag.
        /// </summary>
        private void CalculateDc24VoltNetworkErrorStatus(IProductService productService, Network network)
        {
            if (Dc24VoltNetworkHelper.IsRedundancyNetwork(SolutionGraph, productService, network))
            {
                return;
            }

            var errorStates = new List<Tuple<string, string>>();
            var powerSupplyDevice = Dc24VoltNetworkInterfaceHelper.GetSupplyingPowerSupplyDevice(productService, SolutionGraph, network);
            if (powerSupplyDevice == null)
            {
                errorStates.Add(Tuple.Create("Warning", NetworkNotConnectedWithPowerSupply));
            }
            else
            {
                var networkCurrentSufficient = Dc24VoltNetworkHelper.IsPowerSupplySufficient(CalculationService, SolutionGraph, powerSupplyDevice, network);
                // On a network an unspecified supply is only a "Warning". The power supply itself
                // records the same key as an "Error".
                if (Dc24VoltNetworkHelper.IsUnspecifiedPowerSupply(powerSupplyDevice))
                {
                    errorStates.Add(Tuple.Create("Warning", "NetworkViewer.Dc24Volt.ChooseConcretePowerSupply"));
                }

                if (!networkCurrentSufficient)
                {
                    errorStates.Add(Tuple.Create("Error", "NetworkViewer.Dc24Volt.ChooseLargerPowerSupply"));
                }
            }

            // Power supplies on the network are left out, so a network that links only supplies
            // counts as having no connected device.
            var connectedDevices = NetworkHelper.GetConnectedDevices(SolutionGraph, network)
                                                .Where(d => !Dc24VoltNetworkHelper.IsPowerSupply(d))
                                                .ToList();
            if (!connectedDevices.Any())
            {
                errorStates.Add(Tuple.Create("Warning", NetworkNotConnectedWithDevice));
            }

            if (connectedDevices.Any(d => !CalculationService.IsDataValid(d)))
            {
                errorStates.Add(Tuple.Create("Error", ConsumptionNotDefinedInNetwork));
            }

            var errorStateChanged = Dc24VoltNetworkHelper.IsErrorStatusChanged(network, errorStates);
            if (errorStateChanged)
            {
                Dc24VoltNetworkHelper.SetErrorProperties(network, errorStates);
            }
        }

        /// <summary>
        /// Sends the device to the power-supply check or the consumer check. It passes on their
        /// "state changed" result.
        /// </summary>
        private bool CalculateDc24VoltObjectErrorStatus(Device device)
        {
            if (!IsPowerSupply(device))
                return CalculateConsumerErrorStatus(device);
            return CalculateDc24VoltPowerSupplyErrorStatus(device);
        }

        /// <summary>
        /// The device counts as a power supply if any of its interfaces, of any network type,
        /// supplies power according to the calculation service. Only if none does is the general
        /// helper test applied.
        /// </summary>
        private bool IsPowerSupply(Device device)
        {
            var hasPsExpansionInterface = device.GetNetworkInterfaces(SolutionGraph)
                .Any(n => CalculationService.IsPowerSupplyingInterface(SolutionGraph, n));
            if (hasPsExpansionInterface)
                return true;

            return Dc24VoltNetworkHelper.IsPowerSupply(device);
        }
        /// <summary>
        /// Splits the Dc24Volt interfaces of the supply into power-supplying (expansion) interfaces
        /// and all others, then looks up the network of each. Null networks are dropped only from
        /// the non-expansion list. Returns true when the stored state changed.
        /// </summary>
        private bool CalculateDc24VoltPowerSupplyErrorStatus(Device powerSupply)
        {
            var errorStates = new List<Tuple<string, string>>();

            var unspecifiedPowerSupply = Dc24VoltNetworkHelper.IsUnspecifiedPowerSupply(powerSupply);
            if (unspecifiedPowerSupply)
            {
                errorStates.Add(Tuple.Create("Error", "NetworkViewer.Dc24Volt.ChooseConcretePowerSupply"));
            }

            var interfaces                  = powerSupply.GetNetworkInterfaces(SolutionGraph, "Dc24Volt").ToList();
            var psExpansionInterfaces       = interfaces.Where(ni => Dc24VoltNetworkInterfaceHelper.IsPowerSupplyingInterface(ProductService, SolutionGraph, ni));
            var interfacesWithoutPsExtension = interfaces.Where(ni => !Dc24VoltNetworkInterfaceHelper.IsPowerSupplyingInterface(ProductService, SolutionGraph, ni));
            var networkOfPsExpandingNetworks = psExpansionInterfaces.Select(i => NetworkHelper.GetNetwork(SolutionGraph, i)).ToList();
            var networksOfNonExpandsInterfaces = interfacesWithoutPsExtension.Select(i => NetworkHelper.GetNetwork(SolutionGraph, i))
                                                                             .Where(nw => nw != null)
                                                                             .ToList();

            // All is true on an empty sequence. So a supply with no expansion interfaces always
            // gets this warning. So does one whose expansion networks are all unconnected or
            // contain only supplying interfaces. For example, one expansion network holding a
            // supplying interface and a consumer interface makes this false.
            var allNonPsPsInterfacesNotConnected = networkOfPsExpandingNetworks.All(network => network == null || AllInterfacesInNetworkAreSupplying(network));
            if (allNonPsPsInterfacesNotConnected)
            {
                errorStates.Add(Tuple.Create("Warning", PowerSupplyNotConnectedWithDevice));
            }

            // True if any non-expansion network has no supplying power supply found for it.
            var noPsExpandsNetworkConnectedToPowerSupply = networksOfNonExpandsInterfaces
                                                          .Any(n => n == null || Dc24VoltNetworkInterfaceHelper.GetSupplyingPowerSupplyDevice(ProductService, SolutionGraph, n) == null);
            // Also true if any consumer module reached from this supply has a direct 24 V DC
            // interface that neither supplies power nor is connected.
            var interfacesToSupplyNotConnected           = Dc24VoltNetworkHelper.FindConsumers(SolutionGraph, powerSupply).OfType<Module>()
                                                                                .Any(module => module.GetNetworkInterfacesDirect(SolutionGraph)
                                                                                              .Any(i => IsDc24VoltNetworkInterface(i)
                                                                                              && !Dc24VoltNetworkInterfaceHelper.IsPowerSupplyingInterface(ProductService, SolutionGraph, i)
                                                                                              && !NetworkHelper.IsConnected(SolutionGraph, i)));
            var powerSupplyNotConnectedToPowerSupply     = noPsExpandsNetworkConnectedToPowerSupply || interfacesToSupplyNotConnected;
            if (powerSupplyNotConnectedToPowerSupply)
            {
                errorStates.Add(Tuple.Create("Warning", NetworkNotConnectedWithPowerSupply));
            }

            // Load and consumption checks run only for a concrete supply. An unspecified one
            // already carries the ChooseConcretePowerSupply error.
            if (!unspecifiedPowerSupply)
            {
                // Sufficiency is judged against all non-expansion networks of this supply
                // together, not one network at a time.
                if (!Dc24VoltNetworkHelper.IsPowerSupplySufficient(CalculationService,
                                                                   SolutionGraph,
                                                                   powerSupply,
                                                                   networksOfNonExpandsInterfaces.Where(n => n != null).ToArray()))
                {
                    errorStates.Add(Tuple.Create("Error", "NetworkViewer.Dc24Volt.ChooseLargerPowerSupply"));
                }

                // Collects the non-supply devices on all those networks and flags the supply when
                // any of them lacks valid consumption data.
                if (networksOfNonExpandsInterfaces.Where(n => n != null)
                                                 .SelectMany(network => NetworkHelper.GetConnectedDevices(SolutionGraph, network))
                                                 .Where(d => !Dc24VoltNetworkHelper.IsPowerSupply(d))
                                                 .Any(d => !CalculationService.IsDataValid(d)))
                {
                    errorStates.Add(Tuple.Create("Error", ConsumptionNotDefinedInNetwork));
                }
            }

            var errorStatesChanged = Dc24VoltNetworkHelper.IsErrorStatusChanged(powerSupply, errorStates);
            if (errorStatesChanged)
            {
                Dc24VoltNetworkHelper.SetErrorProperties(powerSupply, errorStates);
            }

            return errorStatesChanged;
        }

        /// <summary>
        /// Returns true for a network with no interfaces, since All is true on an empty sequence.
        /// </summary>
        private bool AllInterfacesInNetworkAreSupplying(Network network)
        {
            return NetworkHelper.GetNetworkInterfaces(SolutionGraph, network)
                  .All(i => Dc24VoltNetworkInterfaceHelper.IsPowerSupplyingInterface(ProductService, SolutionGraph, i));
        }

        /// <summary>
        /// Uses the NetworkTypes.Dc24VoltTypes set instead of the "Dc24Volt" string filter used by
        /// the other lookups.
        /// </summary>
        private static bool IsDc24VoltNetworkInterface(NetworkInterface networkInterface)
        {
            return NetworkTypes.Dc24VoltTypes.Contains(networkInterface.NetworkType);
        }

        /// <summary>
        /// Each reported device graph is stored as a constraint, so Then can read it back through
        /// GetWhenResultObjects&lt;ISolutionGraph&gt;.
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        public override void Then()
        {
            base.Then();

            // Dedup lists shared by both loops below. A device or network reached through several
            // graphs or networks is evaluated only once.
            var devices  = new List<Device>();
            var networks = new List<Network>();

            foreach (var rootDevice in GetWhenResultObjects<ISolutionGraph>())
            {
                // Graphs that do not resolve to a device are skipped.
                var device = GetDevice(rootDevice);
                if (device == null)
                    continue;

                if (devices.Contains(device))
                    continue;

                devices.Add(device);
                // Only a root device whose state changed has its subgraph replaced. The result for
                // connected devices further down is not used.
                if (CalculateDc24VoltObjectErrorStatus(device))
                {
                    RuleHelper.ReplaceDeviceSubGraph(rootDevice, device, this, SolutionGraph, FactLocator);
                }

                foreach (var network in device.GetNetworks(SolutionGraph, new[] { "Dc24Volt" }))
                {
                    if (networks.Contains(network))
                        continue;

                    networks.Add(network);
                    CalculateDc24VoltNetworkErrorStatus(ProductService, network);

                    foreach (var connectedDevice in NetworkHelper.GetConnectedDevices(SolutionGraph, network))
                    {
                        if (connectedDevice == null)
                            continue;

                        if (devices.Contains(connectedDevice))
                            continue;

                        devices.Add(connectedDevice);

                        CalculateDc24VoltObjectErrorStatus(connectedDevice);
                    }
                }
            }


            // Networks resolved in When that were not reached through a device are evaluated here.
            // Their connected devices are still visited, but the devices list skips any already
            // handled.
            foreach (var network in GetWhenResultObjects<Network>())
            {
                if (!networks.Contains(network))
                {
                    CalculateDc24VoltNetworkErrorStatus(ProductService, network);
                    networks.Add(network);
                }

                foreach (var connectedDevice in NetworkHelper.GetConnectedDevices(SolutionGraph, network))
                {
                    if (connectedDevice == null)
                        continue;

                    if (devices.Contains(connectedDevice))
                        continue;

                    devices.Add(connectedDevice);

                    CalculateDc24VoltObjectErrorStatus(connectedDevice);
                }
            }

            // AllAutoRulesCompletedRule waits for this mark.
            this.MarkAsDone<CalculateDc24VoltErrorStatusAutoRule>();
        }

        public override bool When()
        {
            // The rule waits until ChangeRedundancyModuleAutoRule is done. After that it returns
            // true whatever base.When reports.
            if (!this.IsDone<ChangeRedundancyModuleAutoRule>())
                return false;

            base.When();
            var networks = FactLocator.Resolve<Network>(this).ToList();
            foreach (var network in networks)
            {
                WhenResults.Add(new RuleConstraint(network, this));
            }

            var deviceGraphs = GetWhenResultObjects<IEnumerable<ISolutionGraph>>().FirstOrDefault();
            // Device iteration starts only when there is at least one network or a non-empty
            // device graph collection. The predicate accepts every device.
            if (networks.Any() || (deviceGraphs != null && deviceGraphs.Any()))
            {
                IterateDevices(d => true);
            }

            return true;
        }
    }
}
