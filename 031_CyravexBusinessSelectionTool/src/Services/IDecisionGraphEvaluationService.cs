using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;
using System.Globalization;

namespace Cyravex.Business.SelectionTool.Services
{
    public interface IDecisionGraphEvaluationService
    {
        /// <summary>
        /// Identifiables left after the graph's filters for the culture.
        /// </summary>
        IEnumerable<string> GetFilteredIdentifiables(IDecisionGraph decisionGraph, CultureInfo currentCulture);

        /// <summary>
        /// Counts how many identifiables match one option.
        /// </summary>
        int GetCountOfIdentifiablesForOption(IEnumerable<string> identifiables, SelectionOption selectionOption,
        IDecisionGraph decisionGraph, CultureInfo currentCulture);

        IEnumerable<string> GetFilterProperties(IDecisionGraph decisionGraph);

        /// <summary>
        /// How many of the catalog items would remain if the option were chosen (the count a filter option previews).
        /// </summary>
        int GetPreviewCountForFilterOption(IEnumerable<ICatalogItem> catalogItems, SelectionOption selectionOption,
            IDecisionGraph decisionGraph, CultureInfo currentCulture, IProductService productService);

        /// <summary>
        /// Applies the option copies and returns a graph.
        /// </summary>
        IDecisionGraph ExecuteSelectionOptionCopies(IDecisionGraph decisionGraph);

        /// <summary>
        /// Also reports through out whether only one device type is present.
        /// </summary>
        IEnumerable<string> GetIdentifiables(IDecisionGraph decisionGraph, DeviceFamily currentDeviceFamily, out bool isSingleDeviceType);

        /// <summary>
        /// Builds a solution graph from the decision graph; the single-type flag comes from
        /// GetIdentifiables.
        /// </summary>
        ISolutionGraph CreateSubGraph(IDecisionGraph decisionGraph, CultureInfo currentCulture,
            bool isSingleDeviceType);

        /// <summary>
        /// <see cref="CreateSubGraph(IDecisionGraph, CultureInfo, bool)"/> with the caller's product service.
        /// </summary>
        ISolutionGraph CreateSubGraph(IDecisionGraph decisionGraph, CultureInfo currentCulture,
            bool isSingleDeviceType, IProductService productService);
    }
}
