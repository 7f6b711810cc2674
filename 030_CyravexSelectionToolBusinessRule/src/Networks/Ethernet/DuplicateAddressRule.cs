/*
 * Flags an Ethernet network when two or more network interfaces connected to it share one address.
 * When relies on the base gating, which also stores the network in the when results. Then reads
 * that network back, records one violation for it and retracts it from the fact store.
 */
using Cyravex.SelectionTool.Business.Rules.Networks.Ethernet;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Net;

namespace Cyravex.SelectionTool.Business.Rules.Networks.Ethernet;

/// <summary>
/// Diese Regel prüft, ob eine Netzwerkadresse doppelt im Netz vorkommt.
/// </summary>
public class DuplicateAddressRule : EthernetBaseRule
{
    /// <summary>
    /// Creates a new rule.
    /// </summary>
    public DuplicateAddressRule()
        : base() => RuleType = "Error";


    /// <inheritdoc/>
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        // The interface lookup needs the solution graph, so a missing global graph throws a
        // RuleException instead of returning false.
        ISolutionGraph? graph = FactLocator.ResolveGlobal<ISolutionGraph>();
        if (graph == null)
        {
            throw new RuleException(this, "missing global: solution graph");
        }
        Network network = FactLocator.Resolve<Network>(this).First();

        // Distinct makes an interface reached twice count only once, so it cannot collide with
        // itself. For example, addresses A, B, A form a group A of count 2, and the rule matches.
        bool invalidAddress = NetworkHelper.GetConnectedNetworkInterfaces(graph, network)
            .Distinct()
            .GroupBy((NetworkInterface np) => np.Address)
            .Where((IGrouping<string, NetworkInterface> g) => g.Count() > 1)
            .Select((IGrouping<string, NetworkInterface> g) => g.Key)
            .Any();
        if (!invalidAddress)
        {
            return false;
        }
        return true;
    }

    #region Overrides
    /// <inheritdoc/>
    public override void Then()
    {
        base.Then();
        Network networkInterface = GetWhenResultObjects<Network>().First();
        ConstraintViolations.Add(new RuleConstraintViolation(networkInterface, this));
        FactLocator.Retract(networkInterface);
    }
    #endregion

}
