/*
 * Handles drive controller devices, where every article counts as supplied by 1L and none acts as
 * a 1L supply. Consumption queries go to the base rack helpers. In each rack, the 1L network
 * interface is placed on the first CPU among that rack's plugged articles.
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

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt
{
    internal class Dc24VoltCalculatorS71500DriveController : Dc24VoltCalculatorBase
    {
        public Dc24VoltCalculatorS71500DriveController(IProductService productService) : base(productService)
        {
        }

        public override bool AreCurrentsDefinedByUser => false;

        /// <summary>
        /// Detailed calculation is on for every device.
        /// </summary>
        public override bool SupportsDetailedCalculation(Device device) => true;

        public override double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            return GetCurrentConsumptionInRack(solutionGraph, networkInterface);
        }

        public override double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            return GetCurrentConsumptionInRackMax(solutionGraph, networkInterface);
        }

        public override bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article)
        {
            return true;
        }

        public override bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article)
        {
            return false;
        }

        public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
        {
            // Finds the rack holding this article by matching Id across the racks of its device.
            var rackForArticle = GetRackForArticle(article, solutionGraph);
            var articlesPlugged = rackForArticle?.GetArticlesPlugged<Article>(solutionGraph);
            // The null-conditional chain turns a missing rack into null, and the method then
            // returns false. Only the first CPU in the order GetArticlesPlugged yields is chosen,
            // so a second CPU in the same rack returns false.
            var cpuToPutInterfaceOn = articlesPlugged?.FirstOrDefault(CanHaveInterface1L);
            return article == cpuToPutInterfaceOn;
        }

        private static IEnumerable<Module> GetAllPluggedModules(ISolutionGraph solutionGraph, Article article)
        {
            return solutionGraph.GetDevice(article).GetArticlesPluggedInRacks<Module>(solutionGraph);
        }

        private static Rack GetRackForArticle(Article article, ISolutionGraph solutionGraph)
        {
            // Matches by Id, not by reference, and returns null when no rack of the device holds
            // such an article.
            return solutionGraph.GetRacks(article.GetDevice(solutionGraph)).FirstOrDefault(r => r.GetArticlesPlugged<Article>(solutionGraph).Any(a => a.Id == article.Id));
        }

        private bool CanHaveInterface1L(Article article) => IsCpu(article);
    }
}
