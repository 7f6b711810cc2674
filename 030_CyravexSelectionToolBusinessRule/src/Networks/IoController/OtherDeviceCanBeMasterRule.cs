/*
 * Error rule that reports a network interface of an OtherDevice that runs in its network type's
 * master mode even though its CanBeMaster key value is false. GetOtherDeviceNetworkInterfaces
 * resolves this rule's interface facts, records them in _facts and keeps those on OtherDevices.
 * CheckMaster keeps only interfaces in master mode, adds a violation for the first disallowed one,
 * retracts the recorded facts and stops. Then() requires a global solution graph and inserts the
 * passed fact afterwards whatever the outcome.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.SelectionTool.Business.Rules.Networks.IoController
{
    public class OtherDeviceCanBeMasterRule : BaseRule
    {
        /// <summary>
        /// Filled by GetOtherDeviceNetworkInterfaces and retracted by CheckMaster, so the lookup
        /// must run before any retraction.
        /// </summary>
        private readonly List<Identifiable> _facts = new List<Identifiable>();

        public OtherDeviceCanBeMasterRule()
        {
            RuleType = "Error";
        }

        private void CheckMaster(ISolutionGraph solutionGraph)
        {
            foreach (var otherDeviceNetworkInterface in GetOtherDeviceNetworkInterfaces(solutionGraph).Where(IsMaster))
            {
                // Only a value equal to false raises the violation.
                if (otherDeviceNetworkInterface.GetKeyValueAsBool("CanBeMaster") == false)
                {
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = otherDeviceNetworkInterface,
                        Rule = this,
                        InvolvedObjects = new object[] { }
                    });
                    // Retracts every resolved interface fact, including those on devices other
                    // than OtherDevice.
                    foreach (var fact in _facts)
                    {
                        FactLocator.Retract(fact);
                    }

                    return;
                }
            }
        }

        private static bool IsMaster(NetworkInterface networkInterface)
        {
            var defaultRunningMode =
                RunningModes.GetMaster(networkInterface.NetworkType);

            // A network type with no master mode gives null, so its interfaces never count as
            // master.
            return defaultRunningMode == null ? false : networkInterface.RunningMode == defaultRunningMode;
        }

        private IEnumerable<NetworkInterface> GetOtherDeviceNetworkInterfaces(ISolutionGraph solutionGraph)
        {
            var networkInterfaces = FactLocator.Resolve<NetworkInterface>(this).Distinct().ToList();
            // ToList runs here eagerly, so _facts is filled before the filtered sequence is
            // enumerated.
            _facts.AddRange(networkInterfaces);

            return networkInterfaces.Where(ni => IsOtherDeviceNetworkInterface(solutionGraph, ni));
        }

        private static bool IsOtherDeviceNetworkInterface(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            var device = NetworkHelper.GetDeviceForNetworkInterface(solutionGraph, networkInterface);
            // Interfaces with no owning device are treated as not belonging to an OtherDevice.
            return device != null && device.DeviceTypeId == "OtherDevice";
        }

        public override void Then()
        {
            base.Then();

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            if (solutionGraph == null)
            {               
                throw new RuleException(this, "missing solution graph");
            }

            CheckMaster(solutionGraph);
            // Inserted even when a violation was recorded.
            FactLocator.Insert(new RulePassedFact<OtherDeviceCanBeMasterRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            return true;
        }
    }
}
