/*
 * Applies the same base-class delegation and 1.5 fallback for the 1L maximum as the S71200
 * calculator, but reads the CurrentConsumption property. It adds an own-consumption rule that
 * prefers the nominal value over the maximum. Any power module is treated as the 1L supply, and
 * every article is reported as supplied by 2L. NeedsNetworkInterface1L is left to the base class.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.Types;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt
{
    internal class Dc24VoltCalculatorS71200G2 : Dc24VoltCalculatorBase
    {
        public Dc24VoltCalculatorS71200G2(IProductService productService) : base(productService)
        {
        }

        public override bool AreCurrentsDefinedByUser => false;

        public override bool SupportsDetailedCalculation(Device device)
        {
            return true;
        }

        protected override IEnumerable<string> InfeedInclusion
        {
            get
            {
                // The order is important to avoid false positives.
                yield return CyravexNames.ArticleGroups.Cpu;
                yield return CyravexNames.ArticleGroups.Signalboard;
                yield return CyravexNames.ArticleGroups.DigitalOutput;
                yield return CyravexNames.ArticleGroups.DigitalInputOutput;
            }
        }

        public override double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment)
        {
            return GetCurrentConsumption1L(articleInSegment);
        }

        public override double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            return GetCurrentConsumptionInRack(solutionGraph, networkInterface);
        }

        public override double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            return GetCurrentConsumptionInRackMax(solutionGraph, networkInterface);
        }

        public override double GetCurrentConsumptionMax1L(Article article, ISolutionGraph solutionGraph)
        {
            var currentConsumptionMax = GetDoubleFromProductData(article, CyravexNames.ProductProperties.CurrentConsumptionMax);
            var currentConsumtion = GetDoubleFromProductData(article, CyravexNames.ProductProperties.CurrentConsumption);

            // Example: a maximum of 0 and a nominal of 0.2 give 0.3; a positive maximum is
            // returned as is.
            return currentConsumptionMax > 0
                ? currentConsumptionMax
                : currentConsumtion * 1.5;
        }

        public override double GetCurrentConsumptionOwn(Article article)
        {
            var currentConsumptionMax = GetDoubleFromProductData(article, CyravexNames.ProductProperties.CurrentConsumptionMax);
            var currentConsumtion = GetDoubleFromProductData(article, CyravexNames.ProductProperties.CurrentConsumption);

            // This reverses the priority of the rule above. A nominal of 0.2 and a maximum of 0.5
            // give 0.2, and a nominal of 0 with a maximum of 0.5 gives 0.5. Zero or negative
            // values for both give 0, so the result is never negative.
            return currentConsumtion > 0
                ? currentConsumtion
                : currentConsumptionMax > 0
                    ? currentConsumptionMax
                    : 0;
        }

        public override bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article)
        {
            // The same article must be both a CPU and a 24 V power module.
            return IsCpu(article) && IsPowerModule24V(article);
        }

        public override bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article)
        {
            // Uses the base power module test, so any power module counts as the 1L source.
            return IsPowerModule(article);
        }

        public override bool IsSuppliedBy2L(ISolutionGraph solutionGraph, Article article)
        {
            // Every article is treated as fed from 2L, whatever its groups.
            return true;
        }


        private bool IsPowerModule24V(Article article)
        {
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, CyravexNames.ArticleGroups.PowerModule24V);
        }
    }
}
