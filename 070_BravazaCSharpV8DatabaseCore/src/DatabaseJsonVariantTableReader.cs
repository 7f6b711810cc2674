/*
 * Collects the distinct values of the first result field of a statement and returns them as a JSON
 * array, timing the call on a pooled connection. With a separator, a cell wrapped by the separator
 * at both ends is split into inner parts; other cells are kept whole. If the invariant string form
 * of any wildcard is among the collected values, the result is the literal null instead of the
 * list. A DbException gives the error message and an empty array "[]".
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.Text.Json;

namespace Bravaza.CSharpV8.Database.Core;

public static class DatabaseJsonVariantTableReader
{
    public static string? ExecuteVariantTableQuery(DatabasePool databasePool, string databaseId, string statement,
        List<object>? parameters, List<object>? wildcards, string? separator, out long timeMs, out string result)
    {
        var stopwatch = new Stopwatch();
        string? error = null;
        stopwatch.Start();

        try
        {
            using var connection = databasePool.GetConnection(databaseId);
            result = ExecuteVariantTableQuery(connection.GetOpenConnection(), statement, parameters, wildcards, separator);
        }
        catch (DbException e)
        {
            error = e.Message;
            result = "[]";
        }

        stopwatch.Stop();

        timeMs = stopwatch.ElapsedMilliseconds;
        return error;
    }

    private static string ExecuteVariantTableQuery(DbConnection? connection, string statement, List<object>? parameters, List<object>? wildcards, string? separator)
    {
        if (connection == null)
        {
            throw new DatabaseException("database connection is null");
        }

        using var databaseCommand = connection.CreateCommand();
        DatabaseHelper.BuildStatement(databaseCommand, statement, parameters);

        using var dataReader = databaseCommand.ExecuteReader();

        // The set merges duplicates across rows and split parts. A null cell is kept and
        // serializes as null.
        var cellValues = new HashSet<string>();

        while (dataReader.Read())
        {
            var cell = DatabaseHelper.GetStringOrNull(dataReader, 0);

            if (string.IsNullOrEmpty(separator))
            {
                cellValues.Add(cell);
            }
            else if (!string.IsNullOrEmpty(cell) && cell.Length > 1 && cell.StartsWith(separator, StringComparison.Ordinal) && cell.EndsWith(separator, StringComparison.Ordinal))
            {
                // One character is cut from each end before splitting. With separator "|", the
                // cell "|a|b|" becomes "a|b", which gives "a" and "b". The cell "||" gives a
                // single empty string.
                var strings = cell.Substring(1, cell.Length - 1 - 1).Split(separator);

                foreach (var value in strings)
                {
                    cellValues.Add(value);
                }
            }
            else
            {
                cellValues.Add(cell);
            }
        }

        if (wildcards is { Count: > 0 })
        {
            foreach (var wildcard in wildcards)
            {
                // Each wildcard is compared through its invariant string form, so the integer 5
                // matches the cell "5".
                var value = Convert.ToString(wildcard, CultureInfo.InvariantCulture);

                if (cellValues.Contains(value))
                {
                    return "null";
                }
            }
        }

        // The set's enumeration order decides the array order.
        return JsonSerializer.Serialize(cellValues);
    }
}
