namespace Bravaza.CSharpV8.Scripting;

/// <summary>
/// A WASM module.
/// </summary>
/// <param name="wasm"></param>
/// <param name="location"></param>
public sealed class WasmModule(byte[] wasm, string location)
{
    /// <summary>
    /// module binary.
    /// </summary>
    public byte[] Wasm { get; } = wasm;

    /// <summary>
    /// location.
    /// </summary>
    public string Location { get; } = location;
}
