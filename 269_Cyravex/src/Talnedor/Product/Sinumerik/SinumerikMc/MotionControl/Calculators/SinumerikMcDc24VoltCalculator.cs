/*
 * Answers the 24 V network calculator's questions for SinumerikMc devices with a fixed, simple
 * model. Every article counts as fed only by 1L, no article is a supply, and none needs a separate
 * or redundant infeed. Current figures come from article properties, looked up by Mlfb through the
 * product service and read in amperes. Calls made per network interface first resolve the
 * interface's parent article and then take that article's own value. Load currents are always
 * reported as 0, and any value set for them is discarded.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Calculators
{
    /// <summary>
    /// NetworkCalculator for SinumerikMc
    /// </summary>
    public class SinumerikMcDc24VoltCalculator : IDc24VoltCalculator
    {
        private readonly IProductService _productService;
        public SinumerikMcDc24VoltCalculator(IProductService productService)
        {
            _productService = productService;
        }
        
        /// <summary>
        /// Currents are never entered by the user, and no detailed calculation is offered for any
        /// device.
        /// </summary>
        public bool AreCurrentsDefinedByUser => false;
        public bool SupportsDetailedCalculation(Device device)
        {
            return false;
        }

        public string DeviceType => "SinumerikMc";

        public bool IsCalculatorFor(Device device)
        {
            // Plain string equality, so only a DeviceTypeId of exactly "SinumerikMc", with the
            // same case, selects this calculator.
            return device.DeviceTypeId == DeviceType;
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
            // The interface has no figure of its own; its consumption is that of the article it
            // belongs to, as read by GetCurrentConsumptionOwn.
            var article = solutionGraph.GetParent<Article>(networkInterface);
            return GetCurrentConsumption1L(article);
        }

        public double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment)
        {
            return GetCurrentConsumption1L(articleInSegment);
        }

        /// <summary>
        /// Returns the article's own consumption unchanged; nothing is added for other articles in
        /// the segment.
        /// </summary>
        public double GetCurrentConsumption1L(Article article)
        {
            return GetCurrentConsumptionOwn(article);
        }
        
        public double GetCurrentConsumptionOwn(Article article)
        {
            // The key must match the property name stored for the article, since PropertyValue
            // looks it up by this exact string.
            var val = PropertyValue(article, "CurrentConsumtion");
            return val.AsUnit(Unit.Ampere).AsDouble();
        }        
        
        public double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            // Same path as GetCurrentConsumption, but ending at the CurrentConsumptionMax
            // property.
            var article = solutionGraph.GetParent<Article>(networkInterface);
            return GetCurrentConsumptionMax1L(article, solutionGraph);
        }

        public double GetCurrentConsumptionMax1L(Article article, ISolutionGraph solutionGraph)
        {
            // solutionGraph is not consulted; the maximum depends on the article alone.
            return GetCurrentConsumptionOwnMax(article);
        }

        public double GetCurrentConsumptionMax2L(Article article, ISolutionGraph solutionGraph)
        {
            // Taken from the article's SumCurrent2LMax property; this is the only 2L figure here
            // that is not a constant 0.
            var val = PropertyValue(article, "SumCurrent2LMax");
            return val.AsUnit(Unit.Ampere).AsDouble();
        }

        public double GetCurrentConsumptionOwnMax(Article article)
        {
            var val = PropertyValue(article, "CurrentConsumptionMax");
            return val.AsUnit(Unit.Ampere).AsDouble();
        }

        public double GetLoadCurrent1L(ISolutionGraph graph, Article article)
        {
            return 0;
        }

        // Members of the interface's other version (1L/2L per network interface): every article here is supplied by 1L
        // only, so the 1L consumption is the interface's consumption and the 2L side carries nothing.
        public double GetCurrentConsumption1L(ISolutionGraph solutionGraph, NetworkInterface networkInterface) =>
            GetCurrentConsumption(solutionGraph, networkInterface);

        public double GetCurrentConsumption2L(ISolutionGraph solutionGraph, NetworkInterface networkInterface) => 0;

        public double GetLoadCurrent2L(ISolutionGraph graph, Article article) => 0;

        /// <summary>
        /// Load currents are never stored, as for SetLoadCurrent1L.
        /// </summary>
        public void SetLoadCurrent2L(Article article, double value)
        {
        }

        public double GetLoadCurrent(ISolutionGraph graph, Article article)
        {
            // Like GetLoadCurrent1L and GetLoadCurrent2L, this always returns 0, matching setters
            // that discard their value.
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

        public bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article)
        {
            // Every article counts as fed by 1L, whatever the graph.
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
            // A 1L interface is needed only for a positive own consumption: an article whose
            // property reads 0.5 A needs one, while one reading 0 A does not.
            return GetCurrentConsumption1L(article) > 0;
        }

        public void SetLoadCurrent1L(Article article, double value)
        {
        }

        public void SetLoadCurrent(Article article, double value)
        {
        }

        public IEnumerable<Article> GetArticlesWhichShouldHaveRedundantNetworkInterfaces(
            ISolutionGraph solutionGraph, Device device)
        {
            yield break;
        }

        private ValueWithUnit PropertyValue(Article article, string key)
        {
            // Looks the value up by the article's Mlfb and the given key; callers then read it as
            // amperes through AsUnit.
            return _productService.GetArticlePropertyValue(article.Mlfb, key);
        }
    }
}
