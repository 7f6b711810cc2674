using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using System.Text.Json;
using Microsoft.Data.Sqlite;
using Microsoft.Data.SqlClient;
using MySqlConnector;
using Npgsql;

namespace Bravaza.CSharpV8.Database.Core
{
    public static partial class DatabaseHelper
    {
        /// <summary>
        /// Writes a JSON property with the value from the reader at the specified column index.
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="writer">The JSON writer.</param>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="propertyName">The name of the JSON property.</param>
        public static void WriteJsonPropertyFormDataReader(DbDataReader reader, Utf8JsonWriter writer, int columnIndex, string propertyName)
        {
            // A database NULL always becomes a JSON null, so none of the typed getters below are
            // ever called on a NULL field.
            if (reader.IsDBNull(columnIndex))
            {
                writer.WriteNull(propertyName);
            }
            else
            {
                // The switch goes by the field type the reader reports, not by the value, so a
                // column whose values vary in type is written by its declared type.
                var readType = GetDatabaseReadType(reader.GetFieldType(columnIndex));
                switch (readType)
                {
                    case DatabaseReadType.String:
                        writer.WriteString(propertyName, reader.GetString(columnIndex));
                        break;

                    case DatabaseReadType.Bool:
                        // Booleans are written as 1 or 0 rather than true or false, which matches
                        // the "Bool" columns that GetSimpleSqlDataType creates as integer columns.
                        writer.WriteNumber(propertyName, reader.GetBoolean(columnIndex) ? 1 : 0);
                        break;

                    case DatabaseReadType.Char:
                        // A char is written as its numeric code, so 'A' becomes 65 and not the
                        // string "A".
                        writer.WriteNumber(propertyName, (int)reader.GetChar(columnIndex));
                        break;

                    case DatabaseReadType.Byte:
                        writer.WriteNumber(propertyName, (int)reader.GetByte(columnIndex));
                        break;

                    case DatabaseReadType.Int16:
                        writer.WriteNumber(propertyName, (int)reader.GetInt16(columnIndex));
                        break;

                    case DatabaseReadType.Int32:
                        writer.WriteNumber(propertyName, reader.GetInt32(columnIndex));
                        break;

                    case DatabaseReadType.Int64:
                        writer.WriteNumber(propertyName, reader.GetInt64(columnIndex));
                        break;

                    case DatabaseReadType.Single:
                        writer.WriteNumber(propertyName, reader.GetFloat(columnIndex));
                        break;

                    case DatabaseReadType.Double:
                        writer.WriteNumber(propertyName, reader.GetDouble(columnIndex));
                        break;

                    case DatabaseReadType.Decimal:
                        writer.WriteNumber(propertyName, reader.GetDecimal(columnIndex));
                        break;

                    case DatabaseReadType.Guid:
                        // The "D" format gives the hyphenated 36-character form, which GetGuid and
                        // GetGuidOrNull parse back with the same format.
                        writer.WriteString(propertyName, reader.GetGuid(columnIndex).ToString("D", CultureInfo.InvariantCulture));
                        break;

                    case DatabaseReadType.DateTime:
                        // The round-trip "o" format keeps the full tick precision and the Kind, so
                        // a UTC value ends in Z and a local value carries its offset.
                        writer.WriteString(propertyName, reader.GetDateTime(columnIndex).ToString("o", CultureInfo.InvariantCulture));
                        break;

                    case DatabaseReadType.DateTimeOffset:
                        // The value is cast from GetValue because DbDataReader has no typed getter
                        // for DateTimeOffset; the cast throws if the provider returns another type
                        // under this field type.
                        writer.WriteString(propertyName, ((DateTimeOffset)reader.GetValue(columnIndex)).ToString("o", CultureInfo.InvariantCulture));
                        break;

                    case DatabaseReadType.TimeSpan:
                        // The constant "c" format gives [-][d.]hh:mm:ss[.fffffff], which
                        // GetTimeSpan parses back with "c".
                        writer.WriteString(propertyName, ((TimeSpan)reader.GetValue(columnIndex)).ToString("c", CultureInfo.InvariantCulture));
                        break;

                    case DatabaseReadType.Bytes:
                        // Binary data is never written; a byte array field always appears as null,
                        // the same as a database NULL.
                        writer.WriteNull(propertyName);
                        break;

                    case DatabaseReadType.Object:
                        // Object fields are written as their invariant-culture text, so the output
                        // does not depend on the current culture.
                        writer.WriteString(propertyName, Convert.ToString(reader.GetValue(columnIndex), CultureInfo.InvariantCulture));
                        break;

                    default:
                        // Types that GetDatabaseReadType does not map become null, so the writer
                        // still gets one value for each property.
                        writer.WriteNull(propertyName);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes a JSON value with the value from the reader at the specified column index.
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="writer">The JSON writer.</param>
        /// <param name="columnIndex">The column index.</param>
        public static void WriteJsonValueFormDataReader(DbDataReader reader, Utf8JsonWriter writer, int columnIndex)
        {
            // Apart from writing a bare value instead of a named property, this method follows the
            // same type mapping as WriteJsonPropertyFormDataReader, and both must be changed
            // together.
            if (reader.IsDBNull(columnIndex))
            {
                writer.WriteNullValue();
            }
            else
            {
                var readType = GetDatabaseReadType(reader.GetFieldType(columnIndex));
                switch (readType)
                {
                    case DatabaseReadType.String:
                        writer.WriteStringValue(reader.GetString(columnIndex));
                        break;

                    case DatabaseReadType.Bool:
                        writer.WriteNumberValue(reader.GetBoolean(columnIndex) ? 1 : 0);
                        break;

                    case DatabaseReadType.Char:
                        writer.WriteNumberValue((int)reader.GetChar(columnIndex));
                        break;

                    case DatabaseReadType.Byte:
                        writer.WriteNumberValue((int)reader.GetByte(columnIndex));
                        break;

                    case DatabaseReadType.Int16:
                        writer.WriteNumberValue((int)reader.GetInt16(columnIndex));
                        break;

                    case DatabaseReadType.Int32:
                        writer.WriteNumberValue(reader.GetInt32(columnIndex));
                        break;

                    case DatabaseReadType.Int64:
                        writer.WriteNumberValue(reader.GetInt64(columnIndex));
                        break;

                    case DatabaseReadType.Single:
                        writer.WriteNumberValue(reader.GetFloat(columnIndex));
                        break;

                    case DatabaseReadType.Double:
                        writer.WriteNumberValue(reader.GetDouble(columnIndex));
                        break;

                    case DatabaseReadType.Decimal:
                        writer.WriteNumberValue(reader.GetDecimal(columnIndex));
                        break;

                    case DatabaseReadType.Guid:
                        writer.WriteStringValue(reader.GetGuid(columnIndex).ToString("D", CultureInfo.InvariantCulture));
                        break;

                    case DatabaseReadType.DateTime:
                        writer.WriteStringValue(reader.GetDateTime(columnIndex).ToString("o", CultureInfo.InvariantCulture));
                        break;

                    case DatabaseReadType.DateTimeOffset:
                        writer.WriteStringValue(((DateTimeOffset)reader.GetValue(columnIndex)).ToString("o", CultureInfo.InvariantCulture));
                        break;

                    case DatabaseReadType.TimeSpan:
                        writer.WriteStringValue(((TimeSpan)reader.GetValue(columnIndex)).ToString("c", CultureInfo.InvariantCulture));
                        break;

                    case DatabaseReadType.Bytes:
                        writer.WriteNullValue();
                        break;

                    case DatabaseReadType.Object:
                        writer.WriteStringValue(Convert.ToString(reader.GetValue(columnIndex), CultureInfo.InvariantCulture));
                        break;

                    default:
                        writer.WriteNullValue();
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the field data type of a database field, this means it  will convert integer types
        /// to the Integer type, and floating point number types to the Double type,
        /// everything else (time etc) is a String.
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="columnIndex">The column index.</param>
        public static string GetFieldDataType(DbDataReader reader, int columnIndex)
        {
            // The result is one of "Bool", "Integer", "Double" or "String", the same names that
            // GetSimpleSqlDataType accepts, so a column read here can be recreated with
            // CreateCreateTableCommand.
            var readType = GetDatabaseReadType(reader.GetFieldType(columnIndex));
            return readType switch
            {
                DatabaseReadType.Bool => "Bool",
                DatabaseReadType.Char or
                DatabaseReadType.Byte or
                DatabaseReadType.Int16 or
                DatabaseReadType.Int32 or
                DatabaseReadType.Int64 => "Integer",
                DatabaseReadType.Single or
                DatabaseReadType.Double or
                DatabaseReadType.Decimal => "Double",
                _ => "String",
            };
        }

        /// <summary>
        /// Gets the columns from the database.
        /// </summary>
        /// <param name="connection">The database connection.</param>
        /// <param name="tableName">The name of the database table if the columns are for a database table.</param>
        /// <param name="baseSql">SQL query to execute, only one of tableName or baseSql should be set.</param>
        /// <param name="baseParams">Parameters for the SQL query.</param>
        public static List<DatabaseColumn> GetColumns(DbConnection connection, string? tableName, string baseSql, List<object>? baseParams)
        {
            // Exactly one of tableName or baseSql is used; when tableName is set, baseSql and
            // baseParams are ignored.
            using var command = connection.CreateCommand();

            if (string.IsNullOrEmpty(tableName))
            {
                // This SQLite path takes the first row with LIMIT 1 instead of WHERE 0 = 1, so the
                // column types come from that row.
                if (command is SqliteCommand)
                {
                    var sql = $"SELECT * FROM ({baseSql}) LIMIT 1";
                    BuildStatement(command, sql, baseParams);
                }
                else
                {
                    // WHERE 0 = 1 returns no rows but still gives the column metadata; the derived
                    // table needs an alias because some engines reject a subquery in FROM without
                    // one.
                    var sql = $"SELECT * FROM ({baseSql}) AS TEMP_TABLE_1 WHERE 0 = 1";
                    BuildStatement(command, sql, baseParams);
                }
            }
            else
            {
                // The table name is quoted for the engine, so it must be passed unquoted; no
                // parameters are used here, so BuildStatement is not called.
                var sql = $"SELECT * FROM {QuoteIdentifier(command, tableName)} WHERE 0 = 1";
                command.CommandText = sql;
            }

            using var reader = command.ExecuteReader();

            var columns = new List<DatabaseColumn>();

            // One DatabaseColumn is added for each result column, in result order; duplicate
            // column names from baseSql are kept as separate entries.
            for (var i = 0; i < reader.FieldCount; ++i)
            {
                var columnName = reader.GetName(i);
                var dataType = DatabaseHelper.GetFieldDataType(reader, i);

                columns.Add(new DatabaseColumn
                {
                    Name = columnName,
                    DataType = dataType
                });
            }

            return columns;
        }

        /// <summary>
        /// Set the CommandText of the database command object and replace {} with the correct quote identifier.
        /// </summary>
        /// <param name="command">The database command.</param>
        /// <param name="sql">The SQL.</param>
        public static void SetCommandTextAndReplaceIdentifierQuotes(this DbCommand command, string sql)
        {
            // Identifiers written with any of the three quote styles are rewritten to this
            // engine's style; for example, "a" becomes [a] for SQL Server and `a` for MySQL or
            // SQLite.
            sql = command switch
            {
                SqlCommand => ReplaceIdentifierQuotes(sql, '[', ']'),
                MySqlCommand or SqliteCommand => ReplaceIdentifierQuotes(sql, '`', '`'),
                _ => ReplaceIdentifierQuotes(sql, '"', '"'),
            };
            command.CommandText = sql;
        }

        /// <summary>
        /// Replaces {identifiers} in an SQL statement using the specified start and end quote characters.
        /// </summary>
        /// <param name="statement">SQL query with {identifiers}.</param>
        /// <param name="start">The character to use as the start quote.</param>
        /// <param name="end">The character to use as the end quote.</param>
        public static string ReplaceIdentifierQuotes(string statement, char start, char end)
        {
            // A null statement also returns an empty string, so the result is never null.
            if (string.IsNullOrEmpty(statement))
            {
                return "";
            }

            var sb = new StringBuilder();

            // The state is 0 outside quotes, 1 inside a single-quoted string, 2 inside "...", 3
            // inside `...`, and 4 inside [...].
            int stringStatus = 0;

            for (int i = 0; i < statement.Length; ++i)
            {
                char c = statement[i];

                switch (stringStatus)
                {
                    case 0:
                        // outside of any quotes so check text quote characters
                        if (c == '\'')
                        {
                            // Text in single-quoted strings is copied unchanged, so quote
                            // characters inside a string literal are never rewritten.
                            stringStatus = 1;
                            sb.Append(c);
                        }
                        else if (c == '"')
                        {
                            stringStatus = 2;
                            // The opening quote is replaced immediately, and the closing quote is
                            // handled when the state is left.
                            sb.Append(start);
                        }
                        else if (c == '`')
                        {
                            stringStatus = 3;
                            sb.Append(start);
                        }
                        else if (c == '[')
                        {
                            stringStatus = 4;
                            sb.Append(start);
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;

                    case 1:
                        // string quoted
                        if (c == '\'')
                        {
                            stringStatus = 0;
                        }
                        sb.Append(c);
                        break;

                    case 2:
                        // identifier quoted with "
                        if (c == end)
                        {
                            sb.Append(end);
                        }

                        if (c == '"')
                        {
                            // A doubled "" inside a "-quoted identifier is an escaped quote, and
                            // both characters are consumed together.
                            if (statement.Length > i + 1 && statement[i + 1] == '"')
                            {
                                // double quote so not an end identifier quote
                                // step to next character and copy the double quote as this is the full replacement value
                                ++i;
                                sb.Append(c);
                            }
                            else
                            {
                                // revert to outside of any quotes
                                stringStatus = 0;
                                // When the target quote is also ", the opening " already written
                                // plus the " from the "" pair make the closing quote, so nothing
                                // more is appended.
                                if (end != '"')
                                {
                                    // output the end quote character if different to the quote character we already output
                                    sb.Append(end);
                                }
                            }
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;

                    case 3:
                        // identifier quoted with `
                        if (c == end)
                        {
                            sb.Append(end);
                        }

                        if (c == '`')
                        {
                            if (statement.Length > i + 1 && statement[i + 1] == '`')
                            {
                                // double quote so not an end identifier quote
                                // step to next character and copy the double quote as this is the full replacement value
                                ++i;
                                sb.Append(c);
                            }
                            else
                            {
                                // revert to outside of any quotes
                                stringStatus = 0;
                                if (end != '`')
                                {
                                    // output the end quote character if different to the quote character we already output
                                    sb.Append(end);
                                }
                            }
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;

                    default:
                        // identifier quoted with []
                        if (c == end)
                        {
                            sb.Append(end);
                        }

                        if (c == ']')
                        {
                            if (statement.Length > i + 1 && statement[i + 1] == ']')
                            {
                                // double quote so not an end identifier quote
                                // step to next character and copy the double quote as this is the full replacement value
                                ++i;
                                sb.Append(c);
                            }
                            else
                            {
                                // revert to outside of any quotes
                                stringStatus = 0;
                                if (end != ']')
                                {
                                    // output the end quote character if different to the quote character we already output
                                    sb.Append(end);
                                }
                            }
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }

            return sb.ToString();
        }

        public static string BuildStatementUnsafe(string? statement, List<object>? parameters)
        {
            if (string.IsNullOrEmpty(statement))
            {
                return "";
            }

            var sb = new StringBuilder();

            var parameterCount = 0;

            int stringStatus = 0;
            bool lastCharacterWasEndQuote = false;

            foreach (char c in statement)
            {
                switch (stringStatus)
                {
                    case 0:
                        // outside of any quotes so check for parameter and text quote characters
                        if (c == '?')
                        {
                            // The spaces around the value stop it from merging with the text on
                            // either side, so "x=?" becomes "x= 5 ".
                            sb.Append(' ');
                            AppendParameterUnsafe(sb, parameters, parameterCount);
                            sb.Append(' ');
                            parameterCount += 1;
                        }
                        else if (c == '\'')
                        {
                            stringStatus = 1;
                            sb.Append(c);
                        }
                        else if (c == '"')
                        {
                            stringStatus = 2;
                            sb.Append(c);
                        }
                        else if (c == '`')
                        {
                            stringStatus = 3;
                            sb.Append(c);
                        }
                        else if (c == '[')
                        {
                            stringStatus = 4;
                            sb.Append(c);
                        }
                        else if (c == ']' && lastCharacterWasEndQuote)
                        {
                            stringStatus = 4;
                            sb.Append(c);
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        // The flag lasts only for the next character, so any other character
                        // between two ] ends the pairing.
                        lastCharacterWasEndQuote = false;
                        break;

                    case 1:
                        // string quoted
                        if (c == '\'')
                        {
                            stringStatus = 0;
                        }
                        sb.Append(c);
                        break;

                    case 2:
                        // identifier quoted with "
                        if (c == '"')
                        {
                            stringStatus = 0;
                        }
                        sb.Append(c);
                        break;

                    case 3:
                        // identifier quoted with `
                        if (c == '`')
                        {
                            stringStatus = 0;
                        }
                        sb.Append(c);
                        break;

                    default:
                        // identifier quoted with []
                        if (c == ']')
                        {
                            stringStatus = 0;
                            lastCharacterWasEndQuote = true;
                        }
                        sb.Append(c);
                        break;
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Builds the SQL statement, this converts parameters to the correct @argN and sets the parameter list
        /// on the given command object.
        /// </summary>
        /// <param name="command">The command object.</param>
        /// <param name="statement">The SQL query with parameters.</param>
        /// <param name="parameters">A list of parameters which should be used in the SQL query.</param>
        public static void BuildStatement(DbCommand command, string? statement, List<object>? parameters)
        {
            // Parameters left over from an earlier statement are removed before any early return,
            // so an empty statement leaves the command with no parameters.
            command.Parameters.Clear();

            if (string.IsNullOrEmpty(statement))
            {
                command.CommandText = "";
                return;
            }

            var sb = new StringBuilder();

            var parameterCount = 0;

            int stringStatus = 0;
            bool lastCharacterWasEndQuote = false;

            foreach (char c in statement)
            {
                switch (stringStatus)
                {
                    case 0:
                        // outside of any quotes so check for parameter and text quote characters
                        if (c == '?')
                        {
                            // Each ? outside quotes becomes @arg0, @arg1 and so on in order; for
                            // example, "a=? AND b='?'" gives "a= @arg0  AND b='?'", because the
                            // second ? is inside a string.
                            sb.AppendFormat(CultureInfo.InvariantCulture, " @arg{0} ", parameterCount);
                            parameterCount += 1;
                        }
                        else if (c == '\'')
                        {
                            stringStatus = 1;
                            sb.Append(c);
                        }
                        else if (c == '"')
                        {
                            stringStatus = 2;
                            sb.Append(c);
                        }
                        else if (c == '`')
                        {
                            stringStatus = 3;
                            sb.Append(c);
                        }
                        else if (c == '[')
                        {
                            stringStatus = 4;
                            sb.Append(c);
                        }
                        else if (c == ']' && lastCharacterWasEndQuote)
                        {
                            stringStatus = 4;
                            sb.Append(c);
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        lastCharacterWasEndQuote = false;
                        break;

                    case 1:
                        // string quoted
                        if (c == '\'')
                        {
                            stringStatus = 0;
                        }
                        sb.Append(c);
                        break;

                    case 2:
                        // identifier quoted with "
                        if (c == '"')
                        {
                            stringStatus = 0;
                        }
                        sb.Append(c);
                        break;

                    case 3:
                        // identifier quoted with `
                        if (c == '`')
                        {
                            stringStatus = 0;
                        }
                        sb.Append(c);
                        break;

                    default:
                        // identifier quoted with []
                        if (c == ']')
                        {
                            stringStatus = 0;
                            lastCharacterWasEndQuote = true;
                        }
                        sb.Append(c);
                        break;
                }
            }

            // The number of parameters added comes from the placeholders counted in the statement,
            // not from the list length, so extra list items are ignored.
            DatabaseHelper.AddParameters(command, parameters, parameterCount);

            command.CommandText = sb.ToString();
        }

        /// <summary>
        /// Adds command parameters to the command object for the specified length.
        /// If the parameter doesn't exist in the list it will be set as DBNull.
        /// </summary>
        /// <param name="command">The command object.</param>
        /// <param name="parameters">A list of parameters to use in the command object.</param>
        /// <param name="length">The number of parameters to add.</param>
        public static void AddParameters(
            DbCommand command,
            List<object>? parameters,
            int length)
        {
            // With a null list no parameters are added at all, even when the statement has
            // placeholders, while a shorter list gets DBNull for the missing positions.
            if (null == parameters)
            {
                return;
            }
            for (var i = 0; i < length; ++i)
            {
                var param = command.CreateParameter();
                if (i < parameters.Count)
                {
                    var arg = parameters[i];
                    switch (arg)
                    {
                        case string str:
                            param.DbType = DbType.String;
                            param.ParameterName = "@arg" + i;
                            param.Value = str;
                            break;

                        case bool boo:
                            param.DbType = DbType.Boolean;
                            param.ParameterName = "@arg" + i;
                            param.Value = boo;
                            break;

                        case char cha:
                            // A char is sent as its numeric code in a 16-bit integer; codes above
                            // 32767 wrap to negative values in the cast to short.
                            param.DbType = DbType.Int16;
                            param.ParameterName = "@arg" + i;
                            param.Value = (short)cha;
                            break;

                        case byte byt:
                            param.DbType = DbType.Byte;
                            param.ParameterName = "@arg" + i;
                            param.Value = byt;
                            break;

                        case short sht:
                            param.DbType = DbType.Int16;
                            param.ParameterName = "@arg" + i;
                            param.Value = sht;
                            break;

                        case int num:
                            param.DbType = DbType.Int32;
                            param.ParameterName = "@arg" + i;
                            param.Value = num;
                            break;

                        case long lon:
                            param.DbType = DbType.Int64;
                            param.ParameterName = "@arg" + i;
                            param.Value = lon;
                            break;

                        case float flt:
                            param.DbType = DbType.Single;
                            param.ParameterName = "@arg" + i;
                            param.Value = flt;
                            break;

                        case double dbl:
                            param.DbType = DbType.Double;
                            param.ParameterName = "@arg" + i;
                            param.Value = dbl;
                            break;

                        case decimal dec:
                            param.DbType = DbType.Decimal;
                            param.ParameterName = "@arg" + i;
                            param.Value = dec;
                            break;

                        case Guid gui:
                            param.DbType = DbType.Guid;
                            param.ParameterName = "@arg" + i;
                            param.Value = gui;
                            break;

                        case DateTime dat:
                            param.DbType = DbType.DateTime;
                            param.ParameterName = "@arg" + i;
                            param.Value = dat;
                            break;

                        case DateTimeOffset ofs:
                            param.DbType = DbType.DateTimeOffset;
                            param.ParameterName = "@arg" + i;
                            param.Value = ofs;
                            break;

                        case TimeSpan spa:
                            param.DbType = DbType.Time;
                            param.ParameterName = "@arg" + i;
                            param.Value = spa;
                            break;

                        case byte[] byd:
                            param.DbType = DbType.Binary;
                            param.ParameterName = "@arg" + i;
                            param.Value = byd;
                            break;

                        default:
                            // unsupported type, set it as a null string
                            param.DbType = DbType.String;
                            param.ParameterName = "@arg" + i;
                            param.Value = DBNull.Value;
                            break;
                    }
                }
                else
                {
                    param.DbType = DbType.String;
                    param.ParameterName = "@arg" + i;
                    param.Value = DBNull.Value;
                }
                command.Parameters.Add(param);
            }
        }

        /// <summary>
        /// Formats a parameter with the given index from the parameters list, and append it to the sql
        /// given is the parameter value converted to a string; eg if the value is a string it will be
        /// surrounded by quote characters. THIS IS NOT GUARANTEED TO BE PROPERLY SANITIZED FOR EVERY
        /// DATABASE AVAILABLE, SO SHOULD ONLY BE USED WHEN THE VALUE IS FROM A KNOWN SAFE SOURCE,
        /// NOT DIRECT USER INPUT!
        /// </summary>
        /// <param name="sql">The sql output variable.</param>
        /// <param name="parameters">The parameter list.</param>
        /// <param name="index">The index.</param>
        public static void AppendParameterUnsafe(StringBuilder sql, List<object>? parameters, int index)
        {
            // A missing list or an index past the end of the list is written as SQL NULL, the same
            // as an unsupported value.
            if (null == parameters || parameters.Count <= index)
            {
                sql.Append("NULL");
                return;
            }
            var param = parameters[index];
            switch (param)
            {
                case string str:
                    DatabaseHelper.AppendString(sql, str);
                    break;

                case bool boo:
                    // Booleans are written as 1 or 0, matching the integer columns used for
                    // "Bool".
                    sql.AppendFormat(CultureInfo.InvariantCulture, "{0}", boo ? 1 : 0);
                    break;

                case char cha:
                    sql.AppendFormat(CultureInfo.InvariantCulture, "{0}", (int)cha);
                    break;

                case byte byt:
                    sql.AppendFormat(CultureInfo.InvariantCulture, "{0}", byt);
                    break;

                case short sht:
                    sql.AppendFormat(CultureInfo.InvariantCulture, "{0}", sht);
                    break;

                case int num:
                    sql.AppendFormat(CultureInfo.InvariantCulture, "{0}", num);
                    break;

                case long lon:
                    sql.AppendFormat(CultureInfo.InvariantCulture, "{0}", lon);
                    break;

                case float flt:
                    // The invariant culture makes the decimal point always ".", whatever the
                    // current culture is.
                    sql.AppendFormat(CultureInfo.InvariantCulture, "{0}", flt);
                    break;

                case double dbl:
                    sql.AppendFormat(CultureInfo.InvariantCulture, "{0}", dbl);
                    break;

                case decimal dec:
                    sql.AppendFormat(CultureInfo.InvariantCulture, "{0}", dec);
                    break;

                case Guid gui:
                    sql.AppendFormat(CultureInfo.InvariantCulture, "'{0:D}'", gui);
                    break;

                case DateTime dat:
                    // Dates are written inside single quotes.
                    sql.AppendFormat(CultureInfo.InvariantCulture, "'{0:o}'", dat);
                    break;

                case DateTimeOffset ofs:
                    sql.AppendFormat(CultureInfo.InvariantCulture, "'{0:o}'", ofs);
                    break;

                case TimeSpan spa:
                    sql.AppendFormat(CultureInfo.InvariantCulture, "'{0:c}'", spa);
                    break;

                case byte[] _:
                    sql.Append("NULL");
                    break;

                default:
                    sql.Append("NULL");
                    break;
            }
        }

        /// <summary>
        /// Single quotes are doubled inside the literal; for example, O'Neil becomes 'O''Neil'. A
        /// null text and an empty text both give ''.
        /// </summary>
        private static void AppendString(StringBuilder sql, string? text)
        {
            if (string.IsNullOrEmpty(text))
            {
                sql.Append("''");
            }
            else
            {
                sql.Append('\'');
                foreach (char c in text)
                {
                    if (c == '\'')
                    {
                        sql.Append('\'');
                    }
                    sql.Append(c);
                }
                sql.Append('\'');
            }
        }

        /// <summary>
        /// Returns the identifier quoted, for example a table or column name.
        /// </summary>
        /// <param name="command">The command object.</param>
        /// <param name="unquotedIdentifier">The identifier to quote, for example a table name or column name.</param>
        public static string QuoteIdentifier(DbCommand command, string? unquotedIdentifier)
        {
            // The three branches must match the quote choice in
            // SetCommandTextAndReplaceIdentifierQuotes, because text built by the two methods may
            // be used together.
            if (command is SqlCommand)
            {
                // SQL Server
                if (string.IsNullOrEmpty(unquotedIdentifier))
                {
                    // An empty or null name gives an empty quoted identifier rather than throwing.
                    return "[]";
                }

                var sb = new StringBuilder();
                sb.Append('[');
                foreach (char c in unquotedIdentifier)
                {
                    if (c == ']')
                    {
                        // ]] (duplicate ] = escaped ]) if ] is used in the identifier
                        sb.Append(']');
                    }
                    sb.Append(c);
                }
                sb.Append(']');

                return sb.ToString();
            }

            if (command is MySqlCommand || command is SqliteCommand)
            {
                // MySQL, SQLite
                if (string.IsNullOrEmpty(unquotedIdentifier))
                {
                    return "``";
                }

                var sb = new StringBuilder();
                sb.Append('`');
                foreach (char c in unquotedIdentifier)
                {
                    if (c == '`')
                    {
                        // `` (duplicate ` = escaped `) if ` is used in the identifier
                        sb.Append('`');
                    }
                    sb.Append(c);
                }
                sb.Append('`');

                return sb.ToString();
            }
            else
            {
                // PostgreSQL or other
                if (string.IsNullOrEmpty(unquotedIdentifier))
                {
                    return "\"\"";
                }

                var sb = new StringBuilder();
                sb.Append('\"');
                foreach (char c in unquotedIdentifier)
                {
                    if (c == '"')
                    {
                        // "" (duplicate " = escaped ") if " is used in the identifier
                        sb.Append('"');
                    }
                    sb.Append(c);
                }
                sb.Append('\"');

                return sb.ToString();
            }
        }

        /// <summary>
        /// Returns if a table exists in the current database.
        /// </summary>
        /// <param name="connection">An open database connection.</param>
        /// <param name="tableName">The name of the table to check the existence of, should not be quoted.</param>
        public static bool TableExists(
            DbConnection connection,
            string tableName)
        {
            using var command = connection.CreateCommand();

            // SQLite compares names without regard to case, and the query includes views as well
            // as tables.
            if (connection is SqliteConnection)
            {
                command.CommandText = """

                SELECT
                    name
                FROM
                    sqlite_master
                WHERE
                    type IN ('table', 'view') AND
                    lower(name) = lower(@table)

            """;

                var param = command.CreateParameter();
                param.ParameterName = "@table";
                param.Value = tableName;
                command.Parameters.Add(param);

                try
                {
                    // A null result or a non-string scalar both count as not found.
                    return !string.IsNullOrEmpty(command.ExecuteScalar() as string);
                }
                catch (Exception ex) when (ex is DbException)
                {
                }
            }
            else if (connection is NpgsqlConnection)
            {
                // to_regclass returns NULL instead of raising an error when the name is unknown,
                // and it resolves the name using the search path and PostgreSQL's own rules for
                // case and quotes.
                command.CommandText = """
                SELECT to_regclass(@table)::text
            """;

                var param = command.CreateParameter();
                param.ParameterName = "@table";
                param.Value = tableName;
                command.Parameters.Add(param);

                try
                {
                    return !string.IsNullOrEmpty(command.ExecuteScalar() as string);
                }
                catch (Exception ex) when (ex is DbException)
                {
                }
            }
            else if (connection is SqlConnection)
            {
                // SQL Server looks only in the caller's default schema, using name = @table with
                // the database collation, with U for tables and V for views.
                command.CommandText = """

                SELECT
                    name
                FROM
                    sys.objects
                WHERE
                    type IN ('U', 'V') AND
                    schema_id = schema_id() AND
                    name = @table

            """;

                var param = command.CreateParameter();
                param.ParameterName = "@table";
                param.Value = tableName;
                command.Parameters.Add(param);

                try
                {
                    return !string.IsNullOrEmpty(command.ExecuteScalar() as string);
                }
                catch (Exception ex) when (ex is DbException)
                {
                }
            }
            else if (connection is MySqlConnection)
            {
                // MySQL looks only in the current database, and the query matches table names
                // without regard to case.
                command.CommandText = """

                SELECT
                    table_name
                FROM
                    information_schema.tables
                WHERE
                    table_schema = database() AND
                    lower(table_name) = lower(@table)

            """;

                var param = command.CreateParameter();
                param.ParameterName = "@table";
                param.Value = tableName;
                command.Parameters.Add(param);

                try
                {
                    return !string.IsNullOrEmpty(command.ExecuteScalar() as string);
                }
                catch (Exception ex) when (ex is DbException)
                {
                }
            }

            // Unknown connection types and DbExceptions swallowed above both give false.
            return false;
        }

        /// <summary>
        /// Returns if a column exists in the table in the current database.
        /// </summary>
        /// <param name="connection">An open database connection.</param>
        /// <param name="tableName">The name of the table to check the existence of, should not be quoted.</param>
        /// <param name="columnName">The name of the column to check the existence of, should not be quoted.</param>
        public static bool ColumnExists(
            DbConnection connection,
            string tableName,
            string columnName)
        {
            using var command = connection.CreateCommand();

            if (connection is SqliteConnection)
            {
                command.CommandText = """

                SELECT
                    name
                FROM
                    pragma_table_info(@table)
                WHERE
                    lower(name) = lower(@column)

            """;

                var paramTable = command.CreateParameter();
                paramTable.ParameterName = "@table";
                paramTable.Value = tableName;
                var paramColumn = command.CreateParameter();
                paramColumn.ParameterName = "@column";
                paramColumn.Value = columnName;

                command.Parameters.Add(paramTable);
                command.Parameters.Add(paramColumn);

                try
                {
                    return !string.IsNullOrEmpty(command.ExecuteScalar() as string);
                }
                catch (Exception ex) when (ex is DbException)
                {
                }
            }
            else if (connection is NpgsqlConnection)
            {
                // The check skips columns that have been dropped, and a NULL regclass from an
                // unknown table matches no rows.
                command.CommandText = """

                SELECT
                    attname
                FROM
                    pg_attribute
                WHERE
                    attrelid = to_regclass(@table)
                    AND lower(attname) = lower(@column)
                    AND NOT attisdropped

            """;

                var paramTable = command.CreateParameter();
                paramTable.ParameterName = "@table";
                paramTable.Value = tableName;
                var paramColumn = command.CreateParameter();
                paramColumn.ParameterName = "@column";
                paramColumn.Value = columnName;

                command.Parameters.Add(paramTable);
                command.Parameters.Add(paramColumn);

                try
                {
                    return !string.IsNullOrEmpty(command.ExecuteScalar() as string);
                }
                catch (Exception ex) when (ex is DbException)
                {
                }
            }
            else if (connection is SqlConnection)
            {
                command.CommandText = """

                SELECT
                    name
                FROM
                    sys.columns
                WHERE
                    object_id = object_id(@table) AND
                    name = @column

            """;

                var paramTable = command.CreateParameter();
                paramTable.ParameterName = "@table";
                paramTable.Value = tableName;
                var paramColumn = command.CreateParameter();
                paramColumn.ParameterName = "@column";
                paramColumn.Value = columnName;

                command.Parameters.Add(paramTable);
                command.Parameters.Add(paramColumn);

                try
                {
                    return !string.IsNullOrEmpty(command.ExecuteScalar() as string);
                }
                catch (Exception ex) when (ex is DbException)
                {
                }
            }
            else if (connection is MySqlConnection)
            {
                command.CommandText = """

                SELECT
                    column_name
                FROM
                    information_schema.columns
                WHERE
                    table_schema = database()
                    AND lower(table_name) = lower(@table)
                    AND lower(column_name) = lower(@column)

            """;

                var paramTable = command.CreateParameter();
                paramTable.ParameterName = "@table";
                paramTable.Value = tableName;
                var paramColumn = command.CreateParameter();
                paramColumn.ParameterName = "@column";
                paramColumn.Value = columnName;

                command.Parameters.Add(paramTable);
                command.Parameters.Add(paramColumn);

                try
                {
                    return !string.IsNullOrEmpty(command.ExecuteScalar() as string);
                }
                catch (Exception ex) when (ex is DbException)
                {
                }
            }

            return false;
        }

        /// <summary>
        /// This matches only on the short type name, so types from different namespaces with the
        /// same name map the same way; it returns the same four names that GetSimpleSqlDataType
        /// accepts.
        /// </summary>
        public static string GetSimpleDataType(Type type)
        {
            return type.Name switch
            {
                "Boolean" => "Bool",
                "SByte" or "Int16" or "Int32" or "IntPtr" or "Int64" or "Int128" or
                "Byte" or "UInt16" or "UInt32" or "UIntPtr" or "UInt64" or "UInt128" => "Integer",
                "Half" or "Single" or "Double" or "Decimal" => "Double",
                _ => "String",
            };
        }

        /// <summary>
        /// Returns the provided simple data type converted into an SQL data type,
        /// this should be a data type of Bool, Integer, Double or String, and will
        /// be converted to the best matching SQL data type for the database determined by the given connection.
        /// </summary>
        /// <param name="connection">An open database connection.</param>
        /// <param name="type">"Bool", "Integer", "Double" or "String"</param>
        public static string GetSimpleSqlDataType(DbConnection connection, string type)
        {
            // Any type text other than "Bool", "Integer" or "Double" maps to the engine's text
            // type, and "Bool" is stored as an integer on every engine.
            return connection switch
            {
                SqliteConnection => type switch
                {
                    "Bool" => "INTEGER",
                    "Integer" => "INTEGER",
                    "Double" => "REAL",
                    _ => "TEXT"
                },
                SqlConnection => type switch
                {
                    "Bool" => "int",
                    "Integer" => "int",
                    "Double" => "float",
                    _ => "nvarchar(max)"
                },
                NpgsqlConnection => type switch
                {
                    "Bool" => "integer",
                    "Integer" => "integer",
                    "Double" => "double precision",
                    _ => "text"
                },
                MySqlConnection => type switch
                {
                    "Bool" => "INT",
                    "Integer" => "INT",
                    "Double" => "DOUBLE",
                    _ => "LONGTEXT"
                },
                _ => throw new DatabaseException($"database connection type not supported: {connection.GetType()}"),
            };
        }

        /// <summary>
        /// Returns a list of table and view names in a database schema.
        /// </summary>
        /// <param name="connection">An open database connection.</param>
        /// <param name="schema">An optional schema name, if not provided then the current schema is used.
        /// If not provided and the current schema can't be determined then all database tables and views are returned.</param>
        public static List<string> GetTables(
            DbConnection connection,
            string? schema)
        {
            var list = new List<string>();

            using (var command = connection.CreateCommand())
            {
                if (connection is SqliteConnection)
                {
                    // Internal sqlite_ tables are left out of the list, and the names are sorted.
                    command.CommandText = """

                SELECT
                    name
                FROM
                    sqlite_schema
                WHERE
                    type IN ('table', 'view') AND
                    name NOT LIKE 'sqlite_%'
                ORDER BY
                    name

            """;
                }
                else
                {
                    // SQL Server, MySQL or PostgreSQL
                    if (string.IsNullOrEmpty(schema))
                    {
                        command.CommandText = connection switch
                        {
                            SqlConnection => "SELECT SCHEMA_NAME()",
                            MySqlConnection => "SELECT DATABASE()",
                            NpgsqlConnection => "SELECT current_schema()",
                            _ => ""
                        };
                        if (!string.IsNullOrEmpty(command.CommandText))
                        {
                            schema = command.ExecuteScalar() as string;
                        }
                    }
                    foreach (DataRow row in connection.GetSchema("Tables").Rows)
                    {
                        var tableName = row["TABLE_NAME"] as string;
                        var tableSchema = row["TABLE_SCHEMA"] as string;
                        if (!string.IsNullOrEmpty(tableName))
                        {
                            if (string.IsNullOrEmpty(schema) || string.IsNullOrEmpty(tableSchema) || tableSchema == schema)
                            {
                                list.Add(tableName);
                            }
                        }
                    }
                    return list;
                }

                using var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    var tableName = reader.GetString(0);
                    list.Add(tableName);
                }
            }

            return list;
        }

        /// <summary>
        /// Creates a DROP and CREATE table command object with the given list of column names and data types
        /// as provided by DatabaseHelper.GetSimpleDataType.
        /// </summary>
        /// <param name="connection">An open database connection.</param>
        /// <param name="schema">An optional schema name.</param>
        /// <param name="tableName">The name of the table to create.</param>
        /// <param name="columns">A list of column names and type strings, type strings are provided by DatabaseHelper.GetSimpleDataType.</param>
        public static DbCommand CreateCreateTableCommand(DbConnection connection, string? schema, string tableName, List<(string name, string type)> columns)
        {
            var command = connection.CreateCommand();

            var sb = new StringBuilder();
            // The existing table is dropped first, so any data already in it is lost when this
            // command runs.
            sb.Append("DROP TABLE IF EXISTS ");
            if (!string.IsNullOrEmpty(schema))
            {
                sb.Append(DatabaseHelper.QuoteIdentifier(command, schema));
                sb.Append('.');
            }
            sb.Append(DatabaseHelper.QuoteIdentifier(command, tableName));
            sb.Append(';');
            sb.AppendLine();
            sb.Append("CREATE TABLE ");
            if (!string.IsNullOrEmpty(schema))
            {
                sb.Append(DatabaseHelper.QuoteIdentifier(command, schema));
                sb.Append('.');
            }
            sb.Append(DatabaseHelper.QuoteIdentifier(command, tableName));
            sb.Append(" (");

            // Each column type must be one of the names from GetSimpleDataType or
            // GetFieldDataType; any other text falls back to the text type.
            for (var i = 0; i < columns.Count; ++i)
            {
                if (i > 0)
                {
                    sb.Append(", ");
                }
                var column = columns[i];
                sb.Append(DatabaseHelper.QuoteIdentifier(command, column.name));
                sb.Append(' ');
                sb.Append(GetSimpleSqlDataType(connection, column.type));
            }

            sb.Append(");");

            var createTable = sb.ToString();

            command.CommandText = createTable;

            return command;
        }

        /// <summary>
        /// Creates a delete (all records in table) command object for quickly clearing the data in the table.
        /// </summary>
        /// <param name="connection">An open database connection.</param>
        /// <param name="schema">An optional schema name.</param>
        /// <param name="tableName">The name of the table.</param>
        public static DbCommand CreateDeleteCommand(DbConnection connection, string? schema, string tableName)
        {
            var command = connection.CreateCommand();

            if (string.IsNullOrEmpty(schema))
            {
                // This deletes every row without a WHERE clause.
                command.CommandText = $"DELETE FROM {DatabaseHelper.QuoteIdentifier(command, tableName)}";
            }
            else
            {
                command.CommandText = $"DELETE FROM {DatabaseHelper.QuoteIdentifier(command, schema)}.{DatabaseHelper.QuoteIdentifier(command, tableName)}";
            }

            return command;
        }

        /// <summary>
        /// Creates a select (all records in table) command object.
        /// </summary>
        /// <param name="connection">An open database connection.</param>
        /// <param name="schema">An optional schema name.</param>
        /// <param name="tableName">The name of the table.</param>
        public static DbCommand CreateSelectCommand(DbConnection connection, string? schema, string tableName)
        {
            var command = connection.CreateCommand();

            if (string.IsNullOrEmpty(schema))
            {
                command.CommandText = $"""

                SELECT
                    *
                FROM
                    {DatabaseHelper.QuoteIdentifier(command, tableName)}

            """;
            }
            else
            {
                command.CommandText = $"""

                SELECT
                    *
                FROM
                    {DatabaseHelper.QuoteIdentifier(command, schema)}.{DatabaseHelper.QuoteIdentifier(command, tableName)}

            """;
            }

            return command;
        }

        /// <summary>
        /// Creates an insert record command object with the given list of column names.
        /// </summary>
        /// <param name="connection">An open database connection.</param>
        /// <param name="schema">An optional schema name.</param>
        /// <param name="tableName">The name of the table to create.</param>
        /// <param name="columns">A list of column names.</param>
        public static DbCommand CreateInsertCommand(DbConnection connection, string? schema, string tableName, List<(string name, string type)> columns)
        {
            var sb = new StringBuilder();

            var command = connection.CreateCommand();

            sb.Append("INSERT INTO ");
            if (!string.IsNullOrEmpty(schema))
            {
                sb.Append(DatabaseHelper.QuoteIdentifier(command, schema));
                sb.Append('.');
            }
            sb.Append(DatabaseHelper.QuoteIdentifier(command, tableName));
            sb.Append('(');
            for (var i = 0; i < columns.Count; ++i)
            {
                if (i > 0)
                {
                    sb.Append(", ");
                }
                var column = columns[i].name;
                sb.Append(DatabaseHelper.QuoteIdentifier(command, column));
            }
            sb.Append(") VALUES(");
            for (var i = 0; i < columns.Count; ++i)
            {
                if (i > 0)
                {
                    sb.Append(", ");
                }
                // The values use their own @value0..N names, separate from the @argN names of
                // BuildStatement, and they are matched to the columns by position.
                sb.Append("@value");
                sb.Append(i);
            }
            sb.Append(')');

            var insertRecord = sb.ToString();

            command.CommandText = insertRecord;

            for (var i = 0; i < columns.Count; ++i)
            {
                // The parameters are created with no value or type, so the caller must set each
                // Value before executing the command.
                var param = command.CreateParameter();
                param.ParameterName = $"@value{i}";
                command.Parameters.Add(param);
            }

            return command;
        }
    }
}
