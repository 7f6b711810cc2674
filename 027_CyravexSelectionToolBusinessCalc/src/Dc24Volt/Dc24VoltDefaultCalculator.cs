/*
 * Serves as the fallback 24 V DC calculator, with user-defined currents and no detailed
 * calculation. Consumption for a network interface is counted only when the base class classifies
 * that interface as 1L. In that case the value is the 1L figure of the article the network helper
 * links to the interface. The calculator never reports itself as supplied by or supplying 1L.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Module = Cyravex.Business.SelectionTool.Model.Module;
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt
{
    internal class Dc24VoltDefaultCalculator : Dc24VoltCalculatorBase
    {
        public Dc24VoltDefaultCalculator(IProductService productService) : base(productService)
        {
        }

        public override bool AreCurrentsDefinedByUser => true;

        public override bool SupportsDetailedCalculation(Device device)
        {
            return false;
        }

        public override double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            // Any interface that is not 1L contributes 0, so it adds nothing to a 24 V sum.
            if (!IsNetworkInterface1L(networkInterface))
            {
                return 0;
            }

            Article article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);
            return GetCurrentConsumption1L(article);
        }

        public override double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            if (!IsNetworkInterface1L(networkInterface))
            {
                return 0;
            }

            Article article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);
            // Mirrors GetCurrentConsumption, with the same 1L gate, but it returns the article's
            // maximum 1L value.
            return GetCurrentConsumptionMax1L(article, solutionGraph);
        }

        public override bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article)
        {
            return false;
        }

        public override bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article)
        {
            return false;
        }
    }
}
