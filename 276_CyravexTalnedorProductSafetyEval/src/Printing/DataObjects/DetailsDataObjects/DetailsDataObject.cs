using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Annotations;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Printing;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Printing.DataObjects.DetailsDataObjects;

/// <summary>
///     A <see cref="DataObjectBase" /> providing properties that represent the properties of the plugin safety report
///     details.
/// </summary>
public class DetailsDataObject : DataObjectBase
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="DetailsDataObject" /> class.
    /// </summary>
    /// <param name="source">The <see cref="SafetyReportSource" /> providing information for initializing the object.</param>
    /// <param name="explorer">The explorer.</param>
    /// <param name="selection">The selection provider.</param>
    /// <param name="controlRenderer">The safety evaluation plugin own renderer.</param>
    /// <param name="cultureProvider">The culture information.</param>
    /// <param name="translatorFactory">The translator factory.</param>
    /// <param name="graph">The graph.</param>
    /// <param name="messageViewer">The message viewer.</param>
    /// <param name="localization">The localization.</param>
    public DetailsDataObject(
        SafetyReportSource source,
        ISafetyEvaluationExplorer explorer,
        SelectionProvider selection,
        IControlRenderer controlRenderer,
        ICultureProvider cultureProvider,
        ITranslatorFactory translatorFactory,
        IReadOnlyGraph graph,
        IMessageViewer messageViewer,
        ILocalization localization)
        : base(cultureProvider, localization)
    {
        // Overview and details share the same page title key.
        PageTitle = GetText("SafetyEvaluation.Report.PageTitle");
        // The details section is fixed as section 3 in both the title and the area numbering
        // below, so this number must change together with the 3 passed to each area.
        Title = $"{3} {GetText("SafetyEvaluation.Report.Details.Title")}";

        // The export items are materialized once so that every area scans the same list for its
        // functions.
        var exportItems = source.ExportItems.ToList();

        var areaCount = 1;
        // Filter the safety areas that are part of the selected export items
        foreach (var area in exportItems.OfType<Area>())
        {
            // Each area receives the whole export list and picks out only the functions it owns.
            var areaObject = new DetailsAreaObject(3, areaCount, area, exportItems, controlRenderer, explorer,
                selection, cultureProvider, translatorFactory, graph, messageViewer, localization);
            Areas.Add(areaObject);
            areaCount++;
        }
    }

    /// <summary>
    ///     Gets a list of safety areas.
    /// </summary>
    /// <value>
    ///     The areas.
    /// </value>
    [UsedImplicitly]
    public List<DetailsAreaObject> Areas { get; } = new();

    /// <summary>
    ///     Gets the text of page title of safety report.
    /// </summary>
    /// <value>
    ///     The page title text.
    /// </value>
    [UsedImplicitly]
    public string PageTitle { get; }

    /// <summary>
    ///     Gets the text of title.
    /// </summary>
    /// <value>
    ///     The title text.
    /// </value>
    [UsedImplicitly]
    public string Title { get; }
}
