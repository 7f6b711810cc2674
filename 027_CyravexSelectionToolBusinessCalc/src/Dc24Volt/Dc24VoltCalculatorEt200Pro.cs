/*
 * Supplies the ET200Pro-specific answers to the shared 24 V DC calculation in
 * Dc24VoltCalculatorBase: which article groups count for infeeds, how each article's own and
 * maximum 1L current is found, and which articles supply or draw 1L. Rack totals are left to the
 * base helpers GetCurrentConsumptionInRack and GetCurrentConsumptionInRackMax. Per-article values
 * pass from GetCurrentConsumption to GetCurrentConsumption1L to GetCurrentConsumptionOwn. When
 * product data yields no positive current, a fixed 0.003 fallback is used for the own and maximum
 * values, and the maximum also adds the draw of readers attached over ident communication links.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt
{
    class Dc24VoltCalculatorEt200Pro : Dc24VoltCalculatorBase
    {
        /// <summary>
        /// Fallback returned by GetCurrentConsumptionOwn and GetCurrentConsumptionMax1L whenever
        /// the product-derived value is not positive.
        /// </summary>
        private const double DefaultConsumptionL1AllModules = 0.003;

        public Dc24VoltCalculatorEt200Pro(IProductService productService) : base(productService) { }

        public override bool AreCurrentsDefinedByUser => false;

        /// <summary>
        /// Valve terminals are kept out of infeed handling, while the digital output and digital
        /// in/out groups are included.
        /// </summary>
        protected override IEnumerable<string> InfeedExclusion { get { yield return "ValveTerminal"; } }
        protected override IEnumerable<string> InfeedInclusion { get { yield return "DigitalOutput"; yield return "DigitalInputOutput"; } }

        public override bool SupportsDetailedCalculation(Device device)
        {
            return true;
        }

        public override double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            return GetCurrentConsumptionInRack(solutionGraph, networkInterface);
        }

        /// <summary>
        /// Segment articles ignore the graph and resolve to the article's own 1L current, so the
        /// 0.003 fallback also applies here.
        /// </summary>
        public override double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment)
        {
            return GetCurrentConsumption1L(articleInSegment);
        }

        public override double GetCurrentConsumption1L(Article article)
        {
            return GetCurrentConsumptionOwn(article);
        }

        /// <summary>
        /// Example: a base value of 0.05 is returned as is, while 0 or any negative value becomes
        /// 0.003.
        /// </summary>
        public override double GetCurrentConsumptionOwn(Article article)
        {
            double v = base.GetCurrentConsumptionOwn(article);
            return v > 0 ? v : DefaultConsumptionL1AllModules;
        }

        public override double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            return GetCurrentConsumptionInRackMax(solutionGraph, networkInterface);
        }

        public override double GetCurrentConsumptionMax1L(Article article, ISolutionGraph solutionGraph)
        {
            // A positive value from the base class wins, and only otherwise is the value rebuilt
            // from CurrentConsumptionL1 plus reader draw.
            double v = base.GetCurrentConsumptionMax1L(article, solutionGraph);

            if (v > 0)
            {
                return v;
            }

            // The reader draw is a null ampere value when no reader is found, which is why the sum
            // below checks IsNull before adding.
            ValueWithUnit readerConsumption = GetReaderConsumption(article, solutionGraph);
            double currentConsumptionL1ModuleWithoutReader = GetDoubleFromProductData(article, "CurrentConsumptionL1");
            double currentConsumptionL1Module = readerConsumption.IsNull
                ? currentConsumptionL1ModuleWithoutReader
                : currentConsumptionL1ModuleWithoutReader + readerConsumption.AsDouble();

            // The test uses the value including readers, so the default applies only when neither
            // the module nor its readers draw current. Example: module 0.05 plus reader 0.02 gives
            // 0.07; module 0 with reader 0.02 gives 0.02.
            return currentConsumptionL1Module > 0 ? currentConsumptionL1Module : DefaultConsumptionL1AllModules;
        }

        /// <summary>
        /// Follows incoming IdentCommunication connections to their source devices, takes each
        /// device's unplugged ordered articles in the Reader group and sums their CurrentConsumtion
        /// values. DefaultIfEmpty supplies a null ampere value when no reader qualifies, and the
        /// caller tests that with IsNull.
        /// </summary>
        private ValueWithUnit GetReaderConsumption(Article module, ISolutionGraph solutionGraph)
        {
            var connectionsWithFieldbusModules = ConnectionHelper.GetDirectIncomingConnections(solutionGraph, module)
                .Where(c => c.ConnectionType == "IdentCommunication").Select(c => c.Source);

            return connectionsWithFieldbusModules
                .OfType<Device>()
                .SelectMany(d => d.GetArticlesUnpluggedWithOrderOnly<Article>(solutionGraph))
                .Where(a => ProductService.IsMemberOfArticleGroup(a.Mlfb, "Reader"))
                .Select(r => ProductService.GetArticlePropertyValue(r.Mlfb, "CurrentConsumtion"))
                .DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Ampere))
                .Sum();
        }

        /// <summary>
        /// Every article outside the PowerSupply group counts as fed by 1L, power supplies are the
        /// 1L source, and no article is fed by 2L.
        /// </summary>
        public override bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article)
        {
            return !IsSupplyFor1L(solutionGraph, article);
        }

        public override bool IsSuppliedBy2L(ISolutionGraph solutionGraph, Article article)
        {
            return false;
        }

        public override bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article)
        {
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, "PowerSupply");
        }

        /// <summary>
        /// Only CPUs and interface modules require a 1L network interface.
        /// </summary>
        public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
        {
            return IsCpu(article) || IsIm(article);
        }
    }
}
