/*
 * Implements an inclusive range test. The value is evaluated once and compared to the minimum with
 * ">=", then to the maximum with "<=", both through FormulaNodeHelper.BinaryOperation, and each
 * result is read with AsBoolean. The maximum is evaluated only when the minimum test passes.
 * CommentEvaluate and ToString render the node as "value between (min, max)", and TreeEvaluate
 * prints the result line followed by the three operand subtrees.
 */
using System.Text;

namespace Bravaza.ProductConfigurator.Formulas;

public sealed class BetweenNode : IFormulaNode
{
  public IFormulaNode ValueNode { get; }

  public IFormulaNode MinNode { get; }

  public IFormulaNode MaxNode { get; }

  public BetweenNode(IFormulaNode valueNode, IFormulaNode minNode, IFormulaNode maxNode)
  {
    ValueNode = valueNode;
    MinNode = minNode;
    MaxNode = maxNode;
  }

  /// <summary>
  /// Example: value 5, min 1 and max 10 give 5 &gt;= 1, then 5 &lt;= 10, so the result is true.
  /// Value 0 fails the first test and returns false without evaluating MaxNode. Both bounds are
  /// inclusive.
  /// </summary>
  public FormulaVariant Evaluate(IFormulaContext context)
  {
    FormulaVariant value = ValueNode.Evaluate(context);
    FormulaVariant minValue = MinNode.Evaluate(context);
    FormulaVariant gteMin = FormulaNodeHelper.BinaryOperation(">=", value, minValue);
    if (!gteMin.AsBoolean())
    {
      return false;
    }
    FormulaVariant maxValue = MaxNode.Evaluate(context);
    FormulaVariant lteMax = FormulaNodeHelper.BinaryOperation("<=", value, maxValue);
    if (!lteMax.AsBoolean())
    {
      return false;
    }
    return true;
  }

  public void CommentEvaluate(StringBuilder builder, IFormulaContext context)
  {
    // A binary operator value is wrapped in parentheses so the output reads as the whole operation
    // tested against the range, as ToString does.
    if (ValueNode is BinaryOperatorNode)
    {
      builder.Append('(');
      ValueNode.CommentEvaluate(builder, context);
      builder.Append(')');
    }
    else
    {
      ValueNode.CommentEvaluate(builder, context);
    }
    builder.Append(" between (");
    MinNode.CommentEvaluate(builder, context);
    builder.Append(", ");
    MaxNode.CommentEvaluate(builder, context);
    builder.Append(')');
  }

  public void TreeEvaluate(StringBuilder builder, int level, IFormulaContext context)
  {
    FormulaVariant result = Evaluate(context);
    builder.Append(' ', 2 * level);
    builder.Append("* binary operator between: ");
    builder.Append(result.AsLiteral());
    builder.Append(" [");
    builder.Append(ToString());
    builder.Append("]\n");
    builder.Append(' ', 2 * (level + 1));
    builder.Append("* left value:\n");
    ValueNode.TreeEvaluate(builder, level + 2, context);
    builder.Append(' ', 2 * (level + 1));
    builder.Append("* right min value:\n");
    MinNode.TreeEvaluate(builder, level + 2, context);
    builder.Append(' ', 2 * (level + 1));
    builder.Append("* right max value:\n");
    MaxNode.TreeEvaluate(builder, level + 2, context);
  }

  public override string ToString()
  {
    return ValueNode is BinaryOperatorNode
      ? $"({ValueNode}) between ({MinNode}, {MaxNode})"
      : $"{ValueNode} between ({MinNode}, {MaxNode})";
  }
}
