using System.Collections.Generic;

namespace Bravaza.ProductConfigurator.Formulas;

/// <summary>
/// What a formula is evaluated against: its variables, its functions beyond the core ones, and the
/// let slots of the formula being evaluated.
/// </summary>
public interface IFormulaContext
{
  FormulaVariant CallFunction(string functionName, IReadOnlyList<IFormulaNode> args, IFormulaContext context);

  FormulaVariant GetVariableValue(string identifier, IFormulaContext context);

  IReadOnlyList<FormulaVariant> Stack { get; set; }
}
