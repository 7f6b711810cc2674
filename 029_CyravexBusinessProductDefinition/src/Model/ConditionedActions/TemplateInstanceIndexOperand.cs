/*
 * Extends Operand with an optional template instance index. The index is stored after the base
 * operand data as a presence flag, followed by the value only when one exists. Constructors that
 * take no index set it to null through the setter.
 */
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.ConditionedActions;

public class TemplateInstanceIndexOperand : Operand
{
    #region Fields

    private int? _templateInstanceIndex;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Reads the flag that Serialize writes. The int follows only when the flag is true, and it is
    /// stored in the field without going through the property setter.
    /// </summary>
    public TemplateInstanceIndexOperand(IDeserializationContext context) : base(context)
    {
        var hasValue = context.ReadBool();
        if (hasValue)
        {
            _templateInstanceIndex = context.ReadInt();
        }
    }

    public TemplateInstanceIndexOperand(OperandPositions position) : base(position)
    {
        TemplateInstanceIndex = null;
    }

    public TemplateInstanceIndexOperand(OperandPositions position, string typeName, bool initializeId) : base(position, typeName, initializeId)
    {
        TemplateInstanceIndex = null;
    }
    
    public TemplateInstanceIndexOperand(OperandPositions position, string constantValue) : base(position, constantValue)
    {
        TemplateInstanceIndex = null;
    }

    public TemplateInstanceIndexOperand(OperandPositions position, int templateInstanceIndex) : base(position)
    {
        TemplateInstanceIndex = templateInstanceIndex;
    }

    #endregion Constructors

    #region Properties

    [PersistentAttribute]
    public int? TemplateInstanceIndex
    {
        get => _templateInstanceIndex;
        set => SetPropertyValue(nameof(TemplateInstanceIndex), value, ref _templateInstanceIndex);
    }

    #endregion Properties

    #region Public methods

    public override void Serialize(ISerializationContext context)
    {
        base.Serialize(context);
        // For example, an index of 3 writes true and then 3, while a null index writes only false,
        // so the reader must not read an int after it.
        context.Write(_templateInstanceIndex != null);

        if (_templateInstanceIndex != null)
        {
            context.Write(_templateInstanceIndex.Value);
        }
    }

    #endregion Public methods
}
