/*
 * Checks whether any power segment of a device draws more load power than its maximum, using a
 * data table computed by the calculation service.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Device = Cyravex.Business.SelectionTool.Model.Device;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Helper
{
    internal static class PlantConfiguratorCalculationHelper
    {
        /// <summary>
        /// Each row's item array holds CalculationResult values: current load power at index 1 and
        /// maximum at index 2.
        /// </summary>
        private static double GetCurrentLoadPower(IList<object> powerSegmentArray)
            => ((CalculationResult)powerSegmentArray[1]).ValueWithUnit.AsDouble();

        private static double GetMaxLoadPower(IList<object> powerSegmentArray)
            => ((CalculationResult)powerSegmentArray[2]).ValueWithUnit.AsDouble();

        public static bool LoadPowerExceededS71500Et200Mp(ICalculationService calculationService, ISolutionGraph solutionGraph, Device device)
        {
            var calculationResult = calculationService.CalculateDataTable("Limist.PowerSegments", device, solutionGraph);
            var rowValues = calculationResult.Rows.OfType<DataRow>().Select(row => row.ItemArray);
            // Strictly greater: a segment at exactly its maximum, e.g. 10 of 10, is not exceeded,
            // and an empty table gives false.
            return rowValues.Any(array => GetCurrentLoadPower(array) > GetMaxLoadPower(array));
        }
    }
}
