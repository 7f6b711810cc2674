/*
 * Error rule for a Profibus network that flags a device attached to the network through more than
 * one of its network interfaces. When groups the network's connected interfaces by parent device
 * and stops at the first group with two or more members, recording that device as a result. Then
 * turns the result into a constraint violation naming the device, and retracts the network fact.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Logging;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Networks.Profibus
{
    public class DeviceTwiceInNetworkRule : ProfibusBaseRule
    {
        public DeviceTwiceInNetworkRule()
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
                // A missing global solution graph raises an error instead of quietly not matching.
                throw new RuleException(this, "missing global: solution graph");
            }

            var network = this.FactLocator.Resolve<Cyravex.Business.SelectionTool.Model.Network.Network>(this).FirstOrDefault();
            if (null == network)
            {
                return false;
            }

            var interfaces = NetworkHelper.GetConnectedNetworkInterfaces(solutionGraph, network).ToList();
            if (!interfaces.Any())
            {
                return false;
            }

            // The grouping key is the parent device, so all interfaces of one device fall into one
            // group. Example: A1 and A2 on device A plus B1 on device B give groups of 2 and 1,
            // and A is reported.
            foreach (var ifsInDevice in interfaces.GroupBy(solutionGraph.GetParent<Device>))
            {
                if (ifsInDevice.Count() > 1)
                {
                    var device = solutionGraph.GetParent<Device>(ifsInDevice.First());

                    // If the parent device cannot be resolved, only a warning is logged, yet When
                    // still returns true.
                    if (null == device)
                    {
                        GLog.Warning(this, new System.Exception($"Could not found device from {ifsInDevice.First()}"));
                    }
                    else
                    {
                        WhenResults.Add(new RuleConstraint(device, this));
                    }
                    return true;
                }
            }

            return false;
        }

        public override void Then()
        {
            base.Then();

            // Failure to find the result objects is logged as a warning instead of being thrown.
            try
            {
                var network = this.GetWhenResultObjects<Cyravex.Business.SelectionTool.Model.Network.Network>().First();
                var device = this.GetWhenResultObjects<Device>().First();
                this.ConstraintViolations.Add(new RuleConstraintViolation(network, this) { InvolvedObjects = new object[] { device.Name } });
                this.FactLocator.Retract(network);
            }
            catch
            {
                GLog.Warning("Could not found device or network");
            }
        }
    }
}
