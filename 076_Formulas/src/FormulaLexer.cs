// The lexer of the Formula grammar (Formula.g4), which the ANTLR tool generates beside FormulaParser.cs;
// the generated file and the grammar are missing, so the token rules are written out by hand from the
// parser's vocabulary: keywords and operators as its literal names, plus
// PathLiteral {a.b}, StringLiteral "..." or '...' with backslash escapes, NumberLiteral 1, 1.5, 2e-3,
// BooleanLiteral true/false, IdentifierLiteral, and /* */, // comments and whitespace on the hidden channel.
using System;
using System.IO;
using Antlr4.Runtime;

[System.CLSCompliant(false)]
public class FormulaLexer : Lexer {
	/// <summary>
	/// Reported through RuleNames only; NextToken picks token kinds by hand and never reads this
	/// list.
	/// </summary>
	private static readonly string[] ruleNames = {
		"T__0", "T__1", "T__2", "T__3", "T__4", "T__5", "T__6", "OperatorIn", "OperatorBetween", "OperatorNot",
		"OperatorAnd", "OperatorOr", "OperatorNullishCoalescing", "OperatorPower", "OperatorMultiply",
		"OperatorRemainder", "OperatorDivide", "OperatorPlus", "OperatorMinus", "OperatorEqual", "OperatorNotEqual",
		"OperatorLess", "OperatorLessEqual", "OperatorGreater", "OperatorGreaterEqual", "PathLiteral", "StringLiteral",
		"NumberLiteral", "BooleanLiteral", "NullLiteral", "IdentifierLiteral", "BlockComment", "LineComment", "Whitespace"
	};

	// Longest operators first, so "**" wins over "*" and "<=" over "<".
	private static readonly (string Text, int Type)[] operators = {
		("&&", FormulaParser.OperatorAnd), ("||", FormulaParser.OperatorOr), ("??", FormulaParser.OperatorNullishCoalescing),
		("**", FormulaParser.OperatorPower), ("==", FormulaParser.OperatorEqual), ("!=", FormulaParser.OperatorNotEqual),
		("<=", FormulaParser.OperatorLessEqual), (">=", FormulaParser.OperatorGreaterEqual),
		("=", FormulaParser.T__1), (",", FormulaParser.T__2), ("(", FormulaParser.T__3), (")", FormulaParser.T__4),
		("!", FormulaParser.OperatorNot), ("*", FormulaParser.OperatorMultiply), ("%", FormulaParser.OperatorRemainder),
		("/", FormulaParser.OperatorDivide), ("+", FormulaParser.OperatorPlus), ("-", FormulaParser.OperatorMinus),
		("<", FormulaParser.OperatorLess), (">", FormulaParser.OperatorGreater)
	};

	// Position of the next character; the generated lexer keeps it in its ATN simulator, which this one has none of.
	private int _line = 1, _column;

	/// <summary>
	/// Output and error output go to the console.
	/// </summary>
	public FormulaLexer(ICharStream input) : this(input, Console.Out, Console.Error) { }

	public FormulaLexer(ICharStream input, TextWriter output, TextWriter errorOutput)
		: base(input, output, errorOutput)
	{
	}

	/// <summary>
	/// Line and Column expose the counters that Consume keeps, and NextToken stamps them on each
	/// token.
	/// </summary>
	public override int Line { get { return _line; } set { _line = value; } }

	public override int Column { get { return _column; } set { _column = value; } }

	public override string[] RuleNames { get { return ruleNames; } }

	public override string GrammarFileName { get { return "Formula.g4"; } }

	public override IVocabulary Vocabulary { get { return FormulaParser.DefaultVocabulary; } }

