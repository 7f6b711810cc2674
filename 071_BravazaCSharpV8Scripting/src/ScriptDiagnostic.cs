/*
 * Carries one diagnostic message and whether it is an error.
 */
namespace Bravaza.CSharpV8.Scripting;

public sealed class ScriptDiagnostic(bool isError, string message)
{
    public bool IsError { get; } = isError;
    public string Message { get; } = message;
}
