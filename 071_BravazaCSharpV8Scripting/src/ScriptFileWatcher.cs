/*
 * Watches a script directory and an optional base directory, subdirectories included, for file and
 * folder changes. Every event records the current tick count and raises ScriptChange.
 * EnsureReloadScripts compares that tick with the tick of the last reload, so any burst of events
 * between two checks causes a single reload.
 */
using System.IO;

namespace Bravaza.CSharpV8.Scripting;

public sealed class ScriptFileWatcher : IDisposable
{
    private readonly FileSystemWatcher _scriptWatcher;
    private readonly FileSystemWatcher _baseScriptWatcher;
    /// <summary>
    /// Millisecond tick of the latest file event, written from watcher threads through Interlocked.
    /// </summary>
    private long _lastScriptChange;
    /// <summary>
    /// Tick of the change most recently handled by EnsureReloadScripts.
    /// </summary>
    private long _lastScriptUpdate;
    public event EventHandler ScriptChange;

    /// <summary>
    /// Null or empty paths create no watcher, so either directory may be left unwatched.
    /// </summary>
    public ScriptFileWatcher(string scriptPath, string baseScriptPath = null)
    {
        _lastScriptChange = Environment.TickCount64;
        _lastScriptUpdate = _lastScriptChange;
        if (!string.IsNullOrEmpty(scriptPath))
        {
            _scriptWatcher = new FileSystemWatcher(scriptPath) { NotifyFilter = NotifyFilters.FileName | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.DirectoryName };
        }

        if (!string.IsNullOrEmpty(baseScriptPath))
        {
            _baseScriptWatcher = new FileSystemWatcher(baseScriptPath) { NotifyFilter = NotifyFilters.FileName | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.DirectoryName };
        }

        if (_scriptWatcher != null)
        {
            _scriptWatcher.Changed += WatcherChangeHandler;
            _scriptWatcher.Created += WatcherChangeHandler;
            _scriptWatcher.Deleted += WatcherChangeHandler;
            _scriptWatcher.Renamed += WatcherChangeHandler;
            _scriptWatcher.Filter = "*.*";
            _scriptWatcher.IncludeSubdirectories = true;
            _scriptWatcher.EnableRaisingEvents = true;
        }

        if (_baseScriptWatcher != null)
        {
            _baseScriptWatcher.Changed += WatcherChangeHandler;
            _baseScriptWatcher.Created += WatcherChangeHandler;
            _baseScriptWatcher.Deleted += WatcherChangeHandler;
            _baseScriptWatcher.Renamed += WatcherChangeHandler;
            _baseScriptWatcher.Filter = "*.*";
            _baseScriptWatcher.IncludeSubdirectories = true;
            _baseScriptWatcher.EnableRaisingEvents = true;
        }
    }

    public void Dispose()
    {
        _scriptWatcher?.Dispose();
        _baseScriptWatcher?.Dispose();
    }

    /// <summary>
    /// Reloads when a change is newer than the last handled one. Example: a reload at tick 500 and
    /// events at ticks 800 and 1000 leave the change tick at 1000; the next call reloads and
    /// records 1000, and later calls return false until a new event arrives.
    /// </summary>
    public bool EnsureReloadScripts(Action reloadScripts = null)
    {
        var tick_count = Interlocked.Read(ref _lastScriptChange);
        if (_lastScriptUpdate < tick_count)
        {
            _lastScriptUpdate = tick_count;
            reloadScripts?.Invoke();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Raises ScriptChange after each event, so subscribers may be called several times for one
    /// edit.
    /// </summary>
    private void WatcherChangeHandler(object sender, EventArgs e)
    {
        _ = Interlocked.Exchange(ref _lastScriptChange, Environment.TickCount64);
        ScriptChange?.Invoke(this, EventArgs.Empty);
    }
}
