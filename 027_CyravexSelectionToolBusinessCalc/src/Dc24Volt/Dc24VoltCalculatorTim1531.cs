/*
 * Handles 24 V DC figures for devices whose DeviceTypeId is "Tim", implementing the calculator
 * interface directly without the shared base. Consumption values are read from the product service
 * by the article's Mlfb and converted to amperes. The network-interface and article overloads both
 * lead back to these per-article lookups. The device is modelled as fed only over 1L: 2L and load
 * currents are zero, the load setters ignore their input, and the separate-infeed and redundancy
 * article lists are empty. An article needs a 1L interface exactly when its own consumption is
 * above zero.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt
{
    public class Dc24VoltCalculatorTim1531 : IDc24VoltCalculator
    {
        private readonly IProductService _productService;

        public string DeviceType { get; } = "Tim";

        public Dc24VoltCalculatorTim1531(IProductService productService)
        {
            _productService = productService;
        }

        /// <summary>
        /// This get-only property is never assigned, so it always returns false.
        /// </summary>
        public bool AreCurrentsDefinedByUser { get; }
        public bool SupportsDetailedCalculation(Device device)
        {
            return false;
        }

        public bool IsCalculatorFor(Device device)
        {
            // String.Equals compares ordinally and case-sensitively, so "tim" does not match, and
            // a null DeviceTypeId yields false.
            return String.Equals(device.DeviceTypeId, DeviceType);
        }

        public bool CanHaveInfeed2L(ISolutionGraph solutionGraph, Article article)
        {
            return false;
        }

        public bool CanHaveLoadCurrent2L(ISolutionGraph solutionGraph, Article article)
        {
            return false;
        }

        public IEnumerable<Article> GetArticlesWithMandatorySeparateInfeed(ISolutionGraph solutionGraph, Device device)
        {
            yield break;
        }

        public IEnumerable<Article> GetArticlesWithOptionalSeparateInfeed(ISolutionGraph solutionGraph, Device device)
        {
            yield break;
        }

        public double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            // The interface's parent article is the one whose consumption is reported; no other
            // articles of the device are added.
            Article article = solutionGraph.GetParent<Article>(networkInterface);
            return GetCurrentConsumption1L(article);
        }

        public double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment)
        {
            return GetCurrentConsumption1L(articleInSegment);
        }

        public double GetCurrentConsumption1L(Article article)
        {
            return GetCurrentConsumptionOwn(article);
        }

        public double GetCurrentConsumptionOwn(Article article)
        {
            // The property key is passed exactly as written, because the lookup must match the key
            // held in the product data.
            return _productService.GetArticlePropertyValue(article.Mlfb, "CurrentConsumtion").AsUnit(Unit.Ampere)
                .AsDouble();
        }

        public double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            Article article = solutionGraph.GetParent<Article>(networkInterface);
            return GetCurrentConsumptionMax1L(article, solutionGraph);
        }

        public double GetCurrentConsumptionMax1L(Article article, ISolutionGraph solutionGraph)
        {
            return GetCurrentConsumptionOwnMax(article);
        }

        public double GetCurrentConsumptionMax2L(Article article, ISolutionGraph solutionGraph)
        {
            // Reads the 2L maximum from product data even though this calculator reports no 2L
            // supply and a zero 2L consumption.
            return _productService.GetArticlePropertyValue(article.Mlfb, "SumCurrent2LMax").AsUnit(Unit.Ampere)
                .AsDouble();
        }

        public double GetCurrentConsumptionOwnMax(Article article)
        {
            return _productService.GetArticlePropertyValue(article.Mlfb, "CurrentConsumptionMax").AsUnit(Unit.Ampere)
                .AsDouble();
        }

        public double GetLoadCurrent1L(ISolutionGraph graph, Article article)
        {
            return 0;
        }

        public double GetLoadCurrent(ISolutionGraph graph, Article article)
        {
            return 0;
        }

        public double GetLoadCurrent2L(ISolutionGraph graph, Article article)
        {
            return 0;
        }

        /// <summary>
        /// All current flows on 1L here, so the 1L figure for an interface equals its total
        /// consumption.
        /// </summary>
        public double GetCurrentConsumption1L(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            return GetCurrentConsumption(solutionGraph, networkInterface);
        }

        public double GetCurrentConsumption2L(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            return 0;
        }

        public bool HasOtherSupplyVoltage(Article article)
        {
            return false;
        }

        public bool IsDataValid(Device device)
        {
            return true;
        }

        /// <summary>
        /// Every article handled here is reported as fed by 1L, while IsSuppliedBy2L and both
        /// supply-for checks stay false.
        /// </summary>
        public bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article)
        {
            return true;
        }

        public bool IsSuppliedBy2L(ISolutionGraph solutionGraph, Article article)
        {
            return false;
        }

        public bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article)
        {
            return false;
        }

        public bool IsSupplyFor2L(ISolutionGraph solutionGraph, Article article)
        {
            return false;
        }

        public bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
        {
            // For example, an own consumption of 0.06 A gives true, and a value of 0 gives false,
            // so no interface is created.
            return this.GetCurrentConsumption1L(article) > 0;
        }

        /// <summary>
        /// The value is discarded, which matches GetLoadCurrent1L always returning 0.
        /// </summary>
        public void SetLoadCurrent1L(Article article, double value)
        {
        }

        public void SetLoadCurrent2L(Article article, double value)
        {
        }

        public void SetLoadCurrent(Article article, double value)
        {
        }

        public IEnumerable<Article> GetArticlesWhichShouldHaveRedundantNetworkInterfaces(ISolutionGraph solutionGraph, Device device)
        {
            yield break;
        }
    }
}
