/*
 * Reports a constraint violation for each 24 V DC network whose selectivity module would be
 * overloaded. It runs only after AllAutoRulesCompletedRule is marked done. Then scans every
 * Dc24Volt network and finds the first interface whose article belongs to the "SelectivityModule"
 * group. It passes the maximum current consumption of every interface in that network to the
 * calculation service, checked against that article. On a breach it records the article and the
 * returned maximum output current and retracts the network fact.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.Dc24Volt
{
    public class SelectiveHedgingExceededByOutputCurrentRule : BaseRule
    {
        public SelectiveHedgingExceededByOutputCurrentRule()
        {
            RuleType = "Error";
        }

        private IDc24VoltCalculationService CalculationService =>
            FactLocator.ResolveGlobal<ICalculationServiceLocator>()
                       .GetDc24VoltCalculationService(ProductService);

        /// <summary>
        /// Only the first matching interface is used, so a second selectivity module in the same
        /// network is never checked. Returns null when the network has none.
        /// </summary>
        private NetworkInterface? GetSelectiveHedgingInterface(IEnumerable<NetworkInterface> networkInterfaces)
        {
            return networkInterfaces
                  .FirstOrDefault(ni => ProductService.IsMemberOfArticleGroup(
                                      NetworkHelper.GetArticleForNetworkInterface(SolutionGraph, ni).Mlfb,
                                      "SelectivityModule"));
        }

        /// <summary>
        /// The consumptions are taken from all members of the network, including the
        /// selectivity-module interface itself. The limit comes from that module's article number
        /// and is returned through maxOutputCurrent.
        /// </summary>
        private bool IsSelectiveHedgingExceededByOutputCurrent(NetworkInterface                 selectiveHedgingInterface,
                                                               IEnumerable<NetworkInterface>    networkMember,
                                                               out ValueWithUnit                maxOutputCurrent)
        {
            var selectiveHedgingArticle = NetworkHelper.GetArticleForNetworkInterface(SolutionGraph, selectiveHedgingInterface);
            var consumptions            = networkMember.Select(networkInterface => CalculationService.GetCurrentConsumptionMax(SolutionGraph, networkInterface));
            return CalculationService.IsOutputCurrentExceeded(consumptions, selectiveHedgingArticle.Mlfb, out maxOutputCurrent);
        }

        public override void Then()
        {
            base.Then();

            var networks = NetworkHelper.GetNetworks(SolutionGraph, "Dc24Volt");
            foreach (var network in networks)
            {
                var networkMember = NetworkHelper.GetNetworkInterfaces(SolutionGraph, network).ToList();
                // Empty networks are skipped before any article lookup.
                if (networkMember.Any())
                {
                    var selectiveHedgingInterface = GetSelectiveHedgingInterface(networkMember);
                    if (selectiveHedgingInterface != null &&
                        IsSelectiveHedgingExceededByOutputCurrent(selectiveHedgingInterface, networkMember, out var maxOutputCurrent))
                    {
                        ConstraintViolations.Add(new RuleConstraintViolation
                            {
                                Object = network,
                                Rule = this,
                                InvolvedObjects = new object[]
                                    {
                                        NetworkHelper.GetArticleForNetworkInterface(SolutionGraph, selectiveHedgingInterface),
                                        maxOutputCurrent
                                    }
                            });
                        // The network fact is retracted after the violation is recorded. Rules
                        // that resolve networks from the fact locator later no longer see it.
                        FactLocator.Retract(network);
                    }
                }
            }

            this.MarkAsDone<SelectiveHedgingExceededByOutputCurrentRule>();
        }

        public override bool When()
        {
            if (!this.IsDone<Auto.AllAutoRulesCompletedRule>())
                return false;

            return base.When();
        }
    }
}
