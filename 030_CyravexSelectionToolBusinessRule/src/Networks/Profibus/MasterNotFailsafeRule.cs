/*
 * Error rule that flags a Profibus network where at least one slave interface is failsafe but the
 * master interface is not. When walks the network's connected interfaces, picks the first master
 * and resolves that interface's parent device. It passes the network and the device to Then, which
 * names the device in the violation and retracts the network. A master interface without a parent
 * device raises a RuleException.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Model;
using Fact = Cyravex.Rule.Fact;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Networks.Profibus;
using Microsoft.Practices.Unity;

namespace Cyravex.SelectionTool.Business.Rules.Networks.Profibus
{
    /// <summary>
    /// Fehler Master ist nicht fehlersicher, obwohl einer der verbunden Slaves fehlersicher ist.
    /// </summary>
    public class MasterNotFailsafeRule : ProfibusBaseRule
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="MasterNotFailsafeRule"/> class.
        /// </summary>
        public MasterNotFailsafeRule()
        {
            RuleType = "Error";
        }

        /// <summary>
        /// When.
        /// </summary>
        /// <returns>The bool.</returns>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            if (solutionGraph == null)
            {
                throw new RuleException(this, "missing solution graph");
            }

            // The network is resolved the same way as in the base class, which has already checked
            // that it is Profibus.
            var network = FactLocator.Resolve<Network>(this).FirstOrDefault();

            if (null == network)
            {
                return false;
            }

            var networkPorts = NetworkHelper.GetConnectedNetworkInterfaces(solutionGraph, network).ToList();

            if (!networkPorts.Any())
            {
                return false;
            }

            // Only slaves matter here: a failsafe interface in any other running mode does not
            // make the check mandatory.
            var mandatory = networkPorts.Any(p => "Slave" == p.RunningMode && p["Failsafe"].IsTruthy());

            if (!mandatory)
            {
                return false;
            }

            // If several masters exist, only the first is checked; a network with no master
            // returns false here.
            var masterPort = networkPorts.FirstOrDefault(p => "Master" == p.RunningMode);

            if (null == masterPort)
            {
                return false;
            }

            // For example, one failsafe slave plus a master whose Failsafe value is not truthy
            // makes the rule fire.
            var masterFailsafe = masterPort["Failsafe"].IsTruthy();

            if (masterFailsafe)
            {
                return false;
            }

            // The device, not the interface, is passed on because the violation names the device.
            var master = solutionGraph.GetParent<Device>(masterPort);

            if (null == master)
            {
                throw new RuleException(this, "no device found");
            }

            WhenResults.Add(new RuleConstraint(network, this));
            WhenResults.Add(new RuleConstraint(master, this));

            return true;
        }

        /// <summary>
        /// Then.
        /// </summary>
        public override void Then()
        {
            base.Then();
            var network = GetWhenResultObjects<Network>().First();
            var master = GetWhenResultObjects<Device>().First();
            // The master device's name is the only involved object in the violation.
            ConstraintViolations.Add(new RuleConstraintViolation(network, this) { InvolvedObjects = new object[] { master.Name } });
            FactLocator.Retract(network);
        }
    }
}
