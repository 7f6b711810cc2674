/*
 * A context in which nothing is defined: every function call and variable lookup evaluates to a
 * null string variant. Stack starts as an empty array that FormulaNode replaces while evaluating
 * let values.
 */
using System;
using System.Collections.Generic;

namespace Bravaza.ProductConfigurator.Formulas;

public sealed class EmptyFormulaContext : IFormulaContext
{
  public FormulaVariant CallFunction(string functionName, IReadOnlyList<IFormulaNode> args, IFormulaContext context)
  {
    return (string)null;
  }

  public FormulaVariant GetVariableValue(string identifier, IFormulaContext context)
  {
    return (string)null;
  }

  public IReadOnlyList<FormulaVariant> Stack
  {
    get;
    set;
  } = Array.Empty<FormulaVariant>();
}
