/*
 * Computes 24 V DC current and supply rules for one controller family on top of
 * Dc24VoltCalculatorBase, whose rack and 1L helpers do the actual consumption work. Article and
 * interface consumption are passed to those helpers. The 1L maximum falls back to 1.5 times the
 * nominal value when no maximum is given. Supply roles come from article group or device type
 * membership looked up through the product service.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.Types;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt
{
    internal class Dc24VoltCalculatorS71200 : Dc24VoltCalculatorBase
    {
        public Dc24VoltCalculatorS71200(IProductService productService) : base(productService)
        {
        }

        /// <summary>
        /// Currents come from product data, not from user entry.
        /// </summary>
        public override bool AreCurrentsDefinedByUser => false;

        public override bool SupportsDetailedCalculation(Device device)
        {
            // Every device of this type uses the detailed calculation.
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
            // A single article's consumption is its 1L consumption as computed by the base class;
            // the graph is not consulted.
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
            var currentConsumtion = GetDoubleFromProductData(article, CyravexNames.ProductProperties.CurrentConsumtion);

            // A positive maximum wins. Otherwise the nominal value is scaled: a maximum of 0 and a
            // nominal of 0.4 give 0.6, a maximum of 0.8 gives 0.8 whatever the nominal, and two
            // zeros give 0.
            return currentConsumptionMax > 0
                ? currentConsumptionMax
                : currentConsumtion * 1.5;
        }

        private bool IsPowerModule24V(Article article)
        {
            var powerModule24V = CyravexNames.ArticleGroups.PowerModule24V;
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, powerModule24V);
        }

        private bool IsPowerSupply230Volt(Article article)
        {
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, CyravexNames.ArticleGroups.PowerSupply230V);
        }

        public override bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article)
        {
            // Both tests apply to the same article, so it must be a CPU that is also in the 24 V
            // power module group.
            return IsCpu(article) && IsPowerModule24V(article);
        }

        public override bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article)
        {
            // Only articles in the 230 V power supply group act as the 1L source.
            return IsPowerSupply230Volt(article);
        }

        public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
        {
            // Non-CPU articles need a 1L interface when they are 24 V power modules or compact
            // switch modules; the latter is tested by device type, not by article group.
            if (!IsCpu(article))
                return IsPowerModule24V(article) || IsCompactSwitchModule(article);

            // For a CPU, every module plugged into any rack of its device is scanned.
            var moduleArticles = solutionGraph.GetDevice(article).GetArticlesPluggedInRacks<Module>(solutionGraph);

            var hasPowerSupply = moduleArticles.Any(IsPowerSupply);
            // A single power supply module anywhere in the device makes this false; a CPU needs
            // its own 1L interface only when there is none.
            return !hasPowerSupply;
        }

        private bool IsPowerSupply(Article article)
        {
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, CyravexNames.ArticleGroups.PowerSupply);
        }

        private bool IsCompactSwitchModule(Article article)
        {
            return ProductService.IsMemberOfDeviceType(article.Mlfb, CyravexNames.ModelClassNames.Module.CompactSwitchModule);
        }
    }
}
