/*
 * Value-matching switch. The switch value is evaluated once, then each case condition is evaluated
 * in order and compared to it with FormulaVariant's == operator. The value of the first equal case
 * is returned, or the default if none matches. Values of non-matching cases are not evaluated, and
 * conditions after a match are skipped. CommentEvaluate writes "switch(value, case, result, ...,
 * default)" followed by the result inside a comment. TreeEvaluate shows the switch value, each
 * case pair and the default.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Bravaza.ProductConfigurator.Formulas;

public sealed class SwitchNode : IFormulaNode
{
  public IFormulaNode ValueNode { get; }

  public IReadOnlyList<(IFormulaNode condition, IFormulaNode value)> CaseNodes { get; }

  public IFormulaNode DefaultNode { get; }

  public SwitchNode(IFormulaNode valueNode, IReadOnlyList<(IFormulaNode condition, IFormulaNode value)> conditionNodes, IFormulaNode defaultNode)
  {
    ValueNode = valueNode;
    CaseNodes = conditionNodes;
    DefaultNode = defaultNode;
  }

  public FormulaVariant Evaluate(IFormulaContext context)
  {
    // With no cases the default is returned without evaluating the switch value.
    if (CaseNodes.Count == 0)
    {
      return DefaultNode.Evaluate(context);
    }
    FormulaVariant value = ValueNode.Evaluate(context);
    for (int i = 0; i < CaseNodes.Count; i++)
    {
      var node = CaseNodes[i];
      // InNode compares through FormulaNodeHelper.BinaryOperation("=="); this uses
      // FormulaVariant's own == operator instead.
      if (node.condition.Evaluate(context) == value)
      {
        return node.value.Evaluate(context);
      }
    }
    return DefaultNode.Evaluate(context);
  }

  public void CommentEvaluate(StringBuilder builder, IFormulaContext context)
  {
    builder.Append("switch(");
    ValueNode.CommentEvaluate(builder, context);
    for (int i = 0; i < CaseNodes.Count; i++)
    {
      var node = CaseNodes[i];
      builder.Append(", ");
      node.condition.CommentEvaluate(builder, context);
      builder.Append(", ");
      node.value.CommentEvaluate(builder, context);
    }
    builder.Append(", ");
    DefaultNode.CommentEvaluate(builder, context);
    // The result comes from a separate Evaluate call made after all arguments have been written.
    FormulaVariant result = Evaluate(context);
    builder.Append(")/*=");
    builder.Append(result.AsLiteral());
    builder.Append("*/");
  }

  public void TreeEvaluate(StringBuilder builder, int level, IFormulaContext context)
  {
    FormulaVariant result = Evaluate(context);
    builder.Append(' ', 2 * level);
    builder.Append("* function switch(...): ");
    builder.Append(result.AsLiteral());
    builder.Append(" [");
    builder.Append(ToString());
    builder.Append("]\n");
    builder.Append(' ', 2 * (level + 1));
    builder.Append("* switch value:\n");
    ValueNode.TreeEvaluate(builder, level + 2, context);
    for (int i = 0; i < CaseNodes.Count; i++)
    {
      var node = CaseNodes[i];
      builder.Append(' ', 2 * (level + 1));
      builder.Append("* case condition:\n");
      node.condition.TreeEvaluate(builder, level + 2, context);
      builder.Append(' ', 2 * (level + 1));
      builder.Append("* case value:\n");
      node.value.TreeEvaluate(builder, level + 2, context);
    }
    builder.Append(' ', 2 * (level + 1));
    builder.Append("* default value:\n");
    DefaultNode.TreeEvaluate(builder, level + 2, context);
  }

  public override string ToString()
  {
    return $"switch({ValueNode}, {string.Join(", ", CaseNodes.Select(x => $"{x.condition}, {x.value}"))}, {DefaultNode})";
  }
}
