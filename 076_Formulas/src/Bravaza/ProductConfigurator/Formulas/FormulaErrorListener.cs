/*
 * Turns every lexer syntax error (int symbol) and parser syntax error (token symbol) into a
 * FormulaParseException that carries only ANTLR's message, so parsing stops at the first error.
 * Default is a single shared instance with no fields.
 */
using Antlr4.Runtime;
using System.IO;

namespace Bravaza.ProductConfigurator.Formulas;

public sealed class FormulaErrorListener : BaseErrorListener, IAntlrErrorListener<int>
{
  public static FormulaErrorListener Default { get; } = new FormulaErrorListener();

  public override void SyntaxError(TextWriter output, IRecognizer recognizer, IToken offendingSymbol, int line, int charPositionInLine, string msg, RecognitionException e)
  {
    throw new FormulaParseException(msg);
  }

  public void SyntaxError(TextWriter output, IRecognizer recognizer, int offendingSymbol, int line, int charPositionInLine, string msg, RecognitionException e)
  {
    throw new FormulaParseException(msg);
  }
}
