/*
 * Provides ET200S rules for the shared 24 V DC calculation. A 2L infeed is allowed only where the
 * base class allows it and the article's product data reports 24 V with a DC or AC/DC voltage
 * type. Rack currents come from the base rack helpers, and per-article consumption comes from
 * GetCurrentConsumption1L. Only CPUs and interface modules count as supplied by 1L and needing a
 * 1L interface, and no article is a 1L supply or fed by 2L.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt
{
    class Dc24VoltCalculatorEt200S : Dc24VoltCalculatorBase
    {
        public Dc24VoltCalculatorEt200S(IProductService productService) : base(productService) { }

        public override bool AreCurrentsDefinedByUser => false;

        /// <summary>
        /// Articles in the WithoutSumCurrent group are kept out of infeed handling, and the
        /// inclusion list further down adds function modules to the digital output groups.
        /// </summary>
        protected override IEnumerable<string> InfeedExclusion { get { yield return "WithoutSumCurrent"; } }

        public override bool CanHaveInfeed2L(ISolutionGraph solutionGraph, Article article)
        {
            // The base rules are checked first, and because && short-circuits, product data is
            // queried only when the base already allows a 2L infeed.
            return base.CanHaveInfeed2L(solutionGraph, article) && SupportsDc24V(article);
        }

        private bool SupportsDc24V(Article article)
        {
            return SupportsDc(article) && Supports24V(article);
        }

        private bool Supports24V(Article article)
        {
            // Matches only when the Voltage property equals 24 in volts.
            return ProductService.GetArticlePropertyValue(article.Mlfb, "Voltage") == 24.As(Unit.Volt);
        }

        private bool SupportsDc(Article article)
        {
            // Both plain DC and AC/DC modules count as DC-capable, and any other voltage type
            // fails.
            ValueWithUnit voltageType = ProductService.GetArticlePropertyValue(article.Mlfb, "VoltageType");
            return voltageType == "DC".As(Unit.String) || voltageType == "AC/DC".As(Unit.String);
        }

        protected override IEnumerable<string> InfeedInclusion { get { yield return "DigitalOutput"; yield return "DigitalInputOutput"; yield return "FunctionModule"; } }

        public override bool SupportsDetailedCalculation(Device device)
        {
            return true;
        }

        public override double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            return GetCurrentConsumptionInRack(solutionGraph, networkInterface);
        }

        /// <summary>
        /// A segment article contributes only its own 1L value; the graph is not consulted.
        /// </summary>
        public override double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment)
        {
            return GetCurrentConsumption1L(articleInSegment);
        }

        public override double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            return GetCurrentConsumptionInRackMax(solutionGraph, networkInterface);
        }

        public override bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article)
        {
            return IsCpu(article) || IsIm(article);
        }

        public override bool IsSuppliedBy2L(ISolutionGraph solutionGraph, Article article)
        {
            return false;
        }

        public override bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article)
        {
            return false;
        }

        /// <summary>
        /// Reuses IsSuppliedBy1L, so any change there also changes which articles need a 1L
        /// interface.
        /// </summary>
        public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
        {
            return IsSuppliedBy1L(solutionGraph, article);
        }
    }
}
