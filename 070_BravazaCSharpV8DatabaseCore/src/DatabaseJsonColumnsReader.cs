/*
 * Fetches the column list for a table and returns it as JSON, timing the call. It borrows a pooled
 * connection, which goes back to its entry when the using scope ends. A DbException becomes the
 * returned error and sets result to the literal JSON null. Success returns null.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Text.Json;

namespace Bravaza.CSharpV8.Database.Core;

public static class DatabaseJsonColumnsReader
{
    private static readonly JsonSerializerOptions _serializerOptions = new();

    public static string GetColumns(DatabasePool databasePool, string databaseId, string tableName, string statement,
        List<object>? parameters, out long timeMs, out string result)
    {
        var stopwatch = new Stopwatch();
        string? error = null;
        stopwatch.Start();

        try
        {
            using var connection = databasePool.GetConnection(databaseId);
            var columns = DatabaseHelper.GetColumns(connection.GetOpenConnection(), tableName, statement, parameters);
            result = JsonSerializer.Serialize(columns, _serializerOptions);
        }
        catch (DbException e)
        {
            error = e.Message;
            // The literal JSON null, not an empty array, marks a failed lookup in the result.
            result = "null";
        }

        stopwatch.Stop();

        timeMs = stopwatch.ElapsedMilliseconds;
        return error;
    }
}
