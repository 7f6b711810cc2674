/*
 * Works out a device's depth, height, width and weight only from the articles on it that belong to
 * the ScalanceM or ScalanceS article groups, ignoring every other article. Each override collects
 * those articles through GetScalanceMorS, reads one named article property per article from the
 * product service, and hands the list to a CalculationHelper method. When no such article is
 * present, the override returns a null value carrying the expected unit instead of calling the
 * helper.
 */
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.IndustrialCommunication
{
    /// <summary>
    /// Account for: Scalance M, Scalance S
    /// </summary>
    internal class CalculationRemoteNetworksDevice : CalculationServiceSwitch
    {
        public CalculationRemoteNetworksDevice(IProductService productService) : base(productService)
        {
        }

        /// <summary>
        /// One Depth property value is read per Scalance M or S article, so a device with two such
        /// modules passes two values to the helper.
        /// </summary>
        protected override CalculationResult CalculateDeviceDimensionDepth(Device device, ISolutionGraph solutionGraph)
        {
            var values = GetScalanceMorS(device, solutionGraph).Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Depth")).ToList();
            if (values.Any())
            {
                return CalculationHelper.CalculateDimensionInDouble(values);
            }

            // With no matching article the result is a null value in meters, which keeps the unit
            // even though there is nothing to measure.
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
        }

        protected override CalculationResult CalculateDeviceDimensionHeight(Device currentDevice,
            ISolutionGraph solutionGraph)
        {
            var values = GetScalanceMorS(currentDevice, solutionGraph)
                .Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Height")).ToList();
            if (values.Any())
            {
                // Height and depth go through a different helper than width and weight, which are
                // summed across modules.
                return CalculationHelper.CalculateDimensionInDouble(values);
            }

            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
        }

        protected override CalculationResult CalculateDeviceDimensionWidth(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var values = GetScalanceMorS(currentDevice, solutionGraph)
                .Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Width")).ToList();
            if (values.Any())
            {
                // Each module's Width adds to one total in meters, so modules placed side by side
                // widen the device.
                return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(values, Unit.Meter);
            }

            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
        }

        protected override CalculationResult CalculateDeviceWeight(Device device, ISolutionGraph solutionGraph)
        {
            var values = GetScalanceMorS(device, solutionGraph)
                .Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Weight")).ToList();
            if (values.Any())
            {
                // The Weight values of all matching modules are added into one total in grams, and
                // the empty case below also uses grams.
                return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(values, Unit.Gram);
            }

            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Gram));
        }

        /// <summary>
        /// The list is built once per call, so each article's group check runs only once even
        /// though callers enumerate the result twice.
        /// </summary>
        private IEnumerable<IArticle> GetScalanceMorS(Device device, ISolutionGraph solutionGraph)
        {
            return device.GetArticlesAllWithOrderOnly<Article>(solutionGraph, false)
                .Where(module => IsScalanceMorS(module.Mlfb)).ToList();
        }

        /// <summary>
        /// ScalanceS is checked only when the article is not in ScalanceM, because || stops at the
        /// first true.
        /// </summary>
        private bool IsScalanceMorS(string articleNumber)
        {
            return ProductService.IsMemberOfArticleGroup(articleNumber, "ScalanceM") ||
                   ProductService.IsMemberOfArticleGroup(articleNumber, "ScalanceS");
        }
    }
}
