/*
 * Multi-branch conditional. Condition/value pairs are tested in order, and the value of the first
 * condition whose AsBoolean is true is returned; the default is used when none matches. Only the
 * chosen value is evaluated. CommentEvaluate writes "if(c1, v1, ..., default)" followed by the
 * result inside a comment, and TreeEvaluate lists each condition and value under the result line.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Bravaza.ProductConfigurator.Formulas;

public sealed class IfNode : IFormulaNode
{
  public IReadOnlyList<(IFormulaNode condition, IFormulaNode value)> ConditionNodes { get; }

  public IFormulaNode DefaultNode { get; }

  public IfNode(IReadOnlyList<(IFormulaNode condition, IFormulaNode value)> conditionNodes, IFormulaNode defaultNode)
  {
    ConditionNodes = conditionNodes;
    DefaultNode = defaultNode;
  }

  public FormulaVariant Evaluate(IFormulaContext context)
  {
    // With no pairs the default is returned directly, which is the same result the loop would
    // give.
    if (ConditionNodes.Count == 0)
    {
      return DefaultNode.Evaluate(context);
    }
    for (int i = 0; i < ConditionNodes.Count; i++)
    {
      var node = ConditionNodes[i];
      // Conditions after the first true one are not evaluated. For pairs (false, 1), (true, 2),
      // (true, 3) the result is 2.
      if (node.condition.Evaluate(context).AsBoolean())
      {
        return node.value.Evaluate(context);
      }
    }
    return DefaultNode.Evaluate(context);
  }

  public void CommentEvaluate(StringBuilder builder, IFormulaContext context)
  {
    builder.Append("if(");
    for (int i = 0; i < ConditionNodes.Count; i++)
    {
      if (i > 0)
      {
        builder.Append(", ");
      }
      var node = ConditionNodes[i];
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
    builder.Append("* function if(...): ");
    builder.Append(result.AsLiteral());
    builder.Append(" [");
    builder.Append(ToString());
    builder.Append("]\n");

    for (int i = 0; i < ConditionNodes.Count; i++)
    {
      var node = ConditionNodes[i];
      builder.Append(' ', 2 * (level + 1));
      builder.Append("* condition:\n");
      node.condition.TreeEvaluate(builder, level + 2, context);
      builder.Append(' ', 2 * (level + 1));
      builder.Append("* value:\n");
      node.value.TreeEvaluate(builder, level + 2, context);
    }
    builder.Append(' ', 2 * (level + 1));
    builder.Append("* default value:\n");
    DefaultNode.TreeEvaluate(builder, level + 2, context);
  }

  public override string ToString()
  {
    return $"if({string.Join(", ", ConditionNodes.Select(x => $"{x.condition}, {x.value}"))}, {DefaultNode})";
  }
}
