/*
 * Wraps one V8 engine for running scripts and calling their functions from C#. The constructor
 * creates or adopts a runtime, builds the engine and wires exception, promise-rejection and
 * module-import callbacks, the last resolving imports through Scripts. API types get object
 * templates cached in a dictionary that can be shared between engines; SetApiObject then exposes
 * one instance as a global. Execute and Invoke come in three forms (cancellation token,
 * millisecond timeout, unlimited), each stopping a run through TerminateExecution; the async
 * variants run the synchronous ones on ScriptThreadPool.Default when set, otherwise on the .NET
 * thread pool.
 */
using System.Collections.Concurrent;
using System.IO;
using Bravaza.CSharpV8.Core;

namespace Bravaza.CSharpV8.Scripting;

public sealed class ScriptEngine : IDisposable
{
    private readonly CSharpV8Runtime _runtime;
    private readonly CSharpV8Engine _engine;
    /// <summary>
    /// Templates keyed by API type; the dictionary comes from the caller, so several engines can
    /// share it.
    /// </summary>
    private readonly ConcurrentDictionary<Type, CSharpV8ObjectTemplate> _templates;
    /// <summary>
    /// Last object passed to SetApiObject, returned by TryGetApiObject; null until then.
    /// </summary>
    private object _apiObject;

    public bool IsDisposed => _engine.IsDisposed;

    public ScriptOptions Options { get; private set; }

    public Scripts Scripts { get; private set; }

    public Action<string>? OnPromiseRejected { get; set; }

    public Action<Func<string>, string, long, object, object[]>? OnTraceMethodCall { get; set; }

    /// <summary>
    /// When no runtime is passed, a new one is created from the options, with debugging off and
    /// port 32899 whenever options are null.
    /// </summary>
    internal ScriptEngine(CSharpV8Runtime? runtime, ConcurrentDictionary<Type, CSharpV8ObjectTemplate> templates, ScriptOptions options, Scripts scripts)
    {
        this.Options = options ?? ScriptOptions.Default;
        this.Scripts = scripts;
        _runtime = runtime ?? new CSharpV8Runtime(options?.EnableDebugging ?? false, options?.DebuggingPort ?? 32899, options?.EnableRemoteDebugging ?? false, options?.DebuggingPauseOnStart ?? false);
        _engine = _runtime.CreateEngine();
        _templates = templates;
        _engine.SetCreateExceptionCallback(message => new ScriptException(message ?? "unknown script exception"));
        _engine.SetPromiseRejectedCallback(message =>
        {
            OnPromiseRejected?.Invoke(message);
        });
        if (scripts != null)
        {
            // Imports resolve relative to the directory of the importing script: the referrer is
            // turned into a file path and Scripts loads the specifier from that directory,
            // returning the resolved URL and code.
            _engine.SetImportResolverCallback((specifier, referrer) =>
            {
                var base_ref = ScriptLocationHelper.ToPath(referrer);
                var result = scripts.LoadScriptCode(Path.GetDirectoryName(base_ref), specifier, Options);
                var url = result.Item1;
                var code = result.Item2;
                return (url, code);
            });
        }
    }

    /// <summary>
    /// Creates the template for TApi once, under a lock, choosing the tracing proxy when
    /// EnableTracing is set. The trace handler is reassigned on each call, so with shared templates
    /// the most recently registering engine receives trace calls.
    /// </summary>
    public void AddApiType<TScriptApiBinding, TApi>() where TScriptApiBinding : IScriptApiBinding<TApi>, new() where TApi : class
    {
        var binding = new TScriptApiBinding();
        lock (_templates)
        {
            if (!_templates.TryGetValue(typeof(TApi), out var template))
            {
                template = Options.EnableTracing ? binding.CreateTraceProxyObjectTemplate(_runtime) : binding.CreateObjectTemplate(_runtime);
                _templates[typeof(TApi)] = template;
            }

            template.OnTraceMethodCall = OnTraceMethodCallHandler;
        }
    }

    public object? TryGetApiObject()
    {
        return _apiObject;
    }

