/*
 * Runs a statement on a pooled connection and renders the outcome as one JSON envelope with
 * Columns, Rows, Success and Message. ExecuteQuery and ExecuteNonQuery differ only in the query
 * flag they pass to ExecuteJson. When the flag is off, the reader is still opened but both arrays
 * stay empty. A DbException is caught in the public methods. Its message is returned as the error
 * and also wrapped by BuildError into the same envelope with Success false, so success and failure
 * share one shape.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Text;
using System.Text.Json;

namespace Bravaza.CSharpV8.Database.Core;

public static class DatabaseJsonReader
{
    /// <summary>
    /// Returns null on success and the DbException message on failure. timeMs spans fetching the
    /// connection, executing and serializing.
    /// </summary>
    public static string? ExecuteQuery(DatabasePool databasePool, string databaseId, string statement, List<object>? parameters, bool upperCaseColumns,
        out long timeMs, out string result)
    {
        var stopwatch = new Stopwatch();
        string? error = null;
        stopwatch.Start();

        try
        {
            using var connection = databasePool.GetConnection(databaseId);
            result = ExecuteJson(connection.GetOpenConnection(), statement, parameters, query: true, upperCaseColumns);
        }
        catch (DbException e)
        {
            error = e.Message;
            result = BuildError(error);
        }

        stopwatch.Stop();

        timeMs = stopwatch.ElapsedMilliseconds;
        return error;
    }

    /// <summary>
    /// Passes query false. Even a statement that yields rows produces empty Columns and Rows.
    /// upperCaseColumns has no effect, because no names are read.
    /// </summary>
    public static string? ExecuteNonQuery(DatabasePool databasePool, string databaseId, string statement, List<object>? parameters, bool upperCaseColumns,
        out long timeMs, out string result)
    {
        var stopwatch = new Stopwatch();
        string? error = null;
        stopwatch.Start();

        try
        {
            using var connection = databasePool.GetConnection(databaseId);
            result = ExecuteJson(connection.GetOpenConnection(), statement, parameters, query: false, upperCaseColumns);
        }
        catch (DbException e)
        {
            error = e.Message;
            result = BuildError(error);
        }

        stopwatch.Stop();

        timeMs = stopwatch.ElapsedMilliseconds;
        return error;
    }

    private static string ExecuteJson(DbConnection? connection, string statement, List<object>? parameters, bool query, bool upperCaseColumns)
    {
        // Checked before CreateCommand, which would otherwise fail on a null reference.
        if (connection == null)
        {
            throw new DatabaseException("database connection is null");
        }

        using var databaseCommand = connection.CreateCommand();
        DatabaseHelper.BuildStatement(databaseCommand, statement, parameters);

        // ExecuteReader is used for non-queries too. In that case the reader is only disposed and
        // never read.
        using var databaseReader = databaseCommand.ExecuteReader();

        var columns = new List<string>(databaseReader.FieldCount);

        if (query)
        {
            for (var i = 0; i < databaseReader.FieldCount; i++)
            {
                // Upper-casing uses the invariant culture, so "name" becomes "NAME" whatever the
                // thread culture is.
                var column = upperCaseColumns ? databaseReader.GetName(i).ToUpperInvariant() : databaseReader.GetName(i);
                columns.Add(column);
            }
        }

        var buffer = new ArrayBufferWriter<byte>();
        using var writer = new Utf8JsonWriter(buffer);

        writer.WriteStartObject();
        writer.WritePropertyName("Columns");
        writer.WriteStartArray();

        for (var i = 0; i < columns.Count; i++)
        {
            var column = columns[i];
            writer.WriteStringValue(column);
        }

        writer.WriteEndArray();
        writer.WritePropertyName("Rows");
        writer.WriteStartArray();

        if (query)
        {
            // Each row becomes one object keyed by the column names gathered above, in field
            // order.
            while (databaseReader.Read())
            {
                writer.WriteStartObject();

                for (var i = 0; i < columns.Count; i++)
                {
                    var column = columns[i];
                    // The field at index i is written under the name taken from the same index, so
                    // names and values stay aligned.
                    DatabaseHelper.WriteJsonPropertyFormDataReader(databaseReader, writer, i, column);
                }

                writer.WriteEndObject();
            }
        }

        writer.WriteEndArray();
        writer.WriteBoolean("Success", true);
        // On success Message is JSON null, while BuildError always writes a string there.
        writer.WriteString("Message", (string?)null);
        writer.WriteEndObject();
        // Flush must run before WrittenSpan is read, or bytes still held by the writer would be
        // missing from the result.
        writer.Flush();

        return Encoding.UTF8.GetString(buffer.WrittenSpan);
    }

    private static string BuildError(string? message)
    {
        var buffer = new ArrayBufferWriter<byte>();
        using var writer = new Utf8JsonWriter(buffer);

        writer.WriteStartObject();

        writer.WritePropertyName("Columns");
        writer.WriteStartArray();
        writer.WriteEndArray();

        writer.WritePropertyName("Rows");
        writer.WriteStartArray();
        writer.WriteEndArray();

        writer.WriteBoolean("Success", false);
        // A null message is replaced, so an error envelope never carries a null Message.
        writer.WriteString("Message", message ?? "unknown database error");
        writer.WriteEndObject();
        writer.Flush();

        return Encoding.UTF8.GetString(buffer.WrittenSpan);
    }
}
