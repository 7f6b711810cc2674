/*
 * Represents a two-operand formula node that holds an operator string and two child nodes.
 * Evaluate computes a value by evaluating both children and passing the results to
 * FormulaNodeHelper.BinaryOperation. CommentEvaluate and ToString write the expression back as
 * infix text, choosing brackets from FormulaNodeHelper.GetNodePriority. TreeEvaluate writes an
 * indented outline that pairs each node with its computed value. All of them recurse through the
 * children's methods of the same name.
 */
using System.Text;

namespace Bravaza.ProductConfigurator.Formulas;

public sealed class BinaryOperatorNode : IFormulaNode
{
    public string BinaryOperator { get; }

    public IFormulaNode LeftOperandNode { get; }

    public IFormulaNode RightOperandNode { get; }

    public BinaryOperatorNode(string binaryOperator, IFormulaNode leftOperandNode, IFormulaNode rightOperandNode)
    {
        BinaryOperator = binaryOperator;
        LeftOperandNode = leftOperandNode;
        RightOperandNode = rightOperandNode;
    }

    public FormulaVariant Evaluate(IFormulaContext context)
    {
        // Both operands are evaluated before the operator string is applied to the two results,
        // left before right because C# evaluates arguments in order.
        return FormulaNodeHelper.BinaryOperation(BinaryOperator, LeftOperandNode.Evaluate(context), RightOperandNode.Evaluate(context));
    }

    public void CommentEvaluate(StringBuilder builder, IFormulaContext context)
    {
        // A higher priority number here means weaker binding: a left operand is bracketed only when
        // its priority exceeds this node's, a right operand also when it equals this node's.
        int currentPriority = FormulaNodeHelper.GetNodePriority(this);
        int leftPriority = FormulaNodeHelper.GetNodePriority(LeftOperandNode);
        int rightPriority = FormulaNodeHelper.GetNodePriority(RightOperandNode);

        // Equal priorities are bracketed only on the right, so "a - (b - c)" keeps its right
        // brackets.
        if (leftPriority > currentPriority)
        {
            builder.Append('(');
            LeftOperandNode.CommentEvaluate(builder, context);
            builder.Append(')');
        }
        else
        {
            LeftOperandNode.CommentEvaluate(builder, context);
        }
        builder.Append(' ');
        builder.Append(BinaryOperator);
        builder.Append(' ');
        if (rightPriority >= currentPriority)
        {
            builder.Append('(');
            RightOperandNode.CommentEvaluate(builder, context);
            builder.Append(')');
        }
        else
        {
            RightOperandNode.CommentEvaluate(builder, context);
        }
    }

    public void TreeEvaluate(StringBuilder builder, int level, IFormulaContext context)
    {
        // The node computes its own value for its header line, and each child then evaluates its
        // subtree again while writing its own lines. Indentation is two spaces per level: at level
        // 0 the header has none, the left and right labels get 2 spaces, and the children, written
        // at level 2, get 4.
        FormulaVariant value = Evaluate(context);
        builder.Append(' ', 2 * level);
        builder.Append("* binary operator ");
        builder.Append(BinaryOperator);
        builder.Append(": ");
        builder.Append(value.AsLiteral());
        builder.Append(" [");
        builder.Append(ToString());
        builder.Append("]\n");
        builder.Append(' ', 2 * (level + 1));
        builder.Append("* left operand:\n");
        LeftOperandNode.TreeEvaluate(builder, level + 2, context);
        builder.Append(' ', 2 * (level + 1));
        builder.Append("* right operand:\n");
        RightOperandNode.TreeEvaluate(builder, level + 2, context);
    }

    public override string ToString()
    {
        // Uses the same bracketing rules as CommentEvaluate but renders children through ToString,
        // so no context is needed. For example, a left child that binds more weakly than this node
        // comes out as "(left) op right".
        int currentPriority = FormulaNodeHelper.GetNodePriority(this);
        int leftPriority = FormulaNodeHelper.GetNodePriority(LeftOperandNode);
        int rightPriority = FormulaNodeHelper.GetNodePriority(RightOperandNode);

        var builder = new StringBuilder();
        if (leftPriority > currentPriority)
        {
            builder.Append('(');
            builder.Append(LeftOperandNode.ToString());
            builder.Append(')');
        }
        else
        {
            builder.Append(LeftOperandNode.ToString());
        }
        builder.Append(' ');
        builder.Append(BinaryOperator);
        builder.Append(' ');
        if (rightPriority >= currentPriority)
        {
            builder.Append('(');
            builder.Append(RightOperandNode.ToString());
            builder.Append(')');
        }
        else
        {
            builder.Append(RightOperandNode.ToString());
        }

        return builder.ToString();
    }
}
