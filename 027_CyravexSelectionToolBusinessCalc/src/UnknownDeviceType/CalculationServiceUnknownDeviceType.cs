/*
 * Returns fixed placeholder results for devices of unrecognized type. Any requested value comes
 * back as a null value with a string unit, current consumption as NaN with both flags false, and
 * details as an empty table. None of the methods look up product data.
 */
using System;
using System.Data;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.UnknownDeviceType
{
    internal class CalculationServiceUnknownDeviceType : CalculationServiceBase
    {
        public CalculationServiceUnknownDeviceType(IProductService productService) : base(productService)
        {
        }

        public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
        }

        public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
        {
            return new CurrentConsumptionInfo(double.NaN, false, double.NaN, false);
        }

        public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            return new DataTable();
        }
    }
}
