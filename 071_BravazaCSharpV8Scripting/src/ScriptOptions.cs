using Microsoft.CodeAnalysis;

namespace Bravaza.CSharpV8.Scripting
{
    /// <summary>
    /// Represents the configuration options for the script runtime, controlling script runtime pooling,
    /// debugging, tracing, watcher behavior, and C# scripting settings.
    /// </summary>
    public sealed record ScriptOptions
    {
        /// <summary>
        /// Gets the default instance of <see cref="ScriptOptions"/> with preset default values.
        /// </summary>
        public static readonly ScriptOptions Default = new ScriptOptions();

        /// <summary>
        /// Gets the maximum number of script runtimes allowed in the runtime script pool.
        /// A value of 0 indicates that script pooling is disabled.
        /// The default value is set to -1, indicating unlimited pooling capacity.
        /// </summary>
        public int MaxScriptRuntimePoolSize { get; init; } = -1;

        /// <summary>
        /// Indicates whether script runtime pool engines clear is enabled. 
        /// When <c>true</c>, instances in the script runtime pool are reused; when <c>false</c>, new instances are created.
        /// </summary>
        public bool EnableScriptRuntimePoolEnginesClear { get; init; } = false;

        /// <summary>
        /// Gets a value indicating whether tracing is enabled for the script runtime.
        /// When <c>true</c>, the runtime outputs tracing information; otherwise, tracing is disabled.
        /// </summary>
        public bool EnableTracing { get; init; } = false;

        /// <summary>
        /// Indicates whether the debugging functionality is enabled for the script runtime.
        /// When <c>true</c>, debugging mode is active; otherwise, it is disabled.
        /// </summary>
        public bool EnableDebugging { get; init; } = false;

        /// <summary>
        /// Indicates whether remote debugging is enabled or not.
        /// When set to <c>true</c>, remote debugging functionality is enabled;
        /// otherwise, it is disabled.
        /// </summary>
        public bool EnableRemoteDebugging { get; init; } = false;

        /// <summary>
        /// Gets the port number used for debugging the script runtime.
        /// Specifies the port on which the debugger listens for connections.
        /// The default value is set to 32899.
        /// </summary>
        public int DebuggingPort { get; init; } = 32899;

        /// <summary>
        /// Specifies whether the script runtime should pause execution upon startup while debugging.
        /// When set to <c>true</c>, the runtime halts script execution as soon as debugging begins, 
        /// allowing developers to inspect the state before proceeding; otherwise, execution begins immediately.
        /// </summary>
        public bool DebuggingPauseOnStart { get; init; } = false;

        /// <summary>
        /// Indicates whether the script watcher is enabled.
        /// When set to <c>true</c>, script file system watcher mode is active;
        /// otherwise, it is disabled.
        /// </summary>
        public bool EnableScriptWatcher { get; init; } = false;

        /// <summary>
        /// Indicates whether the C# scripting integration is enabled.
        /// When <c>true</c>, the ScriptOptions allows the execution of C# scripts;
        /// otherwise, C# integration is disabled.
        /// </summary>
        public bool EnableCSharp { get; init; } = false;

        /// <summary>
        /// Gets the script path used by the script watcher to look for scripts.
        /// </summary>
        public string? ScriptPath { get; init; }

        /// <summary>
        /// Gets the base script path used by the script watcher to look for scripts.
        /// </summary>
        public string? BaseScriptPath { get; init; }
    }
}
