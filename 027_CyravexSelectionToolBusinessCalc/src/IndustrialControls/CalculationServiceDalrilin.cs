/*
 * Computes sketch width and height for a device from the first ordered module on it, reading that
 * module's Width or Height property through the product service. CalculateAsResult picks one of
 * two static helpers by value name. Both helpers run the same steps: argument checks, module
 * lookup, then property lookup. When either lookup yields nothing, they return a null millimetre
 * value marked Incomplete.
 */
using System;
using System.Data;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation;

namespace Cyravex.SelectionTool.Business.Calculation.IndustrialControls
{
    class CalculationServiceDalrilin : CalculationServiceBase
    {
        public CalculationServiceDalrilin(IProductService productService) : base(productService)
        {
        }

        /// <summary>
        /// Passes the inherited ProductService into the static helpers, so they work only from
        /// their arguments.
        /// </summary>
        public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            switch (valueName)
            {
                case "Limits.Sketch.Width":
                    return CalculateModuleWidth(device, solutionGraph, ProductService);
                case "Limits.Sketch.Height":
                    return CalculateModuleHeight(device, solutionGraph, ProductService);
                // Any value name other than the two sketch names is rejected with a message naming
                // the value and the device's product type.
                default:
                    throw new CalculationServiceException($"Calculation for '{valueName}' on '{device.ProductType}' not possible!");
            }
        }

        public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
        {
            throw new NotImplementedException();
        }

        public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// On the complete path the height is returned exactly as the product service reports it,
        /// with whatever unit it carries; millimetres appear only in the null results.
        /// </summary>
        private static CalculationResult CalculateModuleHeight(Device device, ISolutionGraph solutionGraph, IProductService productService)
        {
            ArgumentNullException.ThrowIfNull(device, nameof(device));
            ArgumentNullException.ThrowIfNull(solutionGraph, nameof(solutionGraph));
            ArgumentNullException.ThrowIfNull(productService, nameof(productService));

            // Only the first module found is used, so further modules on the device do not affect
            // the height.
            Module? module = device.GetArticlesAllWithOrderOnly<Module>(solutionGraph, false).FirstOrDefault();
            if (module == null)
            {
                // A device without a module does not throw here; it yields a null millimetre value
                // marked Incomplete.
                return new(Cyravex.Shared.Units.ValueWithUnit.CreateNull(Cyravex.Shared.Units.Unit.MilliMeter), CalculationStatus.Incomplete);
            }

            var heightOfModule = productService.GetArticlePropertyValue(module.Mlfb, "Height");
            // A module whose product data has no Height also ends as Incomplete, with the same
            // null value as the missing-module case.
            if (heightOfModule.IsNull)
            {
                return new(Cyravex.Shared.Units.ValueWithUnit.CreateNull(Cyravex.Shared.Units.Unit.MilliMeter), CalculationStatus.Incomplete);
            }

            return new(heightOfModule, CalculationStatus.Complete);
        }

        /// <summary>
        /// Same steps as the height calculation, but reads the Width property of the first module.
        /// </summary>
        private static CalculationResult CalculateModuleWidth(Device device, ISolutionGraph solutionGraph, IProductService productService)
        {
            ArgumentNullException.ThrowIfNull(device, nameof(device));
            ArgumentNullException.ThrowIfNull(solutionGraph, nameof(solutionGraph));
            ArgumentNullException.ThrowIfNull(productService, nameof(productService));

            Module? module = device.GetArticlesAllWithOrderOnly<Module>(solutionGraph, false).FirstOrDefault();
            if (module == null)
            {
                return new(Cyravex.Shared.Units.ValueWithUnit.CreateNull(Cyravex.Shared.Units.Unit.MilliMeter), CalculationStatus.Incomplete);
            }

            var widthOfModule = productService.GetArticlePropertyValue(module.Mlfb, "Width");
            if (widthOfModule.IsNull)
            {
                return new(Cyravex.Shared.Units.ValueWithUnit.CreateNull(Cyravex.Shared.Units.Unit.MilliMeter), CalculationStatus.Incomplete);
            }

            return new(widthOfModule, CalculationStatus.Complete);
        }
    }
}
