/*
 * Works out 24 V DC current figures for switch devices on top of the shared base calculator. When
 * a network interface resolves to a rack, the current is summed over every rack of that device
 * plus every module plugged anywhere in it. Any other article counts alone. Currents are never
 * user-defined, and the switch is never reported as supplied by or supplying 1L. A 1L interface is
 * needed only when the device has no power module and the switch helper reports 24 V DC for the
 * article.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Business.Calculation.IndustrialCommunication;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt
{
    internal class Dc24VoltCalculatorSwitch : Dc24VoltCalculatorBase
    {
        public Dc24VoltCalculatorSwitch(IProductService productService) : base(productService)
        {
        }

        public override bool AreCurrentsDefinedByUser => false;

        public override bool SupportsDetailedCalculation(Device device)
        {
            return false;
        }

        private static IEnumerable<Article> GetArticlesForCalculation(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            // The article behind the interface decides the scope: a rack widens the calculation to
            // the whole device, and anything else is taken alone.
            Article mainArticle = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);
            if (mainArticle is Rack rack)
            {
                Device device = solutionGraph.GetDevice(rack);
                IEnumerable<Rack> racks = solutionGraph.GetRacks(device);
                IEnumerable<Module> modules = device.GetArticlesPluggedAnywhere<Module>(solutionGraph);
                // Distinct stops an article that appears both among the racks and among the
                // modules from being counted twice.
                return racks.OfType<Article>().Concat(modules).Distinct();
            }
            else
            {
                return Enumerable.Repeat(mainArticle, 1);
            }
        }
        

        public override double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            // Adds the 1L consumption of each article in scope, e.g. one rack at 0.1 plus two
            // modules at 0.2 each gives 0.5.
            return GetArticlesForCalculation(solutionGraph, networkInterface).Sum(a => GetCurrentConsumption1L(a));
        }

        /// <summary>
        /// Unlike the interface overload, this one counts only the given article and never widens
        /// to the rest of the rack.
        /// </summary>
        public override double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment)
        {
            return GetCurrentConsumption1L(articleInSegment);
        }

        public override double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            // Same scope as GetCurrentConsumption, but it sums the per-article maximum values
            // instead.
            return GetArticlesForCalculation(solutionGraph, networkInterface).Sum(a => GetCurrentConsumptionMax1L(a, solutionGraph));
        }

        private bool HasPowerModule(ISolutionGraph solutionGraph, Device device)
        {
            return solutionGraph.GetChildren<Article>(device).Any(IsPowerModule);
        }

        public override bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article)
        {
            return false;
        }

        public override bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article)
        {
            return false;
        }

        public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
        {
            Device device = solutionGraph.GetDevice(article);
            // A device that holds a power module gets its supply that way, so none of its articles
            // asks for a 1L interface.
            if (HasPowerModule(solutionGraph, device))
            {
                return false;
            }

            return SwitchHelper.HasVoltageDc24Volt(ProductService, article);
        }
    }
}
