/*
 * Computes 24 V DC rules for an I/O system with mixed 1L and 2L supply. Combined internal and
 * external current modules are fed from 2L. Power supplies other than 230 V ones, and CPU or IsIm
 * articles with a connected supply voltage, are fed from 1L. Power modules act as the 1L source,
 * and a 2L infeed needs the base rule plus 24 V DC outputs. A plugged power module removes every
 * 1L interface; otherwise the first eligible article in each rack takes it.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt.Supply;
using Cyravex.SelectionTool.Business.Calculation.Types;
using Cyravex.Shared.Units;
using static Cyravex.SelectionTool.Business.Calculation.Types.CyravexNames.ProductProperties;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal to its assembly.
    /// </summary>
    class Dc24VoltCalculatorS71500Et200Mp : Dc24VoltCalculatorBase
    {
        public Dc24VoltCalculatorS71500Et200Mp(IProductService productService) : base(productService)
        {
        }

        public override bool AreCurrentsDefinedByUser => false;

        /// <summary>
        /// Unlike the S71200 calculators, CPUs and signal boards are not listed.
        /// </summary>
        protected override IEnumerable<string> InfeedInclusion
        {
            get
            {
                // The order is important to avoid false positives.
                yield return CyravexNames.ArticleGroups.DigitalOutput;
                yield return CyravexNames.ArticleGroups.DigitalInputOutput;
                yield return CyravexNames.ArticleGroups.InternalAndExternalCurrentCombined;
            }
        }

        public override bool CanHaveInfeed2L(ISolutionGraph solutionGraph, Article article)
        {
            // The base rule is checked first, so articles it rejects skip the two product queries.
            if (!base.CanHaveInfeed2L(solutionGraph, article))
                return false;

            var digitalOutputVoltage = ProductService.GetArticlePropertyValue(article.Mlfb, DigitalOutputVoltage);
            var digitalOutputVoltageType = ProductService.GetArticlePropertyValue(article.Mlfb, DigitalOutputVoltageType);

            // Both must match: 24 V with type "DC" qualifies, while 24 V "AC" or any other voltage
            // does not; the string comparison is ordinal and case-sensitive.
            return digitalOutputVoltage == 24.As(Unit.Volt) && digitalOutputVoltageType.AsString() == "DC";
        }

        public override bool CanHaveLoadCurrent2L(ISolutionGraph solutionGraph, Article article)
        {
            // Load current on 2L follows exactly the same rule as the infeed.
            return CanHaveInfeed2L(solutionGraph, article);
        }

        public override bool SupportsDetailedCalculation(Device device)
        {
            var highAvailabilityRaw = device.GetProperty(CyravexNames.ProductProperties.HighAvailabilityAndRedundancy);
            // Any value of the high-availability property that ObjectExtension.IsTruthy accepts
            // turns the detailed calculation off.
            var highAvailability = ObjectExtension.IsTruthy(highAvailabilityRaw);
            return !highAvailability;
        }

        private bool CanHaveInterface1L(Article article)
        {
            // CPU and IsIm articles qualify only when their SupplyVoltageConnected article
            // property is true. Other articles qualify only as power supplies outside the 230 V
            // check.
            if (IsCpu(article) || IsIm(article))
                return GetBoolFromArticleProperties(article, SupplyVoltageConnected);

            return !IsPowerSupply230Volt(article) && IsPowerSupply(article);
        }

        private static IEnumerable<Module> GetAllPluggedModules(ISolutionGraph solutionGraph, Article article)
        {
            return solutionGraph.GetDevice(article).GetArticlesPluggedInRacks<Module>(solutionGraph);
        }

        public override double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            return GetCurrentConsumptionInRack(solutionGraph, networkInterface);
        }

        public override double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment)
        {
            return GetCurrentConsumption1L(articleInSegment);
        }

        public override double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            return GetCurrentConsumptionInRackMax(solutionGraph, networkInterface);
        }

        private bool IsInternalIntegratedInLoad(Article article)
        {
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, CyravexNames.ArticleGroups.InternalAndExternalCurrentCombined);
        }

        public override double GetCurrentConsumptionMax1L(Article article, ISolutionGraph solutionGraph)
        {
            var currentConsumptionMax = GetDoubleFromProductData(article, CyravexNames.ProductProperties.CurrentConsumptionMax);
            var currentConsumtion = GetDoubleFromProductData(article, CyravexNames.ProductProperties.CurrentConsumtion);

            // Same fallback as the other calculators: a maximum of 0 and a nominal of 0.4 give
            // 0.6.
            return currentConsumptionMax > 0
                ? currentConsumptionMax
                : currentConsumtion * 1.5;
        }

        private bool IsPowerSupply(Article article)
        {
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, CyravexNames.ArticleGroups.PowerSupply);
        }

        private bool IsPowerSupply230Volt(Article article)
        {
            // Power modules are excluded first, so a power module that is also in the 230 V group
            // is not treated as a 230 V supply.
            if (ProductService.IsMemberOfArticleGroup(article.Mlfb, CyravexNames.ArticleGroups.Powermodule))
                return false;
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, CyravexNames.ArticleGroups.PowerSupply230V);
        }

        public override bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article)
        {
            // Order matters: combined-current modules go to 2L before any 1L test. Power modules
            // and 230 V supplies are rejected before the general power supply check could accept
            // them.
            if (IsInternalIntegratedInLoad(article))
                return false;

            if (IsPowerModule(article) || IsPowerSupply230Volt(article))
                return false;

            if (IsPowerSupply(article))
                return true;

            // Any other article is on 1L only if it is a CPU or IsIm article whose supply voltage
            // is marked connected; all others return false.
            return (IsCpu(article) || IsIm(article))
                && GetBoolFromArticleProperties(article, SupplyVoltageConnected);

        }

        public override bool IsSuppliedBy2L(ISolutionGraph solutionGraph, Article article)
        {
            // These are exactly the articles turned away first in IsSuppliedBy1L.
            return IsInternalIntegratedInLoad(article);
        }

        public override bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article)
        {
            return IsPowerModule(article);
        }

        public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
        {
            // A single power module anywhere in the device's racks removes the 1L interface from
            // every article.
            var allPluggedModules = GetAllPluggedModules(solutionGraph, article).ToList();
            var hasPowerModule = allPluggedModules.Any(IsPowerModule);
            if (hasPowerModule)
                return false;

            var rackForArticle = GetRackForArticle(article, solutionGraph);
            var articlesPlugged = rackForArticle?.GetArticlesPlugged<Article>(solutionGraph);
            // The first article in the rack's plug order that CanHaveInterface1L accepts gets the
            // interface, so a 24 V power supply plugged before the CPU takes it. A missing rack
            // yields null and false.
            var cpuToPutInterfaceOn = articlesPlugged?.FirstOrDefault(CanHaveInterface1L);
            return article == cpuToPutInterfaceOn;
        }

        private static Rack GetRackForArticle(Article article, ISolutionGraph solutionGraph)
        {
            return solutionGraph.GetRacks(article.GetDevice(solutionGraph)).FirstOrDefault(r => r.GetArticlesPlugged<Article>(solutionGraph).Any(a => a.Id == article.Id));
        }
    }
}