    /// <summary>
    /// Same template lookup as AddApiType, then registers scriptApi as a global under the binding's
    /// object name; a failed registration throws with the engine's last error and leaves the stored
    /// API object unchanged.
    /// </summary>
    public void SetApiObject<TScriptApiBinding, TApi>(TApi scriptApi) where TScriptApiBinding : IScriptApiBinding<TApi>, new() where TApi : class
    {
        CSharpV8ObjectTemplate template;
        var binding = new TScriptApiBinding();
        lock (_templates)
        {
            if (!_templates.TryGetValue(typeof(TApi), out template))
            {
                template = Options.EnableTracing ? binding.CreateTraceProxyObjectTemplate(_runtime) : binding.CreateObjectTemplate(_runtime);
                _templates[typeof(TApi)] = template;
            }

            template.OnTraceMethodCall = OnTraceMethodCallHandler;
        }

        if (!_engine.AddGlobalObject(binding.GetObjectName(), template, scriptApi))
        {
            throw new ScriptException(_engine.GetLastError());
        }

        _apiObject = scriptApi;
    }

    /// <summary>
    /// Without a Scripts source every lookup throws rather than returning an empty collection.
    /// </summary>
    public IReadOnlyCollection<Script> LoadScriptsById(string scriptId)
    {
        return this.Scripts == null ? throw new ScriptException("script id not found: " + scriptId) : this.Scripts.LoadScriptsById(scriptId);
    }

    /// <summary>
    /// Runs synchronously; the result is only wrapped in a completed task.
    /// </summary>
    public Task<IReadOnlyCollection<Script>> LoadScriptsByIdAsync(string scriptId)
    {
        return Task.FromResult(LoadScriptsById(scriptId));
    }

    public IReadOnlyCollection<Script> LoadScriptsByPath(string scriptId)
    {
        return this.Scripts == null ? throw new ScriptException("script not found: " + scriptId) : this.Scripts.LoadScriptsByPath(scriptId);
    }

    public Task<IReadOnlyCollection<Script>> LoadScriptsByPathAsync(string scriptId)
    {
        return Task.FromResult(LoadScriptsByPath(scriptId));
    }

    /// <summary>
    /// Runs one script with cancellation. canTerminate turns false once RunDocument returns, so a
    /// cancellation arriving after the run does not terminate later work; the registration is
    /// disposed on exit.
    /// </summary>
    public object Execute(Script script, CancellationToken cancellationToken)
    {
        bool canTerminate = true;
        using var registration = cancellationToken.Register(() =>
        {
            if (canTerminate)
            {
                TerminateExecution();
            }
        });
        var success = _engine.RunDocument(script.Code, script.Location, script.IsModule, out var result);
        canTerminate = false;
        if (!success)
        {
            throw new ScriptException(_engine.GetLastError());
        }

        return result;
    }

    public Task<object> ExecuteAsync(Script script, CancellationToken cancellationToken)
    {
        return ExecuteActionAsync(() => Execute(script, cancellationToken));
    }

    /// <summary>
    /// A one-shot timer terminates the run after timeoutMs, e.g. 5000 stops a script still running
    /// at 5 s; -1 never fires. The finally block stops the timer whatever the outcome.
    /// </summary>
    public object Execute(Script script, int timeoutMs)
    {
        using var timer = new Timer(_ =>
        {
            TerminateExecution();
        }, null, timeoutMs, -1);
        try
        {
            if (_engine.RunDocument(script.Code, script.Location, script.IsModule, out var result))
            {
                return result;
            }
            else
            {
                throw new ScriptException(_engine.GetLastError());
            }
        }
        finally
        {
            timer.Change(-1, -1);
        }
    }

    public Task<object> ExecuteAsync(Script script, int timeoutMs)
    {
        return ExecuteActionAsync(() => Execute(script, timeoutMs));
    }

    /// <summary>
    /// No time limit; only an explicit TerminateExecution call stops a runaway script.
    /// </summary>
    public object Execute(Script script)
    {
        return _engine.RunDocument(script.Code, script.Location, script.IsModule, out var result) ? (object)result : throw new ScriptException(_engine.GetLastError());
    }

    public Task<object> ExecuteAsync(Script script)
    {
        return ExecuteActionAsync(() => Execute(script));
    }

    /// <summary>
    /// Runs scripts in order; the first failure throws and the rest are skipped.
    /// </summary>
    public void Execute(IEnumerable<Script> scripts, CancellationToken cancellationToken)
    {
        foreach (var item in scripts)
        {
            _ = Execute(item, cancellationToken);
        }
    }

    public Task ExecuteAsync(IEnumerable<Script> scripts, CancellationToken cancellationToken)
    {
        return ExecuteActionAsync(() => Execute(scripts, cancellationToken));
    }

    public void Execute(IEnumerable<Script> scripts, int timeoutMs)
    {
        foreach (var item in scripts)
        {
            _ = Execute(item, timeoutMs);
        }
    }

    public Task ExecuteAsync(IEnumerable<Script> scripts, int timeoutMs)
    {
        return ExecuteActionAsync(() => Execute(scripts, timeoutMs));
    }

