namespace Bravaza.CSharpV8.Core;

// Opaque handles of the native CSharpV8Native library: managed code holds them only as pointers
// and passes them back to the library's exports, never reading their fields.

/// <summary>Native runtime (isolate group, inspector and profiler).</summary>
public struct CSharpV8RuntimeInternal
{
}

/// <summary>Native engine (one V8 context and its globals).</summary>
public struct CSharpV8EngineInternal
{
}

/// <summary>Native object template that host functions are added to.</summary>
public struct CSharpV8ObjectTemplateInternal
{
}
