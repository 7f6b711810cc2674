/*
 * Wraps a fixed FormulaVariant. Evaluation ignores the context and returns that value, and the
 * comment, tree and ToString forms all use its AsLiteral rendering.
 */
using System.Text;

namespace Bravaza.ProductConfigurator.Formulas;

public sealed class ConstantNode : IFormulaNode
{
  public FormulaVariant Value { get; }

  public ConstantNode(FormulaVariant value)
  {
    Value = value;
  }

  public FormulaVariant Evaluate(IFormulaContext context)
  {
    return Value;
  }

  public void CommentEvaluate(StringBuilder builder, IFormulaContext context)
  {
    builder.Append(Value.AsLiteral());
  }

  public void TreeEvaluate(StringBuilder builder, int level, IFormulaContext context)
  {
    // The tree line is indented two spaces per level, and a constant has no child lines.
    builder.Append(' ', 2 * level);
    builder.Append("* constant: ");
    builder.Append(Value.AsLiteral());
    builder.Append(" [");
    builder.Append(ToString());
    builder.Append("]\n");
  }

  public override string ToString()
  {
    return Value.AsLiteral();
  }
}
