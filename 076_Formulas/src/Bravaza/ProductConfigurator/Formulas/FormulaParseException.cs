namespace Bravaza.ProductConfigurator.Formulas;

/// <summary>
/// Thrown when a formula string cannot be parsed.
/// </summary>
public class FormulaParseException : System.Exception
{
    /// <summary>Initialises the exception with no additional information.</summary>
    public FormulaParseException() { }

    /// <summary>Initialises the exception with a descriptive message.</summary>
    /// <param name="message">Human-readable description of the error.</param>
    public FormulaParseException(string message) : base(message) { }

    /// <summary>Initialises the exception with a message and an inner cause.</summary>
    /// <param name="message">Human-readable description of the error.</param>
    /// <param name="inner">The exception that caused this one.</param>
    public FormulaParseException(string message, System.Exception inner) : base(message, inner) { }
}
