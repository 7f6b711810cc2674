/*
 * Wraps one CSharpV8Runtime and hands out ScriptEngine instances that all share it, along with one
 * concurrent per-type object template cache and the runtime's options. Dispose releases only the
 * underlying runtime; engines created from it are not disposed here.
 */
using Bravaza.CSharpV8.Core;
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace Bravaza.CSharpV8.Scripting
{
	public sealed class ScriptRuntime : IDisposable
	{
		public ScriptOptions Options { get; private set; }
		internal ScriptRuntime(ScriptOptions options = null)
		{
			Options = options ?? ScriptOptions.Default;
			_templates = new ConcurrentDictionary<Type, CSharpV8ObjectTemplate>();
			// Debug settings come from the options passed in; when none are given, debugging,
			// remote debugging and pause-on-start are off and the port falls back to 32899.
			_runtime = new CSharpV8Runtime(options?.EnableDebugging ?? false, options?.DebuggingPort ?? 32899, options?.EnableRemoteDebugging ?? false, options?.DebuggingPauseOnStart ?? false, null, null);
		}
		public ScriptEngine CreateEngine(Scripts scripts = null)
		{
			return new ScriptEngine(_runtime, _templates, Options, scripts);
		}
		public Task<ScriptEngine> CreateEngineAsync(Scripts scripts = null)
		{
			return Task.FromResult(new ScriptEngine(_runtime, _templates, Options, scripts));
		}
		public void ClearCachedData()
		{
			_runtime.ClearCachedData();
		}
		public void Dispose()
		{
			_runtime?.Dispose();
		}
		public void ConsoleLog(string type, string message)
		{
			_runtime.ConsoleLog(type, message);
		}
		public static ScriptRuntime Create(ScriptOptions options = null)
		{
			return new ScriptRuntime(options);
		}
		private readonly ConcurrentDictionary<Type, CSharpV8ObjectTemplate> _templates;
		private readonly CSharpV8Runtime _runtime;
	}
}
