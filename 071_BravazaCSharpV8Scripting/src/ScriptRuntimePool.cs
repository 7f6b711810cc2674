/*
 * Keeps idle ScriptRuntime instances on a stack so callers can reuse them, each paired with the
 * engines it hosted, keyed by id. CreateRuntime pops a pair or builds a new runtime and wraps it
 * in a ScriptRuntimePoolEntry. Disposing that entry calls ReturnRuntime, which pushes the pair
 * back while the pool is under its size cap and disposes it otherwise. With debugging enabled the
 * pool instead keeps one shared runtime that every entry reuses and that the pool itself does not
 * dispose. All stack access happens under a lock on the stack itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Bravaza.CSharpV8.Scripting
{
	public sealed class ScriptRuntimePool : IDisposable
	{
		public ScriptOptions Options { get; private set; }
		private readonly Action<string> _onPromiseRejected;
		private readonly Action<Func<string>, string, long, object, object[]> _onTraceMethodCall;
		/// <summary>
		/// Default cap on idle runtimes: twice the logical processor count, e.g. 16 on an
		/// 8-processor machine.
		/// </summary>
		private static readonly int _defaultMaxCount = 2 * Environment.ProcessorCount;
		private readonly Stack<(ScriptRuntime runtime, Dictionary<string, ScriptEngine> engines)> _runtimes;
		private readonly int _maxCount;
		private bool _disposed = false;
		private ScriptRuntimePool(
			ScriptOptions options = null,
			Action<string> onPromiseRejected = null,
			Action<Func<string>, string, long, object, object[]> onTraceMethodCall = null)
		{
			Options = options ?? ScriptOptions.Default;
			_onPromiseRejected = onPromiseRejected;
			_onTraceMethodCall = onTraceMethodCall;
			_runtimes = new Stack<(ScriptRuntime, Dictionary<string, ScriptEngine>)>();
			// A null options object or a negative MaxScriptRuntimePoolSize selects the default
			// cap. Zero is kept, so returned runtimes are then always disposed rather than pooled.
			_maxCount = ((options == null) || (options.MaxScriptRuntimePoolSize < 0)) ? _defaultMaxCount : Math.Max(0, options.MaxScriptRuntimePoolSize);
			// Creating an entry here pushes the shared runtime onto the empty stack. Disposing the
			// entry goes through ReturnRuntime, which in this mode only disposes engines, so the
			// runtime stays on the stack from construction on.
			if (Options.EnableDebugging)
			{
				var runtime = CreateRuntime();
				runtime?.Dispose();
			}
		}
		public void Dispose()
		{
			// Does nothing in debugging mode. Otherwise the _disposed check is repeated inside the
			// lock, so only one caller tears down the pooled engines and runtimes.
			if (!Options.EnableDebugging)
			{
				if ((!_disposed) && (_runtimes != null))
				{
					lock (_runtimes)
					{
						if (!_disposed)
						{
							foreach (var (runtime, engines) in _runtimes)
							{
								foreach (var kvp in engines)
								{
									kvp.Value?.Dispose();
								}
								runtime?.Dispose();
							}
							_runtimes.Clear();
							_disposed = true;
						}
					}
				}
			}
		}
		/// <summary>
		/// In debugging mode this only drops cached data on the shared runtime. Otherwise it
		/// disposes all idle engines and runtimes but leaves the pool usable; runtimes currently
		/// handed out are untouched.
		/// </summary>
		public void Clear()
		{
			if (Options.EnableDebugging)
			{
				lock (_runtimes)
				{
					foreach (var (runtime, engines) in _runtimes)
					{
						runtime?.ClearCachedData();
					}
				}
			}
			else
			{
				lock (_runtimes)
				{
					foreach (var (runtime, engines) in _runtimes)
					{
						foreach (var kvp in engines)
						{
							kvp.Value?.Dispose();
						}
						runtime?.Dispose();
					}
					_runtimes.Clear();
				}
			}
		}
		public void ConsoleLog(string type, string message)
		{
			if (Options.EnableDebugging)
			{
				// Goes to the shared runtime the constructor already pushed; outside debugging
				// mode the message is dropped.
				_runtimes.Peek().runtime.ConsoleLog(type, message);
			}
		}
		public ScriptRuntimePoolEntry CreateRuntime()
		{
			ScriptRuntimePoolEntry entry = null;
			if (Options.EnableDebugging)
			{
				lock (_runtimes)
				{
					if (_runtimes.Count < 1)
					{
						entry = new ScriptRuntimePoolEntry(this, new ScriptRuntime(Options), _onPromiseRejected, _onTraceMethodCall);
						_runtimes.Push((entry.ScriptRuntime, new Dictionary<string, ScriptEngine>()));
					}
					else
					{
						// Later entries share the runtime but get a fresh engine dictionary, so
						// engines are not reused across entries in debugging mode.
						var runtime = _runtimes.Peek();
						entry = new ScriptRuntimePoolEntry(this, runtime.runtime, new Dictionary<string, ScriptEngine>(), _onPromiseRejected, _onTraceMethodCall);
					}
				}
			}
			else
			{
				if (!_disposed)
				{
					var result = false;
					ScriptRuntime runtime = null;
					Dictionary<string, ScriptEngine> engines = null;
					// Only the pop is locked and the entry is built outside it. An empty stack or
					// a disposed pool leaves entry null, and a new runtime is created below.
					lock (_runtimes)
					{
						if (_runtimes.Count > 0)
						{
							result = true;
							var entry2 = _runtimes.Pop();
							runtime = entry2.runtime;
							engines = entry2.engines;
						}
					}
					if (result)
					{
						entry = new ScriptRuntimePoolEntry(this, runtime, engines, _onPromiseRejected, _onTraceMethodCall);
					}
				}
				if (entry == null)
				{
					entry = new ScriptRuntimePoolEntry(this, new ScriptRuntime(Options), _onPromiseRejected, _onTraceMethodCall);
				}
			}
			return entry;
		}
		public Task<ScriptRuntimePoolEntry> CreateRuntimeAsync()
		{
			return Task.FromResult(CreateRuntime());
		}
		/// <summary>
		/// Reached from ScriptRuntimePoolEntry.Dispose, whose flag limits it to one call per entry.
		/// </summary>
		internal void ReturnRuntime(ScriptRuntimePoolEntry scriptRuntimePoolEntry)
		{
			if (Options.EnableDebugging)
			{
				foreach (var kvp in scriptRuntimePoolEntry.ScriptEngines)
				{
					kvp.Value?.Dispose();
				}
				scriptRuntimePoolEntry.ScriptEngines.Clear();
			}
			else
			{
				// With this option the cached engines are dropped before pooling, so the next user
				// starts with none. Without it they travel with the runtime and are reused by id.
				if (Options.EnableScriptRuntimePoolEnginesClear)
				{
					foreach (var kvp in scriptRuntimePoolEntry.ScriptEngines)
					{
						kvp.Value?.Dispose();
					}
					scriptRuntimePoolEntry.ScriptEngines.Clear();
				}
				var result = false;
				if (!_disposed)
				{
					lock (_runtimes)
					{
						if (_runtimes.Count < _maxCount)
						{
							_runtimes.Push((scriptRuntimePoolEntry.ScriptRuntime, scriptRuntimePoolEntry.ScriptEngines));
							result = true;
						}
					}
				}
				// A full or disposed pool disposes the entry's engines and runtime instead of
				// keeping them.
				if (!result)
				{
					foreach (var kvp in scriptRuntimePoolEntry.ScriptEngines)
					{
						kvp.Value?.Dispose();
					}
					scriptRuntimePoolEntry.ScriptEngines.Clear();
					scriptRuntimePoolEntry.ScriptRuntime?.Dispose();
				}
			}
		}
		public static ScriptRuntimePool Create(
			ScriptOptions options = null,
			Action<string> onPromiseRejected = null,
			Action<Func<string>, string, long, object, object[]> onTraceMethodCall = null)
		{
			return new ScriptRuntimePool(options, onPromiseRejected, onTraceMethodCall);
		}
	}
}
