/*
 * Top-level handle for a formula. Parse turns text into a node tree through the ANTLR lexer and
 * parser and FormulaAstVisitor. The instance methods delegate to the root node, and
 * CommentEvaluate and TreeEvaluate each use a fresh StringBuilder per call.
 */
using Antlr4.Runtime;
using System.IO;
using System.Text;

namespace Bravaza.ProductConfigurator.Formulas;

public sealed class Formula
{
  public IFormulaNode RootNode
  {
    get;
  }

  public Formula(IFormulaNode rootNode)
  {
    RootNode = rootNode;
  }

  public FormulaVariant Evaluate(IFormulaContext context)
  {
    return RootNode.Evaluate(context);
  }

  public string CommentEvaluate(IFormulaContext context)
  {
    StringBuilder builder = new StringBuilder();
    RootNode.CommentEvaluate(builder, context);
    return builder.ToString();
  }

  public string TreeEvaluate(IFormulaContext context)
  {
    StringBuilder builder = new StringBuilder();
    // The tree starts at indent level 0, so the root line has no leading spaces.
    RootNode.TreeEvaluate(builder, 0, context);
    return builder.ToString();
  }

  public override string ToString()
  {
    return RootNode.ToString();
  }

  public static Formula Parse(string text)
  {
    // Null text is parsed as an empty string.
    ICharStream inputStream = new AntlrInputStream(text ?? "");
    FormulaLexer lexer = new FormulaLexer(inputStream, TextWriter.Null, TextWriter.Null);

    ITokenStream tokenStream = new CommonTokenStream(lexer);
    FormulaParser parser = new FormulaParser(tokenStream, TextWriter.Null, TextWriter.Null);

    // The default listeners are replaced before parser.formula() pulls any tokens. The first
    // lexing or syntax error therefore throws FormulaParseException instead of being reported and
    // recovered from.
    lexer.RemoveErrorListeners();
    lexer.AddErrorListener(FormulaErrorListener.Default);

    parser.RemoveErrorListeners();
    parser.AddErrorListener(FormulaErrorListener.Default);

    var context = parser.formula();

    var visitor = new FormulaAstVisitor();
    var rootNode = visitor.Visit(context);
    return new Formula(rootNode);
  }
}
