using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Graph;
using Cyravex.Runtime.Serialization;
using Cyravex.XGraph;

namespace Cyravex.Business.ProductDefinition.Model.ConditionedActions;

/// <summary>
/// A Condition Group
/// </summary>
/// <seealso cref="Cyravex.Business.ProductDefinition.Model.BaseObjects.InputElement" />
/// <seealso cref="Cyravex.Business.ProductDefinition.Model.ConditionedActions.ISorting" />
public class ConditionedActionGroup : InputElement, ISorting
{
    /// <summary>
    /// Sort position among sibling actions and groups via ISorting.
    /// </summary>
    private int _sorting;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConditionedActionGroup"/> class.
    /// </summary>
    /// <param name="name">The name.</param>
    public ConditionedActionGroup(string name) : base(name)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConditionedActionGroup"/> class.
    /// </summary>
    /// <param name="context">The  deserialization <see cref="T:Cyravex.Runtime.Serialization.IDeserializationContext" />.</param>
    public ConditionedActionGroup(IDeserializationContext context) : base(context)
    {
        // Only the sorting follows the base fields in the binary layout.
        _sorting = context.ReadInt();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConditionedActionGroup"/> class.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="typeName">The type name.</param>
    /// <param name="initializeId">Indicator whether the id should be initialized.</param>
    public ConditionedActionGroup(string name, string typeName, bool initializeId) : base(name, typeName, initializeId)
    { }

    /// <summary>
    /// Gets a value indicating whether this is the root condition group.
    /// </summary>
    public bool IsRoot => ((IEdge<IXNode>)GetIncomingEdges().First()).Nodes.First() is ProductDefinition;

    /// <summary>
    /// Gets and sets the sorting.
    /// </summary>
    [PersistentAttribute]
    public int Sorting
    {
        get => _sorting;
        set => SetPropertyValue(nameof(Sorting), value, ref _sorting);
    }

    /// <summary>
    /// Serializes an element with a <see cref="T:Cyravex.Runtime.Serialization.ISerializationContext" />.
    /// </summary>
    /// <param name="context">The <see cref="T:Cyravex.Runtime.Serialization.ISerializationContext" />.</param>
    public override void Serialize(ISerializationContext context)
    {
        base.Serialize(context);
        // Sorting is the only field this class adds to the stream.
        context.Write(_sorting);
    }
}
