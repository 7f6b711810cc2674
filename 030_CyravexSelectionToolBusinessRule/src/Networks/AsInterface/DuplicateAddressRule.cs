/*
 * Error rule for an AS-Interface network on which two or more connected interfaces share an
 * address. When relies on AsInterfaceBaseRule to store the network as a constraint and only looks
 * for a duplicate. Then reports a violation on that network and retracts the network from the
 * facts.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Networks.AsInterface
{
    public class DuplicateAddressRule : AsInterfaceBaseRule
    {
        public DuplicateAddressRule()
        {
            RuleType = "Error";
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            ISolutionGraph solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            if (null == solutionGraph)
            {
                throw new RuleException(this, "missing global: solution graph");
            }

            Network network = FactLocator.Resolve<Network>(this).First();

            // Interfaces are grouped by address, and any group of two or more with a non-null key
            // counts. For example, two ports at 5A match, while two ports with a null address do
            // not. Distinct stops one interface listed twice from counting as a duplicate.
            bool duplicateAddressFound = (from np in
                                              NetworkHelper.GetConnectedNetworkInterfaces(solutionGraph, network).Distinct()
                                          group np by np.Address
                                              into grp
                                          where grp.Count() > 1 && null != grp.Key
                                          select grp.Key).Any();

            if (!duplicateAddressFound)
            {
                return false;
            }

            return true;
        }

        public override void Then()
        {
            base.Then();

            Network network = GetWhenResultObjects<Network>().First();

            ConstraintViolations.Add(new RuleConstraintViolation(network, this));

            FactLocator.Retract(network);
        }
    }
}
