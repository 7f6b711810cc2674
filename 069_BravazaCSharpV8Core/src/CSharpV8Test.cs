/*
 * Calls the native API directly: it initializes, creates a runtime and an engine, runs a counting
 * loop script, then deletes the engine before the runtime. Return codes and script outputs are not
 * checked.
 */
using System.Diagnostics;

namespace Bravaza.CSharpV8.Core;

public static class CSharpV8Test
{
    public static unsafe void LowLevelApiWorks(int iterations)
    {
        CSharpV8Library.CSharpV8Runtime_Initialize(Process.GetCurrentProcess().MainModule?.FileName ?? "");
        CSharpV8Library.CSharpV8Runtime_CreateRuntime(0, 0, out var runtime);
        CSharpV8Library.CSharpV8Runtime_CreateEngine(runtime, out CSharpV8EngineInternal* engine);
        // With iterations = 3 this produces "for (let i=0, a = 0; i<3; ++i) ++a;".
        var inputScript = $"for (let i=0, a = 0; i<{iterations}; ++i) ++a;";
        CSharpV8TypeInfo outputType;
        CSharpV8VariantLength outputLength;
        CSharpV8Library.CSharpV8Engine_Run(engine, inputScript, &outputType, &outputLength);
        CSharpV8Library.CSharpV8Engine_Delete(engine);
        CSharpV8Library.CSharpV8Runtime_Delete(runtime);
    }
}
