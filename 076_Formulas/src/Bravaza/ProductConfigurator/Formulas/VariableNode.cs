/*
 * Reads a variable. An Index that is non-negative and within context.Stack selects a let result
 * from the stack that FormulaNode installed. Otherwise the built-in names E, PI, INF and NAN give
 * math constants, and any other name is looked up through context.GetVariableValue.
 */
using System;
using System.Text;

namespace Bravaza.ProductConfigurator.Formulas;

public sealed class VariableNode : IFormulaNode
{
  public int Index { get; }

  public string Identifier { get; }

  public VariableNode(string identifier)
  {
    // -1 marks a name that is not a let binding, so Evaluate skips the stack.
    Index = -1;
    Identifier = identifier;
  }

  public VariableNode(int index, string identifier)
  {
    Index = index;
    Identifier = identifier;
  }

  public void CommentEvaluate(StringBuilder builder, IFormulaContext context)
  {
    FormulaVariant result = Evaluate(context);
    builder.Append(Identifier);
    builder.Append("/*=");
    builder.Append(result.AsLiteral());
    builder.Append("*/");
  }

  public void TreeEvaluate(StringBuilder builder, int level, IFormulaContext context)
  {
    FormulaVariant result = Evaluate(context);
    builder.Append(' ', 2 * level);
    builder.Append("* variable: ");
    builder.Append(result.AsLiteral());
    builder.Append(" [");
    builder.Append(ToString());
    builder.Append("]\n");
  }

  public FormulaVariant Evaluate(IFormulaContext context)
  {
    // The stack lookup comes first, so a let named PI hides the constant. The built-in names match
    // case-sensitively.
    if (Index >= 0 && Index < context.Stack.Count)
    {
      return context.Stack[Index];
    }
    return Identifier switch
    {
      "E" => Math.E,
      "PI" => Math.PI,
      "INF" => double.PositiveInfinity,
      "NAN" => double.NaN,
      _ => context.GetVariableValue(Identifier, context)
    };
  }

  public override string ToString() => Identifier;
}
