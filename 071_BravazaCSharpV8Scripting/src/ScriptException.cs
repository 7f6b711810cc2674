namespace Bravaza.CSharpV8.Scripting;

/// <summary>
/// A script that cannot be found, compiled or run: the engine's error text, or the failure of a
/// C# script as the inner exception.
/// </summary>
public sealed class ScriptException : Exception
{
    public ScriptException(string message) : base(message)
    {
    }

    public ScriptException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
