/*
 * Builds change-set graphs and their nodes and edges from property dictionaries. CreateNode and
 * CreateEdge both read the "Type" entry and look up a GraphElementFactory for that type in a
 * static cache. That factory then creates the element, and the result is cast to a node or an
 * edge. GraphElementFactory maps each known change-set type to a delegate that calls its
 * constructor with empty-string, zero or false arguments, and throws for every other type. Edges
 * between two existing nodes are new IdentifiableAssociation objects.
 */
using System.Reflection;
using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Prices;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.IpcConfigurator.Services.ChangeSetStructure.Exceptions;
using Cyravex.Talnedor.Product.IpcConfigurator.Services.ChangeSetStructure.Structure;
using Cyravex.XGraph;
using ChangeSetTexts = Cyravex.Talnedor.Product.IpcConfigurator.Services.ChangeSetStructure.Structure.Texts;

namespace Cyravex.Talnedor.Product.IpcConfigurator.Services.ChangeSetStructure.Factories;

public class ChangeSetGraphFactory : XGraphFactory
{
    /// <summary>
    /// Shared by all factory instances and built once. It holds the types of this assembly plus
    /// those of the assembly defining TranslatedTextElement, and an assembly that can't be resolved
    /// adds no types. The lambda pairs each type with its settable properties in a
    /// GraphElementFactory.
    /// </summary>
    private static readonly GraphElementFactoryCache<GraphElementFactory> GraphElementFactoryCache =
        new((Assembly.GetAssembly(typeof(ChangeSetGraphFactory))?.GetTypes() ?? Array.Empty<Type>())
                    .Concat(Assembly.GetAssembly(typeof(TranslatedTextElement))?.GetTypes() ?? Array.Empty<Type>()),
            (type, properties) => new GraphElementFactory(type, properties)
        );

    /// <summary>
    /// The "as" cast returns null instead of throwing when the dictionary describes a node rather
    /// than an edge; CreateNode behaves the same way for edges.
    /// </summary>
    public override IXEdge CreateEdge(IDictionary<string, object> properties) =>
        CreateGraphElement(properties) as IXEdge;

    public override IXEdge CreateEdge(IXNode source, IXNode target)
    {
        ArgumentNullException.ThrowIfNull(source, nameof(source));
        ArgumentNullException.ThrowIfNull(target, nameof(target));
        // This path uses IdentifiableAssociation's parameterless constructor, while the element
        // factory constructs it with a name and false.
        return new IdentifiableAssociation
        {
            Source = source,
            Target = target,
        };
    }

    public override IXGraph CreateGraph() => new ChangeSetGraph();

    private static IGraphElement CreateGraphElement(IDictionary<string, object> properties)
    {
        ArgumentNullException.ThrowIfNull(properties, nameof(properties));
        // The "Type" key is matched exactly, including case. If no entry matches, FirstOrDefault
        // returns a default pair whose Key is null, and the next line relies on that to detect the
        // missing type.
        var type = properties.FirstOrDefault(kvp => kvp.Key == "Type");
        if (type.Key is null) throw new FactoryException("Type not defined");
        var typeValue = type.Value.ToString();
        var factory = GraphElementFactoryCache.GetGraphElementFactory(typeValue);
        return factory.Create(properties);
    }

    public override IXNode CreateNode(IDictionary<string, object> properties) =>
        CreateGraphElement(properties) as IXNode;
}

public class GraphElementFactory : GraphElementFactoryBase
{
    public GraphElementFactory(Type type, IEnumerable<PropertyInfo> settableProperties) : base(type,
        settableProperties)
    {
    }

    /// <summary>
    /// The delegates ignore the dictionary passed to them and only construct the object.
    /// </summary>
    protected override Func<IDictionary<string, object>, IGraphElement> ResolveConstructorFunc(Type type)
    {
        if (typeof(ChangeSet) == type) return _ => new ChangeSet(string.Empty);
        if (typeof(GlobaleSettings) == type) return _ => new GlobaleSettings();
        if (typeof(InputElements) == type) return _ => new InputElements();
        if (typeof(InputElementProperties) == type) return _ => new InputElementProperties(string.Empty);
        if (typeof(Prices) == type) return _ => new Prices();
        if (typeof(SinglePrice) == type) return _ => new SinglePrice(0, string.Empty);
        if (typeof(PriceGroups) == type) return _ => new PriceGroups();
        // The comparisons test exact types, so RegionalPriceGroup gets its own branch even though
        // it derives from PriceGroup.
        if (typeof(RegionalPriceGroup) == type) return _ => new RegionalPriceGroup();
        if (typeof(PriceGroup) == type) return _ => new PriceGroup(string.Empty, string.Empty, false, string.Empty);
        // ChangeSetTexts is the alias for the Texts class in the Structure namespace.
        if (typeof(ChangeSetTexts) == type) return _ => new ChangeSetTexts(string.Empty);
        if (typeof(TranslatedTextElement) == type) return _ => new TranslatedTextElement();
        if (typeof(IdentifiableAssociation) == type) return _ => new IdentifiableAssociation("IdentifiableAssociation", false);
        if (typeof(AssemblyCenter) == type) return _ => new AssemblyCenter();

        // A type that isn't listed above throws, even when it is in the cache's assemblies.
        throw new ChangeSetGraphException("unknown type: " + type.Name);
    }
}
