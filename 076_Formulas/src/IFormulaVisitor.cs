// Reconstructed from FormulaBaseVisitor.cs: the interface the ANTLR tool generates beside it (FormulaParser.cs
// and FormulaBaseVisitor.cs reference it; the generated file is missing).
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using IToken = Antlr4.Runtime.IToken;

/// <summary>
/// Unlike the listener, a visitor steers the descent itself: a Visit method reaches a node's
/// children only by calling Visit or VisitChildren, and each call hands one Result back to its
/// caller.
/// </summary>
[System.CLSCompliant(false)]
public interface IFormulaVisitor<Result> : IParseTreeVisitor<Result> {
	Result VisitFormula([NotNull] FormulaParser.FormulaContext context);
	/// <summary>
	/// Each expression method takes the FormulaParser context of the same name and returns one
	/// Result for that subexpression.
	/// </summary>
	Result VisitNumberLiteralExpression([NotNull] FormulaParser.NumberLiteralExpressionContext context);
	Result VisitIfExpression([NotNull] FormulaParser.IfExpressionContext context);
	Result VisitSwitchExpression([NotNull] FormulaParser.SwitchExpressionContext context);
	Result VisitStringLiteralExpression([NotNull] FormulaParser.StringLiteralExpressionContext context);
	Result VisitInExpression([NotNull] FormulaParser.InExpressionContext context);
	Result VisitUnaryExpression([NotNull] FormulaParser.UnaryExpressionContext context);
	Result VisitGroupExpression([NotNull] FormulaParser.GroupExpressionContext context);
	Result VisitCallFunctionExpression([NotNull] FormulaParser.CallFunctionExpressionContext context);
	Result VisitIdentifierLiteralExpression([NotNull] FormulaParser.IdentifierLiteralExpressionContext context);
	Result VisitBooleanExpression([NotNull] FormulaParser.BooleanExpressionContext context);
	Result VisitBinaryExpression([NotNull] FormulaParser.BinaryExpressionContext context);
	Result VisitPathLiteralExpression([NotNull] FormulaParser.PathLiteralExpressionContext context);
	Result VisitBetweenExpression([NotNull] FormulaParser.BetweenExpressionContext context);
	Result VisitNullLiteralExpression([NotNull] FormulaParser.NullLiteralExpressionContext context);
}
