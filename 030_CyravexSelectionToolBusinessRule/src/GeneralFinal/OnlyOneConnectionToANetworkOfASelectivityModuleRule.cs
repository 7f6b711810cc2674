using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

/// <summary>
/// Prüft, ob die 24V-Versorgung eines Selektivmoduls nur an einem Netzwerk angeschlossen ist.
/// </summary>
/// <seealso cref="Cyravex.SelectionTool.Business.Rules.Base.BaseRule" />
public class OnlyOneConnectionToANetworkOfASelectivityModuleRule : BaseRule
{
    public OnlyOneConnectionToANetworkOfASelectivityModuleRule()
    {
        RuleType = Rule.RuleTypes.Error;
    }

    /// <summary>
    /// Checks, whether the network interfaces of the supply interfaces are all connected to the no more than one network.
    /// </summary>
    /// <param name="networksToInvestigate">The networks to investigate.</param>
    /// <returns>True, if only one connection of all network interfaces is connected to another network. False otherwise.</returns>
    private bool ValidateNetworkConnections(IEnumerable<Network> networksToInvestigate)
    {
        foreach (Network network in networksToInvestigate)
        {

            // More than two interfaces on a network count as a violation, which allows the supply
            // interface plus exactly one consumer.
            if (SolutionGraph.GetNetworkInterfaces(network).ToList().Count() > 2)
            {
                return false;
            }
        }
        return true;
    }

    public override void Then()
    {
        base.Then();

        // Marked done before the checks, so the rule counts as done even if the loop below throws.
        MarkAsDone<OnlyOneConnectionToANetworkOfASelectivityModuleRule>();

        IEnumerable<Device> devices = SolutionGraph.GetIdentifiables<Device>();

        IDc24VoltCalculationService calculationService = FactLocator.ResolveGlobal<ICalculationServiceLocator>().GetDc24VoltCalculationService(ProductService);

        // foreach device in the solution graph
        foreach (Device device in devices)
        {

            // foreach article in the device 
            foreach (Article article in device.GetArticlesAllWithOrderOnly<Article>(SolutionGraph, false).Where(article => calculationService.MayOnlyProvideOneConsumerPerSupplyInterface(SolutionGraph, article)))
            {
                // get network interfaces of 24V supply of the selective module

                List<NetworkInterface> dc24VoltNetworkInterfaces = SolutionGraph.GetDc24VNetworkInterface(article).ToList();

                // get the 24v-Network if there is any. it should be none if there is something wrong in the design.
                List<Network> dc24VoltNetworks = dc24VoltNetworkInterfaces.Select(item => SolutionGraph.GetNetwork(item))
                    .Where(network => network is not null).ToList()!;

                if (!ValidateNetworkConnections(dc24VoltNetworks))
                {
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = article,
                        Rule = this,
                        InvolvedObjects = new object[]
                        {
                            dc24VoltNetworkInterfaces,
                            dc24VoltNetworks
                        }
                    });
                }
                else
                {
                    Conformities.Add(new RuleConformity { Object = article, Rule = this });
                }
            }
        }

    }
}
