/*
 * Declares device calculation details within a solution graph: a single result or a DataTable per
 * value name, summary and details tables built with a text provider, merging those tables, and
 * flagging configuration options in a merged table.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Text;
using System.Data;
using System.Globalization;

namespace Cyravex.Business.SelectionTool.Services
{
    public interface ICalculationDetailsService
    {
        void AddConfigurationOptionsFlag(ITextProvider<string> textProvider, DataTable mergedSummaryDetailsTable, Device device, ISolutionGraph solutionGraph);

        CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph);

        DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph);

        /// <summary>
        /// Only this builder takes a CultureInfo; the other table builders work with just the text
        /// provider.
        /// </summary>
        DataTable CreateDetailsTable(ITextProvider<string> textProvider, ISolutionGraph solutionGraph, Device currentDevice, ILimitItemData limitItemData, CultureInfo culture);

        DataTable CreateDetailsTableForConfigOptions(ITextProvider<string> textProvider, ISolutionGraph solutionGraph, Device device);

        DataTable CreateSummaryTable(ITextProvider<string> textProvider, ISolutionGraph solutionGraph, Device currentDevice, ILimitItemData limitItemData);

        string GetDescription(ILimitItemData limitItemData, Device currentDevice);

        /// <summary>
        /// Takes a summary and a details table plus the limit item data and returns a DataTable;
        /// AddConfigurationOptionsFlag instead works on an already merged table and returns
        /// nothing.
        /// </summary>
        DataTable MergeTables(ITextProvider<string> textProvider, DataTable summaryTable, DataTable detailsTable, ILimitItemData limitItemData);
    }
}
