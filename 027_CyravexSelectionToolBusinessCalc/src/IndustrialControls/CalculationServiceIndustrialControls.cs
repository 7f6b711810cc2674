/*
 * Supplies a calculation service whose methods compute nothing. Every value calculation returns
 * null instead of a CalculationResult, and detail requests get an empty DataTable. Current
 * consumption comes back as NaN for both numeric fields, with both flags false. Callers of
 * CalculateAsResult on this service must cope with a null result.
 */
using System.Data;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation;

namespace Cyravex.SelectionTool.Business.Calculation.IndustrialControls
{
    class CalculationServiceIndustrialControls : CalculationServiceBase
    {
        public CalculationServiceIndustrialControls(IProductService productService) : base(productService)
        {
        }

        public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            return null;
        }

        public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            return new DataTable();
        }

        public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
        {
            return new CurrentConsumptionInfo(double.NaN, false, double.NaN, false);
        }
    }
}
