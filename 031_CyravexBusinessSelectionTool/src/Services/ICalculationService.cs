/*
 * Declares device calculations in a solution graph: a named value as ValueWithUnit or as
 * DataTable, current consumption info for an article, and module height and width for a rack.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Shared.Units;
using System.Data;

namespace Cyravex.Business.SelectionTool.Services
{
    public interface ICalculationService
    {
        ValueWithUnit CalculateValueWithUnit(string valueName, Device device, ISolutionGraph solutionGraph);

        DataTable CalculateDataTable(string valueName, Device device, ISolutionGraph solutionGraph);

        CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph);

        ValueWithUnit CalculateModulesHeight(Rack rack, ISolutionGraph solutionGraph);

        ValueWithUnit CalculateModulesWidth(Rack rack, ISolutionGraph solutionGraph);
    }
}
