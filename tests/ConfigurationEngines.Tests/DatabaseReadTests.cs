/*
 * Integration tests for the database helpers, the pooled table and variant queries, and the
 * connection factories, run against SQLite and, in one test, an unreachable PostgreSQL address.
 * xUnit builds a new instance for each test. Because of that, each test gets a pool over its own
 * uniquely named file, and Dispose removes that file afterwards. Tests that need no stored data
 * open their own :memory: connection instead. The pool tests create and fill tables through
 * ExecuteNonQuery, then read them back and inspect the returned JSON.
 */
using System.Text.Json;
using Bravaza.CSharpV8.Database.Core;
using Bravaza.CSharpV8.Database.Core.Table;
using Microsoft.Data.Sqlite;
using Xunit;

namespace ConfigurationEngines.Tests;

public sealed class DatabaseReadTests : IDisposable
{
    /// <summary>
    /// Only the path is made here; the "N" GUID form keeps test files apart. The last test relies
    /// on no file being there yet.
    /// </summary>
    private readonly string _file = Path.Combine(Path.GetTempPath(), $"cfg-read-{Guid.NewGuid():N}.sqlite");
    private readonly DatabasePool _pool;

    public DatabaseReadTests()
    {
        _pool = new DatabasePoolBuilder()
            .AddDatabase("db", new DatabaseEntry("db", "Microsoft.Data.Sqlite", $"Data Source={_file}", false, true, 2, true))
            .Build(new ConnectionFactory());
    }

    public void Dispose()
    {
        // The pools are cleared before File.Delete, since a pooled Microsoft.Data.Sqlite
        // connection can keep the file open and make the delete fail.
        _pool.Dispose();
        new ConnectionFactory().ClearAllPools();
        File.Delete(_file);
    }

    [Fact]
    public void Unsafe_statement_writes_guid_and_date_values_as_literals()
    {
        var guid = Guid.Parse("0f8fad5b-d9cb-469f-a165-70867728950e");
        // The Unspecified kind keeps the round-trip "o" text free of an offset
        // (2024-05-06T07:08:09.0000000), and the GUID must come back in the hyphenated "D" form.
        var date = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Unspecified);
        using var connection = new SqliteConnection("Data Source=:memory:");
        connection.Open();
        using var command = connection.CreateCommand();

        // The test needs each ? replaced, in order, by a text literal of its argument, so that
        // SQLite returns the two values as strings.
        command.CommandText = DatabaseHelper.BuildStatementUnsafe("SELECT ?, ?", [guid, date]);
        using var reader = command.ExecuteReader();

        Assert.True(reader.Read());
        Assert.Equal(guid.ToString("D"), reader.GetString(0));
        Assert.Equal(date.ToString("o"), reader.GetString(1));
    }

    [Fact]
    public void Text_False_reads_as_false()
    {
        using var connection = new SqliteConnection("Data Source=:memory:");
        connection.Open();
        using var command = connection.CreateCommand();
        // Interpolating the bools gives the texts 'False' and 'True', not integers. GetBoolean
        // must read the text False as false, and GetBooleanOrNull must give false rather than
        // null.
        command.CommandText = $"SELECT '{false}', '{true}'";
        using var reader = command.ExecuteReader();
        reader.Read();

        Assert.False(DatabaseHelper.GetBoolean(reader, 0));
        Assert.False(DatabaseHelper.GetBooleanOrNull(reader, 0));
        Assert.True(DatabaseHelper.GetBoolean(reader, 1));
    }

    [Fact]
    public void Table_query_with_an_image_column_types_later_columns_and_counts_rows()
    {
        _pool.ExecuteNonQuery("db", "CREATE TABLE Motor (Name TEXT, Img TEXT, Power REAL)", null);
        _pool.ExecuteNonQuery("db", "INSERT INTO Motor VALUES ('a', 'a.png', 1.5), ('b', 'b.png', 7.5)", null);
        // Img is the image column of Name. The check that Columns[1] is Double shows that the
        // column after it (Power, declared REAL) still gets its own type, and TotalRowCount counts
        // both inserted rows.
        var options = new ConfigurationTableOptions
        {
            Id = "motors",
            Columns = [new() { Id = "Name", ImageColumnId = "Img" }, new() { Id = "Power" }],
            Orderings = [new() { ColumnId = "Power", Ascending = false }],
        };

        var statement = _pool.BuildTableQuery("db", "Motor", null, options);
        var (result, _, _, error) = _pool.ExecuteTableQuery("db", statement.Sql!, statement.Parameters!.Cast<object>().ToList(), "Motor", null, options, "en", null);

        Assert.Null(error);
        var root = JsonDocument.Parse(result!).RootElement;
        Assert.Equal("Double", root.GetProperty("Columns")[1].GetProperty("DataType").GetString());
        Assert.Equal(2, root.GetProperty("TotalRowCount").GetInt32());
    }

    [Fact]
    public void Cached_variant_query_keeps_calls_with_another_separator_apart()
    {
        _pool.ExecuteNonQuery("db", "CREATE TABLE Variant (Val TEXT)", null);
        _pool.ExecuteNonQuery("db", "INSERT INTO Variant VALUES ('|a|b|')", null);

        // The two calls differ only in the separator. With null the stored value comes back whole;
        // with "|" it is split and the empty ends are dropped, giving a and b. A cached result
        // from the first call would return the unsplit value. Order() is there because the split
        // order is not asserted.
        var whole = _pool.ExecuteVariantTableQuery("db", "SELECT Val FROM Variant", null, null, null);
        var split = _pool.ExecuteVariantTableQuery("db", "SELECT Val FROM Variant", null, null, "|");

        Assert.Equal(["|a|b|"], JsonSerializer.Deserialize<string[]>(whole.result!)!);
        Assert.Equal(["a", "b"], JsonSerializer.Deserialize<string[]>(split.result!)!.Order());
    }

    [Fact]
    public void Connection_test_to_an_unreachable_server_fails()
    {
        // Port 1 on loopback normally has no listener. Timeout=5 bounds the wait in seconds, and
        // TestConnection must return false rather than throw.
        Assert.False(new ConnectionFactory().TestConnection("Npgsql", "Host=127.0.0.1;Port=1;Username=u;Password=p;Database=d;Timeout=5;Pooling=false"));
    }

    [Fact]
    public void In_memory_copy_is_made_once_the_file_is_there_after_a_failed_first_request()
    {
        var factory = new SqliteConnectionFactory();
        try
        {
            // The file does not exist yet, and SQLite does not create one when it opens read-only,
            // so this request fails.
            Assert.Throws<SqliteException>(() => factory.CreateConnectionFromFile(_file, readOnly: true, inMemory: true));
            // Pooling=false makes disposal close the file before the factory reads it.
            using (var disk = new SqliteConnection($"Data Source={_file};Pooling=false"))
            {
                disk.Open();
                using var create = disk.CreateCommand();
                create.CommandText = "CREATE TABLE Motor (Name TEXT); INSERT INTO Motor VALUES ('a')";
                create.ExecuteNonQuery();
            }

            // This second request must succeed, which shows the first failure was not kept for
            // this path.
            using var memory = factory.CreateConnectionFromFile(_file, readOnly: true, inMemory: true);
            memory.Open();
            using var query = memory.CreateCommand();
            query.CommandText = "SELECT Name FROM Motor";
            Assert.Equal("a", query.ExecuteScalar());
        }
        finally
        {
            // This runs even when an assertion fails, so Dispose can still delete the file.
            factory.ClearAllPools();
        }
    }
}
