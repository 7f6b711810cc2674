/*
 * Holds an in-memory snapshot of script sources and WASM binaries keyed by normalized location,
 * and resolves requested paths to those keys. It also assembles the ordered list of scripts to run
 * for a given script. Lookups pass through ScriptLocationHelper.ToScriptLocation before reading
 * the dictionaries, and resolution tries the path as given, then each supported extension, then
 * each search path in order. LoadScripts(Script) reads a per-location Lazy cache whose factory,
 * LoadScriptsInternal, returns a module script alone or expands legacy import lines depth-first
 * behind system/legacy.js. LoadScripts() rebuilds the dictionaries from disk under _scriptsLock,
 * and EnsureReloadChangedScripts drives that from the optional file watcher.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;

namespace Bravaza.CSharpV8.Scripting;

/// <summary>
/// scripts container
/// </summary>
public sealed partial class Scripts
{
    /// <summary>
    /// Serializes full reloads; the lookup methods read the dictionary fields without taking it.
    /// </summary>
    private readonly Lock _scriptsLock = new();
    /// <summary>
    /// Maps script IDs to locations; set once in the constructor and not replaced by LoadScripts.
    /// </summary>
    private readonly IReadOnlyDictionary<string, string> _scriptLocations;
    /// <summary>
    /// One Lazy per known script location, so each script's import list is built at most once per
    /// snapshot; LoadScripts replaces the whole dictionary.
    /// </summary>
    private IReadOnlyDictionary<string, Lazy<(ReadOnlyCollection<Script> Scripts, IList<ScriptDiagnostic> Diagnostics)>> _scriptsCache;
    private IReadOnlyDictionary<string, Script> _scripts;
    private IReadOnlyDictionary<string, WasmModule> _wasmModules;

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="scriptLocations"></param>
    /// <param name="scripts"></param>
    /// <param name="wasmModules"></param>
    /// <param name="scriptOptions"></param>
    public Scripts(
        IReadOnlyDictionary<string, string> scriptLocations,
        IReadOnlyDictionary<string, Script> scripts,
        IReadOnlyDictionary<string, WasmModule> wasmModules,
        ScriptOptions scriptOptions)
    {
        var scriptsCache = new Dictionary<string, Lazy<(ReadOnlyCollection<Script> Scripts, IList<ScriptDiagnostic> Diagnostics)>>();
        _scriptLocations = scriptLocations;
        _scriptsCache = scriptsCache;
        _scripts = scripts;
        _wasmModules = wasmModules;
        ScriptOptions = scriptOptions;

        // init search paths
        var searchPaths = new List<string>();
        // ScriptPath is added before BaseScriptPath, so relative lookups prefer a match under
        // ScriptPath; null or empty paths are skipped, which can leave SearchPaths empty.
        if (!string.IsNullOrEmpty(scriptOptions.ScriptPath))
        {
            searchPaths.Add(scriptOptions.ScriptPath);
        }
        if (!string.IsNullOrEmpty(scriptOptions.BaseScriptPath))
        {
            searchPaths.Add(scriptOptions.BaseScriptPath);
        }
        SearchPaths = searchPaths;

        // init scripts cache
        foreach (var kv in scripts)
        {
            // Each lambda captures its own kv, so every entry builds the list for its own script,
            // and only when first read.
            scriptsCache[kv.Key] = new Lazy<(ReadOnlyCollection<Script> Scripts, IList<ScriptDiagnostic> Diagnostics)>(() => LoadScriptsInternal(kv.Value));
        }

        // Without a watcher, EnsureReloadChangedScripts always returns false.
        if (scriptOptions.EnableScriptWatcher)
        {
            ScriptFileWatcher = new ScriptFileWatcher(scriptOptions.ScriptPath, scriptOptions.BaseScriptPath);
        }
    }

    /// <summary>
    /// finalizer
    /// </summary>
    ~Scripts()
    {
        ScriptFileWatcher?.Dispose();
    }

    /// <summary>
    /// Matches a line containing two slashes, an at sign, the word import and a quoted path, with
    /// optional whitespace between them; group 1 is the text inside the quotes.
    /// </summary>
    [GeneratedRegex("\\s*//\\s*@\\s*import\\s+\"(.*)\"")]
    private static partial Regex ImportRegex();

    /// <summary>
    /// search paths
    /// </summary>
    public IReadOnlyList<string> SearchPaths { get; }

    /// <summary>
    /// script options
    /// </summary>
    public ScriptOptions ScriptOptions { get; }

    /// <summary>
    /// file watcher
    /// </summary>
    public ScriptFileWatcher? ScriptFileWatcher { get; }

    /// <summary>
    /// load scripts
    /// </summary>
    public void LoadScripts()
    {
        using (_scriptsLock.EnterScope())
        {
            // A fresh builder reads both directories, so files deleted on disk drop out of the new
            // snapshot.
            var builder = new ScriptsBuilder();

            // Load from script path
            if (!string.IsNullOrEmpty(ScriptOptions.ScriptPath))
            {
                builder.AddScriptsFormDirectory(ScriptOptions.ScriptPath);
            }

            // Load from base scripts path
            if (!string.IsNullOrEmpty(ScriptOptions.BaseScriptPath))
            {
                builder.AddScriptsFormDirectory(ScriptOptions.BaseScriptPath);
            }

            // Build new scripts container
            var newScripts = builder.Build();

            // Initialize new scripts cache
            var newScriptsCache = new Dictionary<string, Lazy<(ReadOnlyCollection<Script> Scripts, IList<ScriptDiagnostic> Diagnostics)>>();
            // These factories call this instance's LoadScriptsInternal, so imports are resolved
            // against whatever _scripts holds when each entry is first read.
            foreach (var kv in newScripts._scripts)
            {
                newScriptsCache[kv.Key] = new Lazy<(ReadOnlyCollection<Script> Scripts, IList<ScriptDiagnostic> Diagnostics)>(() => LoadScriptsInternal(kv.Value));
            }

            // Update current scripts
            _scripts = newScripts._scripts;
            _wasmModules = newScripts._wasmModules;
            _scriptsCache = newScriptsCache;
        }
    }

    /// <summary>
    /// Try to reload changed scripts.
    /// </summary>
    /// <returns>true if reloaded, false otherwise</returns>
    public bool EnsureReloadChangedScripts()
    {
        if (ScriptFileWatcher == null)
        {
            return false;
        }
        using (_scriptsLock.EnterScope())
        {
            // The lock is held across the watcher's check and the LoadScripts callback, so another
            // reload cannot interleave; the result is whatever EnsureReloadScripts reports.
            return ScriptFileWatcher.EnsureReloadScripts(LoadScripts);
        }
    }

    /// <summary>
    /// Try to get a script location by script ID.
    /// </summary>
    public string? TryGetScriptLocation(string scriptId)
    {
        // Unknown IDs yield null rather than throwing; LoadScriptById and LoadScriptsById turn
        // that into a ScriptException.
        _scriptLocations.TryGetValue(scriptId, out var location);
        return location;
    }

    /// <summary>
    /// Try to resolve a script location by script path.
    /// </summary>
    public string? TryResolveScriptLocationWithSearchPath(string scriptPath)
    {
        // Rooted paths skip the search paths and are converted straight to a location, without
        // checking that a script exists there.
        if (Path.IsPathRooted(scriptPath))
        {
            return ScriptLocationHelper.ToScriptLocation(scriptPath);
        }
        foreach (string searchPath in SearchPaths)
        {
            // Example: with search path /app/scripts and input lib/x, this tries
            // /app/scripts/lib/x and its extension variants, and the first search path that yields
            // a hit wins.
            string fullPath = Path.GetFullPath(Path.Join(searchPath, scriptPath));
            string? location = TryResolveScriptLocation(fullPath);
            if (location != null)
            {
                return location;
            }
        }
        return null;
    }

    /// <summary>
    /// Try to resolve a WASM module location by script path.
    /// </summary>
    public string? TryResolveWasmModuleLocationWithSearchPath(string scriptPath)
    {
        // Same flow as the script version, but under each search path only the bare path and its
        // .wasm form are tried.
        if (Path.IsPathRooted(scriptPath))
        {
            return ScriptLocationHelper.ToScriptLocation(scriptPath);
        }
        foreach (string searchPath in SearchPaths)
        {
            string fullPath = Path.GetFullPath(Path.Join(searchPath, scriptPath));
            string? location = TryResolveWasmModuleLocation(fullPath);
            if (location != null)
            {
                return location;
            }
        }
        return null;
    }

    /// <summary>
    /// Try to resolve a script location by script path.
    /// </summary>
    public string? TryResolveScriptLocation(string scriptPath)
    {
        // Tries the exact path first, then appends .js, .es, .ecl, .b and .csx in that order; for
        // /s/main it checks /s/main, then /s/main.js, /s/main.es and so on, returning the first
        // hit's stored Location.
        Script? script = TryGetScript(scriptPath);
        if (script != null)
        {
            return script.Location;
        }
        string jsPath = scriptPath + ".js";
        script = TryGetScript(jsPath);
        if (script != null)
        {
            return script.Location;
        }
        string esPath = scriptPath + ".es";
        script = TryGetScript(esPath);
        if (script != null)
        {
            return script.Location;
        }
        string eclPath = scriptPath + ".ecl";
        script = TryGetScript(eclPath);
        if (script != null)
        {
            return script.Location;
        }
        string babelPath = scriptPath + ".b";
        script = TryGetScript(babelPath);
        if (script != null)
        {
            return script.Location;
        }
        string csxPath = scriptPath + ".csx";
        script = TryGetScript(csxPath);
        if (script != null)
        {
            return script.Location;
        }
        return null;
    }

    /// <summary>
    /// Try to resolve a WASM module location by module path.
    /// </summary>
    public string? TryResolveWasmModuleLocation(string scriptPath)
    {
        // Tries the exact path, then the path with .wasm appended.
        WasmModule? wasmModule = TryGetWasmModule(scriptPath);
        if (wasmModule != null)
        {
            return wasmModule.Location;
        }
        string wasmPath = scriptPath + ".wasm";
        wasmModule = TryGetWasmModule(wasmPath);
        if (wasmModule != null)
        {
            return wasmModule.Location;
        }
        return null;
    }

    /// <summary>
    /// Try to get script by script path.
    /// </summary>
    public Script? TryGetScript(string scriptPath)
    {
        // The builder stores keys through the same ToScriptLocation conversion, so a path matches
        // when it converts to the key stored for that file.
        string location = ScriptLocationHelper.ToScriptLocation(scriptPath);
        _scripts.TryGetValue(location, out Script? script);
        return script;
    }

    /// <summary>
    /// Try to get WASM module by script path.
    /// </summary>
    public WasmModule? TryGetWasmModule(string scriptPath)
    {
        string location = ScriptLocationHelper.ToScriptLocation(scriptPath);
        _wasmModules.TryGetValue(location, out WasmModule? module);
        return module;
    }

    /// <summary>
    /// load script by script id.
    /// </summary>
    public Script LoadScriptById(string scriptId)
    {
        // The ID's stored location goes through extension resolution, so the mapped location may
        // omit its extension.
        string location = TryGetScriptLocation(scriptId) ?? throw new ScriptException($"script id not found: {scriptId}");
        string scriptLocation = TryResolveScriptLocation(location) ?? throw new ScriptException($"script not found: {location}");
        return TryGetScript(scriptLocation) ?? throw new ScriptException($"script not found: {scriptLocation}");
    }

    /// <summary>
    /// load script by script path.
    /// </summary>
    public Script LoadScriptByPath(string scriptPath)
    {
        string location = TryResolveScriptLocationWithSearchPath(scriptPath) ?? throw new ScriptException($"script not found: {scriptPath}");
        return TryGetScript(location) ?? throw new ScriptException($"script not found: {location}");
    }

    /// <summary>
    /// load WASM module by module path.
    /// </summary>
    public WasmModule LoadWasmModuleByPath(string wasmPath)
    {
        string location = TryResolveWasmModuleLocationWithSearchPath(wasmPath) ?? throw new ScriptException($"WASM module not found: {wasmPath}");
        return TryGetWasmModule(location) ?? throw new ScriptException($"WASM module not found: {location}");
    }

    /// <summary>
    /// load scripts by script id.
    /// </summary>
    public ReadOnlyCollection<Script> LoadScriptsById(string scriptId)
    {
        // Unlike LoadScriptById, this returns the script together with everything it imports, in
        // run order.
        string location = TryGetScriptLocation(scriptId) ?? throw new ScriptException($"script id not found: {scriptId}");
        string scriptLocation = TryResolveScriptLocation(location) ?? throw new ScriptException($"script not found: {location}");
        Script script = TryGetScript(scriptLocation) ?? throw new ScriptException($"script not found: {scriptLocation}");
        return LoadScripts(script);
    }

    /// <summary>
    /// load scripts by script path.
    /// </summary>
    public ReadOnlyCollection<Script> LoadScriptsByPath(string scriptPath)
    {
        string location = TryResolveScriptLocationWithSearchPath(scriptPath) ?? throw new ScriptException($"script not found: {scriptPath}");
        Script script = TryGetScript(location) ?? throw new ScriptException($"script not found: {location}");
        return LoadScripts(script);
    }

    /// <summary>
    /// load scripts the specified script with all imports.
    /// </summary>
    public ReadOnlyCollection<Script> LoadScripts(Script script)
    {
        // Normalized so the key matches the one used when the cache was filled from _scripts.
        string scriptLocation = ScriptLocationHelper.ToScriptLocation(script.Location);
        if (_scriptsCache.TryGetValue(scriptLocation, out Lazy<(ReadOnlyCollection<Script> Scripts, IList<ScriptDiagnostic> Diagnostics)>? scriptsTask))
        {
            // The first access runs LoadScriptsInternal; later calls reuse the stored result,
            // including its diagnostics.
            var (Scripts, Diagnostics) = scriptsTask.Value;

            // The first diagnostic marked as an error aborts the load with its message; other
            // entries are ignored.
            foreach (var diag in Diagnostics)
            {
                if (diag.IsError)
                {
                    throw new ScriptException(diag.Message);
                }
            }

            return Scripts;
        }
        else
        {
            // Scripts absent from the snapshot are expanded on every call, without caching.
            var (Scripts, Diagnostics) = LoadScriptsInternal(script);
            foreach (var diag in Diagnostics)
            {
                if (diag.IsError)
                {
                    throw new ScriptException(diag.Message);
                }
            }
            return Scripts;
        }
    }

    private (ReadOnlyCollection<Script> Scripts, IList<ScriptDiagnostic> Diagnostics) LoadScriptsInternal(Script script)
    {
        var diagnostics = new List<ScriptDiagnostic>();
        // Module scripts come back alone with a single diagnostic; only non-module scripts go
        // through import expansion.
        if (!script.IsModule)
        {
            // Legacy scripts
            var scripts = new List<Script>();
            var loaded = new SortedSet<string>();
            // system/legacy.js is looked up through the search paths and, when found, is placed
            // first so it runs before the script and its imports.
            var legacyJsPath = TryResolveScriptLocationWithSearchPath(Path.Join("system", "legacy.js")) ?? "";
            var legacyJs = TryGetScript(legacyJsPath);
            // The script's own folder is the base for resolving its import paths.
            string fullPath = ScriptLocationHelper.ToPath(script.Location);
            var folder = Path.GetDirectoryName(fullPath) ?? "";
            if (legacyJs == null)
            {
                // A missing legacy.js is recorded here instead of thrown; LoadScripts throws later
                // for any diagnostic marked as an error.
                diagnostics.Add(new ScriptDiagnostic(true, legacyJsPath));
            }
            else
            {
                scripts.Add(legacyJs);
            }
            LoadLegacyScripts(script.Code, folder, fullPath, scripts, loaded, diagnostics);
            return (scripts.AsReadOnly(), diagnostics);
        }
        else
        {
            diagnostics.Add(new ScriptDiagnostic(false, script.Location));
            return (Array.AsReadOnly(new[] { script }), diagnostics);
        }
    }

    /// <summary>
    /// Appends scripts in dependency order: each import is loaded recursively before the script
    /// that names it is added, so for main importing a, which imports b, the list ends b, a, main.
    /// </summary>
    private void LoadLegacyScripts(
        string code,
        string folder,
        string fullPath,
        IList<Script> scripts,
        ISet<string> loaded,
        IList<ScriptDiagnostic>? diagnostics)
    {
        string scriptLocation = ScriptLocationHelper.ToScriptLocation(fullPath);
        // The loaded set stops repeats and cycles: a file reached twice, through two importers or
        // a loop back to the start, is added once, at its first position.
        if (loaded.Contains(scriptLocation))
        {
            return;
        }
        loaded.Add(scriptLocation);
        using (var sw = new StringReader(code))
        {
            string? line;
            while ((line = sw.ReadLine()) != null)
            {
                Match match = ImportRegex().Match(line);
                if (match.Success)
                {
                    string importPath = match.Groups[1].Value;
                    // Import paths are joined to the importing file's folder, not to the search
                    // paths, so a nested import resolves relative to its own file.
                    string importFullPath = Path.GetFullPath(Path.Join(folder, importPath));
                    string importFolder = Path.GetDirectoryName(importFullPath) ?? "";
                    var importScript = TryGetScript(importFullPath);
                    if (importScript == null)
                    {
                        // A missing import is recorded and skipped; the file's remaining imports
                        // still load.
                        diagnostics?.Add(new ScriptDiagnostic(true, importFullPath));
                        continue;
                    }
                    LoadLegacyScripts(importScript.Code, importFolder, importFullPath, scripts, loaded, diagnostics);
                }
            }
            // The script is re-created from its code and normalized location and added only after
            // all of its imports.
            var compiled = new Script(code, scriptLocation, false);
            scripts.Add(compiled);
            diagnostics?.Add(new ScriptDiagnostic(false, fullPath));
        }
    }

    /// <summary>
    /// load code.
    /// </summary>
    /// <param name="basePath"></param>
    /// <param name="loadPath"></param>
    /// <param name="options"></param>
    /// <returns></returns>
    public (string? ScriptLocation, string? Code) LoadScriptCode(string basePath, string loadPath, ScriptOptions options)
    {
        // The path relative to basePath is tried first; the search paths are consulted only when
        // that fails, and the first one that resolves wins.
        string path = Path.GetFullPath(Path.Join(basePath, loadPath));
        string? location = TryResolveScriptLocation(path);
        if (location == null)
        {
            foreach (string searchPath in SearchPaths)
            {
                path = Path.GetFullPath(Path.Join(searchPath, loadPath));
                location = TryResolveScriptLocation(path);
                if (location != null)
                {
                    break;
                }
            }
        }
        if (location == null)
        {
            return (null, null);
        }
        // The resolved location is turned into its stored Script; a pair of nulls is returned when
        // nothing matches.
        Script? script = TryGetScript(location);
        if (script == null)
        {
            return (null, null);
        }

        return (location, script.Code);
    }
}
