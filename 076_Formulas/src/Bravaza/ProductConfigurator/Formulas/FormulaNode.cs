/*
 * Root of a built formula: the let bindings in order plus the main expression. Each evaluation
 * rents an array from ArrayPool and installs it as context.Stack so that indexed VariableNodes can
 * read let results. It then fills the array by evaluating the lets in order, evaluates the main
 * expression, returns the array and restores the previous stack. CommentEvaluate and TreeEvaluate
 * repeat this setup, so the lets and value render against the same bindings.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Text;

namespace Bravaza.ProductConfigurator.Formulas;

public sealed class FormulaNode : IFormulaNode
{
  public IReadOnlyList<IFormulaNode> LetNodes { get; }

  public IFormulaNode ValueNode { get; }

  public FormulaNode(IReadOnlyList<IFormulaNode> letNodes, IFormulaNode valueNode)
  {
    LetNodes = letNodes;
    ValueNode = valueNode;
  }
  
  public FormulaVariant Evaluate(IFormulaContext context)
  {
    // The caller's stack is saved so that it is back in place when this evaluation ends.
    IReadOnlyList<FormulaVariant> previousStack = context.Stack;
    FormulaVariant[] stack = ArrayPool<FormulaVariant>.Shared.Rent(LetNodes.Count);
    // The stack is installed before the loop, so each let value can read the slots of the lets
    // before it.
    context.Stack = stack;
    for (int i = 0; i < LetNodes.Count; i++)
    {
      // Slot i matches the index FormulaAstVisitor gave the i-th let.
      stack[i] = LetNodes[i].Evaluate(context);
    }
    FormulaVariant result = ValueNode.Evaluate(context);
    ArrayPool<FormulaVariant>.Shared.Return(stack);
    context.Stack = previousStack;
    return result;
  }

  public void CommentEvaluate(StringBuilder builder, IFormulaContext context)
  {
    IReadOnlyList<FormulaVariant> previousStack = context.Stack;
    FormulaVariant[] stack = ArrayPool<FormulaVariant>.Shared.Rent(LetNodes.Count);
    context.Stack = stack;
    for (int i = 0; i < LetNodes.Count; i++)
    {
      stack[i] = LetNodes[i].Evaluate(context);
      LetNodes[i].CommentEvaluate(builder, context);
      builder.Append(", ");
    }
    // Evaluate installs its own stack and restores this one afterwards. The lets are therefore
    // evaluated again to get the result that is written before the value expression.
    FormulaVariant result = Evaluate(context);
    builder.Append("/*");
    builder.Append(result.AsLiteral());
    builder.Append("=*/ ");
    ValueNode.CommentEvaluate(builder, context);
    ArrayPool<FormulaVariant>.Shared.Return(stack);
    context.Stack = previousStack;
  }

	public void TreeEvaluate(StringBuilder builder, int level, IFormulaContext context)
  {
		// The result comes from Evaluate before this method's stack is installed. The lets are
		// evaluated again below so their subtrees render with their bound values.
		FormulaVariant result = Evaluate(context);
    builder.Append(' ', 2 * level);
    builder.Append("* formula: ");
    builder.Append(result.AsLiteral());
    builder.Append(" [");
    builder.Append(ToString());
    builder.Append("]\n");

    IReadOnlyList<FormulaVariant> previousStack = context.Stack;
    FormulaVariant[] stack = ArrayPool<FormulaVariant>.Shared.Rent(LetNodes.Count);
    context.Stack = stack;
    for (int i = 0; i < LetNodes.Count; i++)
    {
      stack[i] = LetNodes[i].Evaluate(context);
      builder.Append(' ', 2 * (level+1));
      builder.Append("* let value:\n");
      LetNodes[i].TreeEvaluate(builder, level+2, context);
    }
    builder.Append(' ', 2 * (level+1));
    builder.Append("* formula value:\n");
    ValueNode.TreeEvaluate(builder, level+2, context);
    ArrayPool<FormulaVariant>.Shared.Return(stack);
    context.Stack = previousStack;
  }

  public override string ToString()
  {
    StringBuilder builder = new StringBuilder();
    for (int i = 0; i < LetNodes.Count; i++)
    {
      var node = LetNodes[i].ToString();
      builder.Append(node);
      builder.Append(", ");
    }
    var valueNodeString = ValueNode.ToString();
    builder.Append(valueNodeString);
    return builder.ToString();
  }
}
