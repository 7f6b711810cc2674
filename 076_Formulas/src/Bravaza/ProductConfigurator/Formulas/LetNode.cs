using System;
using System.Text;

namespace Bravaza.ProductConfigurator.Formulas;

public sealed class LetNode : IFormulaNode
{
  /// <summary>
  /// Position in the FormulaNode stack, assigned by FormulaAstVisitor from the order of the lets.
  /// </summary>
  public int Index { get; }

  public string Identifier { get; }

  public IFormulaNode ValueNode { get; }

  public LetNode(int index, string identifier, IFormulaNode valueNode)
  {
    Index = index;
    Identifier = identifier;
    ValueNode = valueNode;
  }

  public void CommentEvaluate(StringBuilder builder, IFormulaContext context)
  {
    FormulaVariant result = Evaluate(context);
    builder.Append("let ");
    builder.Append(Identifier);
    builder.Append("/*=");
    builder.Append(result.AsLiteral());
    builder.Append("*/ = ");
    ValueNode.CommentEvaluate(builder, context);
  }

  public FormulaVariant Evaluate(IFormulaContext context)
  {
    return ValueNode.Evaluate(context);
  }

  public void TreeEvaluate(StringBuilder builder, int level, IFormulaContext context)
  {
    FormulaVariant result = Evaluate(context);
    builder.Append(' ', 2 * level);
    builder.Append("* let ");
    builder.Append(Identifier);
    builder.Append(": ");
    builder.Append(result.AsLiteral());
    builder.Append(" [");
    builder.Append(ToString());
    builder.Append("]\n");
    builder.Append(' ', 2 * (level + 1));
    builder.Append("* value:\n");
    ValueNode.TreeEvaluate(builder, level + 2, context);
  }

  public override string ToString()
  {
    return $"let {Identifier} = {ValueNode}";
  }
}
