/*
 * Computes dimension and weight values for power supply devices from the articles ordered in the
 * solution graph. CalculateAsResult maps a value name to a calculator. Each calculator gets the
 * device's articles through GetModules, which drops those flagged ArticleNotForDeviceCreation,
 * then reads one property per article from the product service. Width and weight pass those values
 * to a summing helper, while height and depth use CalculationHelper.CalculateDimensionInDouble. An
 * empty module list gives a null value instead of calling a helper, and current consumption and
 * details return fixed empty results.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.PowerSupplies
{
    internal class CalculationServicePowerSupplies : CalculationServiceBase
    {
        public CalculationServicePowerSupplies(IProductService productService) : base(productService)
        {
        }

        public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            // Value names not listed here throw CalculationServiceException. The Sketch.Height
            // name shares the height path and Sketch.Width shares the modules-width path.
            switch (valueName)
            {
                case "Limits.DeviceDimension.Width":
                    return CalculateDeviceDimensionWidth(device, solutionGraph);

                case "Limits.DeviceDimension.Height":
                case "Limits.Sketch.Height":
                    return CalculateDeviceDimensionHeight(device, solutionGraph);

                case "Limits.DeviceDimension.Depth":
                    return CalculateDeviceDimensionDepth(device, solutionGraph);

                case "Limits.Weight.Current":
                    return CalculateDeviceWeight(device, solutionGraph);

                case "Limits.DeviceDimensionModules.Width":
                case "Limits.Sketch.Width":
                    return CalculateDeviceDimensionModulesWidth(device, solutionGraph);

                default:
                    throw new CalculationServiceException("Calculation PowerSupply for " + valueName + " not possible!");
            }
        }

        public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
        {
            // Returns zero for both figures, with both flags true, whatever the article.
            return new CurrentConsumptionInfo(0, true, 0, true);
        }

        public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            // Returns an empty table for every value name, so callers get no detail rows for power
            // supplies.
            return new DataTable();
        }

        private CalculationResult CalculateDeviceDimensionDepth(Device device, ISolutionGraph solutionGraph)
        {
            // ToList materializes the filtered sequence once, so Any and the later Select do not
            // re-run the graph query and the per-article flag lookup inside GetModules.
            var modules = GetModules(solutionGraph, device).ToList();

            // With no modules the result is a null value in meters rather than a helper call on an
            // empty sequence.
            if (!modules.Any())
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));

            return CalculationHelper.CalculateDimensionInDouble(modules.Select(delegate (Article module) { return ProductService.GetArticlePropertyValue(module.Mlfb, "Depth"); }));
        }

        private CalculationResult CalculateDeviceDimensionHeight(Device device, ISolutionGraph solutionGraph)
        {
            var modules = GetModules(solutionGraph, device).ToList();

            if (!modules.Any())
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));

            return CalculationHelper.CalculateDimensionInDouble(modules.Select(delegate (Article module) { return ProductService.GetArticlePropertyValue(module.Mlfb, "Height"); }));
        }

        /// <summary>
        /// By default this equals the plain device width, and derived classes can override it
        /// separately from CalculateDeviceDimensionWidth.
        /// </summary>
        protected virtual CalculationResult CalculateDeviceDimensionModulesWidth(Device device, ISolutionGraph solutionGraph)
        {
            return CalculateDeviceDimensionWidth(device, solutionGraph);
        }

        protected virtual CalculationResult CalculateDeviceDimensionWidth(Device device, ISolutionGraph solutionGraph)
        {
            var modules = GetModules(solutionGraph, device).ToList();

            if (!modules.Any())
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter), default(CalculationStatus));

            // Each module's Width property is handed to the summing helper with Unit.Meter as the
            // result unit.
            return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(modules.Select(delegate (Article module) { return ProductService.GetArticlePropertyValue(module.Mlfb, "Width"); }), Unit.Meter);
        }

        private CalculationResult CalculateDeviceWeight(Device device, ISolutionGraph solutionGraph)
        {
            var modules = GetModules(solutionGraph, device).ToList();

            if (!modules.Any())
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Gram));

            // Weight uses the same summing helper as width, but in grams.
            return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(modules.Select(delegate (Article module) { return ProductService.GetArticlePropertyValue(module.Mlfb, "Weight"); }), Unit.Gram);
        }

        protected virtual IEnumerable<Article> GetModules(ISolutionGraph solutionGraph, Device device)
        {
            // Each article in the sequence costs one product-service lookup of its exclusion flag,
            // and this happens every time the sequence is enumerated.
            return device.GetArticlesAllWithOrderOnly<Article>(solutionGraph, false).Where(delegate (Article article) { return !IsArticleNotForDeviceCreation(article); });
        }

        private bool IsArticleNotForDeviceCreation(Article article)
        {
            // Articles whose flag reads true are left out of every dimension and weight
            // calculation in this class.
            return ProductService.GetArticlePropertyValue(article.Mlfb, "ArticleNotForDeviceCreation").AsBool();
        }

        public override ValueWithUnit CalculateModulesHeight(Rack rack, ISolutionGraph solutionGraph)
        {
            // Rack-level height and width ignore GetModules and delegate to CalculationHelper with
            // this service's product service.
            return CalculationHelper.CalculateModulesHeightWithoutAccessories(rack, solutionGraph, ProductService);
        }

        public override ValueWithUnit CalculateModulesWidth(Rack rack, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateModulesWidth(rack, solutionGraph, ProductService);
        }
    }
}
