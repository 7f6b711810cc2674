/*
 * Membership test. The value is evaluated once and compared with each item in order using
 * FormulaNodeHelper's "==" operation. The node returns true at the first match and false
 * otherwise, and items after a match are not evaluated. Rendering uses "value in (a, b, ...)" and
 * parenthesises a binary operator value. TreeEvaluate prints one "right value" subtree per item.
 */
using System.Collections.Generic;
using System.Text;

namespace Bravaza.ProductConfigurator.Formulas;

public sealed class InNode : IFormulaNode
{
  public IFormulaNode ValueNode { get; }

  public IReadOnlyList<IFormulaNode> ItemNodes { get; }

  public InNode(IFormulaNode valueNode, IReadOnlyList<IFormulaNode> itemNodes)
  {
    ValueNode = valueNode;
    ItemNodes = itemNodes;
  }

  public FormulaVariant Evaluate(IFormulaContext context)
  {
    // A null item list yields false without evaluating the value. An empty list also yields false,
    // but only after the value is evaluated.
    if (ItemNodes == null)
    {
      return false;
    }

    FormulaVariant value = ValueNode.Evaluate(context);
    for (int i = 0; i < ItemNodes.Count; i++)
    {
      FormulaVariant itemValue = ItemNodes[i].Evaluate(context);
      // Example: 2 in (1, 2, 3) evaluates items 1 and 2, matches on the second and never evaluates
      // 3.
      if (FormulaNodeHelper.BinaryOperation("==", value, itemValue).AsBoolean())
      {
        return true;
      }
    }

    return false;
  }

  public void CommentEvaluate(StringBuilder builder, IFormulaContext context)
  {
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
    builder.Append(" in (");
    // Puts ", " between items but not before the first one.
    bool isFirst = true;
    foreach (IFormulaNode itemNode in ItemNodes)
    {
      if (isFirst)
      {
        isFirst = false;
      }
      else
      {
        builder.Append(", ");
      }
      itemNode.CommentEvaluate(builder, context);
    }
    builder.Append(')');
  }

  public void TreeEvaluate(StringBuilder builder, int level, IFormulaContext context)
  {
    FormulaVariant result = Evaluate(context);
    builder.Append(' ', 2 * level);
    builder.Append("* binary operator in: ");
    builder.Append(result.AsLiteral());
    builder.Append(" [");
    builder.Append(ToString());
    builder.Append("]\n");
    builder.Append(' ', 2 * (level + 1));
    builder.Append("* left value:\n");
    ValueNode.TreeEvaluate(builder, level + 2, context);
    foreach (IFormulaNode itemNode in ItemNodes)
    {
      builder.Append(' ', 2 * (level + 1));
      builder.Append("* right value:\n");
      itemNode.TreeEvaluate(builder, level + 2, context);
    }
  }

  public override string ToString()
  {
    return ValueNode is BinaryOperatorNode
      ? $"({ValueNode}) in ({string.Join(", ", ItemNodes)})"
      : $"{ValueNode} in ({string.Join(", ", ItemNodes)})";
  }
}