	/// <summary>
	/// Picks the token kind from the first one to three characters, consumes the whole token, then
	/// builds it over the span from start to the index before the current one. Whitespace and
	/// comments go out on the hidden channel, so the parser does not see them.
	/// </summary>
	public override IToken NextToken() {
		ICharStream input = (ICharStream)InputStream;
		int start = input.Index;
		// Copied before anything is consumed, because Consume moves the counters and the token
		// must carry the position of its first character.
		int line = _line, column = _column;
		int c = input.LA(1);
		if (c == IntStreamConstants.EOF) {
			// An empty span at the end of input; every later call returns another end token.
			return Token(FormulaParser.Eof, TokenConstants.DefaultChannel, start, start - 1, line, column);
		}
		int type;
		int channel = TokenConstants.DefaultChannel;
		// One token covers a whole run of whitespace, newlines included.
		if (char.IsWhiteSpace((char)c)) {
			while (input.LA(1) != IntStreamConstants.EOF && char.IsWhiteSpace((char)input.LA(1))) Consume();
			type = FormulaParser.Whitespace; channel = TokenConstants.HiddenChannel;
		} else if (c == '/' && input.LA(2) == '*') {
			Consume(); Consume();
			while (!(input.LA(1) == '*' && input.LA(2) == '/')) {
				if (input.LA(1) == IntStreamConstants.EOF) return Error(start, line, column);
				Consume();
			}
			Consume(); Consume();
			type = FormulaParser.BlockComment; channel = TokenConstants.HiddenChannel;
		} else if (c == '/' && input.LA(2) == '/') {
			while (input.LA(1) != IntStreamConstants.EOF && input.LA(1) != '\n') Consume();
			// The loop stopped before the newline, which then starts a whitespace token.
			type = FormulaParser.LineComment; channel = TokenConstants.HiddenChannel;
		} else if (c == '"' || c == '\'') {
			Consume();
			// Only the opening quote character closes the string, so 'it"s' and "it's" are single
			// tokens; the text keeps its quotes for FormulaVariant.FromQuotedString.
			while (input.LA(1) != c) {
				// A string may not run past the end of its line.
				if (input.LA(1) == IntStreamConstants.EOF || input.LA(1) == '\n') return Error(start, line, column);
				// The character after a backslash is consumed unchecked, so \" does not end the
				// string.
				if (input.LA(1) == '\\') Consume();
				Consume();
			}
			Consume();
			type = FormulaParser.StringLiteral;
		} else if (c == '{') {
			// The first pass consumes the '{' itself, and the first '}' ends the token, so braces
			// do not nest; "{a.b}" is one token with its braces.
			while (input.LA(1) != '}') {
				if (input.LA(1) == IntStreamConstants.EOF) return Error(start, line, column);
				Consume();
			}
			Consume();
			type = FormulaParser.PathLiteral;
		} else if (char.IsDigit((char)c) || (c == '.' && char.IsDigit((char)input.LA(2)))) {
			while (char.IsDigit((char)input.LA(1))) Consume();
			// A dot counts only with a digit after it, so "1." lexes as 1 followed by an unmatched
			// '.', and ".5" arrives here with no integer digits.
			if (input.LA(1) == '.' && char.IsDigit((char)input.LA(2))) {
				Consume();
				while (char.IsDigit((char)input.LA(1))) Consume();
			}
			// The exponent needs a digit after e or after its sign: "2e-3" is one number, while in
			// "2e" the e is left to start an identifier.
			if ((input.LA(1) == 'e' || input.LA(1) == 'E') && (char.IsDigit((char)input.LA(2)) || ((input.LA(2) == '+' || input.LA(2) == '-') && char.IsDigit((char)input.LA(3))))) {
				// Consumes the e and then either its sign or its first digit.
				Consume(); Consume();
				while (char.IsDigit((char)input.LA(1))) Consume();
			}
			type = FormulaParser.NumberLiteral;
		} else if (char.IsLetter((char)c) || c == '_') {
			while (input.LA(1) != IntStreamConstants.EOF && (char.IsLetterOrDigit((char)input.LA(1)) || input.LA(1) == '_')) Consume();
			// The whole word is looked up, so "letter" stays an identifier; case matters, so
			// "True" is an identifier as well.
			type = input.GetText(Antlr4.Runtime.Misc.Interval.Of(start, input.Index - 1)) switch {
				"let" => FormulaParser.T__0,
				"if" => FormulaParser.T__5,
				"switch" => FormulaParser.T__6,
				"in" => FormulaParser.OperatorIn,
				"between" => FormulaParser.OperatorBetween,
				"null" => FormulaParser.NullLiteral,
				"true" or "false" => FormulaParser.BooleanLiteral,
				_ => FormulaParser.IdentifierLiteral
			};
		} else {
			// 0 marks that no operator has matched.
			type = 0;
			foreach (var op in operators) {
				// The table's order makes the longest operator win.
				if (Matches(input, op.Text)) {
					foreach (char _ in op.Text) Consume();
					type = op.Type;
					break;
				}
			}
			if (type == 0) {
				// The bad character is consumed first, so the retry in Error moves forward instead
				// of meeting it again.
				Consume();
				return Error(start, line, column);
			}
		}
		return Token(type, channel, start, input.Index - 1, line, column);
	}

	/// <summary>
	/// EOF never equals a character, so an operator running past the input does not match.
	/// </summary>
	private static bool Matches(ICharStream input, string text) {
		for (int i = 0; i < text.Length; i++) {
			if (input.LA(i + 1) != text[i]) return false;
		}
		return true;
	}

	private void Consume() {
		// The position moves before the character is consumed; only '\n' starts a new line, and
		// '\r' counts as a column.
		if (InputStream.LA(1) == '\n') { _line++; _column = 0; } else { _column++; }
		InputStream.Consume();
	}

	private IToken Token(int type, int channel, int start, int stop, int line, int column) {
		// The source pair lets the token read its text from the stream by start and stop index;
		// line and column are set afterwards.
		var token = new CommonToken(Tuple.Create((ITokenSource)this, (ICharStream)InputStream), type, channel, start, stop);
		token.Line = line;
		token.Column = column;
		return token;
	}

	// Reported through the error listeners as the generated lexer does; a throwing listener stops here.
	private IToken Error(int start, int line, int column) {
		// The reported text runs from the token's start to the current index.
		string text = ((ICharStream)InputStream).GetText(Antlr4.Runtime.Misc.Interval.Of(start, InputStream.Index - 1));
		ErrorListenerDispatch.SyntaxError(ErrorOutput, this, 0, line, column, "token recognition error at: '" + text + "'", null);
		// After reporting, lexing resumes at the current index, so the caller gets the next good
		// token and the bad text is dropped.
		return NextToken();
	}
}
