using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.ConditionedActions;

/// <summary>
/// Action with a type, an execution switch and a sort position; all three are persisted after the
/// base fields.
/// </summary>
public class ConditionedAction : InputElement, ISorting
{
    #region Fields

    private bool _dontExecute;

    private int _sorting;
    private ConditionedActionType _conditionedActionType;

    #endregion Fields

    #region Constructors

    public ConditionedAction(IDeserializationContext context) : base(context)
    {
        // Must read in the same order Serialize writes: skip flag, sorting, action type.
        _dontExecute = context.ReadBool();
        _sorting = context.ReadInt();
        _conditionedActionType = context.ReadEnum<ConditionedActionType>();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConditionedAction" /> class.
    /// </summary>
    /// <param name="name">The name.</param>
    public ConditionedAction(string name) : base(name)
    { }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConditionedAction"/> class.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="typeName">The type name.</param>
    /// <param name="initializeId">Indicator whether the id should be initialized.</param>
    public ConditionedAction(string name, string typeName, bool initializeId) : base(name, typeName, initializeId)
    { }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Gets or sets the conditioned action type.
    /// </summary>
    /// <value>The conditioned action type.</value>
    [PersistentAttribute]
    public ConditionedActionType ConditionedActionType
    {
        get => _conditionedActionType;
        set => SetPropertyValue(nameof(ConditionedActionType), value, ref _conditionedActionType);
    }

    /// <summary>
    /// When true the action is kept but marked not to run; stored like the other flags.
    /// </summary>
    [PersistentAttribute]
    public bool DontExecute
    {
        get => _dontExecute;
        set => SetPropertyValue(nameof(DontExecute), value, ref _dontExecute);
    }
    /// <summary>
    /// Gets or sets the mapping mode.
    /// </summary>
    /// <value>The mapping mode.</value>
    [PersistentAttribute]
    public override MappingMode MappingMode
    {
        // Overridden only so this type can carry PersistentAttribute without the false argument
        // used on the base property; storage stays in the base.
        get => base.MappingMode;
        set => base.MappingMode = value;
    }
    /// <summary>
    /// Gets or sets the sorting.
    /// </summary>
    /// <value>The sorting.</value>
    [PersistentAttribute]
    public int Sorting
    {
        get => _sorting;
        set => SetPropertyValue(nameof(Sorting), value, ref _sorting);
    }

    #endregion Properties

    #region Public methods

    /// <summary>
    /// Serializes an element with a <see cref="T:Cyravex.Runtime.Serialization.ISerializationContext" />.
    /// </summary>
    /// <param name="context">The <see cref="T:Cyravex.Runtime.Serialization.ISerializationContext" />.</param>
    public override void Serialize(ISerializationContext context)
    {
        base.Serialize(context);
        context.Write(_dontExecute);
        context.Write(_sorting);
        // Enum is written last; the reading constructor takes it last with ReadEnum.
        context.Write(_conditionedActionType);
    }

    #endregion Public methods
}
