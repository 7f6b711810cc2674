/*
 * Computes device and module dimensions by choosing a calculation from the value name. Height and
 * depth come from product properties of the modules plugged in racks. Both widths are handed to
 * CalculationHelper along with the product service. A detailed dimension table is built only for
 * the value name Limits.DeviceDimension.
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
    class CalculationServiceSimocodeMCP : CalculationServiceBase
    {
        public CalculationServiceSimocodeMCP(IProductService productService) : base(productService)
        {
        }

        public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            switch (valueName)
            {
                case "Limits.DeviceDimension.Height":
                    return CalculateMaxPropertyOfModules(device, solutionGraph, "Height");
                case "Limits.DeviceDimensionModules.Width":
                    return CalculationHelper.CalculateDimensionModulesWidth(device, solutionGraph, ProductService);
                case "Limits.DeviceDimension.Depth":
                    return CalculateMaxPropertyOfModules(device, solutionGraph, "Depth");
                case "Limits.DeviceDimension.Width":
                    return CalculationHelper.CalculateDeviceDimensionWidth(device, solutionGraph, ProductService);
                // Unsupported names throw, and this message names the device's DeviceTypeId rather
                // than its product type.
                default:
                    throw new CalculationServiceException($"{valueName} not implemented for {device.DeviceTypeId}");
            }
        }

        public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            if (valueName == "Limits.DeviceDimension")
            {
                return DetailedCalculationHelper.CalculateDetailedModuleDimensions(device, solutionGraph, ProductService);
            }
            else
            {
                return new DataTable();
            }
        }

        public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Height and Depth share this path; key is the product property name read for each module.
        /// </summary>
        private CalculationResult CalculateMaxPropertyOfModules(Device device, ISolutionGraph graph, string key)
        {
            var modules = device.GetArticlesPluggedInRacks<Module>(graph);
            // Select is lazy, so the property lookups run only as
            // CalculationHelper.CalculateDimensionInDouble enumerates the values; with no plugged
            // modules the helper receives an empty sequence.
            return CalculationHelper.CalculateDimensionInDouble(modules.Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, key)));
        }
    }
}
