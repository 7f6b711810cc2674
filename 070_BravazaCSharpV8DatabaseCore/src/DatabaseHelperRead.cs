/*
 * Reads one field of the current row of a DbDataReader as a chosen .NET type, converting from
 * whatever type the provider reports instead of failing on a type mismatch. Every getter first
 * guards the index and DBNull. It then classifies the reported field type through
 * GetDatabaseReadType, the same classifier the JSON writers and GetFieldDataType use, and switches
 * on that result to call the matching typed reader getter and convert its value. The NotNull group
 * maps NULL, a bad index, unparsable text and incompatible kinds to zero, empty text, false, NUL
 * or default, while the Nullable group returns null in those places. Float and double values
 * headed for decimal pass through FloatToDecimal and DoubleToDecimal, which clamp to the decimal
 * range. No state is kept between calls; each call reads only the row the reader is positioned on,
 * so Read must already have returned true.
 */
using System;
using System.Data.Common;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Bravaza.CSharpV8.Database.Core
{
    public static partial class DatabaseHelper
    {
        /// <summary>
        /// Returns the read type of the given data type, with any type like a String returning String,
        /// and Unsupported otherwise.
        /// </summary>
        /// <param name="type">The data type.</param>
        /// <returns>DatabaseReadType.Object if the field is a complex object which should be serialized into JSON, or other types otherwise.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static DatabaseReadType GetDatabaseReadType(Type? type)
        {
            // Matches on Type.Name, the short name without namespace, so only the listed framework
            // names are recognised. A null type gives a null name, which no constant matches, so
            // it falls to Unsupported, as do names such as SByte, UInt32, DateOnly or Nullable`1.
            // The JSON writers, GetFieldDataType and every getter below switch on this one result,
            // so a new name added here needs a matching arm in each of those switches or it will
            // reach their default arms.
            return type?.Name switch
            {
                "String" => DatabaseReadType.String,
                "Boolean" => DatabaseReadType.Bool,
                "Char" => DatabaseReadType.Char,
                "Byte" => DatabaseReadType.Byte,
                "Int16" => DatabaseReadType.Int16,
                "Int32" => DatabaseReadType.Int32,
                "Int64" => DatabaseReadType.Int64,
                "Single" => DatabaseReadType.Single,
                "Double" => DatabaseReadType.Double,
                "Decimal" => DatabaseReadType.Decimal,
                "Guid" => DatabaseReadType.Guid,
                "DateTime" => DatabaseReadType.DateTime,
                "DateTimeOffset" => DatabaseReadType.DateTimeOffset,
                "TimeSpan" => DatabaseReadType.TimeSpan,
                "Byte[]" => DatabaseReadType.Bytes,
                "Object" => DatabaseReadType.Object,
                _ => DatabaseReadType.Unsupported
            };
        }

        #region NotNull Read Field Value

        /// <summary>
        /// Returns the field as a decimal.
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static decimal GetDecimal(DbDataReader reader, int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // A negative or too-large index and a database NULL both land here, so the caller
                // cannot tell a missing column, a NULL and a stored zero apart. The index test
                // runs first, so IsDBNull is only called with an index in 0..FieldCount-1.
                return 0M;
            }

            // The typed getter used below is chosen from the column type the provider reports, not
            // from the runtime type of the stored value.
            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            // Text is parsed with NumberStyles.Any under the invariant culture, so "1,234.5" gives
            // 1234.5, "(5)" gives -5 and "1e3" gives 1000, while unparsable text gives 0. Integral
            // kinds widen exactly, bools become 1 or 0, float and double go through the clamping
            // helpers, and Guid, date, time, binary and object fields give 0.
            return readType switch
            {
                DatabaseReadType.String => decimal.TryParse(
                    reader.GetString(index),
                    NumberStyles.Any,
                    CultureInfo.InvariantCulture,
                    out var value) ?
                    value : 0M,
                DatabaseReadType.Bool => reader.GetBoolean(index) ? 1M : 0M,
                DatabaseReadType.Char => (decimal)reader.GetChar(index),
                DatabaseReadType.Byte => (decimal)reader.GetByte(index),
                DatabaseReadType.Int16 => (decimal)reader.GetInt16(index),
                DatabaseReadType.Int32 => (decimal)reader.GetInt32(index),
                DatabaseReadType.Int64 => (decimal)reader.GetInt64(index),
                DatabaseReadType.Single => FloatToDecimal(reader.GetFloat(index)),
                DatabaseReadType.Double => DoubleToDecimal(reader.GetDouble(index)),
                DatabaseReadType.Decimal => reader.GetDecimal(index),
                DatabaseReadType.Guid => 0M,
                DatabaseReadType.DateTime => 0M,
                DatabaseReadType.DateTimeOffset => 0M,
                DatabaseReadType.TimeSpan => 0M,
                DatabaseReadType.Bytes => 0M,
                DatabaseReadType.Object => 0M,
                _ => 0M,
            };
        }

        /// <summary>
        /// Returns the field as a double.
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static double GetDouble(DbDataReader reader, int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // Same guard as GetDecimal: an index outside 0..FieldCount-1 or a NULL field gives
                // 0.0.
                return 0.0;
            }

            // Classifies the reported column type once so the switch below calls only the getter
            // that matches it.
            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            // Text uses the same invariant NumberStyles.Any parse as GetDecimal, so "1,000.5"
            // gives 1000.5 and "abc" gives 0.0. Int64 values above 2^53 and decimals with more
            // significant digits than a double holds are rounded to the nearest double;
            // non-numeric kinds give 0.0.
            return readType switch
            {
                DatabaseReadType.String => double.TryParse(reader.GetString(index), NumberStyles.Any, CultureInfo.InvariantCulture, out var value) ? value : 0.0,
                DatabaseReadType.Bool => reader.GetBoolean(index) ? 1.0 : 0.0,
                DatabaseReadType.Char => (double)reader.GetChar(index),
                DatabaseReadType.Byte => (double)reader.GetByte(index),
                DatabaseReadType.Int16 => (double)reader.GetInt16(index),
                DatabaseReadType.Int32 => (double)reader.GetInt32(index),
                DatabaseReadType.Int64 => (double)reader.GetInt64(index),
                DatabaseReadType.Single => (double)reader.GetFloat(index),
                DatabaseReadType.Double => (double)reader.GetDouble(index),
                DatabaseReadType.Decimal => (double)reader.GetDecimal(index),
                DatabaseReadType.Guid => 0.0,
                DatabaseReadType.DateTime => 0.0,
                DatabaseReadType.DateTimeOffset => 0.0,
                DatabaseReadType.TimeSpan => 0.0,
                DatabaseReadType.Bytes => 0.0,
                DatabaseReadType.Object => 0.0,
                _ => 0.0,
            };
        }

        /// <summary>
        /// Returns the field as a float.
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float GetSingle(DbDataReader reader, int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // Same guard as the other getters: NULL or an index outside 0..FieldCount-1 gives
                // 0.0f.
                return 0.0f;
            }

            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            // A float keeps a 24-bit significand, so an Int32 of 16777217 comes back as 16777216,
            // and a double too large for a float becomes infinity under the cast. Text follows the
            // same invariant NumberStyles.Any parse, giving 0.0f when it fails.
            return readType switch
            {
                DatabaseReadType.String => float.TryParse(reader.GetString(index), NumberStyles.Any, CultureInfo.InvariantCulture, out var value) ? value : 0.0f,
                DatabaseReadType.Bool => reader.GetBoolean(index) ? 1.0f : 0.0f,
                DatabaseReadType.Char => (float)reader.GetChar(index),
                DatabaseReadType.Byte => (float)reader.GetByte(index),
                DatabaseReadType.Int16 => (float)reader.GetInt16(index),
                DatabaseReadType.Int32 => (float)reader.GetInt32(index),
                DatabaseReadType.Int64 => (float)reader.GetInt64(index),
                DatabaseReadType.Single => reader.GetFloat(index),
                DatabaseReadType.Double => (float)reader.GetDouble(index),
                DatabaseReadType.Decimal => (float)reader.GetDecimal(index),
                DatabaseReadType.Guid => 0.0f,
                DatabaseReadType.DateTime => 0.0f,
                DatabaseReadType.DateTimeOffset => 0.0f,
                DatabaseReadType.TimeSpan => 0.0f,
                DatabaseReadType.Bytes => 0.0f,
                DatabaseReadType.Object => 0.0f,
                _ => 0.0f,
            };
        }

        /// <summary>
        /// Returns the field as a bool.
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool GetBoolean(DbDataReader reader, int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // NULL and a bad index read as false, the same result as a stored zero or the text
                // "false".
                return false;
            }

            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            // Text counts as false only when it is empty, exactly "0", or "false" in any letter
            // case; anything else, including "no", " 0" or "0.0", is true. The string is fetched
            // afresh for each test, up to three calls. Numeric kinds are true when non-zero, so
            // 0.5 is true, and Guid, date, time, binary and object fields are false.
            return readType switch
            {
                DatabaseReadType.String => reader.GetString(index).Length > 0 && !string.Equals(reader.GetString(index), "false", StringComparison.OrdinalIgnoreCase) && reader.GetString(index) != "0",
                DatabaseReadType.Bool => reader.GetBoolean(index),
                DatabaseReadType.Char => reader.GetChar(index) != 0,
                DatabaseReadType.Byte => reader.GetByte(index) != 0,
                DatabaseReadType.Int16 => reader.GetInt16(index) != 0,
                DatabaseReadType.Int32 => reader.GetInt32(index) != 0,
                DatabaseReadType.Int64 => reader.GetInt64(index) != 0L,
                DatabaseReadType.Single => reader.GetFloat(index) != 0.0f,
                DatabaseReadType.Double => reader.GetDouble(index) != 0.0,
                DatabaseReadType.Decimal => reader.GetDecimal(index) != 0.0M,
                DatabaseReadType.Guid => false,
                DatabaseReadType.DateTime => false,
                DatabaseReadType.DateTimeOffset => false,
                DatabaseReadType.TimeSpan => false,
                DatabaseReadType.Bytes => false,
                DatabaseReadType.Object => false,
                _ => false,
            };
        }

        /// <summary>
        /// Returns the field as a char.
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static char GetChar(DbDataReader reader, int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // NUL stands for a NULL field, a bad index and every kind with no character form
                // alike.
                return '\0';
            }

            // The switch below returns in every listed arm, so only Unsupported falls through to
            // the final return.
            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            switch (readType)
            {
                case DatabaseReadType.String:
                    var str = reader.GetString(index);
                    // Keeps only the first UTF-16 code unit, so "Yes" gives 'Y', and an empty
                    // string gives NUL since there is no first character.
                    return str.Length > 0 ? str[0] : '\0';

                case DatabaseReadType.Bool:
                    // Yields the control characters U+0001 or U+0000, not the digits '1' or '0'.
                    return (char)(reader.GetBoolean(index) ? 1 : 0);

                case DatabaseReadType.Char:
                    return reader.GetChar(index);

                case DatabaseReadType.Byte:
                    // A byte maps to the code point of the same number, so 65 gives 'A'.
                    return (char)reader.GetByte(index);

                case DatabaseReadType.Int16:
                    // A negative short maps to a high code point under the cast, so -1 gives
                    // U+FFFF.
                    return (char)reader.GetInt16(index);

                case DatabaseReadType.Int32:
                    // Only the low 16 bits survive the cast under unchecked arithmetic, so 65601
                    // (65536 + 65) gives 'A'.
                    return (char)reader.GetInt32(index);

                case DatabaseReadType.Int64:
                    // Like the Int32 arm, only the low 16 bits of the long are kept under
                    // unchecked arithmetic.
                    return (char)reader.GetInt64(index);

                case DatabaseReadType.Single:
                    // The intermediate ushort cast truncates the fraction first, so 65.9f gives
                    // 'A'.
                    return (char)(ushort)reader.GetFloat(index);

                case DatabaseReadType.Double:
                    // As with the float arm, 65.9 truncates through ushort to 'A'.
                    return (char)(ushort)reader.GetDouble(index);

                case DatabaseReadType.Decimal:
                    // Decimal conversions are always range-checked, so a value outside 0..65535
                    // throws OverflowException rather than wrapping like the integer arms; a
                    // fraction truncates, so 65.7 gives 'A'.
                    return (char)reader.GetDecimal(index);

                case DatabaseReadType.Guid:
                    // Guid, date, time, binary and object fields have no single-character form and
                    // give NUL.
                    return '\0';

                case DatabaseReadType.DateTime:
                    return '\0';

                case DatabaseReadType.DateTimeOffset:
                    return '\0';

                case DatabaseReadType.TimeSpan:
                    return '\0';

                case DatabaseReadType.Bytes:
                    return '\0';

                case DatabaseReadType.Object:
                    return '\0';
            }

            // Reached only for Unsupported, since every other kind returns inside the switch.
            return '\0';
        }

        /// <summary>
        /// Returns the field as a short.
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static short GetInt16(DbDataReader reader, int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // Same guard as the other getters: NULL or an index outside 0..FieldCount-1 gives
                // zero.
                return (short)0;
            }

            // Classifies the reported column type so each arm below calls the one typed getter
            // that matches it.
            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            switch (readType)
            {
                case DatabaseReadType.String:
                    // An integral parse with NumberStyles.Any accepts a decimal point only when
                    // the fraction is zero, so "12.0" gives 12, "1,000" gives 1000, while "12.5"
                    // and "40000" (beyond the short range) fail and give 0.
                    return short.TryParse(reader.GetString(index), NumberStyles.Any, CultureInfo.InvariantCulture, out var value) ? value : (short)0;

                case DatabaseReadType.Bool:
                    // true and false become 1 and 0.
                    return (short)(reader.GetBoolean(index) ? 1 : 0);

                case DatabaseReadType.Char:
                    // Code points above 32767 wrap negative under the cast, so U+FFFF gives -1.
                    return (short)reader.GetChar(index);

                case DatabaseReadType.Byte:
                    return (short)reader.GetByte(index);

                case DatabaseReadType.Int16:
                    return reader.GetInt16(index);

                case DatabaseReadType.Int32:
                    // Unchecked narrowing keeps the low 16 bits, so 65537 gives 1 and 32768 gives
                    // -32768.
                    return (short)reader.GetInt32(index);

                case DatabaseReadType.Int64:
                    // Like the Int32 arm, only the low 16 bits of the long are kept.
                    return (short)reader.GetInt64(index);

                case DatabaseReadType.Single:
                    // Truncates toward zero, so 2.9f gives 2 and -2.9f gives -2.
                    return (short)reader.GetFloat(index);

                case DatabaseReadType.Double:
                    return (short)reader.GetDouble(index);

                case DatabaseReadType.Decimal:
                    // The decimal conversion is range-checked and throws OverflowException outside
                    // -32768..32767; inside it, the fraction is truncated.
                    return (short)reader.GetDecimal(index);

                case DatabaseReadType.Guid:
                    // Guid, date, time, binary and object fields give 0 rather than an exception.
                    return (short)0;

                case DatabaseReadType.DateTime:
                    return (short)0;

                case DatabaseReadType.DateTimeOffset:
                    return (short)0;

                case DatabaseReadType.TimeSpan:
                    return (short)0;

                case DatabaseReadType.Bytes:
                    return (short)0;

                case DatabaseReadType.Object:
                    return (short)0;
            }

            // Reached only for Unsupported.
            return (short)0;
        }

        /// <summary>
        /// Returns the field as an int.
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static int GetInt32(DbDataReader reader, int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // Same guard as the other getters: NULL or a bad index gives 0.
                return 0;
            }

            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            switch (readType)
            {
                case DatabaseReadType.String:
                    // Same parse rules as GetInt16 over the int range, so "2,000,000" gives
                    // 2000000 and "3000000000" fails and gives 0.
                    return int.TryParse(reader.GetString(index), NumberStyles.Any, CultureInfo.InvariantCulture, out var value) ? value : 0;

                case DatabaseReadType.Bool:
                    return reader.GetBoolean(index) ? 1 : 0;

                case DatabaseReadType.Char:
                    // A char widens to its code point, so 'A' gives 65.
                    return reader.GetChar(index);

                case DatabaseReadType.Byte:
                    return reader.GetByte(index);

                case DatabaseReadType.Int16:
                    return reader.GetInt16(index);

                case DatabaseReadType.Int32:
                    return reader.GetInt32(index);

                case DatabaseReadType.Int64:
                    // Unchecked narrowing keeps the low 32 bits, so 4294967297 (2^32 + 1) gives 1.
                    return (int)reader.GetInt64(index);

                case DatabaseReadType.Single:
                    // Truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
                    return (int)reader.GetFloat(index);

                case DatabaseReadType.Double:
                    return (int)reader.GetDouble(index);

                case DatabaseReadType.Decimal:
                    // The decimal conversion throws OverflowException outside the int range and
                    // truncates any fraction.
                    return (int)reader.GetDecimal(index);

                case DatabaseReadType.Guid:
                    // Non-numeric kinds give 0.
                    return 0;

                case DatabaseReadType.DateTime:
                    return 0;

                case DatabaseReadType.DateTimeOffset:
                    return 0;

                case DatabaseReadType.TimeSpan:
                    return 0;

                case DatabaseReadType.Bytes:
                    return 0;

                case DatabaseReadType.Object:
                    return 0;
            }

            // Reached only for Unsupported.
            return 0;
        }

        /// <summary>
        /// Returns the field as a long.
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static long GetInt64(DbDataReader reader, int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // Same guard as the other getters: NULL or a bad index gives 0L.
                return 0L;
            }

            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            switch (readType)
            {
                case DatabaseReadType.String:
                    // Same integral parse rules as GetInt16 over the long range; "1e3" gives 1000
                    // since the exponent leaves no fraction.
                    return long.TryParse(reader.GetString(index), NumberStyles.Any, CultureInfo.InvariantCulture, out var value) ? value : 0L;

                case DatabaseReadType.Bool:
                    return reader.GetBoolean(index) ? 1L : 0L;

                case DatabaseReadType.Char:
                    // Char, byte, short and int all widen to long without loss.
                    return reader.GetChar(index);

                case DatabaseReadType.Byte:
                    return reader.GetByte(index);

                case DatabaseReadType.Int16:
                    return reader.GetInt16(index);

                case DatabaseReadType.Int32:
                    return reader.GetInt32(index);

                case DatabaseReadType.Int64:
                    return reader.GetInt64(index);

                case DatabaseReadType.Single:
                    // Float and double truncate toward zero, so 7.8 gives 7.
                    return (long)reader.GetFloat(index);

                case DatabaseReadType.Double:
                    return (long)reader.GetDouble(index);

                case DatabaseReadType.Decimal:
                    // The decimal conversion throws OverflowException outside the long range.
                    return (long)reader.GetDecimal(index);

                case DatabaseReadType.Guid:
                    // Non-numeric kinds give 0L.
                    return 0L;

                case DatabaseReadType.DateTime:
                    return 0L;

                case DatabaseReadType.DateTimeOffset:
                    return 0L;

                case DatabaseReadType.TimeSpan:
                    return 0L;

                case DatabaseReadType.Bytes:
                    return 0L;

                case DatabaseReadType.Object:
                    return 0L;
            }

            // Reached only for Unsupported.
            return 0L;
        }

        /// <summary>
        /// Returns the field as a string.
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string GetString(DbDataReader reader, int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // NULL and a bad index become empty text, so they look the same as a stored empty
                // string.
                return "";
            }

            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            // Numbers are formatted with the invariant culture, so 1.5 always prints with a dot,
            // and bools print "1" or "0" to match the 1 or 0 the JSON writers emit. Guid uses the
            // hyphenated "D" form, DateTime and DateTimeOffset the round-trip "o" form and
            // TimeSpan the constant "c" form, all culture-independent and the same format strings
            // GetGuid, GetDateTimeOffset and GetTimeSpan parse with. Binary fields give empty
            // text; object fields go through Convert.ToString, with a null result turned into "".
            return readType switch
            {
                DatabaseReadType.String => reader.GetString(index),
                DatabaseReadType.Bool => reader.GetBoolean(index) ? "1" : "0",
                DatabaseReadType.Char => reader.GetChar(index).ToString(CultureInfo.InvariantCulture),
                DatabaseReadType.Byte => reader.GetByte(index).ToString(CultureInfo.InvariantCulture),
                DatabaseReadType.Int16 => reader.GetInt16(index).ToString(CultureInfo.InvariantCulture),
                DatabaseReadType.Int32 => reader.GetInt32(index).ToString(CultureInfo.InvariantCulture),
                DatabaseReadType.Int64 => reader.GetInt64(index).ToString(CultureInfo.InvariantCulture),
                DatabaseReadType.Single => reader.GetFloat(index).ToString(CultureInfo.InvariantCulture),
                DatabaseReadType.Double => reader.GetDouble(index).ToString(CultureInfo.InvariantCulture),
                DatabaseReadType.Decimal => reader.GetDecimal(index).ToString(CultureInfo.InvariantCulture),
                DatabaseReadType.Guid => reader.GetGuid(index).ToString("D"),
                DatabaseReadType.DateTime => reader.GetDateTime(index).ToString("o"),
                DatabaseReadType.DateTimeOffset => ((DateTimeOffset)reader.GetValue(index)).ToString("o"),
                DatabaseReadType.TimeSpan => ((TimeSpan)reader.GetValue(index)).ToString("c"),
                DatabaseReadType.Bytes => "",
                DatabaseReadType.Object => Convert.ToString(reader.GetValue(index), CultureInfo.InvariantCulture) ?? "",
                _ => "",
            };
        }

        /// <summary>
        /// Returns the field as a DateTimeOffset.
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static DateTimeOffset GetDateTimeOffset(
            DbDataReader reader,
            int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // NULL and a bad index give default(DateTimeOffset), which equals
                // DateTimeOffset.MinValue with a zero offset.
                return default;
            }

            // Classifies the column so that only text, DateTime and DateTimeOffset columns can
            // yield a real value.
            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            // Text must match the round-trip "o" pattern exactly, and AssumeUniversal makes text
            // without an offset count as UTC; any other layout gives default. A DateTime goes
            // through the implicit conversion, which uses offset zero for Kind Utc and the local
            // zone's offset otherwise. A DateTimeOffset field is unboxed from GetValue, so the
            // provider must return a boxed DateTimeOffset there; every other kind gives default.
            return readType switch
            {
                DatabaseReadType.String => DateTimeOffset.TryParseExact(reader.GetString(index), "o", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var value) ? value : default,
                DatabaseReadType.Bool => default,
                DatabaseReadType.Char => default,
                DatabaseReadType.Byte => default,
                DatabaseReadType.Int16 => default,
                DatabaseReadType.Int32 => default,
                DatabaseReadType.Int64 => default,
                DatabaseReadType.Single => default,
                DatabaseReadType.Double => default,
                DatabaseReadType.Decimal => default,
                DatabaseReadType.Guid => default,
                DatabaseReadType.DateTime => (DateTimeOffset)reader.GetDateTime(index),
                DatabaseReadType.DateTimeOffset => (DateTimeOffset)reader.GetValue(index),
                DatabaseReadType.TimeSpan => default,
                DatabaseReadType.Bytes => default,
                DatabaseReadType.Object => default,
                _ => default,
            };
        }

        /// <summary>
        /// Returns the field as a Guid.
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Guid GetGuid(
            DbDataReader reader,
            int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // NULL and a bad index give Guid.Empty.
                return default;
            }

            // Classifies the column so that only text and Guid columns can yield a non-empty Guid.
            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            // Text must be in the hyphenated "D" form, 32 hex digits in 8-4-4-4-12 groups; braces,
            // parentheses or 32 bare digits fail and give Guid.Empty. Binary fields also give
            // default, whatever their length.
            return readType switch
            {
                DatabaseReadType.String => Guid.TryParseExact(reader.GetString(index), "D", out var value) ? value : default,
                DatabaseReadType.Bool => default,
                DatabaseReadType.Char => default,
                DatabaseReadType.Byte => default,
                DatabaseReadType.Int16 => default,
                DatabaseReadType.Int32 => default,
                DatabaseReadType.Int64 => default,
                DatabaseReadType.Single => default,
                DatabaseReadType.Double => default,
                DatabaseReadType.Decimal => default,
                DatabaseReadType.Guid => reader.GetGuid(index),
                DatabaseReadType.DateTime => default,
                DatabaseReadType.DateTimeOffset => default,
                DatabaseReadType.TimeSpan => default,
                DatabaseReadType.Bytes => default,
                DatabaseReadType.Object => default,
                _ => default,
            };
        }

        /// <summary>
        /// Returns the field as a TimeSpan.
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static TimeSpan GetTimeSpan(
            DbDataReader reader,
            int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // NULL and a bad index give TimeSpan.Zero.
                return default;
            }

            // Classifies the column so that only text and TimeSpan columns can yield a non-zero
            // span.
            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            // Text must be in the invariant "c" form [-][d.]hh:mm:ss[.fffffff], so "1.02:03:04" is
            // one day, two hours, three minutes and four seconds. Numbers are not read as seconds
            // or ticks and give default, and TimeSpan fields are unboxed from GetValue.
            return readType switch
            {
                DatabaseReadType.String => TimeSpan.TryParseExact(reader.GetString(index), "c", CultureInfo.InvariantCulture, out var value) ? value : default,
                DatabaseReadType.Bool => default,
                DatabaseReadType.Char => default,
                DatabaseReadType.Byte => default,
                DatabaseReadType.Int16 => default,
                DatabaseReadType.Int32 => default,
                DatabaseReadType.Int64 => default,
                DatabaseReadType.Single => default,
                DatabaseReadType.Double => default,
                DatabaseReadType.Decimal => default,
                DatabaseReadType.Guid => default,
                DatabaseReadType.DateTime => default,
                DatabaseReadType.DateTimeOffset => default,
                DatabaseReadType.TimeSpan => (TimeSpan)reader.GetValue(index),
                DatabaseReadType.Bytes => default,
                DatabaseReadType.Object => default,
                _ => default,
            };
        }

        #endregion NotNull Read Field Value

        #region Nullable Read Field Value

        /// <summary>
        /// Returns the field as a decimal? (nullable).
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static decimal? GetDecimalOrNull(DbDataReader reader, int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // Returns null here, so unlike GetDecimal a NULL field stays distinct from a
                // stored zero.
                return null;
            }

            // Uses the same classification as GetDecimal, so the two methods differ only in what
            // they return for a missing value.
            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            // Follows GetDecimal except that failed text parses and Guid, date, time, binary and
            // object kinds give null instead of 0M; a parsed "0" still gives 0M.
            return readType switch
            {
                DatabaseReadType.String => decimal.TryParse(reader.GetString(index), NumberStyles.Any, CultureInfo.InvariantCulture, out var value) ? value : null,
                DatabaseReadType.Bool => reader.GetBoolean(index) ? 1M : 0M,
                DatabaseReadType.Char => (decimal)reader.GetChar(index),
                DatabaseReadType.Byte => (decimal)reader.GetByte(index),
                DatabaseReadType.Int16 => (decimal)reader.GetInt16(index),
                DatabaseReadType.Int32 => (decimal)reader.GetInt32(index),
                DatabaseReadType.Int64 => (decimal)reader.GetInt64(index),
                DatabaseReadType.Single => FloatToDecimal(reader.GetFloat(index)),
                DatabaseReadType.Double => DoubleToDecimal(reader.GetDouble(index)),
                DatabaseReadType.Decimal => reader.GetDecimal(index),
                DatabaseReadType.Guid => null,
                DatabaseReadType.DateTime => null,
                DatabaseReadType.DateTimeOffset => null,
                DatabaseReadType.TimeSpan => null,
                DatabaseReadType.Bytes => null,
                DatabaseReadType.Object => null,
                _ => null,
            };
        }

        /// <summary>
        /// Returns the field as a double? (nullable).
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static double? GetDoubleOrNull(DbDataReader reader, int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // NULL or a bad index gives null rather than 0.0.
                return null;
            }

            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            // The bool arm casts the int 1 or 0 to double so all arms share one type. Otherwise
            // this follows GetDouble, with null in place of 0.0 for failed parses and non-numeric
            // kinds.
            return readType switch
            {
                DatabaseReadType.String => double.TryParse(reader.GetString(index), NumberStyles.Any, CultureInfo.InvariantCulture, out var value) ? value : null,
                DatabaseReadType.Bool => (double)(reader.GetBoolean(index) ? 1 : 0),
                DatabaseReadType.Char => (double)reader.GetChar(index),
                DatabaseReadType.Byte => (double)reader.GetByte(index),
                DatabaseReadType.Int16 => (double)reader.GetInt16(index),
                DatabaseReadType.Int32 => (double)reader.GetInt32(index),
                DatabaseReadType.Int64 => (double)reader.GetInt64(index),
                DatabaseReadType.Single => (double)reader.GetFloat(index),
                DatabaseReadType.Double => reader.GetDouble(index),
                DatabaseReadType.Decimal => (double)reader.GetDecimal(index),
                DatabaseReadType.Guid => null,
                DatabaseReadType.DateTime => null,
                DatabaseReadType.DateTimeOffset => null,
                DatabaseReadType.TimeSpan => null,
                DatabaseReadType.Bytes => null,
                DatabaseReadType.Object => null,
                _ => null,
            };
        }

        /// <summary>
        /// Returns the field as a float? (nullable).
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float? GetSingleOrNull(DbDataReader reader, int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // NULL or a bad index gives null rather than 0.0f.
                return null;
            }

            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            // Follows GetSingle, including the 24-bit rounding of large integers, with null in
            // place of 0.0f for failed parses and non-numeric kinds.
            return readType switch
            {
                DatabaseReadType.String => float.TryParse(reader.GetString(index), NumberStyles.Any, CultureInfo.InvariantCulture, out var value) ? value : null,
                DatabaseReadType.Bool => reader.GetBoolean(index) ? 1.0f : 0.0f,
                DatabaseReadType.Char => (float)reader.GetChar(index),
                DatabaseReadType.Byte => (float)reader.GetByte(index),
                DatabaseReadType.Int16 => (float)reader.GetInt16(index),
                DatabaseReadType.Int32 => (float)reader.GetInt32(index),
                DatabaseReadType.Int64 => (float)reader.GetInt64(index),
                DatabaseReadType.Single => reader.GetFloat(index),
                DatabaseReadType.Double => (float)reader.GetDouble(index),
                DatabaseReadType.Decimal => (float)reader.GetDecimal(index),
                DatabaseReadType.Guid => null,
                DatabaseReadType.DateTime => null,
                DatabaseReadType.DateTimeOffset => null,
                DatabaseReadType.TimeSpan => null,
                DatabaseReadType.Bytes => null,
                DatabaseReadType.Object => null,
                _ => null,
            };
        }

        /// <summary>
        /// Returns the field as a bool? (nullable).
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool? GetBooleanOrNull(DbDataReader reader, int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // NULL or a bad index gives null rather than false.
                return null;
            }

            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            // The text arm never gives null, since empty text is false, so null here means only
            // NULL, a bad index or a Guid, date, time, binary, object or unsupported kind. The
            // truth rules match GetBoolean.
            return readType switch
            {
                DatabaseReadType.String => reader.GetString(index).Length > 0 && !string.Equals(reader.GetString(index), "false", StringComparison.OrdinalIgnoreCase) && reader.GetString(index) != "0",
                DatabaseReadType.Bool => reader.GetBoolean(index),
                DatabaseReadType.Char => reader.GetChar(index) != 0,
                DatabaseReadType.Byte => reader.GetByte(index) != 0,
                DatabaseReadType.Int16 => reader.GetInt16(index) != 0,
                DatabaseReadType.Int32 => reader.GetInt32(index) != 0,
                DatabaseReadType.Int64 => reader.GetInt64(index) != 0L,
                DatabaseReadType.Single => reader.GetFloat(index) != 0.0f,
                DatabaseReadType.Double => reader.GetDouble(index) != 0.0,
                DatabaseReadType.Decimal => reader.GetDecimal(index) != 0.0M,
                DatabaseReadType.Guid => null,
                DatabaseReadType.DateTime => null,
                DatabaseReadType.DateTimeOffset => null,
                DatabaseReadType.TimeSpan => null,
                DatabaseReadType.Bytes => null,
                DatabaseReadType.Object => null,
                _ => null,
            };
        }

        /// <summary>
        /// Returns the field as a char? (nullable).
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static char? GetCharOrNull(DbDataReader reader, int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // NULL or a bad index gives null rather than NUL.
                return null;
            }

            // Classifies the column the same way as GetChar; every listed arm returns inside the
            // switch.
            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            switch (readType)
            {
                case DatabaseReadType.String:
                    var str = reader.GetString(index);
                    if (str.Length > 0)
                    {
                        return str[0];
                    }
                    else
                    {
                        // Empty text gives null here, where GetChar gives NUL.
                        return null;
                    }
                case DatabaseReadType.Bool:
                    // As in GetChar, a bool becomes the control character U+0001 or U+0000.
                    return (char)(reader.GetBoolean(index) ? 1 : 0);

                case DatabaseReadType.Char:
                    return reader.GetChar(index);

                case DatabaseReadType.Byte:
                    return (char)reader.GetByte(index);

                case DatabaseReadType.Int16:
                    return (char)reader.GetInt16(index);

                case DatabaseReadType.Int32:
                    // The numeric arms match GetChar: integers keep their low 16 bits, floats
                    // truncate through ushort, and decimals outside 0..65535 throw
                    // OverflowException.
                    return (char)reader.GetInt32(index);

                case DatabaseReadType.Int64:
                    return (char)reader.GetInt64(index);

                case DatabaseReadType.Single:
                    return (char)(ushort)reader.GetFloat(index);

                case DatabaseReadType.Double:
                    return (char)(ushort)reader.GetDouble(index);

                case DatabaseReadType.Decimal:
                    return (char)reader.GetDecimal(index);

                // Kinds with no character form give null instead of NUL.
                case DatabaseReadType.Guid:
                    return null;

                case DatabaseReadType.DateTime:
                    return null;

                case DatabaseReadType.DateTimeOffset:
                    return null;

                case DatabaseReadType.TimeSpan:
                    return null;

                case DatabaseReadType.Bytes:
                    return null;

                case DatabaseReadType.Object:
                    return null;
            }

            // Reached only for Unsupported.
            return null;
        }

        /// <summary>
        /// Returns the field as a short? (nullable).
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static short? GetInt16OrNull(DbDataReader reader, int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // NULL or a bad index gives null rather than zero.
                return null;
            }

            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            switch (readType)
            {
                case DatabaseReadType.String:
                    // Same parse as GetInt16, so "12.5" or "40000" give null, while "0" gives a
                    // real zero.
                    return short.TryParse(reader.GetString(index), NumberStyles.Any, CultureInfo.InvariantCulture, out var value) ? value : null;

                case DatabaseReadType.Bool:
                    return (short)(reader.GetBoolean(index) ? 1 : 0);

                case DatabaseReadType.Char:
                    return (short)reader.GetChar(index);

                case DatabaseReadType.Byte:
                    return (short)reader.GetByte(index);

                case DatabaseReadType.Int16:
                    return reader.GetInt16(index);

                case DatabaseReadType.Int32:
                    // Narrowing and truncation follow GetInt16: 65537 gives 1, 2.9 gives 2, and an
                    // out-of-range decimal throws.
                    return (short)reader.GetInt32(index);

                case DatabaseReadType.Int64:
                    return (short)reader.GetInt64(index);

                case DatabaseReadType.Single:
                    return (short)reader.GetFloat(index);

                case DatabaseReadType.Double:
                    return (short)reader.GetDouble(index);

                case DatabaseReadType.Decimal:
                    return (short)reader.GetDecimal(index);

                case DatabaseReadType.Guid:
                    // Non-numeric kinds give null instead of 0.
                    return null;

                case DatabaseReadType.DateTime:
                    return null;

                case DatabaseReadType.DateTimeOffset:
                    return null;

                case DatabaseReadType.TimeSpan:
                    return null;

                case DatabaseReadType.Bytes:
                    return null;

                case DatabaseReadType.Object:
                    return null;
            }

            // Reached only for Unsupported.
            return null;
        }

        /// <summary>
        /// Returns the field as an int? (nullable).
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static int? GetInt32OrNull(DbDataReader reader, int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // NULL or a bad index gives null rather than zero.
                return null;
            }

            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            switch (readType)
            {
                case DatabaseReadType.String:
                    // Same parse as GetInt32, with null for text that does not fit an int or has a
                    // non-zero fraction.
                    return int.TryParse(reader.GetString(index), NumberStyles.Any, CultureInfo.InvariantCulture, out var value) ? value : null;

                case DatabaseReadType.Bool:
                    return reader.GetBoolean(index) ? 1 : 0;

                case DatabaseReadType.Char:
                    return reader.GetChar(index);

                case DatabaseReadType.Byte:
                    return reader.GetByte(index);

                case DatabaseReadType.Int16:
                    return reader.GetInt16(index);

                case DatabaseReadType.Int32:
                    return reader.GetInt32(index);

                case DatabaseReadType.Int64:
                    // The long, floating and decimal arms match GetInt32: low 32 bits kept,
                    // truncation toward zero, and OverflowException for an out-of-range decimal.
                    return (int)reader.GetInt64(index);

                case DatabaseReadType.Single:
                    return (int)reader.GetFloat(index);

                case DatabaseReadType.Double:
                    return (int)reader.GetDouble(index);

                case DatabaseReadType.Decimal:
                    return (int)reader.GetDecimal(index);

                case DatabaseReadType.Guid:
                    // Non-numeric kinds give null instead of 0.
                    return null;

                case DatabaseReadType.DateTime:
                    return null;

                case DatabaseReadType.DateTimeOffset:
                    return null;

                case DatabaseReadType.TimeSpan:
                    return null;

                case DatabaseReadType.Bytes:
                    return null;

                case DatabaseReadType.Object:
                    return null;
            }

            // Reached only for Unsupported.
            return null;
        }

        /// <summary>
        /// Returns the field as a long? (nullable).
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static long? GetInt64OrNull(DbDataReader reader, int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // NULL or a bad index gives null rather than 0L.
                return null;
            }

            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            switch (readType)
            {
                case DatabaseReadType.String:
                    // Same parse as GetInt64, with null for text that fails rather than 0L.
                    return long.TryParse(reader.GetString(index), NumberStyles.Any, CultureInfo.InvariantCulture, out var value) ? value : null;

                case DatabaseReadType.Bool:
                    return reader.GetBoolean(index) ? 1L : 0L;

                case DatabaseReadType.Char:
                    return reader.GetChar(index);

                case DatabaseReadType.Byte:
                    return reader.GetByte(index);

                case DatabaseReadType.Int16:
                    return reader.GetInt16(index);

                case DatabaseReadType.Int32:
                    return reader.GetInt32(index);

                case DatabaseReadType.Int64:
                    return reader.GetInt64(index);

                case DatabaseReadType.Single:
                    // Floating values truncate toward zero as in GetInt64, and an out-of-range
                    // decimal throws OverflowException.
                    return (long)reader.GetFloat(index);

                case DatabaseReadType.Double:
                    return (long)reader.GetDouble(index);

                case DatabaseReadType.Decimal:
                    return (long)reader.GetDecimal(index);

                case DatabaseReadType.Guid:
                    // Non-numeric kinds give null instead of 0L.
                    return null;

                case DatabaseReadType.DateTime:
                    return null;

                case DatabaseReadType.DateTimeOffset:
                    return null;

                case DatabaseReadType.TimeSpan:
                    return null;

                case DatabaseReadType.Bytes:
                    return null;

                case DatabaseReadType.Object:
                    return null;
            }

            // Reached only for Unsupported.
            return null;
        }

        /// <summary>
        /// Returns the field as a string (nullable).
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string? GetStringOrNull(DbDataReader reader, int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // NULL or a bad index gives null, where GetString gives empty text.
                return null;
            }

            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            // Differs from GetString in three places: Unsupported gives null, an object field
            // whose Convert.ToString result is null stays null, and the NULL guard above gives
            // null. Binary fields still give empty text, not null, and the other formats match
            // GetString.
            return readType switch
            {
                DatabaseReadType.String => reader.GetString(index),
                DatabaseReadType.Bool => reader.GetBoolean(index) ? "1" : "0",
                DatabaseReadType.Char => reader.GetChar(index).ToString(CultureInfo.InvariantCulture),
                DatabaseReadType.Byte => reader.GetByte(index).ToString(CultureInfo.InvariantCulture),
                DatabaseReadType.Int16 => reader.GetInt16(index).ToString(CultureInfo.InvariantCulture),
                DatabaseReadType.Int32 => reader.GetInt32(index).ToString(CultureInfo.InvariantCulture),
                DatabaseReadType.Int64 => reader.GetInt64(index).ToString(CultureInfo.InvariantCulture),
                DatabaseReadType.Single => reader.GetFloat(index).ToString(CultureInfo.InvariantCulture),
                DatabaseReadType.Double => reader.GetDouble(index).ToString(CultureInfo.InvariantCulture),
                DatabaseReadType.Decimal => reader.GetDecimal(index).ToString(CultureInfo.InvariantCulture),
                DatabaseReadType.Guid => reader.GetGuid(index).ToString("D"),
                DatabaseReadType.DateTime => reader.GetDateTime(index).ToString("o"),
                DatabaseReadType.DateTimeOffset => ((DateTimeOffset)reader.GetValue(index)).ToString("o"),
                DatabaseReadType.TimeSpan => ((TimeSpan)reader.GetValue(index)).ToString("c"),
                DatabaseReadType.Bytes => "",
                DatabaseReadType.Object => Convert.ToString(reader.GetValue(index), CultureInfo.InvariantCulture),
                _ => null,
            };
        }

        /// <summary>
        /// Returns the field as a DateTimeOffset? (nullable).
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static DateTimeOffset? GetDateTimeOffsetOrNull(
            DbDataReader reader,
            int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // NULL or a bad index gives null instead of the default value.
                return null;
            }

            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            // Same rules as GetDateTimeOffset: exact "o" text with AssumeUniversal, the implicit
            // DateTime conversion and the unboxed DateTimeOffset; every other kind, and text that
            // fails to parse, gives null.
            return readType switch
            {
                DatabaseReadType.String => DateTimeOffset.TryParseExact(reader.GetString(index), "o", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var value) ? value : null,
                DatabaseReadType.Bool => null,
                DatabaseReadType.Char => null,
                DatabaseReadType.Byte => null,
                DatabaseReadType.Int16 => null,
                DatabaseReadType.Int32 => null,
                DatabaseReadType.Int64 => null,
                DatabaseReadType.Single => null,
                DatabaseReadType.Double => null,
                DatabaseReadType.Decimal => null,
                DatabaseReadType.Guid => null,
                DatabaseReadType.DateTime => (DateTimeOffset)reader.GetDateTime(index),
                DatabaseReadType.DateTimeOffset => (DateTimeOffset)reader.GetValue(index),
                DatabaseReadType.TimeSpan => null,
                DatabaseReadType.Bytes => null,
                DatabaseReadType.Object => null,
                _ => null,
            };
        }

        /// <summary>
        /// Returns the field as a Guid? (nullable).
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Guid? GetGuidOrNull(
            DbDataReader reader,
            int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // NULL or a bad index gives null instead of Guid.Empty.
                return null;
            }

            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            // Same rules as GetGuid: only the hyphenated "D" text form or a Guid column gives a
            // value, and everything else gives null.
            return readType switch
            {
                DatabaseReadType.String => Guid.TryParseExact(reader.GetString(index), "D", out var value) ? value : null,
                DatabaseReadType.Bool => null,
                DatabaseReadType.Char => null,
                DatabaseReadType.Byte => null,
                DatabaseReadType.Int16 => null,
                DatabaseReadType.Int32 => null,
                DatabaseReadType.Int64 => null,
                DatabaseReadType.Single => null,
                DatabaseReadType.Double => null,
                DatabaseReadType.Decimal => null,
                DatabaseReadType.Guid => reader.GetGuid(index),
                DatabaseReadType.DateTime => null,
                DatabaseReadType.DateTimeOffset => null,
                DatabaseReadType.TimeSpan => null,
                DatabaseReadType.Bytes => null,
                DatabaseReadType.Object => null,
                _ => null,
            };
        }

        /// <summary>
        /// Returns the field as a TimeSpan? (nullable).
        /// </summary>
        /// <param name="reader">The database reader.</param>
        /// <param name="index">The index of the field to read.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static TimeSpan? GetTimeSpanOrNull(
            DbDataReader reader,
            int index)
        {
            // check for bad index or value is null
            if (index < 0 || index >= reader.FieldCount || reader.IsDBNull(index))
            {
                // NULL or a bad index gives null instead of TimeSpan.Zero.
                return null;
            }

            var readType = GetDatabaseReadType(reader.GetFieldType(index));
            // Same rules as GetTimeSpan: only invariant "c" text or a TimeSpan column gives a
            // value, and everything else gives null.
            return readType switch
            {
                DatabaseReadType.String => TimeSpan.TryParseExact(reader.GetString(index), "c", CultureInfo.InvariantCulture, out var value) ? value : null,
                DatabaseReadType.Bool => null,
                DatabaseReadType.Char => null,
                DatabaseReadType.Byte => null,
                DatabaseReadType.Int16 => null,
                DatabaseReadType.Int32 => null,
                DatabaseReadType.Int64 => null,
                DatabaseReadType.Single => null,
                DatabaseReadType.Double => null,
                DatabaseReadType.Decimal => null,
                DatabaseReadType.Guid => null,
                DatabaseReadType.DateTime => null,
                DatabaseReadType.DateTimeOffset => null,
                DatabaseReadType.TimeSpan => (TimeSpan)reader.GetValue(index),
                DatabaseReadType.Bytes => null,
                DatabaseReadType.Object => null,
                _ => null,
            };
        }

        /// <summary>
        /// Converts a float for the decimal getters without passing the cast a value decimal cannot
        /// hold: NaN and infinities give 0, and finite values beyond about ±7.9e28 clamp to
        /// decimal.MinValue or decimal.MaxValue.
        /// </summary>
        private static decimal FloatToDecimal(float value)
        {
            // Decimal has no NaN or infinity, so those values go straight to the zero branch.
            if (float.IsFinite(value))
            {
                // The bounds are the decimal limits rounded to float, so the comparison happens in
                // float arithmetic; -1e30f gives decimal.MinValue.
                if (value < (float)decimal.MinValue)
                {
                    return decimal.MinValue;
                }
                // A float above the upper bound, such as 1e30f, clamps to decimal.MaxValue.
                if (value > (float)decimal.MaxValue)
                {
                    return decimal.MaxValue;
                }
                // The float-to-decimal cast keeps at most seven significant digits, so 0.1f
                // becomes 0.1 rather than its full binary expansion, and magnitudes below the
                // smallest decimal, such as 1e-30f, become 0.
                return (decimal)value;
            }
            else
            {
                // NaN, positive infinity and negative infinity all map to 0.
                return 0;
            }
        }

        /// <summary>
        /// Same scheme as FloatToDecimal for doubles: NaN and infinities give 0, and values beyond
        /// the decimal range clamp to its limits.
        /// </summary>
        private static decimal DoubleToDecimal(double value)
        {
            // Decimal has no NaN or infinity, so those values go straight to the zero branch.
            if (double.IsFinite(value))
            {
                // The bounds are the decimal limits rounded to double; -1e40 gives
                // decimal.MinValue.
                if (value < (double)decimal.MinValue)
                {
                    return decimal.MinValue;
                }
                // A double such as 1e40 clamps to decimal.MaxValue.
                if (value > (double)decimal.MaxValue)
                {
                    return decimal.MaxValue;
                }
                // The double-to-decimal cast keeps at most fifteen significant digits, so 0.1
                // becomes 0.1, and a magnitude such as 1e-30 becomes 0.
                return (decimal)value;
            }
            else
            {
                // NaN, positive infinity and negative infinity all map to 0.
                return 0;
            }
        }

        #endregion Nullable Read Field Value
    }
}
