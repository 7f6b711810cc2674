using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using Antlr4.Runtime;
using Antlr4.Runtime.Atn;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using DFA = Antlr4.Runtime.Dfa.DFA;
using Antlr4.Runtime.Sharpen;

[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.13.1")]
[System.CLSCompliant(false)]
public class FormulaParser : Parser {
	protected static DFA[] decisionToDFA;
	protected static PredictionContextCache sharedContextCache = new PredictionContextCache();
	public const int
		T__0=1, T__1=2, T__2=3, T__3=4, T__4=5, T__5=6, T__6=7, OperatorIn=8, 
		OperatorBetween=9, OperatorNot=10, OperatorAnd=11, OperatorOr=12, OperatorNullishCoalescing=13, 
		OperatorPower=14, OperatorMultiply=15, OperatorRemainder=16, OperatorDivide=17, 
		OperatorPlus=18, OperatorMinus=19, OperatorEqual=20, OperatorNotEqual=21, 
		OperatorLess=22, OperatorLessEqual=23, OperatorGreater=24, OperatorGreaterEqual=25, 
		PathLiteral=26, StringLiteral=27, NumberLiteral=28, BooleanLiteral=29, 
		NullLiteral=30, IdentifierLiteral=31, BlockComment=32, LineComment=33, 
		Whitespace=34;
	public const int
		RULE_formula = 0, RULE_expression = 1;
	public static readonly string[] ruleNames = {
		"formula", "expression"
	};

	private static readonly string[] _LiteralNames = {
		null, "'let'", "'='", "','", "'('", "')'", "'if'", "'switch'", "'in'", 
		"'between'", "'!'", "'&&'", "'||'", "'??'", "'**'", "'*'", "'%'", "'/'", 
		"'+'", "'-'", "'=='", "'!='", "'<'", "'<='", "'>'", "'>='", null, null, 
		null, null, "'null'"
	};
	private static readonly string[] _SymbolicNames = {
		null, null, null, null, null, null, null, null, "OperatorIn", "OperatorBetween", 
		"OperatorNot", "OperatorAnd", "OperatorOr", "OperatorNullishCoalescing", 
		"OperatorPower", "OperatorMultiply", "OperatorRemainder", "OperatorDivide", 
		"OperatorPlus", "OperatorMinus", "OperatorEqual", "OperatorNotEqual", 
		"OperatorLess", "OperatorLessEqual", "OperatorGreater", "OperatorGreaterEqual", 
		"PathLiteral", "StringLiteral", "NumberLiteral", "BooleanLiteral", "NullLiteral", 
		"IdentifierLiteral", "BlockComment", "LineComment", "Whitespace"
	};
	public static readonly IVocabulary DefaultVocabulary = new Vocabulary(_LiteralNames, _SymbolicNames);

	[NotNull]
	public override IVocabulary Vocabulary
	{
		get
		{
			return DefaultVocabulary;
		}
	}

	public override string GrammarFileName { get { return "Formula.g4"; } }

	public override string[] RuleNames { get { return ruleNames; } }

	public override int[] SerializedAtn { get { return _serializedATN; } }

	static FormulaParser() {
		decisionToDFA = new DFA[_ATN.NumberOfDecisions];
		for (int i = 0; i < _ATN.NumberOfDecisions; i++) {
			decisionToDFA[i] = new DFA(_ATN.GetDecisionState(i), i);
		}
	}

		public FormulaParser(ITokenStream input) : this(input, Console.Out, Console.Error) { }

		public FormulaParser(ITokenStream input, TextWriter output, TextWriter errorOutput)
		: base(input, output, errorOutput)
	{
		Interpreter = new ParserATNSimulator(this, _ATN, decisionToDFA, sharedContextCache);
	}

	public class FormulaContext : ParserRuleContext {
		public IToken _IdentifierLiteral;
		public IList<IToken> _identifiers = new List<IToken>();
		public ExpressionContext _expression;
		public IList<ExpressionContext> _values = new List<ExpressionContext>();
		public ExpressionContext start;
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode Eof() { return GetToken(FormulaParser.Eof, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ExpressionContext[] expression() {
			return GetRuleContexts<ExpressionContext>();
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public ExpressionContext expression(int i) {
			return GetRuleContext<ExpressionContext>(i);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode[] IdentifierLiteral() { return GetTokens(FormulaParser.IdentifierLiteral); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode IdentifierLiteral(int i) {
			return GetToken(FormulaParser.IdentifierLiteral, i);
		}
		public FormulaContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_formula; } }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.EnterFormula(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.ExitFormula(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IFormulaVisitor<TResult> typedVisitor = visitor as IFormulaVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitFormula(this);
			else return visitor.VisitChildren(this);
		}
	}

	[RuleVersion(0)]
	public FormulaContext formula() {
		FormulaContext _localctx = new FormulaContext(Context, State);
		EnterRule(_localctx, 0, RULE_formula);
		int _la;
		try {
			this.State = 19;
			this.ErrorHandler.Sync(this);
			switch (this.TokenStream.LA(1)) {
			case T__0:
			case T__3:
			case T__5:
			case T__6:
			case OperatorNot:
			case OperatorPlus:
			case OperatorMinus:
			case PathLiteral:
			case StringLiteral:
			case NumberLiteral:
			case BooleanLiteral:
			case NullLiteral:
			case IdentifierLiteral:
				EnterOuterAlt(_localctx, 1);
				{
				this.State = 12;
				this.ErrorHandler.Sync(this);
				_la = this.TokenStream.LA(1);
				while (_la==T__0) {
					{
					this.State = 4;
					this.Match(T__0);
					this.State = 5;
					_localctx._IdentifierLiteral = this.Match(IdentifierLiteral);
					_localctx._identifiers.Add(_localctx._IdentifierLiteral);
					this.State = 6;
					this.Match(T__1);
					this.State = 7;
					_localctx._expression = this.expression(0);
					_localctx._values.Add(_localctx._expression);
					this.State = 8;
					this.Match(T__2);
					}
					this.State = 14;
					this.ErrorHandler.Sync(this);
					_la = this.TokenStream.LA(1);
				}
				this.State = 15;
				_localctx.start = this.expression(0);
				this.State = 16;
				this.Match(Eof);
				}
				break;
			case Eof:
				EnterOuterAlt(_localctx, 2);
				{
				this.State = 18;
				this.Match(Eof);
				}
				break;
			default:
				throw new NoViableAltException(this);
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	public class ExpressionContext : ParserRuleContext {
		public ExpressionContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_expression; } }

		public ExpressionContext() { }
		public virtual void CopyFrom(ExpressionContext context) {
			base.CopyFrom(context);
		}
	}
	public class NumberLiteralExpressionContext : ExpressionContext {
		public IToken value;
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode NumberLiteral() { return GetToken(FormulaParser.NumberLiteral, 0); }
		public NumberLiteralExpressionContext(ExpressionContext context) { CopyFrom(context); }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.EnterNumberLiteralExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.ExitNumberLiteralExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IFormulaVisitor<TResult> typedVisitor = visitor as IFormulaVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitNumberLiteralExpression(this);
			else return visitor.VisitChildren(this);
		}
	}
	public class IfExpressionContext : ExpressionContext {
		public ExpressionContext _expression;
		public IList<ExpressionContext> _conditions = new List<ExpressionContext>();
		public IList<ExpressionContext> _values = new List<ExpressionContext>();
		public ExpressionContext defaultValue;
		[System.Diagnostics.DebuggerNonUserCode]
		public ExpressionContext[] expression() {
			return GetRuleContexts<ExpressionContext>();
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public ExpressionContext expression(int i) {
			return GetRuleContext<ExpressionContext>(i);
		}
		public IfExpressionContext(ExpressionContext context) { CopyFrom(context); }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.EnterIfExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.ExitIfExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IFormulaVisitor<TResult> typedVisitor = visitor as IFormulaVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitIfExpression(this);
			else return visitor.VisitChildren(this);
		}
	}
	public class SwitchExpressionContext : ExpressionContext {
		public ExpressionContext value;
		public ExpressionContext _expression;
		public IList<ExpressionContext> _cases = new List<ExpressionContext>();
		public IList<ExpressionContext> _values = new List<ExpressionContext>();
		public ExpressionContext defaultValue;
		[System.Diagnostics.DebuggerNonUserCode]
		public ExpressionContext[] expression() {
			return GetRuleContexts<ExpressionContext>();
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public ExpressionContext expression(int i) {
			return GetRuleContext<ExpressionContext>(i);
		}
		public SwitchExpressionContext(ExpressionContext context) { CopyFrom(context); }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.EnterSwitchExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.ExitSwitchExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IFormulaVisitor<TResult> typedVisitor = visitor as IFormulaVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitSwitchExpression(this);
			else return visitor.VisitChildren(this);
		}
	}
	public class StringLiteralExpressionContext : ExpressionContext {
		public IToken value;
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode StringLiteral() { return GetToken(FormulaParser.StringLiteral, 0); }
		public StringLiteralExpressionContext(ExpressionContext context) { CopyFrom(context); }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.EnterStringLiteralExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.ExitStringLiteralExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IFormulaVisitor<TResult> typedVisitor = visitor as IFormulaVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitStringLiteralExpression(this);
			else return visitor.VisitChildren(this);
		}
	}
	public class InExpressionContext : ExpressionContext {
		public ExpressionContext left;
		public IToken op;
		public ExpressionContext _expression;
		public IList<ExpressionContext> _arguments = new List<ExpressionContext>();
		[System.Diagnostics.DebuggerNonUserCode]
		public ExpressionContext[] expression() {
			return GetRuleContexts<ExpressionContext>();
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public ExpressionContext expression(int i) {
			return GetRuleContext<ExpressionContext>(i);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode OperatorIn() { return GetToken(FormulaParser.OperatorIn, 0); }
		public InExpressionContext(ExpressionContext context) { CopyFrom(context); }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.EnterInExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.ExitInExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IFormulaVisitor<TResult> typedVisitor = visitor as IFormulaVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitInExpression(this);
			else return visitor.VisitChildren(this);
		}
	}
	public class UnaryExpressionContext : ExpressionContext {
		public IToken op;
		public ExpressionContext right;
		[System.Diagnostics.DebuggerNonUserCode]
		public ExpressionContext expression() {
			return GetRuleContext<ExpressionContext>(0);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode OperatorNot() { return GetToken(FormulaParser.OperatorNot, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode OperatorPlus() { return GetToken(FormulaParser.OperatorPlus, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode OperatorMinus() { return GetToken(FormulaParser.OperatorMinus, 0); }
		public UnaryExpressionContext(ExpressionContext context) { CopyFrom(context); }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.EnterUnaryExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.ExitUnaryExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IFormulaVisitor<TResult> typedVisitor = visitor as IFormulaVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitUnaryExpression(this);
			else return visitor.VisitChildren(this);
		}
	}
	public class GroupExpressionContext : ExpressionContext {
		public ExpressionContext group;
		[System.Diagnostics.DebuggerNonUserCode]
		public ExpressionContext expression() {
			return GetRuleContext<ExpressionContext>(0);
		}
		public GroupExpressionContext(ExpressionContext context) { CopyFrom(context); }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.EnterGroupExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.ExitGroupExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IFormulaVisitor<TResult> typedVisitor = visitor as IFormulaVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitGroupExpression(this);
			else return visitor.VisitChildren(this);
		}
	}
	public class CallFunctionExpressionContext : ExpressionContext {
		public IToken identifier;
		public ExpressionContext _expression;
		public IList<ExpressionContext> _arguments = new List<ExpressionContext>();
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode IdentifierLiteral() { return GetToken(FormulaParser.IdentifierLiteral, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ExpressionContext[] expression() {
			return GetRuleContexts<ExpressionContext>();
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public ExpressionContext expression(int i) {
			return GetRuleContext<ExpressionContext>(i);
		}
		public CallFunctionExpressionContext(ExpressionContext context) { CopyFrom(context); }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.EnterCallFunctionExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.ExitCallFunctionExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IFormulaVisitor<TResult> typedVisitor = visitor as IFormulaVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitCallFunctionExpression(this);
			else return visitor.VisitChildren(this);
		}
	}
	public class IdentifierLiteralExpressionContext : ExpressionContext {
		public IToken value;
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode IdentifierLiteral() { return GetToken(FormulaParser.IdentifierLiteral, 0); }
		public IdentifierLiteralExpressionContext(ExpressionContext context) { CopyFrom(context); }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.EnterIdentifierLiteralExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.ExitIdentifierLiteralExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IFormulaVisitor<TResult> typedVisitor = visitor as IFormulaVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitIdentifierLiteralExpression(this);
			else return visitor.VisitChildren(this);
		}
	}
	public class BooleanExpressionContext : ExpressionContext {
		public IToken value;
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode BooleanLiteral() { return GetToken(FormulaParser.BooleanLiteral, 0); }
		public BooleanExpressionContext(ExpressionContext context) { CopyFrom(context); }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.EnterBooleanExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.ExitBooleanExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IFormulaVisitor<TResult> typedVisitor = visitor as IFormulaVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitBooleanExpression(this);
			else return visitor.VisitChildren(this);
		}
	}
	public class BinaryExpressionContext : ExpressionContext {
		public ExpressionContext left;
		public IToken op;
		public ExpressionContext right;
		[System.Diagnostics.DebuggerNonUserCode]
		public ExpressionContext[] expression() {
			return GetRuleContexts<ExpressionContext>();
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public ExpressionContext expression(int i) {
			return GetRuleContext<ExpressionContext>(i);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode OperatorPower() { return GetToken(FormulaParser.OperatorPower, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode OperatorMultiply() { return GetToken(FormulaParser.OperatorMultiply, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode OperatorDivide() { return GetToken(FormulaParser.OperatorDivide, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode OperatorRemainder() { return GetToken(FormulaParser.OperatorRemainder, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode OperatorPlus() { return GetToken(FormulaParser.OperatorPlus, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode OperatorMinus() { return GetToken(FormulaParser.OperatorMinus, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode OperatorLess() { return GetToken(FormulaParser.OperatorLess, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode OperatorLessEqual() { return GetToken(FormulaParser.OperatorLessEqual, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode OperatorGreater() { return GetToken(FormulaParser.OperatorGreater, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode OperatorGreaterEqual() { return GetToken(FormulaParser.OperatorGreaterEqual, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode OperatorEqual() { return GetToken(FormulaParser.OperatorEqual, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode OperatorNotEqual() { return GetToken(FormulaParser.OperatorNotEqual, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode OperatorAnd() { return GetToken(FormulaParser.OperatorAnd, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode OperatorOr() { return GetToken(FormulaParser.OperatorOr, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode OperatorNullishCoalescing() { return GetToken(FormulaParser.OperatorNullishCoalescing, 0); }
		public BinaryExpressionContext(ExpressionContext context) { CopyFrom(context); }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.EnterBinaryExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.ExitBinaryExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IFormulaVisitor<TResult> typedVisitor = visitor as IFormulaVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitBinaryExpression(this);
			else return visitor.VisitChildren(this);
		}
	}
	public class PathLiteralExpressionContext : ExpressionContext {
		public IToken value;
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode PathLiteral() { return GetToken(FormulaParser.PathLiteral, 0); }
		public PathLiteralExpressionContext(ExpressionContext context) { CopyFrom(context); }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.EnterPathLiteralExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.ExitPathLiteralExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IFormulaVisitor<TResult> typedVisitor = visitor as IFormulaVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitPathLiteralExpression(this);
			else return visitor.VisitChildren(this);
		}
	}
	public class BetweenExpressionContext : ExpressionContext {
		public ExpressionContext left;
		public IToken op;
		public ExpressionContext rightMin;
		public ExpressionContext rightMax;
		[System.Diagnostics.DebuggerNonUserCode]
		public ExpressionContext[] expression() {
			return GetRuleContexts<ExpressionContext>();
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public ExpressionContext expression(int i) {
			return GetRuleContext<ExpressionContext>(i);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode OperatorBetween() { return GetToken(FormulaParser.OperatorBetween, 0); }
		public BetweenExpressionContext(ExpressionContext context) { CopyFrom(context); }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.EnterBetweenExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.ExitBetweenExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IFormulaVisitor<TResult> typedVisitor = visitor as IFormulaVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitBetweenExpression(this);
			else return visitor.VisitChildren(this);
		}
	}
	public class NullLiteralExpressionContext : ExpressionContext {
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode NullLiteral() { return GetToken(FormulaParser.NullLiteral, 0); }
		public NullLiteralExpressionContext(ExpressionContext context) { CopyFrom(context); }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.EnterNullLiteralExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			IFormulaListener typedListener = listener as IFormulaListener;
			if (typedListener != null) typedListener.ExitNullLiteralExpression(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			IFormulaVisitor<TResult> typedVisitor = visitor as IFormulaVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitNullLiteralExpression(this);
			else return visitor.VisitChildren(this);
		}
	}

	[RuleVersion(0)]
	public ExpressionContext expression() {
		return expression(0);
	}

	private ExpressionContext expression(int _p) {
		ParserRuleContext _parentctx = Context;
		int _parentState = State;
		ExpressionContext _localctx = new ExpressionContext(Context, _parentState);
		ExpressionContext _prevctx = _localctx;
		int _startState = 2;
		EnterRecursionRule(_localctx, 2, RULE_expression, _p);
		int _la;
		try {
			int _alt;
			EnterOuterAlt(_localctx, 1);
			{
			this.State = 83;
			this.ErrorHandler.Sync(this);
			switch ( this.Interpreter.AdaptivePredict(this.TokenStream, 6, this.Context) ) {
			case 1:
				{
				_localctx = new NullLiteralExpressionContext(_localctx);
				Context = _localctx;
				_prevctx = _localctx;

				this.State = 22;
				this.Match(NullLiteral);
				}
				break;
			case 2:
				{
				_localctx = new BooleanExpressionContext(_localctx);
				Context = _localctx;
				_prevctx = _localctx;
				this.State = 23;
				((BooleanExpressionContext)_localctx).value = this.Match(BooleanLiteral);
				}
				break;
			case 3:
				{
				_localctx = new IdentifierLiteralExpressionContext(_localctx);
				Context = _localctx;
				_prevctx = _localctx;
				this.State = 24;
				((IdentifierLiteralExpressionContext)_localctx).value = this.Match(IdentifierLiteral);
				}
				break;
			case 4:
				{
				_localctx = new NumberLiteralExpressionContext(_localctx);
				Context = _localctx;
				_prevctx = _localctx;
				this.State = 25;
				((NumberLiteralExpressionContext)_localctx).value = this.Match(NumberLiteral);
				}
				break;
			case 5:
				{
				_localctx = new StringLiteralExpressionContext(_localctx);
				Context = _localctx;
				_prevctx = _localctx;
				this.State = 26;
				((StringLiteralExpressionContext)_localctx).value = this.Match(StringLiteral);
				}
				break;
			case 6:
				{
				_localctx = new PathLiteralExpressionContext(_localctx);
				Context = _localctx;
				_prevctx = _localctx;
				this.State = 27;
				((PathLiteralExpressionContext)_localctx).value = this.Match(PathLiteral);
				}
				break;
			case 7:
				{
				_localctx = new GroupExpressionContext(_localctx);
				Context = _localctx;
				_prevctx = _localctx;
				this.State = 28;
				this.Match(T__3);
				this.State = 29;
				((GroupExpressionContext)_localctx).group = this.expression(0);
				this.State = 30;
				this.Match(T__4);
				}
				break;
			case 8:
				{
				_localctx = new IfExpressionContext(_localctx);
				Context = _localctx;
				_prevctx = _localctx;
				this.State = 32;
				this.Match(T__5);
				this.State = 33;
				this.Match(T__3);
				this.State = 34;
				((IfExpressionContext)_localctx)._expression = this.expression(0);
				((IfExpressionContext)_localctx)._conditions.Add(((IfExpressionContext)_localctx)._expression);
				this.State = 35;
				this.Match(T__2);
				this.State = 36;
				((IfExpressionContext)_localctx)._expression = this.expression(0);
				((IfExpressionContext)_localctx)._values.Add(((IfExpressionContext)_localctx)._expression);
				this.State = 44;
				this.ErrorHandler.Sync(this);
				_alt = this.Interpreter.AdaptivePredict(this.TokenStream, 2, this.Context);
				while ( _alt!=2 && _alt!=global::Antlr4.Runtime.Atn.ATN.INVALID_ALT_NUMBER ) {
					if ( _alt==1 ) {
						{
						{
						this.State = 37;
						this.Match(T__2);
						this.State = 38;
						((IfExpressionContext)_localctx)._expression = this.expression(0);
						((IfExpressionContext)_localctx)._conditions.Add(((IfExpressionContext)_localctx)._expression);
						this.State = 39;
						this.Match(T__2);
						this.State = 40;
						((IfExpressionContext)_localctx)._expression = this.expression(0);
						((IfExpressionContext)_localctx)._values.Add(((IfExpressionContext)_localctx)._expression);
						}
						} 
					}
					this.State = 46;
					this.ErrorHandler.Sync(this);
					_alt = this.Interpreter.AdaptivePredict(this.TokenStream, 2, this.Context);
				}
				this.State = 47;
				this.Match(T__2);
				this.State = 48;
				((IfExpressionContext)_localctx).defaultValue = this.expression(0);
				this.State = 49;
				this.Match(T__4);
				}
				break;
			case 9:
				{
				_localctx = new SwitchExpressionContext(_localctx);
				Context = _localctx;
				_prevctx = _localctx;
				this.State = 51;
				this.Match(T__6);
				this.State = 52;
				this.Match(T__3);
				this.State = 53;
				((SwitchExpressionContext)_localctx).value = this.expression(0);
				this.State = 61;
				this.ErrorHandler.Sync(this);
				_alt = this.Interpreter.AdaptivePredict(this.TokenStream, 3, this.Context);
				while ( _alt!=2 && _alt!=global::Antlr4.Runtime.Atn.ATN.INVALID_ALT_NUMBER ) {
					if ( _alt==1 ) {
						{
						{
						this.State = 54;
						this.Match(T__2);
						this.State = 55;
						((SwitchExpressionContext)_localctx)._expression = this.expression(0);
						((SwitchExpressionContext)_localctx)._cases.Add(((SwitchExpressionContext)_localctx)._expression);
						this.State = 56;
						this.Match(T__2);
						this.State = 57;
						((SwitchExpressionContext)_localctx)._expression = this.expression(0);
						((SwitchExpressionContext)_localctx)._values.Add(((SwitchExpressionContext)_localctx)._expression);
						}
						} 
					}
					this.State = 63;
					this.ErrorHandler.Sync(this);
					_alt = this.Interpreter.AdaptivePredict(this.TokenStream, 3, this.Context);
				}
				this.State = 64;
				this.Match(T__2);
				this.State = 65;
				((SwitchExpressionContext)_localctx).defaultValue = this.expression(0);
				this.State = 66;
				this.Match(T__4);
				}
				break;
			case 10:
				{
				_localctx = new CallFunctionExpressionContext(_localctx);
				Context = _localctx;
				_prevctx = _localctx;
				this.State = 68;
				((CallFunctionExpressionContext)_localctx).identifier = this.Match(IdentifierLiteral);
				this.State = 69;
				this.Match(T__3);
				this.State = 78;
				this.ErrorHandler.Sync(this);
				_la = this.TokenStream.LA(1);
				if ((((_la) & ~0x3f) == 0 && ((1L << _la) & 4228646096L) != 0)) {
					{
					this.State = 70;
					((CallFunctionExpressionContext)_localctx)._expression = this.expression(0);
					((CallFunctionExpressionContext)_localctx)._arguments.Add(((CallFunctionExpressionContext)_localctx)._expression);
					this.State = 75;
					this.ErrorHandler.Sync(this);
					_la = this.TokenStream.LA(1);
					while (_la==T__2) {
						{
						{
						this.State = 71;
						this.Match(T__2);
						this.State = 72;
						((CallFunctionExpressionContext)_localctx)._expression = this.expression(0);
						((CallFunctionExpressionContext)_localctx)._arguments.Add(((CallFunctionExpressionContext)_localctx)._expression);
						}
						}
						this.State = 77;
						this.ErrorHandler.Sync(this);
						_la = this.TokenStream.LA(1);
					}
					}
				}

				this.State = 80;
				this.Match(T__4);
				}
				break;
			case 11:
				{
				_localctx = new UnaryExpressionContext(_localctx);
				Context = _localctx;
				_prevctx = _localctx;
				this.State = 81;
				((UnaryExpressionContext)_localctx).op = this.TokenStream.LT(1);
				_la = this.TokenStream.LA(1);
				if ( !((((_la) & ~0x3f) == 0 && ((1L << _la) & 787456L) != 0)) ) {
					((UnaryExpressionContext)_localctx).op = this.ErrorHandler.RecoverInline(this);
				}
				else {
					this.ErrorHandler.ReportMatch(this);
				    this.Consume();
				}
				this.State = 82;
				((UnaryExpressionContext)_localctx).right = this.expression(10);
				}
				break;
			}
			Context.Stop = this.TokenStream.LT(-1);
			this.State = 130;
			this.ErrorHandler.Sync(this);
			_alt = this.Interpreter.AdaptivePredict(this.TokenStream, 10, this.Context);
			while ( _alt!=2 && _alt!=global::Antlr4.Runtime.Atn.ATN.INVALID_ALT_NUMBER ) {
				if ( _alt==1 ) {
					if ( this.ParseListeners!=null )
						this.TriggerExitRuleEvent();
					_prevctx = _localctx;
					{
					this.State = 128;
					this.ErrorHandler.Sync(this);
					switch ( this.Interpreter.AdaptivePredict(this.TokenStream, 9, this.Context) ) {
					case 1:
						{
						_localctx = new BinaryExpressionContext(new ExpressionContext(_parentctx, _parentState));
						((BinaryExpressionContext)_localctx).left = _prevctx;
						this.PushNewRecursionContext(_localctx, _startState, RULE_expression);
						this.State = 85;
						if (!(this.Precpred(Context, 9))) throw new FailedPredicateException(this, "Precpred(Context, 9)");
						this.State = 86;
						((BinaryExpressionContext)_localctx).op = this.Match(OperatorPower);
						this.State = 87;
						((BinaryExpressionContext)_localctx).right = this.expression(10);
						}
						break;
					case 2:
						{
						_localctx = new BinaryExpressionContext(new ExpressionContext(_parentctx, _parentState));
						((BinaryExpressionContext)_localctx).left = _prevctx;
						this.PushNewRecursionContext(_localctx, _startState, RULE_expression);
						this.State = 88;
						if (!(this.Precpred(Context, 8))) throw new FailedPredicateException(this, "Precpred(Context, 8)");
						this.State = 89;
						((BinaryExpressionContext)_localctx).op = this.TokenStream.LT(1);
						_la = this.TokenStream.LA(1);
						if ( !((((_la) & ~0x3f) == 0 && ((1L << _la) & 229376L) != 0)) ) {
							((BinaryExpressionContext)_localctx).op = this.ErrorHandler.RecoverInline(this);
						}
						else {
							this.ErrorHandler.ReportMatch(this);
						    this.Consume();
						}
						this.State = 90;
						((BinaryExpressionContext)_localctx).right = this.expression(9);
						}
						break;
					case 3:
						{
						_localctx = new BinaryExpressionContext(new ExpressionContext(_parentctx, _parentState));
						((BinaryExpressionContext)_localctx).left = _prevctx;
						this.PushNewRecursionContext(_localctx, _startState, RULE_expression);
						this.State = 91;
						if (!(this.Precpred(Context, 7))) throw new FailedPredicateException(this, "Precpred(Context, 7)");
						this.State = 92;
						((BinaryExpressionContext)_localctx).op = this.TokenStream.LT(1);
						_la = this.TokenStream.LA(1);
						if ( !(_la==OperatorPlus || _la==OperatorMinus) ) {
							((BinaryExpressionContext)_localctx).op = this.ErrorHandler.RecoverInline(this);
						}
						else {
							this.ErrorHandler.ReportMatch(this);
						    this.Consume();
						}
						this.State = 93;
						((BinaryExpressionContext)_localctx).right = this.expression(8);
						}
						break;
					case 4:
						{
						_localctx = new BinaryExpressionContext(new ExpressionContext(_parentctx, _parentState));
						((BinaryExpressionContext)_localctx).left = _prevctx;
						this.PushNewRecursionContext(_localctx, _startState, RULE_expression);
						this.State = 94;
						if (!(this.Precpred(Context, 4))) throw new FailedPredicateException(this, "Precpred(Context, 4)");
						this.State = 95;
						((BinaryExpressionContext)_localctx).op = this.TokenStream.LT(1);
						_la = this.TokenStream.LA(1);
						if ( !((((_la) & ~0x3f) == 0 && ((1L << _la) & 62914560L) != 0)) ) {
							((BinaryExpressionContext)_localctx).op = this.ErrorHandler.RecoverInline(this);
						}
						else {
							this.ErrorHandler.ReportMatch(this);
						    this.Consume();
						}
						this.State = 96;
						((BinaryExpressionContext)_localctx).right = this.expression(5);
						}
						break;
					case 5:
						{
						_localctx = new BinaryExpressionContext(new ExpressionContext(_parentctx, _parentState));
						((BinaryExpressionContext)_localctx).left = _prevctx;
						this.PushNewRecursionContext(_localctx, _startState, RULE_expression);
						this.State = 97;
						if (!(this.Precpred(Context, 3))) throw new FailedPredicateException(this, "Precpred(Context, 3)");
						this.State = 98;
						((BinaryExpressionContext)_localctx).op = this.TokenStream.LT(1);
						_la = this.TokenStream.LA(1);
						if ( !(_la==OperatorEqual || _la==OperatorNotEqual) ) {
							((BinaryExpressionContext)_localctx).op = this.ErrorHandler.RecoverInline(this);
						}
						else {
							this.ErrorHandler.ReportMatch(this);
						    this.Consume();
						}
						this.State = 99;
						((BinaryExpressionContext)_localctx).right = this.expression(4);
						}
						break;
					case 6:
						{
						_localctx = new BinaryExpressionContext(new ExpressionContext(_parentctx, _parentState));
						((BinaryExpressionContext)_localctx).left = _prevctx;
						this.PushNewRecursionContext(_localctx, _startState, RULE_expression);
						this.State = 100;
						if (!(this.Precpred(Context, 2))) throw new FailedPredicateException(this, "Precpred(Context, 2)");
						this.State = 101;
						((BinaryExpressionContext)_localctx).op = this.Match(OperatorAnd);
						this.State = 102;
						((BinaryExpressionContext)_localctx).right = this.expression(3);
						}
						break;
					case 7:
						{
						_localctx = new BinaryExpressionContext(new ExpressionContext(_parentctx, _parentState));
						((BinaryExpressionContext)_localctx).left = _prevctx;
						this.PushNewRecursionContext(_localctx, _startState, RULE_expression);
						this.State = 103;
						if (!(this.Precpred(Context, 1))) throw new FailedPredicateException(this, "Precpred(Context, 1)");
						this.State = 104;
						((BinaryExpressionContext)_localctx).op = this.TokenStream.LT(1);
						_la = this.TokenStream.LA(1);
						if ( !(_la==OperatorOr || _la==OperatorNullishCoalescing) ) {
							((BinaryExpressionContext)_localctx).op = this.ErrorHandler.RecoverInline(this);
						}
						else {
							this.ErrorHandler.ReportMatch(this);
						    this.Consume();
						}
						this.State = 105;
						((BinaryExpressionContext)_localctx).right = this.expression(2);
						}
						break;
					case 8:
						{
						_localctx = new InExpressionContext(new ExpressionContext(_parentctx, _parentState));
						((InExpressionContext)_localctx).left = _prevctx;
						this.PushNewRecursionContext(_localctx, _startState, RULE_expression);
						this.State = 106;
						if (!(this.Precpred(Context, 6))) throw new FailedPredicateException(this, "Precpred(Context, 6)");

						this.State = 107;
						((InExpressionContext)_localctx).op = this.Match(OperatorIn);
						this.State = 108;
						this.Match(T__3);
						this.State = 117;
						this.ErrorHandler.Sync(this);
						_la = this.TokenStream.LA(1);
						if ((((_la) & ~0x3f) == 0 && ((1L << _la) & 4228646096L) != 0)) {
							{
							this.State = 109;
							((InExpressionContext)_localctx)._expression = this.expression(0);
							((InExpressionContext)_localctx)._arguments.Add(((InExpressionContext)_localctx)._expression);
							this.State = 114;
							this.ErrorHandler.Sync(this);
							_la = this.TokenStream.LA(1);
							while (_la==T__2) {
								{
								{
								this.State = 110;
								this.Match(T__2);
								this.State = 111;
								((InExpressionContext)_localctx)._expression = this.expression(0);
								((InExpressionContext)_localctx)._arguments.Add(((InExpressionContext)_localctx)._expression);
								}
								}
								this.State = 116;
								this.ErrorHandler.Sync(this);
								_la = this.TokenStream.LA(1);
							}
							}
						}

						this.State = 119;
						this.Match(T__4);
						}
						break;
					case 9:
						{
						_localctx = new BetweenExpressionContext(new ExpressionContext(_parentctx, _parentState));
						((BetweenExpressionContext)_localctx).left = _prevctx;
						this.PushNewRecursionContext(_localctx, _startState, RULE_expression);
						this.State = 120;
						if (!(this.Precpred(Context, 5))) throw new FailedPredicateException(this, "Precpred(Context, 5)");

						this.State = 121;
						((BetweenExpressionContext)_localctx).op = this.Match(OperatorBetween);
						this.State = 122;
						this.Match(T__3);
						this.State = 123;
						((BetweenExpressionContext)_localctx).rightMin = this.expression(0);
						this.State = 124;
						this.Match(T__2);
						this.State = 125;
						((BetweenExpressionContext)_localctx).rightMax = this.expression(0);
						this.State = 126;
						this.Match(T__4);
						}
						break;
					}
					} 
				}
				this.State = 132;
				this.ErrorHandler.Sync(this);
				_alt = this.Interpreter.AdaptivePredict(this.TokenStream, 10, this.Context);
			}
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			UnrollRecursionContexts(_parentctx);
		}
		return _localctx;
	}

	public override bool Sempred(RuleContext _localctx, int ruleIndex, int predIndex) {
		switch (ruleIndex) {
		case 1: return expression_sempred((ExpressionContext)_localctx, predIndex);
		}
		return true;
	}
	private bool expression_sempred(ExpressionContext _localctx, int predIndex) {
		switch (predIndex) {
		case 0: return Precpred(Context, 9);
		case 1: return Precpred(Context, 8);
		case 2: return Precpred(Context, 7);
		case 3: return Precpred(Context, 4);
		case 4: return Precpred(Context, 3);
		case 5: return Precpred(Context, 2);
		case 6: return Precpred(Context, 1);
		case 7: return Precpred(Context, 6);
		case 8: return Precpred(Context, 5);
		}
		return true;
	}

	private static int[] _serializedATN = {
		4,1,34,134,2,0,7,0,2,1,7,1,1,0,1,0,1,0,1,0,1,0,1,0,5,0,11,8,0,10,0,12,
		0,14,9,0,1,0,1,0,1,0,1,0,3,0,20,8,0,
		1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,
		1,1,1,1,1,1,1,1,
		5,1,43,8,1,10,1,12,1,46,9,1,
		1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,
		5,1,60,8,1,10,1,12,1,63,9,1,
		1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,
		5,1,74,8,1,10,1,12,1,77,9,1,3,1,79,8,1,
		1,1,1,1,1,1,
		3,1,84,8,1,
		1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,
		1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,
		5,1,113,8,1,10,1,12,1,116,9,1,3,1,118,8,1,
		1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,
		5,1,129,8,1,10,1,12,1,132,9,1,1,1,
		0,1,2,2,0,2,0,6,2,0,10,10,18,19,1,0,15,17,1,0,18,19,1,0,22,25,1,0,20,
		21,1,0,12,13,158,0,19,1,0,0,0,2,83,1,0,0,0,4,5,5,1,0,0,5,6,5,31,0,0,
		6,7,5,2,0,0,7,8,3,2,1,0,8,9,5,3,0,0,9,11,1,0,0,0,10,4,1,0,0,0,11,14,
		1,0,0,0,12,10,1,0,0,0,12,13,1,0,0,0,13,15,1,0,0,0,14,12,1,0,0,0,15,16,
		3,2,1,0,16,17,5,0,0,1,17,20,1,0,0,0,18,20,5,0,0,1,19,12,1,0,0,0,19,18,
		1,0,0,0,20,1,1,0,0,0,21,22,6,1,-1,0,22,84,5,30,0,0,23,84,5,29,0,0,24,
		84,5,31,0,0,25,84,5,28,0,0,26,84,5,27,0,0,27,84,5,26,0,0,28,29,5,4,0,
		0,29,30,3,2,1,0,30,31,5,5,0,0,31,84,1,0,0,0,32,33,5,6,0,0,33,34,5,4,
		0,0,34,35,3,2,1,0,35,36,5,3,0,0,36,44,3,2,1,0,37,38,5,3,0,0,38,39,3,
		2,1,0,39,40,5,3,0,0,40,41,3,2,1,0,41,43,1,0,0,0,42,37,1,0,0,0,43,46,
		1,0,0,0,44,42,1,0,0,0,44,45,1,0,0,0,45,47,1,0,0,0,46,44,1,0,0,0,47,48,
		5,3,0,0,48,49,3,2,1,0,49,50,5,5,0,0,50,84,1,0,0,0,51,52,5,7,0,0,52,53,
		5,4,0,0,53,61,3,2,1,0,54,55,5,3,0,0,55,56,3,2,1,0,56,57,5,3,0,0,57,58,
		3,2,1,0,58,60,1,0,0,0,59,54,1,0,0,0,60,63,1,0,0,0,61,59,1,0,0,0,61,62,
		1,0,0,0,62,64,1,0,0,0,63,61,1,0,0,0,64,65,5,3,0,0,65,66,3,2,1,0,66,67,
		5,5,0,0,67,84,1,0,0,0,68,69,5,31,0,0,69,78,5,4,0,0,70,75,3,2,1,0,71,
		72,5,3,0,0,72,74,3,2,1,0,73,71,1,0,0,0,74,77,1,0,0,0,75,73,1,0,0,0,75,
		76,1,0,0,0,76,79,1,0,0,0,77,75,1,0,0,0,78,70,1,0,0,0,78,79,1,0,0,0,79,
		80,1,0,0,0,80,84,5,5,0,0,81,82,7,0,0,0,82,84,3,2,1,10,83,21,1,0,0,0,
		83,23,1,0,0,0,83,24,1,0,0,0,83,25,1,0,0,0,83,26,1,0,0,0,83,27,1,0,0,
		0,83,28,1,0,0,0,83,32,1,0,0,0,83,51,1,0,0,0,83,68,1,0,0,0,83,81,1,0,
		0,0,84,130,1,0,0,0,85,86,10,9,0,0,86,87,5,14,0,0,87,129,3,2,1,10,88,
		89,10,8,0,0,89,90,7,1,0,0,90,129,3,2,1,9,91,92,10,7,0,0,92,93,7,2,0,
		0,93,129,3,2,1,8,94,95,10,4,0,0,95,96,7,3,0,0,96,129,3,2,1,5,97,98,10,
		3,0,0,98,99,7,4,0,0,99,129,3,2,1,4,100,101,10,2,0,0,101,102,5,11,0,0,
		102,129,3,2,1,3,103,104,10,1,0,0,104,105,7,5,0,0,105,129,3,2,1,2,106,
		107,10,6,0,0,107,108,5,8,0,0,108,117,5,4,0,0,109,114,3,2,1,0,110,111,
		5,3,0,0,111,113,3,2,1,0,112,110,1,0,0,0,113,116,1,0,0,0,114,112,1,0,
		0,0,114,115,1,0,0,0,115,118,1,0,0,0,116,114,1,0,0,0,117,109,1,0,0,0,
		117,118,1,0,0,0,118,119,1,0,0,0,119,129,5,5,0,0,120,121,10,5,0,0,121,
		122,5,9,0,0,122,123,5,4,0,0,123,124,3,2,1,0,124,125,5,3,0,0,125,126,
		3,2,1,0,126,127,5,5,0,0,127,129,1,0,0,0,128,85,1,0,0,0,128,88,1,0,0,
		0,128,91,1,0,0,0,128,94,1,0,0,0,128,97,1,0,0,0,128,100,1,0,0,0,128,103,
		1,0,0,0,128,106,1,0,0,0,128,120,1,0,0,0,129,132,1,0,0,0,130,128,1,0,
		0,0,130,131,1,0,0,0,131,3,1,0,0,0,132,130,1,0,0,0,11,12,19,44,61,75,
		78,83,114,117,128,130
	};

	public static readonly ATN _ATN =
		new ATNDeserializer().Deserialize(_serializedATN);


}
