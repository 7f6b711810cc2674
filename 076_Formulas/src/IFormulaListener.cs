// Reconstructed from FormulaBaseListener.cs: the interface the ANTLR tool generates beside it (FormulaParser.cs
// and FormulaBaseListener.cs reference it; the generated file is missing).
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using IToken = Antlr4.Runtime.IToken;

/// <summary>
/// Callbacks for a parse tree walk: each node gets its Enter call before the calls for its children
/// and its Exit call after them.
/// </summary>
[System.CLSCompliant(false)]
public interface IFormulaListener : IParseTreeListener {
	/// <summary>
	/// In a walk over a FormulaContext, EnterFormula comes before and ExitFormula after every call
	/// for the nodes beneath it. Each parameter carries ANTLR's [NotNull] annotation, so
	/// implementations may take the context as present.
	/// </summary>
	void EnterFormula([NotNull] FormulaParser.FormulaContext context);
	void ExitFormula([NotNull] FormulaParser.FormulaContext context);
	/// <summary>
	/// Each expression pair takes the FormulaParser context class of the same name. Its Exit call
	/// runs only once all nested expressions have been left, so an Exit handler can use whatever
	/// their handlers stored.
	/// </summary>
	void EnterNumberLiteralExpression([NotNull] FormulaParser.NumberLiteralExpressionContext context);
	void ExitNumberLiteralExpression([NotNull] FormulaParser.NumberLiteralExpressionContext context);
	void EnterIfExpression([NotNull] FormulaParser.IfExpressionContext context);
	void ExitIfExpression([NotNull] FormulaParser.IfExpressionContext context);
	void EnterSwitchExpression([NotNull] FormulaParser.SwitchExpressionContext context);
	void ExitSwitchExpression([NotNull] FormulaParser.SwitchExpressionContext context);
	void EnterStringLiteralExpression([NotNull] FormulaParser.StringLiteralExpressionContext context);
	void ExitStringLiteralExpression([NotNull] FormulaParser.StringLiteralExpressionContext context);
	void EnterInExpression([NotNull] FormulaParser.InExpressionContext context);
	void ExitInExpression([NotNull] FormulaParser.InExpressionContext context);
	void EnterUnaryExpression([NotNull] FormulaParser.UnaryExpressionContext context);
	void ExitUnaryExpression([NotNull] FormulaParser.UnaryExpressionContext context);
	void EnterGroupExpression([NotNull] FormulaParser.GroupExpressionContext context);
	void ExitGroupExpression([NotNull] FormulaParser.GroupExpressionContext context);
	void EnterCallFunctionExpression([NotNull] FormulaParser.CallFunctionExpressionContext context);
	void ExitCallFunctionExpression([NotNull] FormulaParser.CallFunctionExpressionContext context);
	void EnterIdentifierLiteralExpression([NotNull] FormulaParser.IdentifierLiteralExpressionContext context);
	void ExitIdentifierLiteralExpression([NotNull] FormulaParser.IdentifierLiteralExpressionContext context);
	void EnterBooleanExpression([NotNull] FormulaParser.BooleanExpressionContext context);
	void ExitBooleanExpression([NotNull] FormulaParser.BooleanExpressionContext context);
	void EnterBinaryExpression([NotNull] FormulaParser.BinaryExpressionContext context);
	void ExitBinaryExpression([NotNull] FormulaParser.BinaryExpressionContext context);
	void EnterPathLiteralExpression([NotNull] FormulaParser.PathLiteralExpressionContext context);
	void ExitPathLiteralExpression([NotNull] FormulaParser.PathLiteralExpressionContext context);
	void EnterBetweenExpression([NotNull] FormulaParser.BetweenExpressionContext context);
	void ExitBetweenExpression([NotNull] FormulaParser.BetweenExpressionContext context);
	void EnterNullLiteralExpression([NotNull] FormulaParser.NullLiteralExpressionContext context);
	void ExitNullLiteralExpression([NotNull] FormulaParser.NullLiteralExpressionContext context);
}
