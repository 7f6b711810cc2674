/*
 * Builds and copies product-definition graphs. Nodes and edges are created from property
 * dictionaries: the "Type" entry selects an element factory from a cache built over the types of
 * this assembly. CloneGraph first lets the base class copy the graph. It then rebuilds each
 * Option's Value and UserValue so that their OptionValue references point at nodes of the copy,
 * not of the source. New graphs carry the ProductLevel given to the constructor.
 */
using Cyravex.Graph;
using Cyravex.Business.ProductDefinition.Model.Structure;
using System.Reflection;
using Cyravex.XGraph;

namespace Cyravex.Business.ProductDefinition.Model;

public class ProductDefinitionGraphFactory : XGraphFactory
{
    public ProductDefinitionGraphFactory(ProductLevels productLevel)
    {
        ProductLevel = productLevel;
    }

    public ProductLevels ProductLevel { get; }

    /// <inheritdoc />
    public override IXGraph CloneGraph(IXGraph source, IXGraph target)
    {
        var result = base.CloneGraph(source, target);

        // Source options are indexed by Id. The lookup below expects each copied Option's Id among
        // them; a missing Id makes the indexer throw KeyNotFoundException.
        var oldOptions = source.Nodes.OfType<Option>().ToDictionary(option => option.Id, option => option);

        // All nodes of the copy are indexed, not only Options, because values reference
        // OptionValue nodes. Duplicate Ids make ToDictionary throw.
        var newOptions = result.Nodes.ToDictionary(option => option.Id, option => option);

        foreach (var newOption in result.Nodes.OfType<Option>())
        {
            var oldOption = oldOptions[newOption.Id];
            
            if (oldOption.Value is not null)
            {
                // Empties the list the base copy left in the new option before its Value is
                // replaced by one whose references resolve into the copy.
                newOption.Value.ListValue?.Clear();
                var newValue = CloneValue(newOptions, oldOption.Value);
                newOption.Value = newValue;
            }

            
            // The copied user-value list is emptied even when the source option has no user value.
            newOption.UserValue?.ListValue?.Clear();
            if (oldOption.UserValue is null) continue;
            var newUserValue = CloneValue(newOptions, oldOption.UserValue);
            // The source option's HasUserValue decides whether the rebuilt value goes through the
            // UserValue setter or through ResetUserValue.
            if (oldOption.HasUserValue)
                newOption.UserValue = newUserValue;
            else
                newOption.ResetUserValue(newUserValue);
        }

        return result;
    }

    /// <summary>
    /// Copies the string part and remaps list and single references by Id into the new graph. For
    /// example, an old list [A, B] becomes the new graph's nodes with A's and B's Ids, in the same
    /// order. An Id absent from newOptions throws.
    /// </summary>
    private static Value CloneValue(IReadOnlyDictionary<string, IXNode> newOptions, Value oldValue)
    {
        var result = new Value(oldValue.StringValue);

        if (oldValue.ListValue is not null)
        {
            result.ListValue = oldValue.ListValue
                .Select(ov => (OptionValue)newOptions[ov.Id])
                .ToList();
        }

        if (null != oldValue.OptionValue)
        {
            result.OptionValue = (OptionValue)newOptions[oldValue.OptionValue.Id];
        }

        return result;
    }

    /// <inheritdoc />
    public override IXEdge CreateEdge(IDictionary<string, object> properties)
        => CreateGraphElement(properties) as IXEdge;

    /// <inheritdoc />
    public override IXGraph CreateGraph()
    {
        // Each graph created here receives this factory's ProductLevel.
        return new ProductDefinitionGraph(ProductLevel);
    }

    private static IGraphElement CreateGraphElement(IDictionary<string, object> properties)
    {
        ArgumentNullException.ThrowIfNull(properties);

        // Matches the key "Type" exactly. When the key is absent, FirstOrDefault yields a default
        // pair whose Key is null, which the next line detects.
        var type = properties.FirstOrDefault(kvp => kvp.Key == "Type");
        if (type.Key is null)
            throw new FactoryException("Type not defined");

        var typeName = type.Value.ToString();
        // The type name picks the element factory, and Create receives the whole property
        // dictionary. CreateNode and CreateEdge cast the result with "as", so an element of the
        // other kind comes back as null.
        return GraphElementFactoryCache.GetGraphElementFactory(typeName).Create(properties);
    }

    /// <inheritdoc />
    public override IXNode CreateNode(IDictionary<string, object> properties)
      => CreateGraphElement(properties) as IXNode;

    /// <summary>
    /// Built once when the class is initialized. It covers every type of the assembly holding this
    /// factory, or none if GetAssembly returns null, and wraps each in a GraphElementFactory.
    /// </summary>
    private static readonly GraphElementFactoryCache<GraphElementFactory> GraphElementFactoryCache = new(
      Assembly.GetAssembly(
        typeof(ProductDefinitionGraphFactory))?.GetTypes() ?? [],
      (t,
        p) => new GraphElementFactory(t, p));
}
