/*
 * Computes 24 V DC figures for devices whose type id equals the remote networks device class name.
 * It implements IDc24VoltCalculator directly instead of using the shared base class. Only articles
 * in one of three article groups, checked through the product service, take part. They report a
 * need for a 1L network interface, and their interface current is read from product data. The
 * remaining current, load and supply queries return zero, NaN, false or an empty sequence, except
 * the maximum, which repeats the nominal value. The setters ignore their input, which fits
 * AreCurrentsDefinedByUser being false.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt.Supply;
using Cyravex.Business.Model;
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Business.Calculation.Types;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt
{
    /// <summary>
    /// Calculator for the remote communication.
    /// </summary>
    public class Dc24VoltCalculatorRemoteCommunication : IDc24VoltCalculator
    {
        /// <summary>
        /// Product lookup behind every group check and the current read; stored as passed in,
        /// without a null check.
        /// </summary>
        private readonly IProductService _productService;

        public Dc24VoltCalculatorRemoteCommunication(IProductService productService)
        {
            _productService = productService;
        }

        public bool AreCurrentsDefinedByUser => false;

        public bool SupportsDetailedCalculation(Device device)
        {
            return false;
        }

        public string DeviceType => CyravexNames.ClassNames.RemoteNetworksDevice;


        public bool IsCalculatorFor(Device device)
        {
            // String == is an ordinal, case-sensitive match, so a type id that differs only in
            // case is not handled here.
            return device.DeviceTypeId == DeviceType;
        }

        private bool IsScalanceMum(IArticle article)
        {
            // Looks up the group by a literal name, while the two checks below use named
            // constants.
            return _productService.IsMemberOfArticleGroup(article.Mlfb, "ScalanceMum");
        }

        private bool IsScalanceM(IArticle article)
        {
            return _productService.IsMemberOfArticleGroup(article.Mlfb, CyravexNames.ArticleGroups.ScalanceM);
        }

        private bool IsScalanceS(IArticle article)
        {
            return _productService.IsMemberOfArticleGroup(article.Mlfb, CyravexNames.ArticleGroups.ScalanceS);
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
            // The consumption belongs to the article that owns the interface, found as its parent
            // in the graph.
            var article = solutionGraph.GetParent<Article>(networkInterface);
            // The same three groups decide NeedsNetworkInterface1L, so the article that asks for a
            // 1L interface is also the one that reports a current on it.
            if (IsScalanceMum(article) || IsScalanceM(article) || IsScalanceS(article))
            {
                // The product property is taken as a value in amperes before it becomes a plain
                // double.
                return _productService.GetArticlePropertyValue(article.Mlfb, CyravexNames.ProductProperties.CurrentConsumtion).AsUnit(Unit.Ampere).AsDouble();
            }
            // Articles outside the three groups add nothing to the interface load.
            return 0;
        }

        public double GetCurrentConsumption1L(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            return 0;
        }

        public double GetCurrentConsumption2L(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            return 0;
        }

        public double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment)
        {
            return 0;
        }

        public double GetCurrentConsumption1L(Article article)
        {
            return 0;
        }

        public double GetCurrentConsumptionOwn(Article article)
        {
            return 0;
        }

        public double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            // No separate maximum exists here, so the maximum equals the nominal consumption from
            // the method above.
            return GetCurrentConsumption(solutionGraph, networkInterface);
        }

        public double GetCurrentConsumptionMax1L(Article article, ISolutionGraph solutionGraph)
        {
            // NaN, not 0, is returned here and in the two methods below; ordered comparisons and
            // == with NaN are all false, so a limit check against it never succeeds.
            return Double.NaN;
        }

        public double GetCurrentConsumptionMax2L(Article article, ISolutionGraph solutionGraph)
        {
            return Double.NaN;
        }

        public double GetCurrentConsumptionOwnMax(Article article)
        {
            return Double.NaN;
        }

        public double GetLoadCurrent1L(ISolutionGraph graph, Article article)
        {
            return 0;
        }

        public double GetLoadCurrent2L(ISolutionGraph graph, Article article)
        {
            return 0;
        }

        public double GetLoadCurrent(ISolutionGraph graph, Article article)
        {
            return 0;
        }

        public bool HasOtherSupplyVoltage(Article article)
        {
            return false;
        }

        /// <summary>
        /// Nothing is checked, so every device counts as valid.
        /// </summary>
        public bool IsDataValid(Device device)
        {
            return true;
        }

        public bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article)
        {
            return false;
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

        /// <summary>
        /// Mirrors the group test in GetCurrentConsumption for a network interface.
        /// </summary>
        public bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
        {
            return IsScalanceMum(article) || IsScalanceM(article) || IsScalanceS(article);
        }

        /// <summary>
        /// The value is discarded here and in the two setters below, so the GetLoadCurrent methods
        /// keep returning 0.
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