    public void Execute(IEnumerable<Script> scripts)
    {
        foreach (var item in scripts)
        {
            _ = Execute(item);
        }
    }

    public Task ExecuteAsync(IEnumerable<Script> scripts)
    {
        return ExecuteActionAsync(() => Execute(scripts));
    }

    /// <summary>
    /// Calls a global script function, terminating on cancellation with the same canTerminate guard
    /// as Execute.
    /// </summary>
    public object Invoke(string function, CancellationToken cancellationToken, params object[] args)
    {
        bool canTerminate = true;
        using var registration = cancellationToken.Register(() =>
        {
            if (canTerminate)
            {
                TerminateExecution();
            }
        });
        // Arguments whose exact runtime type has a template are passed by reference as API
        // objects; null and all other values pass unchanged.
        var mappedArgs = args.Select(x => x != null && _templates.ContainsKey(x.GetType()) ? new CSharpV8ByReference(x, x.GetType()) : x).ToArray();
        var success = _engine.Invoke(function, out var result, mappedArgs);
        canTerminate = false;
        return success ? result : throw new ScriptException(_engine.GetLastError());
    }

    public Task<object> InvokeAsync(string function, CancellationToken cancellationToken, params object[] args)
    {
        return ExecuteActionAsync(() => Invoke(function, cancellationToken, args));
    }

    public object Invoke(string function, int timeoutMs, params object[] args)
    {
        using var timer = new Timer(_ =>
        {
            TerminateExecution();
        }, null, timeoutMs, -1);
        try
        {
            var mappedArgs = args.Select(x => x != null && _templates.ContainsKey(x.GetType()) ? new CSharpV8ByReference(x, x.GetType()) : x).ToArray();
            return _engine.Invoke(function, out var result, mappedArgs) ? result : throw new ScriptException(_engine.GetLastError());
        }
        finally
        {
            timer.Change(-1, -1);
        }
    }

    public Task<object> InvokeAsync(string function, int timeoutMs, params object[] args)
    {
        return ExecuteActionAsync(() => Invoke(function, timeoutMs, args));
    }

    public object Invoke(string function, params object[] args)
    {
        var mappedArgs = args.Select(x => x != null && _templates.ContainsKey(x.GetType()) ? new CSharpV8ByReference(x, x.GetType()) : x).ToArray();
        return _engine.Invoke(function, out var result, mappedArgs) ? result : throw new ScriptException(_engine.GetLastError());
    }

    public Task<object> InvokeAsync(string function, params object[] args)
    {
        return ExecuteActionAsync(() => Invoke(function, args));
    }

    public bool HasVariable(string variable)
    {
        return _engine.Has(variable);
    }

    /// <summary>
    /// Stops the script currently running in this engine; the cancellation and timeout overloads
    /// call this.
    /// </summary>
    public void TerminateExecution()
    {
        _engine.TerminateExecution();
    }

    public void Dispose()
    {
        _engine?.Dispose();
    }

    /// <summary>
    /// Signals low memory so V8 collects garbage aggressively.
    /// </summary>
    public void CollectGarbage()
    {
        _engine.LowMemoryNotification();
    }

    public string GetStackTrace()
    {
        return _engine.GetStackTrace();
    }

    /// <summary>
    /// Start and stop share the profile title, so StopProfiling returns the profile begun here.
    /// </summary>
    public bool StartProfiling()
    {
        return _runtime.StartProfiling("cpu profile");
    }

    public string StopProfiling()
    {
        return _runtime.StopProfiling("cpu profile");
    }

    /// <summary>
    /// Passes GetStackTrace as a delegate, so the stack trace is only computed if the subscriber
    /// asks for it.
    /// </summary>
    private void OnTraceMethodCallHandler(string name, long timeMs, object result, object[] arguments)
    {
        OnTraceMethodCall?.Invoke(GetStackTrace, name, timeMs, result, arguments);
    }

    /// <summary>
    /// Uses the script thread pool when one is configured, otherwise Task.Run.
    /// </summary>
    private static Task ExecuteActionAsync(Action action)
    {
        var scriptThreadPool = ScriptThreadPool.Default;
        return scriptThreadPool == null ? Task.Run(action) : scriptThreadPool.ExecuteAsync(action);
    }

    private static Task<T> ExecuteActionAsync<T>(Func<T> function)
    {
        var scriptThreadPool = ScriptThreadPool.Default;
        return scriptThreadPool == null ? Task.Run(function) : scriptThreadPool.ExecuteAsync(function);
    }
}
