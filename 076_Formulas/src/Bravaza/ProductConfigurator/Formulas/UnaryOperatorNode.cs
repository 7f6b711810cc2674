/*
 * Represents a prefix operator applied to one child node. Evaluate passes the child's value to
 * FormulaNodeHelper.UnaryOperation, and the text renderers write the operator directly before the
 * operand.
 */
using System.Text;

namespace Bravaza.ProductConfigurator.Formulas;

public sealed class UnaryOperatorNode : IFormulaNode
{
    public string UnaryOperator { get; }

    public IFormulaNode OperandNode { get; }

    public UnaryOperatorNode(string unaryOperator, IFormulaNode operandNode)
    {
        UnaryOperator = unaryOperator;
        OperandNode = operandNode;
    }

    public FormulaVariant Evaluate(IFormulaContext context)
    {
        return FormulaNodeHelper.UnaryOperation(UnaryOperator, OperandNode.Evaluate(context));
    }

    public void TreeEvaluate(StringBuilder builder, int level, IFormulaContext context)
    {
        // Follows the same indentation scheme as the binary node: the header at 2*level spaces,
        // the operand label one step deeper and the child two steps deeper.
        FormulaVariant value = Evaluate(context);
        builder.Append(' ', 2 * level);
        builder.Append("* unary operator ");
        builder.Append(UnaryOperator);
        builder.Append(": ");
        builder.Append(value.AsLiteral());
        builder.Append(" [");
        builder.Append(ToString());
        builder.Append("]\n");
        builder.Append(' ', 2 * (level + 1));
        builder.Append("* operand:\n");
        OperandNode.TreeEvaluate(builder, level + 2, context);
    }

    public void CommentEvaluate(StringBuilder builder, IFormulaContext context)
    {
        builder.Append(UnaryOperator);
        // Brackets depend only on the operand's type, not on priority. Any binary operand is
        // bracketed, so "-" over "a + b" gives "-(a + b)", while a unary operand is written
        // directly, as in "--x".
        if (OperandNode is BinaryOperatorNode)
        {
            builder.Append('(');
            OperandNode.CommentEvaluate(builder, context);
            builder.Append(')');
        }
        else
        {
            OperandNode.CommentEvaluate(builder, context);
        }
    }

    public override string ToString()
    {
        // Uses the same bracketing rule as CommentEvaluate, so the plain text and the annotated
        // text have the same shape.
        if (OperandNode is BinaryOperatorNode)
            return $"{UnaryOperator}({OperandNode})";
        else
            return $"{UnaryOperator}{OperandNode}";
    }
}
