/*
 * Variant of the default calculator for devices without a rack. The rated and peak currents for a
 * network interface come from the device properties "ModifiedRatedCurrent" and
 * "ModifiedPeakCurrent". The per-article consumption overload is inherited. Validity requires both
 * properties. One article per device is picked for the 1L interface, and articles whose product
 * data flags "ArticleNotForDeviceCreation" are never picked.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Module = Cyravex.Business.SelectionTool.Model.Module;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt
{
    internal class Dc24VoltDefaultCalculatorWithoutRack : Dc24VoltDefaultCalculator
    {
        public Dc24VoltDefaultCalculatorWithoutRack(IProductService productService) : base(productService)
        {
        }

        public override bool AreCurrentsDefinedByUser => true;

        public override bool SupportsDetailedCalculation(Device device)
        {
            return false;
        }

        private bool AllowedForDeviceCreation(Article article)
        {
            // An article is eligible unless its product data sets the
            // "ArticleNotForDeviceCreation" flag to true.
            return !ProductService.GetArticlePropertyValue(article.Mlfb, "ArticleNotForDeviceCreation").AsBool();
        }

        public override double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            Device device = solutionGraph.GetDevice(networkInterface);
            return GetDoubleFromPropertiesContainer(device, "ModifiedRatedCurrent");
        }

        public override double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            Device device = solutionGraph.GetDevice(networkInterface);
            return GetDoubleFromPropertiesContainer(device, "ModifiedPeakCurrent");
        }

        public override bool IsDataValid(Device device)
        {
            return device.GetProperty("ModifiedRatedCurrent") != null && device.GetProperty("ModifiedPeakCurrent") != null;
        }

        public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
        {
            Device device = solutionGraph.GetDevice(article);
            List<Module> modulesOrEMs =
                device.GetArticlesAllWithOrderOnly<Module>(solutionGraph).Where(AllowedForDeviceCreation).ToList();
            if (modulesOrEMs.Any())
            {
                // For example, with eligible modules [A, B], only A returns true.
                return modulesOrEMs.First() == article;
            }
            else
            {
                // With no eligible module, the first eligible article of any kind is chosen. First
                // throws InvalidOperationException when the device has no eligible article at all.
                return device.GetArticlesAllWithOrderOnly<Article>(solutionGraph)
                    .Where(AllowedForDeviceCreation)
                    .First() == article;
            }
        }
    }
}
