/*
 * A plain holder for one expression operand: its target object, key, sort order and, optionally,
 * an extra type and index flag. Neither constructor sets OperandRegion or TemplateInstanceIndex,
 * so both stay null until assigned.
 */
namespace Cyravex.Business.ProductDefinition.Model.ConditionedActions;

public class ExpressionOperandContext
{
    #region Constructors

    public ExpressionOperandContext(object operandTarget, string operandKey, int sorting)
    {
        OperandTarget = operandTarget;
        OperandKey = operandKey;
        Sorting = sorting;
    }

    /// <summary>
    /// Runs the three-argument constructor first, then adds the type and the index flag.
    /// </summary>
    public ExpressionOperandContext(object operandTarget, string operandKey, int sorting, string additionalType, bool setIndex) : this(operandTarget, operandKey, sorting)
    {
        AdditionalType = additionalType;
        SetIndex = setIndex;
    }
    #endregion Constructors

    #region Properties

    public string AdditionalType { get; set; }

    public OperandRegions? OperandRegion { get; set; }

    public string OperandKey { get; set; }

    public object OperandTarget { get; set; }

    public bool SetIndex { get; set; }

    public int Sorting { get; set; }

    public int? TemplateInstanceIndex { get; set; }

    #endregion Properties
}
