using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Annotations;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Printing.DataObjects.DetailsDataObjects;

/// <summary>
///     A <see cref="DataObjectBase" /> providing properties that represent the properties of a safety area within the
///     plugin safety report details.
/// </summary>
public class DetailsAreaObject : DataObjectBase
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="DetailsAreaObject" /> class.
    /// </summary>
    /// <param name="baseCount">The base number of safety area.</param>
    /// <param name="areaCount">The safety area number.</param>
    /// <param name="area">The safety area.</param>
    /// <param name="exportItems">A list of export items.</param>
    /// <param name="renderer">The safety evaluation plugin own renderer.</param>
    /// <param name="explorer">The explorer.</param>
    /// <param name="selection">The selection provider.</param>
    /// <param name="cultureProvider">The culture information.</param>
    /// <param name="translatorFactory">The translator factory.</param>
    /// <param name="graph">The graph.</param>
    /// <param name="messageViewer">The message viewer.</param>
    /// <param name="localization">The localization.</param>
    public DetailsAreaObject(
        int baseCount,
        int areaCount,
        Area area,
        List<object> exportItems,
        IControlRenderer renderer,
        ISafetyEvaluationExplorer explorer,
        ISelectionProvider selection,
        ICultureProvider cultureProvider,
        ITranslatorFactory translatorFactory,
        IReadOnlyGraph graph,
        IMessageViewer messageViewer,
        ILocalization localization)
        : base(cultureProvider, localization)
    {
        // The title numbers the area below its section, e.g. base 3 and area 2 give "3.2 Name".
        Title = $"{baseCount}.{areaCount} {area.Name}";

        // The numbering starts at 1 and counts only the functions actually added, so skipped items
        // leave no gaps.
        var functionCount = 1;
        // Filter the functions that are part of the selected export items and that are assigned in the corresponding area
        foreach (var function in exportItems.OfType<Function>())
        {
            // A function is exported under this area only if the area owns it. A function that is
            // selected but belongs to another area is left to that area's object.
            if (!area.Functions.Contains(function))
            {
                continue;
            }

            // Functions follow the order of the export items, not the order of area.Functions.
            var functionObject = new DetailsFunctionObject(baseCount, areaCount, functionCount, function, area,
                renderer, explorer, selection, cultureProvider, translatorFactory, graph, messageViewer, localization);
            Functions.Add(functionObject);
            functionCount++;
        }
    }

    /// <summary>
    ///     Gets a list of safety functions.
    /// </summary>
    /// <value>
    ///     The functions.
    /// </value>
    [UsedImplicitly]
    public List<DetailsFunctionObject> Functions { get; } = new();

    /// <summary>
    ///     Gets the text of title.
    /// </summary>
    /// <value>
    ///     The title text.
    /// </value>
    [UsedImplicitly]
    public string Title { get; }
}
