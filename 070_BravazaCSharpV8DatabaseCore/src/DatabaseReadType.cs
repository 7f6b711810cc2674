namespace Bravaza.CSharpV8.Database.Core;

/// <summary>
/// How a column is read, from the reader's field type (DatabaseHelper.GetDatabaseReadType).
/// </summary>
public enum DatabaseReadType
{
    Unsupported,
    String,
    Bool,
    Char,
    Byte,
    Int16,
    Int32,
    Int64,
    Single,
    Double,
    Decimal,
    Guid,
    DateTime,
    DateTimeOffset,
    TimeSpan,
    Bytes,
    Object
}
