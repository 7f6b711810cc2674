/*
 * Pairs an engine with its runtime pool entry; disposing releases the engine first, then the pool
 * entry.
 */
namespace Bravaza.CSharpV8.Scripting;

public sealed class ScriptEngineEntry(ScriptRuntimePoolEntry runtimePoolEntry, ScriptEngine scriptEngine) : IDisposable
{
    private readonly ScriptRuntimePoolEntry _runtimePoolEntry = runtimePoolEntry;

    public ScriptEngine ScriptEngine { get; } = scriptEngine;

    public void Dispose()
    {
        ScriptEngine?.Dispose();
        _runtimePoolEntry?.Dispose();
    }
}
