using System.Text;

namespace Bravaza.ProductConfigurator.Formulas;

/// <summary>
/// A node of a parsed formula: evaluates against a context and prints itself with values
/// (CommentEvaluate) or as an indented tree (TreeEvaluate).
/// </summary>
public interface IFormulaNode
{
  FormulaVariant Evaluate(IFormulaContext context);

  void CommentEvaluate(StringBuilder builder, IFormulaContext context);

  void TreeEvaluate(StringBuilder builder, int level, IFormulaContext context);
}
