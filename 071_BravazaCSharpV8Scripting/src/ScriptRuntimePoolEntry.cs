/*
 * Represents one checkout of a runtime from ScriptRuntimePool and caches engines on it by id, so
 * later lookups reuse an engine that was already created and initialized. New engines get the
 * pool's promise-rejection and trace callbacks before the caller's initializer runs. Disposing the
 * entry hands the runtime and its engine dictionary back to the pool, on the first call only.
 */
using Bravaza.CSharpV8.Core;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Bravaza.CSharpV8.Scripting
{
	public sealed class ScriptRuntimePoolEntry : IDisposable
	{
		public ScriptRuntimePool ScriptRuntimePool { get; }
		public ScriptRuntime ScriptRuntime { get; }
		public Dictionary<string, ScriptEngine> ScriptEngines { get; }
		public ScriptRuntimePoolEntry(
			ScriptRuntimePool scriptRuntimePool,
			ScriptRuntime scriptRuntime,
			Action<string> onPromiseRejected,
			Action<Func<string>, string, long, object, object[]> onTraceMethodCall)
		{
			ScriptRuntimePool = scriptRuntimePool;
			ScriptRuntime = scriptRuntime;
			ScriptEngines = new Dictionary<string, ScriptEngine>();
			_onPromiseRejected = onPromiseRejected;
			_onTraceMethodCall = onTraceMethodCall;
		}
		/// <summary>
		/// Used by the pool to reattach a pooled engine dictionary, so engines created by earlier
		/// users of this runtime stay reachable by id.
		/// </summary>
		internal ScriptRuntimePoolEntry(
			ScriptRuntimePool scriptRuntimePool,
			ScriptRuntime scriptRuntime,
			Dictionary<string, ScriptEngine> scriptEngines,
			Action<string> onPromiseRejected,
			Action<Func<string>, string, long, object, object[]> onTraceMethodCall)
		{
			ScriptRuntimePool = scriptRuntimePool;
			ScriptRuntime = scriptRuntime;
			ScriptEngines = scriptEngines;
			_onPromiseRejected = onPromiseRejected;
			_onTraceMethodCall = onTraceMethodCall;
		}
		public ScriptEngine GetOrCreateEngine(string id, Scripts scripts, Action<ScriptEngine> initializeEngine)
		{
			// A null id is stored and looked up as the empty string. A cached engine that has
			// since been disposed is replaced rather than returned.
			if (ScriptEngines.TryGetValue(id ?? "", out var scriptEngine) && (!scriptEngine.IsDisposed)) return scriptEngine;
			scriptEngine = this.ScriptRuntime.CreateEngine(scripts);
			scriptEngine.OnTraceMethodCall = _onTraceMethodCall;
			scriptEngine.OnPromiseRejected = _onPromiseRejected;
			try
			{
				initializeEngine(scriptEngine);
			}
			catch
			{
				scriptEngine?.Dispose();
				throw;
			}
			ScriptEngines[id ?? ""] = scriptEngine;
			return scriptEngine;
		}
		public async Task<ScriptEngine> GetOrCreateEngineAsync(string id, Scripts scripts, Func<ScriptEngine, Task> initializeEngine)
		{
			if (ScriptEngines.TryGetValue(id ?? "", out var scriptEngine) && (!scriptEngine.IsDisposed)) return scriptEngine;
			scriptEngine = await this.ScriptRuntime.CreateEngineAsync(scripts).ConfigureAwait(false);
			scriptEngine.OnTraceMethodCall = _onTraceMethodCall;
			scriptEngine.OnPromiseRejected = _onPromiseRejected;
			try
			{
				await initializeEngine(scriptEngine).ConfigureAwait(false);
			}
			catch
			{
				scriptEngine?.Dispose();
				throw;
			}
			ScriptEngines[id ?? ""] = scriptEngine;
			return scriptEngine;
		}
		public void Dispose()
		{
			// Later Dispose calls do nothing, so the runtime is returned to the pool only once.
			if (!_disposed)
			{
				_disposed = true;
				this.ScriptRuntimePool.ReturnRuntime(this);
			}
		}
		private bool _disposed = false;
		private readonly Action<string> _onPromiseRejected;
		private readonly Action<Func<string>, string, long, object, object[]> _onTraceMethodCall;
	}
}
