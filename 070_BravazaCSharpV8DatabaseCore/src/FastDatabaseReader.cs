using System.Data.Common;

namespace Bravaza.CSharpV8.Database.Core;

/// <summary>
/// Fast database reader
/// </summary>
public sealed class FastDatabaseReader : IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Fast database reader
    /// </summary>
    /// <param name="reader">Database reader (Sql)</param>
    public FastDatabaseReader(DbDataReader reader)
    {
        // Columns are captured once, so name and ordinal lookups never call back into the reader
        // for schema data.
        _reader = reader;
        // The dictionary uses the default ordinal comparer, so name lookups are case-sensitive and
        // must match the name the reader reports exactly.
        _fieldMap = new Dictionary<string, int>(reader.FieldCount);
        _fieldList = new List<string>(reader.FieldCount);
        // The field count is cached so that every ordinal getter can range-check against it.
        // Casting the ordinal to uint makes negative values fail the same single comparison.
        _fieldCount = reader.FieldCount;
        for (var i = 0; i < reader.FieldCount; i++)
        {
            var name = reader.GetName(i);
            // If two columns share a name, the later ordinal overwrites the earlier one, so name
            // lookups reach the last of them. The column list still keeps both names in order.
            _fieldMap[name] = i;
            _fieldList.Add(name);
        }
    }

    /// <summary>
    /// Disposes of the fast database reader
    /// </summary>
    public void Dispose() => _reader?.Dispose();

    /// <summary>
    /// Disposes of the fast database reader
    /// </summary>
    public ValueTask DisposeAsync() => _reader is null ? ValueTask.CompletedTask : _reader.DisposeAsync();

    /// <summary>
    /// Advances the reader to the next record
    /// </summary>
    /// <returns>True if there are more rows, otherwise false</returns>
    public bool Read() => _reader.Read();

    /// <summary>
    /// Gets all column names
    /// </summary>
    /// <returns>Column names</returns>
    public IReadOnlyList<string> GetColumns() => _fieldList;

    /// <summary>
    /// Determines whether the field is DBNull/null
    /// </summary>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>True if DBNull</returns>
    public bool IsNull(int ordinal) => (uint)ordinal >= _fieldCount || _reader.IsDBNull(ordinal);

    /// <summary>
    /// Determines whether the field is DBNull/null
    /// </summary>
    /// <param name="column">Field name</param>
    /// <returns>True if DBNull</returns>
    public bool IsNull(string column) => !_fieldMap.TryGetValue(column, out var index) || _reader.IsDBNull(index);

    /// <summary>
    /// Gets a field value as a string
    /// </summary>
    /// <param name="column">Field name</param>
    /// <returns>Field value or empty string if null</returns>
    public string GetString(string column)
    {
        // An unknown column name yields an empty string rather than throwing. Callers can tell a
        // missing column from a null value only through FieldExists.
        if (!_fieldMap.TryGetValue(column, out var index))
        {
            return "";
        }

        // Null and non-null handling past this point belongs to DatabaseHelper. This method only
        // handles names that are not present in the result.
        return DatabaseHelper.GetString(_reader, index);
    }

    /// <summary>
    /// Gets a field value as a string
    /// </summary>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>Field value or empty string if null</returns>
    public string GetString(int ordinal) => (uint)ordinal >= _fieldCount ? "" : DatabaseHelper.GetString(_reader, ordinal);

    /// <summary>
    /// Gets a field value as a char
    /// </summary>
    /// <param name="column">Field name</param>
    /// <returns>Field value or the null character. '\0'</returns>
    public char GetChar(string column) => _fieldMap.TryGetValue(column, out var index) ? DatabaseHelper.GetChar(_reader, index) : '\0';

    /// <summary>
    /// Gets a field value as a bool
    /// </summary>
    /// <param name="column">Field name</param>
    /// <returns>Field value or false if null</returns>
    public bool GetBoolean(string column) => _fieldMap.TryGetValue(column, out var index) && DatabaseHelper.GetBoolean(_reader, index);

    /// <summary>
    /// Gets a field value as a bool
    /// </summary>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>Field value or false if null</returns>
    public bool GetBoolean(int ordinal) => (uint)ordinal < _fieldCount && DatabaseHelper.GetBoolean(_reader, ordinal);

    /// <summary>
    /// Gets a field value as a char
    /// </summary>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>Field value or the null character ('\0') if null or not a valid field</returns>
    public char GetChar(int ordinal) => (uint)ordinal < _fieldCount ? DatabaseHelper.GetChar(_reader, ordinal) : '\0';

    /// <summary>
    /// Gets a field value as a Int16 (short)
    /// </summary>
    /// <param name="column">Field name</param>
    /// <returns>Field value or zero if null</returns>
    public short GetInt16(string column) => _fieldMap.TryGetValue(column, out var index) ? DatabaseHelper.GetInt16(_reader, index) : (short)0;

    /// <summary>
    /// Gets a field value as a Int16 (short)
    /// </summary>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>Field value or zero if null</returns>
    public short GetInt16(int ordinal) => (uint)ordinal < _fieldCount ? DatabaseHelper.GetInt16(_reader, ordinal) : (short)0;

    /// <summary>
    /// Gets a field value as a Int32 (int)
    /// </summary>
    /// <param name="column">Field name</param>
    /// <returns>Field value or zero if null</returns>
    public int GetInt32(string column) => _fieldMap.TryGetValue(column, out var index) ? DatabaseHelper.GetInt32(_reader, index) : 0;

    /// <summary>
    /// Gets a field value as a Int32 (int)
    /// </summary>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>Field value or zero if null</returns>
    public int GetInt32(int ordinal) => (uint)ordinal < _fieldCount ? DatabaseHelper.GetInt32(_reader, ordinal) : 0;

    /// <summary>
    /// Gets a field value as a Int64 (long)
    /// </summary>
    /// <param name="column">Field name</param>
    /// <returns>Field value or zero if null</returns>
    public long GetInt64(string column) => _fieldMap.TryGetValue(column, out var index) ? DatabaseHelper.GetInt64(_reader, index) : 0L;

    /// <summary>
    /// Gets a field value as a Int64 (long)
    /// </summary>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>Field value or zero if null</returns>
    public long GetInt64(int ordinal) => (uint)ordinal < _fieldCount ? DatabaseHelper.GetInt64(_reader, ordinal) : 0L;

    /// <summary>
    /// Gets a field value as a float (single precision floating point number)
    /// </summary>
    /// <param name="column">Field name</param>
    /// <returns>Field value or zero if null</returns>
    public float GetSingle(string column) => _fieldMap.TryGetValue(column, out var index) ? DatabaseHelper.GetSingle(_reader, index) : 0F;

    /// <summary>
    /// Gets a field value as a float (single precision floating point number)
    /// </summary>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>Field value or zero if null</returns>
    public float GetSingle(int ordinal) => (uint)ordinal < _fieldCount ? DatabaseHelper.GetSingle(_reader, ordinal) : 0F;

    /// <summary>
    /// Gets a field value as a double (double precision floating point number)
    /// </summary>
    /// <param name="column">Field name</param>
    /// <returns>Field value or zero if null</returns>
    public double GetDouble(string column) => _fieldMap.TryGetValue(column, out var index) ? DatabaseHelper.GetDouble(_reader, index) : 0D;

    /// <summary>
    /// Gets a field value as a double (double precision floating point number)
    /// </summary>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>Field value or zero if null</returns>
    public double GetDouble(int ordinal) => (uint)ordinal < _fieldCount ? DatabaseHelper.GetDouble(_reader, ordinal) : 0D;

    /// <summary>
    /// Gets a field value as a decimal
    /// </summary>
    /// <param name="column">Field name</param>
    /// <returns>Field value or zero if null</returns>
    public decimal GetDecimal(string column) => _fieldMap.TryGetValue(column, out var index) ? DatabaseHelper.GetDecimal(_reader, index) : decimal.Zero;

    /// <summary>
    /// Gets a field value as a decimal
    /// </summary>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>Field value or zero if null</returns>
    public decimal GetDecimal(int ordinal) => (uint)ordinal < _fieldCount ? DatabaseHelper.GetDecimal(_reader, ordinal) : decimal.Zero;

    /// <summary>
    /// Gets a field value as a DateTimeOffset
    /// </summary>
    /// <param name="column">Field name</param>
    /// <returns>Field value or zero if null</returns>
    public DateTimeOffset GetDateTimeOffset(string column) => _fieldMap.TryGetValue(column, out var index) ? DatabaseHelper.GetDateTimeOffset(_reader, index) : default;

    /// <summary>
    /// Gets a field value as a DateTimeOffset
    /// </summary>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>Field value or zero if null</returns>
    public DateTimeOffset GetDateTimeOffset(int ordinal) => (uint)ordinal < _fieldCount ? DatabaseHelper.GetDateTimeOffset(_reader, ordinal) : default;

    /// <summary>
    /// Gets a field value as a Guid (Global Unique Identifier)
    /// </summary>
    /// <param name="column">Field name</param>
    /// <returns>Field value with an empty Guid set as the value if null</returns>
    public Guid GetGuid(string column) => _fieldMap.TryGetValue(column, out var index) ? DatabaseHelper.GetGuid(_reader, index) : default;

    /// <summary>
    /// Gets a field value as a Guid (Global Unique Identifier)
    /// </summary>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>Field value with an empty Guid set as the value if null</returns>
    public Guid GetGuid(int ordinal) => (uint)ordinal < _fieldCount ? DatabaseHelper.GetGuid(_reader, ordinal) : default;

    /// <summary>
    /// Gets a field value as a string
    /// </summary>
    /// <remarks>Use <see cref="GetString(string)"/> to get an empty string instead of null</remarks>
    /// <param name="column">Field name</param>
    /// <returns>Field value or null</returns>
    public string? GetStringOrNull(string column) => _fieldMap.TryGetValue(column, out var index) ? DatabaseHelper.GetStringOrNull(_reader, index) : null;

    /// <summary>
    /// Gets a field value as a string
    /// </summary>
    /// <remarks>Use <see cref="GetString(int)"/> to get an empty string instead of null</remarks>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>Field value or null</returns>
    public string? GetStringOrNull(int ordinal) => (uint)ordinal < _fieldCount ? DatabaseHelper.GetStringOrNull(_reader, ordinal) : null;

    /// <summary>
    /// Gets a field value as a bool
    /// </summary>
    /// <remarks>
    /// Use <see cref="GetBoolean(string)"/> to get false instead of null for null database fields
    /// <br />
    /// Nulls are "hidden" with databases especially in relation with joins
    /// </remarks>
    /// <param name="column">Field name</param>
    /// <returns>Field value or null</returns>
    public bool? GetBooleanOrNull(string column) => _fieldMap.TryGetValue(column, out var index) ? DatabaseHelper.GetBooleanOrNull(_reader, index) : null;

    /// <summary>
    /// Gets a field value as a bool
    /// </summary>
    /// <remarks>
    /// Use <see cref="GetBoolean(int)"/> to get false instead of null for null database fields
    /// <br />
    /// Nulls are "hidden" with databases especially in relation with joins
    /// </remarks>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>Field value or null</returns>
    public bool? GetBooleanOrNull(int ordinal) => (uint)ordinal < _fieldCount ? DatabaseHelper.GetBooleanOrNull(_reader, ordinal) : null;

    /// <summary>
    /// Gets a field value as a char
    /// </summary>
    /// <remarks>
    /// Use <see cref="GetChar(string)"/> to get an empty ('0') instead of null for null database fields
    /// <br />
    /// Nulls are "hidden" with databases especially in relation with joins
    /// </remarks>
    /// <param name="column">Field name</param>
    /// <returns>Field value or null</returns>
    public char? GetCharOrNull(string column) => _fieldMap.TryGetValue(column, out var index) ? DatabaseHelper.GetCharOrNull(_reader, index) : null;

    /// <summary>
    /// Gets a field value as a char
    /// </summary>
    /// <remarks>
    /// Use <see cref="GetChar(int)"/> to get an empty ('0') instead of null for null database fields
    /// <br />
    /// Nulls are "hidden" with databases especially in relation with joins
    /// </remarks>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>Field value or null</returns>
    public char? GetCharOrNull(int ordinal) => (uint)ordinal < _fieldCount ? DatabaseHelper.GetCharOrNull(_reader, ordinal) : null;

    /// <summary>
    /// Gets a field value as a Int16 (short)
    /// </summary>
    /// <remarks>
    /// Use <see cref="GetInt16OrNull(int)"/> to get a db null set as null, otherwise <see cref="GetInt16(int)"/> will return a zero
    /// <br />
    /// Nulls are "hidden" with databases especially in relation with joins
    /// </remarks>
    /// <param name="column">Field name</param>
    /// <returns>Field value or null</returns>
    public short? GetInt16OrNull(string column) => _fieldMap.TryGetValue(column, out var index) ? DatabaseHelper.GetInt16OrNull(_reader, index) : null;

    /// <summary>
    /// Gets a field value as a Int16 (short)
    /// </summary>
    /// <remarks>
    /// Use <see cref="GetInt16OrNull(int)"/> to get a db null set as null, otherwise <see cref="GetInt16(int)"/> will return a zero
    /// <br />
    /// Nulls are "hidden" with databases especially in relation with joins
    /// </remarks>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>Field value or null</returns>
    public short? GetInt16OrNull(int ordinal) => (uint)ordinal < _fieldCount ? DatabaseHelper.GetInt16OrNull(_reader, ordinal) : null;

    /// <summary>
    /// Gets a field value as a Int32 (int)
    /// </summary>
    /// <remarks>
    /// Use <see cref="GetInt32OrNull(int)"/> to get a db null set as null, otherwise <see cref="GetInt32(int)"/> will return a zero
    /// <br />
    /// Nulls are "hidden" with databases especially in relation with joins
    /// </remarks>
    /// <param name="column">Field name</param>
    /// <returns>Field value or null</returns>
    public int? GetInt32OrNull(string column) => _fieldMap.TryGetValue(column, out var index) ? DatabaseHelper.GetInt32OrNull(_reader, index) : null;

    /// <summary>
    /// Gets a field value as a Int32 (int)
    /// </summary>
    /// <remarks>
    /// Use <see cref="GetInt32OrNull(int)"/> to get a db null set as null, otherwise <see cref="GetInt32(int)"/> will return a zero
    /// <br />
    /// Nulls are "hidden" with databases especially in relation with joins
    /// </remarks>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>Field value or null</returns>
    public int? GetInt32OrNull(int ordinal) => (uint)ordinal < _fieldCount ? DatabaseHelper.GetInt32OrNull(_reader, ordinal) : null;

    /// <summary>
    /// Gets a field value as a Int64 (long)
    /// </summary>
    /// <remarks>
    /// Use <see cref="GetInt64OrNull(int)"/> to get a db null set as null, otherwise <see cref="GetInt64(int)"/> will return a zero
    /// <br />
    /// Nulls are "hidden" with databases especially in relation with joins
    /// </remarks>
    /// <param name="column">Field name</param>
    /// <returns>Field value or null</returns>
    public long? GetInt64OrNull(string column) => _fieldMap.TryGetValue(column, out var index) ? DatabaseHelper.GetInt64OrNull(_reader, index) : null;

    /// <summary>
    /// Gets a field value as a Int64 (long)
    /// </summary>
    /// <remarks>
    /// Use <see cref="GetInt64OrNull(int)"/> to get a db null set as null, otherwise <see cref="GetInt64(int)"/> will return a zero
    /// <br />
    /// Nulls are "hidden" with databases especially in relation with joins
    /// </remarks>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>Field value or null</returns>
    public long? GetInt64OrNull(int ordinal) => (uint)ordinal < _fieldCount ? DatabaseHelper.GetInt64OrNull(_reader, ordinal) : null;

    /// <summary>
    /// Gets a field value as a float (single precision floating point number)
    /// </summary>
    /// <remarks>
    /// Use <see cref="GetSingleOrNull(int)"/> to get a db null set as null, otherwise <see cref="GetSingle(int)"/> will return a zero
    /// <br />
    /// Nulls are "hidden" with databases especially in relation with joins
    /// </remarks>
    /// <param name="column">Field name</param>
    /// <returns>Field value or null</returns>
    public float? GetSingleOrNull(string column) => _fieldMap.TryGetValue(column, out var index) ? DatabaseHelper.GetSingleOrNull(_reader, index) : null;

    /// <summary>
    /// Gets a field value as a float (single precision floating point number)
    /// </summary>
    /// <remarks>
    /// Use <see cref="GetSingleOrNull(int)"/> to get a db null set as null, otherwise <see cref="GetSingle(int)"/> will return a zero
    /// <br />
    /// Nulls are "hidden" with databases especially in relation with joins
    /// </remarks>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>Field value or null</returns>
    public float? GetSingleOrNull(int ordinal) => (uint)ordinal < _fieldCount ? DatabaseHelper.GetSingleOrNull(_reader, ordinal) : null;

    /// <summary>
    /// Gets a field value as a double (double precision floating point number)
    /// </summary>
    /// <remarks>
    /// Use <see cref="GetDoubleOrNull(int)"/> to get a db null set as null, otherwise <see cref="GetDouble(int)"/> will return a zero
    /// <br />
    /// Nulls are "hidden" with databases especially in relation with joins
    /// </remarks>
    /// <param name="column">Field name</param>
    /// <returns>Field value or null</returns>
    public double? GetDoubleOrNull(string column) => _fieldMap.TryGetValue(column, out var index) ? DatabaseHelper.GetDoubleOrNull(_reader, index) : null;

    /// <summary>
    /// Gets a field value as a double (double precision floating point number)
    /// </summary>
    /// <remarks>
    /// Use <see cref="GetDoubleOrNull(int)"/> to get a db null set as null, otherwise <see cref="GetDouble(int)"/> will return a zero
    /// <br />
    /// Nulls are "hidden" with databases especially in relation with joins
    /// </remarks>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>Field value or null</returns>
    public double? GetDoubleOrNull(int ordinal) => (uint)ordinal < _fieldCount ? DatabaseHelper.GetDoubleOrNull(_reader, ordinal) : null;

    /// <summary>
    /// Gets a field value as a decimal
    /// </summary>
    /// <remarks>
    /// Use <see cref="GetDecimalOrNull(int)"/> to get a db null set as null, otherwise <see cref="GetDecimal(int)"/> will return a zero
    /// <br />
    /// Nulls are "hidden" with databases especially in relation with joins
    /// </remarks>
    /// <param name="column">Field name</param>
    /// <returns>Field value or null</returns>
    public decimal? GetDecimalOrNull(string column) => _fieldMap.TryGetValue(column, out var index) ? DatabaseHelper.GetDecimalOrNull(_reader, index) : null;

    /// <summary>
    /// Gets a field value as a decimal
    /// </summary>
    /// <remarks>
    /// Use <see cref="GetDecimalOrNull(int)"/> to get a db null set as null, otherwise <see cref="GetDecimal(int)"/> will return a zero
    /// <br />
    /// Nulls are "hidden" with databases especially in relation with joins
    /// </remarks>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>Field value or null</returns>
    public decimal? GetDecimalOrNull(int ordinal) => (uint)ordinal < _fieldCount ? DatabaseHelper.GetDecimalOrNull(_reader, ordinal) : null;

    /// <summary>
    /// Gets a field value as a DateTimeOffset
    /// </summary>
    /// <remarks>
    /// Use <see cref="GetDateTimeOffsetOrNull(int)"/> to get a db null set as null, otherwise <see cref="GetDateTimeOffset(int)"/> will return a zero
    /// <br />
    /// Nulls are "hidden" with databases especially in relation with joins
    /// </remarks>
    /// <param name="column">Field name</param>
    /// <returns>Field value or null</returns>
    public DateTimeOffset? GetDateTimeOffsetOrNull(string column) => _fieldMap.TryGetValue(column, out var index) ? DatabaseHelper.GetDateTimeOffsetOrNull(_reader, index) : null;

    /// <summary>
    /// Gets a field value as a DateTimeOffset
    /// </summary>
    /// <remarks>
    /// Use <see cref="GetDateTimeOffsetOrNull(int)"/> to get a db null set as null, otherwise <see cref="GetDateTimeOffset(int)"/> will return a zero
    /// <br />
    /// Nulls are "hidden" with databases especially in relation with joins
    /// </remarks>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>Field value or null</returns>
    public DateTimeOffset? GetDateTimeOffsetOrNull(int ordinal) => (uint)ordinal < _fieldCount ? DatabaseHelper.GetDateTimeOffsetOrNull(_reader, ordinal) : null;

    /// <summary>
    /// Gets a field value as a Guid (Global Unique Identifier)
    /// </summary>
    /// <remarks>
    /// Use <see cref="GetGuidOrNull(int)"/> to get a db null set as null, otherwise <see cref="GetGuid(int)"/> will return an empty Guid
    /// <br />
    /// Nulls are "hidden" with databases especially in relation with joins
    /// </remarks>
    /// <param name="column">Field name</param>
    /// <returns>Field value or null</returns>
    public Guid? GetGuidOrNull(string column) => _fieldMap.TryGetValue(column, out var index) ? DatabaseHelper.GetGuidOrNull(_reader, index) : null;

    /// <summary>
    /// Gets a field value as a Guid (Global Unique Identifier)
    /// </summary>
    /// <remarks>
    /// Use <see cref="GetGuidOrNull(int)"/> to get a db null set as null, otherwise <see cref="GetGuid(int)"/> will return an empty Guid
    /// <br />
    /// Nulls are "hidden" with databases especially in relation with joins
    /// </remarks>
    /// <param name="ordinal">Field ordinal</param>
    /// <returns>Field value or null</returns>
    public Guid? GetGuidOrNull(int ordinal) => (uint)ordinal < _fieldCount ? DatabaseHelper.GetGuidOrNull(_reader, ordinal) : null;

    /// <summary>
    /// Gets the name of a field (column) by its ordinal number
    /// </summary>
    /// <param name="index">Field ordinal</param>
    /// <returns>Field name (column name) or null if ordinal isn't within the validate range [0 - FieldCount]</returns>
    public string? GetName(int index) => (uint)index < _fieldList.Count ? _fieldList[index] : null;

    /// <summary>
    /// Determines if a field (column) exists in the results
    /// </summary>
    /// <param name="name">Field name (column name)</param>
    /// <returns>True if the field exists in the results</returns>
    public bool FieldExists(string name)
    {
        // Only columns present when the reader was created are known. Names are compared
        // case-sensitively, as in every other name lookup.
        if (_fieldMap.ContainsKey(name))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The reader is owned by this wrapper and disposed with it. Callers should not dispose it
    /// separately while still reading through the wrapper.
    /// </summary>
    private readonly DbDataReader _reader;
    private readonly Dictionary<string, int> _fieldMap;
    private readonly List<string> _fieldList;
    private readonly int _fieldCount;
}
