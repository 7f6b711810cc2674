/*
 * Error rule that flags a Profibus network with more slave interfaces than its master supports.
 * When takes the first master interface, finds its device and skips devices of type "OtherDevice".
 * GetMaxSlaves then looks up the limit through the interface's article and the product service. If
 * the slave count exceeds the limit, the network, master interface and limit travel through
 * WhenResults to Then, which reports the interface name and limit and retracts the network.
 * Missing articles, missing properties or a zero limit raise a RuleException instead of letting
 * the network pass.
 */
using System.Linq;
using System;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Specific.Profibus;
using Fact = Cyravex.Rule.Fact;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Networks.Profibus;
using Microsoft.Practices.Unity;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.Networks.Profibus
{
    /// <summary>
    /// Fehler Maximale Anzahl von Slaves an einem Netzwerk überschritten
    /// </summary>
    public class MaxSlaveCountExceededRule : ProfibusBaseRule
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="MaxSlaveCountExceededRule"/> class.
        /// </summary>
        public MaxSlaveCountExceededRule()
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

            var network = FactLocator.Resolve<Network>(this).FirstOrDefault();

            if (null == network)
            {
                return false;
            }

            // Only the first master is used. A network with several masters is judged by that one
            // alone, and one with no master returns false.
            var masterPort = NetworkHelper.GetMasterNetworkInterfaces(solutionGraph, network).FirstOrDefault();

            if (null == masterPort)
            {
                return false;
            }

            var master = solutionGraph.GetParent<Device>(masterPort);

            if (null == master)
            {
                throw new RuleException(this, "device not found");
            }

            // Devices of this type are not checked, and no product data is looked up for them.
            if (master.DeviceTypeId == "OtherDevice")
            {
                return false;
            }

            // This is reached only for other device types, so the product service is queried with
            // that type id.
            var maxSlaves = GetMaxSlaves(solutionGraph, masterPort, master.DeviceTypeId);

            // Equal counts pass. For example, with a limit of 32, 32 slaves return false and 33
            // slaves fire the rule.
            if (NetworkHelper.GetSlaveNetworkInterfaces(solutionGraph, network).Count() <= maxSlaves)
            {
                return false;
            }

            WhenResults.Add(new RuleConstraint(network, this));
            WhenResults.Add(new RuleConstraint(masterPort, this));
            // The limit is stored as its own constraint so Then can read it back with
            // GetWhenResultObjects<int>.
            WhenResults.Add(new RuleConstraint(maxSlaves, this));

            return true;
        }

        /// <summary>
        /// Then.
        /// </summary>
        public override void Then()
        {
            base.Then();
            var network = GetWhenResultObjects<Network>().First();
            var masterPort = GetWhenResultObjects<NetworkInterface>().First();
            // The three results stored in When differ in type, so each typed lookup finds its own
            // entry.
            var maxSlaves = GetWhenResultObjects<int>().First();
            ConstraintViolations.Add(new RuleConstraintViolation(network, this) { InvolvedObjects = new object[] { masterPort.Name, maxSlaves } });
            FactLocator.Retract(network);
        }

        /// <summary>
        /// Looks up the master's slave limit from its article number, the interface and the device
        /// type. Every missing piece throws rather than yielding a default.
        /// </summary>
        private int GetMaxSlaves(ISolutionGraph solutionGraph, NetworkInterface masterInterface, string deviceTypeId)
        {
            var article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, masterInterface);

            if (null == article)
            {
                throw new RuleException(this, "missing article for network interface");
            }

            var properties = ProductService.GetNetworkInterfaceProperties(article.Mlfb, masterInterface, deviceTypeId);

            if (null == properties)
            {
                throw new RuleException(this, "missing network properties");
            }

            var maxSlaves = properties.Slaves;

            if (!maxSlaves.HasValue)
            {
                throw new RuleException(this, "product service has not found network port property Slaves");
            }

            // A limit of zero would make every network with a slave fail, so it is treated as
            // missing data.
            if (0 == maxSlaves.Value)
            {
                throw new RuleException(this, "network port maxSlaves == 0");
            }

            return maxSlaves.Value;
    }
    }
}
