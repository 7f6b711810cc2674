using Bravaza.CSharpV8.Core;

namespace Bravaza.CSharpV8.Scripting;

/// <summary>
/// binding interface
/// </summary>
public interface IScriptApiBinding<TApi> where TApi : class
{
    /// <summary>
    /// Create object template.
    /// </summary>
    CSharpV8ObjectTemplate CreateObjectTemplate(CSharpV8Runtime runtime);

    /// <summary>
    /// Create trace proxy object template.
    /// </summary>
    CSharpV8ObjectTemplate CreateTraceProxyObjectTemplate(CSharpV8Runtime runtime);

    /// <summary>
    /// Get object name.
    /// </summary>
    string GetObjectName();
}
