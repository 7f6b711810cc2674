/*
 * Collects scripts, WASM binaries, ID-to-location mappings and options into dictionaries keyed by
 * normalized full paths, then hands them to a new Scripts instance. Each Add method returns the
 * builder for chaining, and a later add with the same normalized location or ID replaces the
 * earlier entry. Build resets every collection afterwards, so the builder can be reused without
 * affecting containers it already produced.
 */
namespace Bravaza.CSharpV8.Scripting;

/// <summary>
/// Scripts builder.
/// </summary>
public sealed class ScriptsBuilder
{
    private Dictionary<string, string> _scriptLocations;
    private Dictionary<string, Script> _scripts;
    private Dictionary<string, WasmModule> _wasmModules;
    private ScriptOptions _scriptOptions;

    /// <summary>
    /// constructor
    /// </summary>
    public ScriptsBuilder()
    {
        _scriptLocations = [];
        _scripts = [];
        _wasmModules = [];
        _scriptOptions = new ScriptOptions();
    }

    /// <summary>
    /// Add scripts form directory.
    /// </summary>
    public ScriptsBuilder AddScriptsFormDirectory(string scriptDirectory)
    {
        // A missing directory adds nothing, so callers may pass optional paths.
        if (!Directory.Exists(scriptDirectory))
        {
            return this;
        }
        try
        {
            // Scans all subdirectories; extensions are matched case-insensitively, and files with
            // other extensions are ignored.
            var files = Directory.GetFiles(scriptDirectory, "*", SearchOption.AllDirectories);
            foreach (var file in files)
            {
                if (file.EndsWith(".js", StringComparison.OrdinalIgnoreCase) ||
                    file.EndsWith(".es", StringComparison.OrdinalIgnoreCase) ||
                    file.EndsWith(".ecl", StringComparison.OrdinalIgnoreCase) ||
                    file.EndsWith(".b", StringComparison.OrdinalIgnoreCase) ||
                    file.EndsWith(".csx", StringComparison.OrdinalIgnoreCase))
                {
                    string code = ScriptFileHelper.ReadAllText(file);
                    AddScript(file, code);
                }
                else if (file.EndsWith(".wasm", StringComparison.OrdinalIgnoreCase))
                {
                    byte[] wasm = ScriptFileHelper.ReadAllBytes(file);
                    AddWasmModule(file, wasm);
                }
            }
        }
        catch (IOException)
        {
            // An I/O error stops the scan, but files added before it stay in the builder.
            return this;
        }
        return this;
    }

    /// <summary>
    /// Add WASM module.
    /// </summary>
    public ScriptsBuilder AddWasmModule(string location, byte[] content)
    {
        // Relative paths resolve against the current directory before normalization, so the key
        // matches what Scripts lookups produce from full paths.
        string location2 = ScriptLocationHelper.ToScriptLocation(Path.GetFullPath(location));
        _wasmModules[location2] = new WasmModule(content, location2);
        return this;
    }

    /// <summary>
    /// Add script.
    /// </summary>
    public ScriptsBuilder AddScript(string location, string code)
    {
        string location2 = ScriptLocationHelper.ToScriptLocation(Path.GetFullPath(location));
        _scripts[location2] = new Script(code, location2);
        return this;
    }

    /// <summary>
    /// Add script location.
    /// </summary>
    public ScriptsBuilder AddLocation(string scriptId, string location)
    {
        string location2 = ScriptLocationHelper.ToScriptLocation(Path.GetFullPath(location));
        // A later call with the same ID overwrites the mapping.
        _scriptLocations[scriptId] = location2;
        return this;
    }

    /// <summary>
    /// Add script options.
    /// </summary>
    /// <returns></returns>
    public ScriptsBuilder AddScriptOptions(ScriptOptions scriptOptions)
    {
        _scriptOptions = scriptOptions;
        return this;
    }

    /// <summary>
    /// Build Scripts.
    /// </summary>
    /// <returns></returns>
    public Scripts Build()
    {
        // Scripts receives these dictionaries directly, and fresh ones are assigned right after,
        // so further adds do not reach the built instance.
        var scripts = new Scripts(_scriptLocations, _scripts, _wasmModules, _scriptOptions);
        _scriptLocations = [];
        _scripts = [];
        _wasmModules = [];
        _scriptOptions = new ScriptOptions();
        return scripts;
    }
}
