namespace Bravaza.CSharpV8.Core;

/// <summary>
/// Wrapper struct for by-reference object returns.
/// Used to return a C# object by reference to JavaScript.
/// </summary>
public readonly struct CSharpV8ByReference
{
    /// <summary>
    /// Gets the object instance.
    /// </summary>
    public object Obj { get; }
    
    /// <summary>
    /// Gets the type of the object (optional).
    /// </summary>
    public Type? Type { get; }
    
    /// <summary>
    /// Initializes a new instance of the <see cref="CSharpV8ByReference"/> struct.
    /// </summary>
    /// <param name="obj">The object to wrap.</param>
    public CSharpV8ByReference(object obj)
    {
        Obj = obj;
        // Type stays null here, so the property alone does not say which type to use; callers
        // reading it must handle the no-explicit-type case.
        Type = null;
    }
    
    /// <summary>
    /// Initializes a new instance of the <see cref="CSharpV8ByReference"/> struct with explicit type.
    /// </summary>
    /// <param name="obj">The object to wrap.</param>
    /// <param name="type">The explicit type for the object.</param>
    public CSharpV8ByReference(object obj, Type type)
    {
        // The struct does not check that obj is an instance of type; both values are stored as
        // passed.
        Obj = obj;
        Type = type;
    }
}
