/*
 * Represents a named function call whose arguments stay as unevaluated nodes. Evaluate first
 * offers the call to the built-in functions in FormulaNodeHelper and turns to the context only
 * when none of them handles the identifier. CommentEvaluate, TreeEvaluate and ToString render the
 * call as text, and the first two also add the computed result.
 */
using System.Collections.Generic;
using System.Text;

namespace Bravaza.ProductConfigurator.Formulas;

public sealed class CallFunctionNode : IFormulaNode
{
    public string Identifier { get; }

    public IReadOnlyList<IFormulaNode> ArgumentNodes { get; }

    public CallFunctionNode(string identifier, IReadOnlyList<IFormulaNode> argumentNodes)
    {
        Identifier = identifier;
        ArgumentNodes = argumentNodes;
    }

    public FormulaVariant Evaluate(IFormulaContext context)
    {
        // The argument nodes, not their values, go to the callee, so the core function or the
        // context decides whether and when each argument is evaluated. When TryCallCoreFunction
        // returns true for an identifier, the context is never asked.
        if (FormulaNodeHelper.TryCallCoreFunction(Identifier, ArgumentNodes, context, out FormulaVariant value))
            return value;

        return context.CallFunction(Identifier, ArgumentNodes, context);
    }

    public void CommentEvaluate(StringBuilder builder, IFormulaContext context)
    {
        builder.Append(Identifier);
        builder.Append('(');
        for (int i = 0; i < ArgumentNodes.Count; i++)
        {
            if (i > 0)
            {
                builder.Append(", ");
            }

            IFormulaNode argumentNode = ArgumentNodes[i];
            argumentNode.CommentEvaluate(builder, context);
        }

        FormulaVariant value = Evaluate(context);
        builder.Append(")/*=");
        builder.Append(value.AsLiteral());
        builder.Append("*/");
    }

    public void TreeEvaluate(StringBuilder builder, int level, IFormulaContext context)
    {
        FormulaVariant value = Evaluate(context);
        builder.Append(' ', 2 * level);
        builder.Append("* function ");
        builder.Append(Identifier);
        builder.Append("(...): ");
        builder.Append(value.AsLiteral());
        builder.Append(" [");
        builder.Append(ToString());
        builder.Append("]\n");

        for (int i = 0; i < ArgumentNodes.Count; i++)
        {
            IFormulaNode argumentNode = ArgumentNodes[i];
            builder.Append(' ', 2 * (level + 1));
            builder.Append("* argument:\n");
            argumentNode.TreeEvaluate(builder, level + 2, context);
        }
    }

    public override string ToString()
    {
        // string.Join calls each argument node's ToString. An empty argument list gives the
        // identifier followed by "()".
        return Identifier + "(" + string.Join(", ", ArgumentNodes) + ")";
    }
}
