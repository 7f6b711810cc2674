/*
 * Runs SQL through a database pool backed by a throwaway SQLite file. Each test instance builds a
 * pool with a single entry named "db" and addresses every statement to that name. Query results
 * come back as JSON text whose "Rows" array holds one object per row, keyed by column name.
 * Dispose closes the pool and clears the provider's connection pools before it deletes the file,
 * so no pooled connection still holds the file when it is removed.
 */
using Bravaza.CSharpV8.Database.Core;
using Bravaza.CSharpV8.Database.Core.Table;
using Xunit;

namespace ConfigurationEngines.Tests;

public sealed class DatabaseTests : IDisposable
{
    /// <summary>
    /// The GUID in the name gives every test instance its own file. xUnit creates a new instance
    /// per test, so tests never see each other's tables.
    /// </summary>
    private readonly string _file = Path.Combine(Path.GetTempPath(), $"cfg-db-{Guid.NewGuid():N}.sqlite");
    private readonly DatabasePool _pool;

    public DatabaseTests()
    {
        // The pool is built in the constructor, which means once per test, always against that
        // test's own file.
        _pool = new DatabasePoolBuilder()
            .AddDatabase("db", new DatabaseEntry("db", "Microsoft.Data.Sqlite", $"Data Source={_file}", false, true, 2, true))
            .Build(new ConnectionFactory());
    }

    public void Dispose()
    {
        _pool.Dispose();
        new ConnectionFactory().ClearAllPools();
        File.Delete(_file);
    }

    [Fact]
    public void Writes_and_reads_a_table()
    {
        Assert.Null(_pool.ExecuteNonQuery("db", "CREATE TABLE Motor (Id INTEGER, Name TEXT, Power REAL)", null).error);
        // One statement inserts two rows with six positional ? parameters, bound in order. The
        // quote inside "1LE1 'small'" travels as a parameter value and never as SQL text.
        Assert.Null(_pool.ExecuteNonQuery("db", "INSERT INTO Motor VALUES (?, ?, ?), (?, ?, ?)", [1, "1LE1 'small'", 1.5, 2, "1LE1 big", 7.5]).error);

        // Power > 1.0 keeps both rows (1.5 and 7.5). ORDER BY Id makes row 0 the 'small' motor and
        // row 1 the one with power 7.5.
        var (result, _, _, error) = _pool.ExecuteQuery("db", "SELECT Name, Power FROM Motor WHERE Power > ? ORDER BY Id", [1.0]);

        Assert.Null(error);
        var rows = System.Text.Json.JsonDocument.Parse(result!).RootElement.GetProperty("Rows");
        Assert.Equal(2, rows.GetArrayLength());
        Assert.Equal("1LE1 'small'", rows[0].GetProperty("Name").GetString());
        Assert.Equal(7.5, rows[1].GetProperty("Power").GetDouble());
    }

    [Fact]
    public void Table_query_filters_orders_and_pages_with_parameters()
    {
        _pool.ExecuteNonQuery("db", "CREATE TABLE Motor (Id INTEGER, Name TEXT, Power REAL)", null);
        _pool.ExecuteNonQuery("db", "INSERT INTO Motor VALUES (1, 'a', 1), (2, 'b', 5), (3, 'c', 9), (4, 'd', 12)", null);
        // Of the four rows, Power >= 5 keeps b (5), c (9) and d (12). Descending Power orders them
        // d, c, b, and RowCount 2 from offset 0 leaves d and c. The second filter names a column
        // id that is not one of the declared Columns.
        var options = new ConfigurationTableOptions
        {
            Id = "motors",
            Columns = [new() { Id = "Id", IsRowId = true }, new() { Id = "Name" }, new() { Id = "Power" }],
            Filters = [new() { ColumnId = "Power", Operator = ">=", Values = [5] }, new() { ColumnId = "Name; DROP TABLE Motor", Operator = "==", Values = ["x"] }],
            Orderings = [new() { ColumnId = "Power", Ascending = false }],
            RowOffset = 0,
            RowCount = 2,
        };

        // BuildTableQuery returns the SQL text and its parameter list separately, and
        // ExecuteTableQuery binds the list, so the filter value 5 is sent as a parameter.
        var statement = _pool.BuildTableQuery("db", "Motor", null, options);
        var (result, _, _, error) = _pool.ExecuteTableQuery("db", statement.Sql!, statement.Parameters!.Cast<object>().ToList(), "Motor", null, options, "en", null);

        Assert.Null(error);
        // The filter whose column id is not a declared column must leave no trace in the generated
        // SQL.
        Assert.DoesNotContain("DROP", statement.Sql);
        // "d" (12) must appear before "c" (9), which proves the descending order. "b" is cut off
        // by paging and "a" by the filter.
        Assert.True(result!.IndexOf("\"d\"", StringComparison.Ordinal) < result.IndexOf("\"c\"", StringComparison.Ordinal));
        Assert.DoesNotContain("\"b\"", result);
        Assert.DoesNotContain("\"a\"", result);
    }
}
