/*
 * Error rule for a Profibus network that reports a failsafe slave device when the network's master
 * device is not failsafe. When takes the network bound to this rule and finds the first slave
 * interface whose parent device has a truthy Failsafe property, then the first master interface.
 * It matches only if the master's device lacks that property, and records the network and the
 * slave device. Then reports these as a violation naming the device and retracts the network.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Networks.Profibus
{
    public class DpMasterNotFailsafeRule : ProfibusBaseRule
    {
        public DpMasterNotFailsafeRule()
        {
            RuleType = "Error";
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            var solutionGraph = this.FactLocator.ResolveGlobal<ISolutionGraph>();

            if (null == solutionGraph)
            {
                // A missing solution graph raises an error instead of quietly not matching.
                throw new RuleException(this, "missing solution graph");
            }

            var network = this.FactLocator.Resolve<Cyravex.Business.SelectionTool.Model.Network.Network>(this).FirstOrDefault();
            if (null == network)
            {
                return false;
            }

            var connectedInterfaces = NetworkHelper.GetConnectedNetworkInterfaces(solutionGraph, network).ToList();

            if (!connectedInterfaces.Any())
            {
                return false;
            }

            // Only the first failsafe slave is examined; a network with no such slave never
            // matches.
            var slaveInterface = connectedInterfaces.FirstOrDefault(p => "Slave" == p.RunningMode && solutionGraph.GetParent<Device>(p)["Failsafe"].IsTruthy());

            if (null == slaveInterface)
            {
                return false;
            }

            var masterInterface = connectedInterfaces.FirstOrDefault(p => "Master" == p.RunningMode);

            if (null == masterInterface)
            {
                return false;
            }

            // A failsafe master satisfies the rule, so no violation is raised.
            if (solutionGraph.GetParent<Device>(masterInterface)["Failsafe"].IsTruthy())
            {
                return false;
            }

            var device = solutionGraph.GetParent<Device>(slaveInterface);

            if (null == device)
            {
                throw new RuleException(this, "no device found");
            }

            // Both objects are stored because Then reads the network and the device back by type.
            this.WhenResults.Add(new RuleConstraint(network, this));
            this.WhenResults.Add(new RuleConstraint(device, this));

            return true;
        }

        public override void Then()
        {
            base.Then();

            var network = this.GetWhenResultObjects<Cyravex.Business.SelectionTool.Model.Network.Network>().First();
            var device = this.GetWhenResultObjects<Device>().First();

            this.ConstraintViolations.Add(new RuleConstraintViolation(network, this) { InvolvedObjects = new object[] { device.Name } });
            this.FactLocator.Retract(network);
        }
    }
}
