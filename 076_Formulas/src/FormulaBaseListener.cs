#nullable restore
// Generated from Grammar/Formula.g4 by ANTLR 4.13.1
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Antlr4.Runtime;
using Antlr4.Runtime.Atn;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using DFA = Antlr4.Runtime.Dfa.DFA;
using static FormulaParser;

/// <summary>
/// This interface defines a complete listener for a parse tree produced by
/// <see cref="FormulaParser"/>.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.13.1")]
[System.Diagnostics.DebuggerNonUserCode]
[System.CLSCompliant(false)]
public class FormulaBaseListener : IFormulaListener {
	/// <summary>
	/// Enter a parse tree produced by <see cref="FormulaParser.formula"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterFormula([NotNull] FormulaParser.FormulaContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="FormulaParser.formula"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitFormula([NotNull] FormulaParser.FormulaContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>numberLiteralExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterNumberLiteralExpression([NotNull] FormulaParser.NumberLiteralExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>numberLiteralExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitNumberLiteralExpression([NotNull] FormulaParser.NumberLiteralExpressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>ifExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterIfExpression([NotNull] FormulaParser.IfExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>ifExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitIfExpression([NotNull] FormulaParser.IfExpressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>switchExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterSwitchExpression([NotNull] FormulaParser.SwitchExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>switchExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitSwitchExpression([NotNull] FormulaParser.SwitchExpressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>stringLiteralExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterStringLiteralExpression([NotNull] FormulaParser.StringLiteralExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>stringLiteralExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitStringLiteralExpression([NotNull] FormulaParser.StringLiteralExpressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>inExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterInExpression([NotNull] FormulaParser.InExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>inExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitInExpression([NotNull] FormulaParser.InExpressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>unaryExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterUnaryExpression([NotNull] FormulaParser.UnaryExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>unaryExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitUnaryExpression([NotNull] FormulaParser.UnaryExpressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>groupExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterGroupExpression([NotNull] FormulaParser.GroupExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>groupExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitGroupExpression([NotNull] FormulaParser.GroupExpressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>callFunctionExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterCallFunctionExpression([NotNull] FormulaParser.CallFunctionExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>callFunctionExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitCallFunctionExpression([NotNull] FormulaParser.CallFunctionExpressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>identifierLiteralExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterIdentifierLiteralExpression([NotNull] FormulaParser.IdentifierLiteralExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>identifierLiteralExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitIdentifierLiteralExpression([NotNull] FormulaParser.IdentifierLiteralExpressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>booleanExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterBooleanExpression([NotNull] FormulaParser.BooleanExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>booleanExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitBooleanExpression([NotNull] FormulaParser.BooleanExpressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>binaryExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterBinaryExpression([NotNull] FormulaParser.BinaryExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>binaryExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitBinaryExpression([NotNull] FormulaParser.BinaryExpressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>pathLiteralExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterPathLiteralExpression([NotNull] FormulaParser.PathLiteralExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>pathLiteralExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitPathLiteralExpression([NotNull] FormulaParser.PathLiteralExpressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>betweenExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterBetweenExpression([NotNull] FormulaParser.BetweenExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>betweenExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitBetweenExpression([NotNull] FormulaParser.BetweenExpressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>nullLiteralExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterNullLiteralExpression([NotNull] FormulaParser.NullLiteralExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>nullLiteralExpression</c>
	/// labeled alternative in <see cref="FormulaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitNullLiteralExpression([NotNull] FormulaParser.NullLiteralExpressionContext context) { }

	/// <inheritdoc/>
	/// <remarks>The default implementation does nothing.</remarks>
	public virtual void EnterEveryRule([NotNull] ParserRuleContext context) { }
	/// <inheritdoc/>
	/// <remarks>The default implementation does nothing.</remarks>
	public virtual void ExitEveryRule([NotNull] ParserRuleContext context) { }
	/// <inheritdoc/>
	/// <remarks>The default implementation does nothing.</remarks>
	public virtual void VisitTerminal([NotNull] ITerminalNode node) { }
	/// <inheritdoc/>
	/// <remarks>The default implementation does nothing.</remarks>
	public virtual void VisitErrorNode([NotNull] IErrorNode node) { }
}
