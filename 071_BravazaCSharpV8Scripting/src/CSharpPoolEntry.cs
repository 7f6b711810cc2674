using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Bravaza.CSharpV8.Scripting;

/// <summary>
/// The C# script pool thread engine entry.
/// </summary>
public sealed class CSharpPoolEntry : IDisposable
{
    private bool _disposed;

    /// <summary>
    /// Gets the parent script pool instance.
    /// </summary>
    public CSharpPool Pool { get; }

    /// <summary>
    /// Gets the underlying thread script pool entry engine actions.
    /// </summary>
    public Dictionary<string, CSharpPoolActions> Actions { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="CSharpPoolEntry"/> class.
    /// </summary>
    /// <param name="pool">The pool model engine instance.</param>
    public CSharpPoolEntry(CSharpPool pool)
    {
        // A fresh entry starts with no actions; it joins the pool's idle stack only when disposed.
        Pool = pool;
        Actions = new Dictionary<string, CSharpPoolActions>();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CSharpPoolEntry"/> class.
    /// </summary>
    /// <param name="pool">The thread script pool instance.</param>
    /// <param name="actions">The thread script pool entry actions.</param>
    internal CSharpPoolEntry(CSharpPool pool, Dictionary<string, CSharpPoolActions> actions)
    {
        Pool = pool;
        Actions = actions;
    }

    /// <summary>
    /// Gets or creates a new script pool entry actions based on the script compiled engine actions.
    /// </summary>
    /// <param name="id">The script pool entry engine action id.</param>
    /// <param name="scripts">The original compiled scripts source.</param>
    /// <param name="initializeActions">The script pool actions initialization function.</param>
    /// <returns>The new instance of the <see cref="CSharpPoolActions"/> class.</returns>
    public CSharpPoolActions GetOrCreateActions(string id, Scripts scripts, Func<Scripts, CSharpPoolActions> initializeActions)
    {
        // A null id is stored and looked up as the empty string, so null and "" share one slot.
        if (Actions.TryGetValue(id ?? "", out CSharpPoolActions actions))
        {
            return actions;
        }

        // The initializer runs only on a miss; its result is cached under the id for the life of
        // this entry.
        CSharpPoolActions engine = initializeActions(scripts);
        Actions[id ?? ""] = engine;
        return engine;
    }

    /// <summary>
    /// Gets or creates a new script pool entry actions asynchronous based on the script compiled engine actions.
    /// </summary>
    /// <param name="id">The script pool entry engine action id.</param>
    /// <param name="scripts">The original compiled scripts source.</param>
    /// <param name="initializeActions">The script pool actions asynchronous initialization function.</param>
    /// <returns>The task with the instance of the <see cref="CSharpPoolActions"/> class.</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public async Task<CSharpPoolActions> GetOrCreateActionsAsync(string id, Scripts scripts, Func<Scripts, Task<CSharpPoolActions>> initializeActions)
    {
        // There is no lock, so one entry is meant for one caller at a time; two concurrent misses
        // both run the initializer.
        if (Actions.TryGetValue(id ?? "", out CSharpPoolActions actions))
        {
            return actions;
        }

        CSharpPoolActions engine = await initializeActions(scripts).ConfigureAwait(false);
        Actions[id ?? ""] = engine;
        return engine;
    }

    /// <summary>
    /// Loads a script pool instance to this pool entry engine.
    /// </summary>
    /// <returns>The new instance of script pool entry engine actions.</returns>
    public CSharpPoolActions Create(Script script, Scripts scripts, object globalObject, ScriptOptions options)
    {
        // The factory cache is keyed by location alone, so two scripts with the same location
        // share the first compiled factory.
        Func<Task<(object State, object GlobalObject)>> factory = Pool.GetCacheEntry(script.Location);

        try
        {
            if (factory is null)
            {
                // Debug builds emit debug information and skip optimization; overflow checking is
                // always off, and references resolve through the restricted resolver.
                Microsoft.CodeAnalysis.Scripting.ScriptOptions local = Microsoft.CodeAnalysis.Scripting.ScriptOptions.Default
                    .WithImports("System")
                    .WithEmitDebugInformation(options.EnableDebugging)
                    .WithCheckOverflow(false)
                    .WithOptimizationLevel(options.EnableDebugging ? Microsoft.CodeAnalysis.OptimizationLevel.Debug : Microsoft.CodeAnalysis.OptimizationLevel.Release)
                    .WithFileEncoding(System.Text.Encoding.UTF8)
                    .WithFilePath(script.Location)
                    .WithMetadataResolver(CSharpReferenceResolver.Default);

                // Only the compiled factory is cached, so each call still runs it and gets its own
                // state object.
                factory = CSharpScriptBuilder.Compile(script.Code, local, globalObject?.GetType(), globalObject);
                Pool.SetCacheEntry(key: script.Location, value: factory);
            }

            // Blocks on the asynchronous factory so this method can stay synchronous.
            var result = factory().GetAwaiter().GetResult();
            // The state returned by the factory becomes the actions' state, while the caller's
            // global object is kept alongside it.
            return new CSharpPoolActions(result.GlobalObject, globalObject);
        }
        catch (Exception ex)
        {
            // Compile and run failures both surface as ScriptException with the inner exception
            // kept.
            throw new ScriptException(ex.Message, ex);
        }
    }

    /// <summary>
    /// Releases or resets unmanaged resources.
    /// </summary>
    public void Dispose()
    {
        // The flag makes a second Dispose a no-op, so the same actions are never pushed twice.
        if (!_disposed)
        {
            _disposed = true;
            Pool.ReturnEntry(entry: this);
        }
    }
}
