namespace Bravaza.CSharpV8.Database.Core;

/// <summary>
/// Represents a result from a database query operation, including the success status, result message, column names, and data rows.
/// </summary>
public sealed class DatabaseResult
{
    /// <summary>
    /// Success state
    /// </summary>
    public bool Success { get; set; }

    /// <summary>
    /// Message result if an error
    /// </summary>
    public string? Message { get; set; }

    /// <summary>
    /// The list of columns in the result set, null if there are none
    /// </summary>
    public List<string>? Columns { get; set; }

    /// <summary>
    /// The rows and data from the database operation result
    /// </summary>
    public List<Dictionary<string, object?>>? Rows { get; set; }
}
