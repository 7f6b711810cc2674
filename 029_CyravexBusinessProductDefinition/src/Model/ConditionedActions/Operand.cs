/*
 * Operand is a shared association that holds a constant value, a key, a position and a sort order,
 * and writes them to or reads them from a serialization context after its base data. The setters
 * for ConstantValue, Key and Position write their fields directly whenever NotificationEnabled is
 * off, so changes made in that state raise no change notice. Sorting is a plain auto-property and
 * never notifies.
 */
using System.Diagnostics;
using Cyravex.Business.ProductDefinition.Model.Associations;
using Cyravex.Runtime.Serialization;
using Cyravex.Graph;

namespace Cyravex.Business.ProductDefinition.Model.ConditionedActions;

[DebuggerDisplay("Type={Type}, Position={Position}, Key={Key}, ConstantValue={ConstantValue}, Source(Id={Source.Id}, Name={Source.Name}, Type={Source.Type}), Target(Id={Target.Id}, Name={Target.Name}, Type={Target.Type})")]
public class Operand : CountAssociation, ISorting
{
    #region Fields

    private string _constantValue;

    private string _key;

    private OperandPositions _position;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Reads after the base data in exactly the order Serialize writes: constant value, key,
    /// position, then sorting. Adding or reordering a field in only one of the two places misreads
    /// every later value.
    /// </summary>
    public Operand(IDeserializationContext context) : base(context)
    {
        _constantValue = context.ReadString();
        _key = context.ReadString();
        _position = context.ReadEnum<OperandPositions>();
        Sorting = context.ReadInt();
    }

    /// <summary>
    /// A left operand (used where the graph creates the operand edge itself, see ProductDefinitionGraph.AddOption).
    /// </summary>
    public Operand() : this(OperandPositions.Left)
    {
    }

    /// <summary>
    /// Each constructor except the deserializing one ends in Initialize, so every newly built
    /// operand gets a position and shared aggregation.
    /// </summary>
    public Operand(OperandPositions position)
    {
        Initialize(position);
    }
    public Operand(OperandPositions position, string typeName, bool initializeId) : base(typeName, initializeId)
    {
        Initialize(position);
    }

    /// <summary>
    /// The constant passes through InternOrNull here and again inside the ConstantValue setter.
    /// </summary>
    public Operand(OperandPositions position, string constantValue) : this(position)
    {
        ConstantValue = constantValue.InternOrNull();
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Gets or sets the constant value.
    /// </summary>
    /// <value>The constant value.</value>
    [PersistentAttribute]
    public string ConstantValue
    {
        get => _constantValue;
        set
        {
            var sourceValue = value.InternOrNull();

            // With notification off, the field is set directly and SetPropertyValue is skipped
            // along with any change notice. Key and Position use the same guard.
            if (NotificationEnabled)
            {
                SetPropertyValue(nameof(ConstantValue), sourceValue, ref _constantValue);
            }
            else
            {
                _constantValue = sourceValue;
            }
        }
    }

    /// <summary>
    /// Gets or sets the key.
    /// </summary>
    /// <value>The key.</value>
    [PersistentAttribute]
    public string Key
    {
        get => _key;
        set
        {
            var sourceValue = value.InternOrNull();

            if (NotificationEnabled)
            {
                SetPropertyValue(nameof(Key), sourceValue, ref _key);
            }
            else
            {
                _key = sourceValue;
            }
        }
    }

    /// <summary>
    /// Gets or sets the position.
    /// </summary>
    /// <value>The position.</value>
    [PersistentAttribute]
    public OperandPositions Position
    {
        get => _position;
        set
        {
            if (NotificationEnabled)
            {
                SetPropertyValue(nameof(Position), value, ref _position);
            }
            else
            {
                _position = value;
            }
        }
    }
    /// <summary>
    /// Gets or sets the sorting.
    /// </summary>
    /// <value>The sorting.</value>
    [PersistentAttribute]
    public int Sorting { get; set; }

    #endregion Properties

    #region Public methods

    /// <summary>
    /// Serializes an element with a <see cref="T:Cyravex.Runtime.Serialization.ISerializationContext" />.
    /// </summary>
    /// <param name="context">The <see cref="T:Cyravex.Runtime.Serialization.ISerializationContext" />.</param>
    public override void Serialize(ISerializationContext context)
    {
        base.Serialize(context);
        context.Write(_constantValue);
        context.Write(_key);
        context.Write(_position);
        // Sorting is written last to match the final read in the deserializing constructor.
        context.Write(Sorting);
    }

    #endregion Public methods

    #region Private methods

    /// <summary>
    /// Position is set through its setter, so whether it notifies depends on NotificationEnabled at
    /// construction time.
    /// </summary>
    private void Initialize(OperandPositions position)
    {
        Position = position;
        Aggregation = AggregationType.Shared;
    }

    #endregion Private methods
}
