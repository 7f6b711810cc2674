/*
 * Error rule that reports an OtherDevice acting as IO controller for some device when
 * IoControllerHelper.CanBeIoController rejects it. GetDevices gathers the device, network and
 * interface facts for this rule, widens them to every device on the networks involved, and records
 * the resolved facts in a list. CheckIoController pairs each device with its current IO
 * controller, then matches rejected OtherDevices against those controllers. The first match adds
 * one violation, retracts the recorded facts and ends the check. Then() requires a global solution
 * graph and inserts the passed fact whether or not a violation was found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Networks.IoController
{
    public class OtherDeviceCanBeIoControllerRule : BaseRule
    {
        public OtherDeviceCanBeIoControllerRule()
        {
            RuleType = "Error";
        }

        private void CheckIoController(ISolutionGraph solutionGraph)
        {
            var factsCollector = new List<Identifiable>();
            // GetDevices fills factsCollector as a side effect; CheckIoController later retracts
            // those facts.
            var devices = GetDevices(solutionGraph, factsCollector).ToList();

            // Get all connected IO-Devices (e.g. S71200 for S71500)
            var connectedIoDevices = devices.Select(device =>
                new Tuple<Device, Device>(
                    IoControllerHelper.GetCurrentIoController(solutionGraph, ProductService, device),
                    device)).ToList();

            // Tuple equality compares both items, so only identical (controller, device) pairs
            // collapse; pairs whose device has no controller are dropped.
            connectedIoDevices = connectedIoDevices.Distinct().Where(tuple => tuple.Item1 != null).ToList();

            // Check all potential IO-Controller (only OtherDevices) to match them with the connected IO-Devices
            foreach (var otherDevice in devices.Where(x => x.DeviceTypeId == "OtherDevice").ToList()
                .Where(otherDevice => !IoControllerHelper.CanBeIoController(solutionGraph, ProductService, otherDevice)))
            {
                foreach (var tuple in connectedIoDevices)
                {
                    // Only pairs in which this OtherDevice is the controller count; for example,
                    // an OtherDevice controlling device D yields the pair (OtherDevice, D).
                    if (otherDevice != tuple.Item1) continue;

                    // The violation carries the names of the controller and its IO device, not the
                    // objects themselves.
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = otherDevice,
                        Rule = this,
                        InvolvedObjects = new object[]
                        {
                            otherDevice.Name, tuple.Item2.Name
                        }
                    });

                    // Only the facts resolved directly are retracted; devices found through
                    // networks were never facts of this rule.
                    foreach (var fact in factsCollector)
                    {
                        FactLocator.Retract(fact);
                    }

                    // Only the first match is reported, even if other rejected controllers exist.
                    return;
                }
            }
        }

        private IEnumerable<Device> GetDevices(ISolutionGraph solutionGraph, List<Identifiable> factsCollector)
        {
            // Get known networkInterface related facts
            var devices = FactLocator.Resolve<Device>(this).Distinct().ToList();
            // Networks and interfaces are resolved so that devices not named as facts themselves
            // can still be reached through them.
            var networks = FactLocator.Resolve<Network>(this).Distinct().ToList();
            var networkInterfaces = FactLocator.Resolve<NetworkInterface>(this).Distinct().ToList();

            factsCollector.AddRange(devices);
            factsCollector.AddRange(networks);
            factsCollector.AddRange(networkInterfaces);

            // Get the networks of these networkInterfaces
            networks.AddRange(networkInterfaces.Select(ni => NetworkHelper.GetNetwork(solutionGraph, ni)));
            // Interfaces without a network give null, which is removed here; Distinct removes
            // networks reached twice.
            networks = networks.Where(network => network != null).Distinct().ToList();

            // Get all devices of these networks
            devices.AddRange(networks.SelectMany(network => NetworkHelper.GetConnectedDevices(solutionGraph, network)));
            
            // Example: a device fact A and an interface fact on network N connecting A and B give
            // the list A, B, with the duplicate A removed.
            devices = devices.Where(device => device != null).Distinct().ToList();
            return devices;
        }

        public override void Then()
        {
            base.Then();

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            if (solutionGraph == null)
            {
                throw new RuleException(this, "missing solution graph");
            }

            CheckIoController(solutionGraph);
            // Inserted even after a violation, so rules waiting on this fact still run.
            FactLocator.Insert(new RulePassedFact<OtherDeviceCanBeIoControllerRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            // No conditions beyond the base ones.
            return true;
        }
    }
}
