/*
 * Runs a table statement and renders it, together with the table's configuration options, as one
 * JSON document for a table view. The public ExecuteTableQuery times the call, borrows a pooled
 * connection and turns a DbException into the error message plus BuildError's document. The
 * private overload first writes the options' metadata. It then fills missing column data types
 * from the reader and serializes the columns. Finally it streams each reader row as a list of
 * cells. Column configuration drives field positions: a column uses one reader field, or two when
 * it has an image column, and the next field holds the total row count.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using Bravaza.CSharpV8.Database.Core.Table;

namespace Bravaza.CSharpV8.Database.Core;

public static class DatabaseJsonTableReader
{
    /// <summary>
    /// Drops null members, so serialized filters, orderings, columns and cache keys leave out unset
    /// properties.
    /// </summary>
    private static readonly JsonSerializerOptions _jsonNullSerializerOptions = new()
    {
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
    };

    /// <summary>
    /// Returns null on success or the DbException message. result holds the table JSON or
    /// BuildError's document, and timeMs holds the elapsed milliseconds.
    /// </summary>
    public static string? ExecuteTableQuery(DatabasePool databasePool, string databaseId, string statement, List<object>? parameters, string tableName,
        ConfigurationTableOptions tableOptions, Func<ConfigurationTableColumn, string, string>? translator, out long timeMs, out string result)
    {
        var stopwatch = new Stopwatch();
        string? error = null;
        stopwatch.Start();

        try
        {
            using var connection = databasePool.GetConnection(databaseId);
            result = ExecuteTableQuery(connection.GetOpenConnection(), statement, parameters, tableOptions, translator);
        }
        catch (DbException e)
        {
            error = e.Message;
            result = BuildError();
        }

        stopwatch.Stop();

        timeMs = stopwatch.ElapsedMilliseconds;
        return error;
    }

    private static string ExecuteTableQuery(DbConnection? connection, string statement, List<object>? parameters, ConfigurationTableOptions? tableOptions,
        Func<ConfigurationTableColumn, string, string>? translator)
    {
        if (connection == null)
        {
            throw new DatabaseException("database connection is null");
        }

        if (tableOptions == null)
        {
            // Returns the literal JSON null before any command runs.
            return "null";
        }

        using var databaseCommand = connection.CreateCommand();
        DatabaseHelper.BuildStatement(databaseCommand, statement, parameters);

        // The reader is opened before the header is written, because missing column data types are
        // read from its field metadata.
        using var databaseReader = databaseCommand.ExecuteReader();

        var buffer = new ArrayBufferWriter<byte>();
        using var writer = new Utf8JsonWriter(buffer);

        writer.WriteStartObject();

        writer.WriteString("Id", tableOptions.Id);
        writer.WriteString("AttributeId", tableOptions.AttributeId);

        if (tableOptions.Filters != null)
        {
            writer.WritePropertyName("Filters");
            // WriteRawValue embeds the separately serialized JSON as this property's value,
            // without re-escaping it.
            writer.WriteRawValue(JsonSerializer.Serialize(tableOptions.Filters, _jsonNullSerializerOptions));
        }

        if (tableOptions.Orderings != null)
        {
            writer.WritePropertyName("Orderings");
            writer.WriteRawValue(JsonSerializer.Serialize(tableOptions.Orderings, _jsonNullSerializerOptions));
        }

        if (tableOptions.Name != null)
        {
            writer.WriteString("Name", tableOptions.Name);
        }

        if (tableOptions.Description != null)
        {
            writer.WriteString("Description", tableOptions.Description);
        }

        // A column without a configured DataType takes it from the reader field at the same
        // position. This uses the same image-shifted index as the rows below.
        var fieldIndex = 0;
        // Example with columns A, B (with image) and C: fieldIndex takes the values 0, 1 and 3,
        // then ends at 4. The loop writes into the caller's column objects, so inferred DataType
        // values stay on tableOptions after the call.
        for (var i = 0; i < tableOptions.Columns.Count; i++)
        {
            var column = tableOptions.Columns[i];

            if (string.IsNullOrEmpty(column.DataType))
            {
                column.DataType = DatabaseHelper.GetFieldDataType(databaseReader, fieldIndex);
            }

            fieldIndex += string.IsNullOrEmpty(column.ImageColumnId) ? 1 : 2;
        }

        writer.WritePropertyName("Columns");

        // This is serialized after the data-type fill, so the written columns include the inferred
        // types.
        var columns = JsonSerializer.Serialize(tableOptions.Columns, _jsonNullSerializerOptions);

        writer.WriteRawValue(columns);
        writer.WritePropertyName("Rows");
        writer.WriteStartArray();

        // A second writer builds a small object per row from the IsRowId columns. It is reused for
        // every row.
        var rowBuffer = new ArrayBufferWriter<byte>();
        using var rowWriter = new Utf8JsonWriter(rowBuffer);

        var totalRowCount = 0;
        var first = true;
        var rowCount = 0;
        // This is decided once, so each row uses the same id scheme.
        var hasRowId = tableOptions.Columns.Any(x => x.IsRowId);

        while (databaseReader.Read())
        {
            if (first)
            {
                // The total row count is read from the field right after the columns' fields, image
                // fields included. The statement must return it there on every row, and
                // only the first row is read. With no rows it stays 0.
                totalRowCount = databaseReader.GetInt32(fieldIndex);
                first = false;
            }

            writer.WriteStartObject();
            writer.WriteBoolean("IsSelectable", true);
            writer.WritePropertyName("Cells");
            writer.WriteStartArray();

            // Both resets are needed. ResetWrittenCount drops the previous row's bytes, and Reset
            // clears the writer's state so a new root object can begin.
            rowBuffer.ResetWrittenCount();
            rowWriter.Reset();
            rowWriter.WriteStartObject();

            var columnIndex = 0;

            for (var i = 0; i < tableOptions.Columns.Count; i++)
            {
                var column = tableOptions.Columns[i];

                writer.WriteStartObject();
                // RawValue is always the field as read. Value below is either the same field or
                // its translation.
                DatabaseHelper.WriteJsonPropertyFormDataReader(databaseReader, writer, columnIndex, "RawValue");

                if (translator != null && column.IsLanguageDependent)
                {
                    // The translator gets the column and the field as a string (or null), and its
                    // return value is written as Value.
                    writer.WriteString("Value", translator(column, DatabaseHelper.GetStringOrNull(databaseReader, columnIndex)));
                }
                else
                {
                    DatabaseHelper.WriteJsonPropertyFormDataReader(databaseReader, writer, columnIndex, "Value");
                }

                if (!string.IsNullOrEmpty(column.ImageColumnId))
                {
                    // The image id comes from the field right after the value field, matching the
                    // two-field step below.
                    var imageColumnId = DatabaseHelper.GetStringOrNull(databaseReader, columnIndex + 1);
                    writer.WriteString("Image", imageColumnId);
                }

                if (column.IsRowId)
                {
                    rowWriter.WritePropertyName(column.Id);
                    DatabaseHelper.WriteJsonValueFormDataReader(databaseReader, rowWriter, columnIndex);
                }

                writer.WriteEndObject();

                // The same stepping is used in the DataType loop, so for A, B (image) and C the
                // value fields are 0, 1 and 3.
                if (string.IsNullOrEmpty(column.ImageColumnId))
                {
                    columnIndex++;
                }
                else
                {
                    columnIndex += 2;
                }
            }

            rowWriter.WriteEndObject();
            rowWriter.Flush();

            writer.WriteEndArray();

            if (hasRowId)
            {
                // This overload writes the UTF-8 bytes of the row-id object as a JSON string. A
                // row-id column Key with value 7 gives Id "{\"Key\":7}".
                writer.WriteString("Id", rowBuffer.WrittenSpan);
            }
            else
            {
                // Without row-id columns the id is the zero-based row position as text: "0", "1",
                // and so on.
                writer.WriteString("Id", rowCount.ToString(CultureInfo.InvariantCulture));
            }

            writer.WriteEndObject();

            rowCount++;
        }

        writer.WriteEndArray();
        // Stays 0 when the reader returns no rows, since the count is only read on the first row.
        writer.WriteNumber("TotalRowCount", totalRowCount);
        // RowOffset and RowCount are echoed from the options, not derived from the reader.
        if (tableOptions.RowOffset != null)
        {
            writer.WriteNumber("RowOffset", tableOptions.RowOffset.Value);
        }

        if (tableOptions.RowCount != null)
        {
            writer.WriteNumber("RowCount", tableOptions.RowCount.Value);
        }

        writer.WriteBoolean("AllowSelect", tableOptions.AllowSelect);
        writer.WriteBoolean("AllowMultiSelect", tableOptions.AllowMultiSelect);
        writer.WriteEndObject();
        writer.Flush();

        return Encoding.UTF8.GetString(buffer.WrittenSpan);
    }

    /// <summary>
    /// Writes empty Columns, Rows, Filters and Orderings arrays and empty Id and AttributeId. It
    /// has no TotalRowCount or Allow flags, and the error message is not included.
    /// </summary>
    private static string BuildError()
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

        writer.WritePropertyName("Filters");
        writer.WriteStartArray();
        writer.WriteEndArray();

        writer.WritePropertyName("Orderings");
        writer.WriteStartArray();
        writer.WriteEndArray();

        writer.WriteString("Id", "");
        writer.WriteString("AttributeId", "");

        writer.WriteEndObject();
        writer.Flush();

        return Encoding.UTF8.GetString(buffer.WrittenSpan);
    }
}
