namespace Bravaza.CSharpV8.Database.Core;

/// <summary>
/// Represents a database statement, which is a Sql statement
/// with associated parameters to be executed against a database.
/// </summary>
/// <remarks>This type is used to encapsulate both the SQL code to execute
/// and its parameter values, making it
/// easier to prepare and execute parameterized database commands.
/// Properties can be left null if not needed for a particular operation.</remarks>
public sealed class DatabaseStatement
{
    /// <summary>
    /// Gets or sets the sql code for a block of code
    /// </summary>
    public string? Sql { get; set; }

    /// <summary>
    /// Parameters sent to the database
    /// </summary>
    public List<object?>? Parameters { get; set; }
}
