/*
 * Holds a column's name and data type as two settable strings.
 */
namespace Bravaza.CSharpV8.Database.Core;

public sealed class DatabaseColumn
{
    public string Name { get; set; }
    public string DataType { get; set; }

    public DatabaseColumn() { }
}
