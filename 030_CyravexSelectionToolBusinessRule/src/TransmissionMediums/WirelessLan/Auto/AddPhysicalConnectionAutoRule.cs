/*
 * Makes sure each connector attached to a WirelessLan has a physical connection with no
 * transmission medium. When resolves every WirelessLan fact, collects the distinct first items of
 * NetworkHelper.GetConnectors for each one, and records every connector as a when result. Then
 * reads those connectors back and, on the global solution graph, creates and adds a physical
 * connection for any connector that lacks a medium-less connection. Afterwards it inserts a passed
 * fact for this rule.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.TransmissionMediums.WirelessLan.Auto
{
    /// <summary>
    /// Adds PhysicalConnection to connectors without a configured transmission medium that are connected to a wireless Lan
    /// </summary>
    public class AddPhysicalConnectionAutoRule : BaseRule
    {
        public AddPhysicalConnectionAutoRule()
        {
            RuleType = RuleTypes.Auto;
        }

        public override void Then()
        {
            base.Then();
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            if (null == solutionGraph)
            {
                // Then cannot work without the global graph and fails with a RuleException instead
                // of skipping.
                throw new RuleException(this, "missing solution graph");
            }

            foreach (var connector in GetWhenResultObjects<IConnector>())
            {
                // Only connections whose TransmissionMedium is null are counted. A connector whose
                // existing connections all have a medium still gets a new one.
                if (NetworkHelper.GetPhysicalConnections(solutionGraph, connector)
                    .Where(conn => null == conn.TransmissionMedium).ToList().Count <= 0)
                {
                    //create Physical connection
                    var physicalConnection = SolutionFactory.CreatePhysicalConnection(connector, connector as Identifiable);
                    NetworkHelper.AddPhysicalConnection(solutionGraph, connector, physicalConnection);
                }
            }

            FactLocator.Insert(new RulePassedFact<AddPhysicalConnectionAutoRule>(), this);
        }

        public override bool When()
        {
            // The base result is not used; When returns true in every case, even with no
            // WirelessLan facts or connectors.
            base.When();
            var connectors = new System.Collections.Generic.List<IConnector>();
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            // ToList takes a snapshot of the resolved facts before the loop runs.
            foreach (var ifaceWirelessLan in FactLocator.Resolve<Cyravex.Business.SelectionTool.Model.Network.WirelessLan>(this).ToList())
            {
                //get all ifaces and devices of wirelessLan
                foreach (var result in NetworkHelper.GetConnectors(solutionGraph, ifaceWirelessLan))
                {
                    // A connector reached from several WirelessLan instances is recorded only
                    // once.
                    if (!connectors.Contains(result.Item1))
                    {
                        connectors.Add(result.Item1);
                    }
                }
            }

            foreach (var connector in connectors)
            {
                WhenResults.Add(new RuleConstraint(connector, this));
            }

            return true;
        }
    }
}
