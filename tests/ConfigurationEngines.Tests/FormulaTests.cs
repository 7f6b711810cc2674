/*
 * Parses formula text into a tree and evaluates it against a context that supplies the variables.
 * The tests cover let bindings, if, operator priority and the exception raised for bad syntax.
 */
using Xunit;
using Bravaza.ProductConfigurator.Formulas;

namespace ConfigurationEngines.Tests;

public class FormulaTests
{
    /// <summary>Variables from a dictionary; functions are not known beyond the core ones.</summary>
    private sealed class Context(Dictionary<string, FormulaVariant> variables) : IFormulaContext
    {
        /// <summary>
        /// Every function the core does not handle evaluates to a null string variant.
        /// </summary>
        public FormulaVariant CallFunction(string functionName, IReadOnlyList<IFormulaNode> args, IFormulaContext context) => (string)null;

        /// <summary>
        /// An unknown identifier evaluates to a null string variant instead of throwing.
        /// </summary>
        public FormulaVariant GetVariableValue(string identifier, IFormulaContext context) => variables.TryGetValue(identifier, out var v) ? v : (string)null;

        public IReadOnlyList<FormulaVariant> Stack { get; set; } = Array.Empty<FormulaVariant>();
    }

    [Fact]
    public void Parses_and_evaluates_a_formula_against_a_context()
    {
        // let binds p to 7.5 * 2 = 15, which is above 10. The concatenation then prints the number
        // as "15", with no decimal places.
        var formula = Formula.Parse("let p = power * 2, if(p > 10, \"big: \" + p, \"small\")");
        var context = new Context(new() { ["power"] = 7.5 });

        Assert.Equal("big: 15", formula.Evaluate(context).AsString());
        // With power 1, p is 2, which is not above 10, so the else branch gives "small".
        Assert.Equal("small", formula.Evaluate(new Context(new() { ["power"] = 1 })).AsString());
    }

    /// <summary>
    /// ** binds tighter than *, and * tighter than +: 4 ** 2 = 16, 3 * 16 = 48, 2 + 48 = 50.
    /// Subtraction groups left, so (10 - 4) - 3 = 3. With x = 2, switch picks "two", and both !(x
    /// == 2) and x != 2 are false.
    /// </summary>
    [Theory]
    [InlineData("2 + 3 * 4 ** 2", "50")]
    [InlineData("(2 + 3) * 4", "20")]
    [InlineData("10 - 4 - 3", "3")]
    [InlineData("x in (1, 2, 3)", "true")]
    [InlineData("null ?? \"fallback\"", "fallback")]
    [InlineData("switch(x, 1, \"one\", 2, \"two\", \"other\")", "two")]
    [InlineData("!(x == 2) || x != 2", "false")]
    public void Operators_bind_by_priority(string text, string expected)
    {
        var value = Formula.Parse(text).Evaluate(new Context(new() { ["x"] = 2 }));
        Assert.Equal(expected, value.AsString());
    }

    [Fact]
    public void A_syntax_error_throws_FormulaParseException()
    {
        // One formula has an operator with no left operand and the other has an unterminated
        // string literal. Both must fail while parsing, not during evaluation.
        Assert.Throws<FormulaParseException>(() => Formula.Parse("1 + * 2"));
        Assert.Throws<FormulaParseException>(() => Formula.Parse("\"open"));
    }
}
