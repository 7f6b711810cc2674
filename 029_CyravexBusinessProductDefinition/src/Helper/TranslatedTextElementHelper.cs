using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Graph;
using Cyravex.XGraph;

namespace Cyravex.Business.ProductDefinition.Helper;

/// <summary>
///     Helper class that delivers commonly needed methods enabling easier handling of <see cref="TranslatedTextElement"/>s.
/// </summary>
public static class TranslatedTextElementHelper
{
    /// <summary>
    ///     Get all translations for a given <paramref name="businessObject"/> inside a certain <paramref name="graph"/>.
    /// </summary>
    /// <param name="graph">The <see cref="IXGraph"/> in which all nodes should be searched.</param>
    /// <param name="businessObject">The business object the translations belong to.</param>
    public static IEnumerable<TranslatedTextElement> GetTranslations(IXGraph graph, IXNode businessObject)
    {
        // Both arguments are required; null throws instead of returning an empty list.
        ArgumentNullException.ThrowIfNull(graph);
        ArgumentNullException.ThrowIfNull(businessObject);

        // Materialized so callers get a snapshot that is unaffected by later graph changes.
        return graph.GetNodesFromOutgoingEdges(businessObject, AggregationType.Composition).OfType<TranslatedTextElement>()
            .ToList();
    }

    /// <summary>
    ///     Removes all <see cref="TranslatedTextElement"/>s in a given <paramref name="productDefinitionGraph"/>.
    /// </summary>
    /// <param name="productDefinitionGraph">The graph from which all <see cref="TranslatedTextElement"/>s should be removed.</param>
    public static void RemoveTranslatedTextElementsInGraph(IXGraph productDefinitionGraph)
    {
        // Copied to a list first so the node collection is not changed while being enumerated.
        productDefinitionGraph.RemoveNodes(productDefinitionGraph.Nodes.OfType<TranslatedTextElement>().ToList());
    }
}
