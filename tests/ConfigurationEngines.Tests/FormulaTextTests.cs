/*
 * Round-trips formula text through ToString. The printed form must reproduce the input's brackets
 * exactly, CommentEvaluate must end with that text, and reparsing the printed text must give the
 * same value.
 */
using Bravaza.ProductConfigurator.Formulas;
using Xunit;

namespace ConfigurationEngines.Tests;

public class FormulaTextTests
{
    /// <summary>
    /// Brackets on the right operand change the value: 10 - (4 - 3) = 9 but 10 - 4 - 3 = 3, and 8 /
    /// (4 / 2) = 4 but 8 / 4 / 2 = 1. Left grouping needs no brackets, so none may be added when
    /// printing.
    /// </summary>
    [Theory]
    [InlineData("10 - (4 - 3)")]
    [InlineData("8 / (4 / 2)")]
    [InlineData("10 - 4 - 3")]
    public void Printed_formula_keeps_the_brackets_it_is_evaluated_with(string text)
    {
        var formula = Formula.Parse(text);

        Assert.Equal(text, formula.ToString());
        Assert.EndsWith(" " + text, formula.CommentEvaluate(new EmptyFormulaContext()));
        Assert.Equal(formula.Evaluate(new EmptyFormulaContext()).AsString(),
            Formula.Parse(formula.ToString()).Evaluate(new EmptyFormulaContext()).AsString());
    }
}
