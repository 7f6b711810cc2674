namespace Cyravex.Plugin;

/// <summary>
/// Object describing the result of a print (report creation).
/// </summary>
public interface IPrintResult
{
    /// <summary>
    /// Whether the report was created successfully.
    /// </summary>
    bool Success { get; }
}
