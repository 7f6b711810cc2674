/*
 * Turns a sequence of CsvRows into objects of T by matching header names to T's public instance
 * properties. Deserialize takes the first row as the header and has MapProperties build a
 * property-to-column-index dictionary from it. It skips further header rows and passes every later
 * row, with that dictionary, to CreateMappedObject. That method creates a T and converts each
 * mapped field to its property's type. Mapping failures raise CsvException, while any failure in
 * filling an object becomes a CsvParseException with row and one-based column.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Desktop.Common.Infrastructure.Inputformats.Csv
{
    public class CsvSerializer<T>
    {
        public CsvSerializer(CsvSerializerConfiguration configuration)
        {
            CurrentConfiguration = configuration;
        }

        private CsvSerializerConfiguration CurrentConfiguration { get; }

        /// <summary>
        /// Lazy: nothing, not even header mapping, runs until the result is enumerated. With
        /// HeaderRowCount 3, rows 0 to 2 are header (row 0 mapped, rows 1 and 2 skipped) and row 3
        /// becomes the first object. HeaderRowCount 0 or 1 both make only row 0 a header.
        /// </summary>
        public IEnumerable<T> Deserialize(IEnumerable<CsvRow> inputs)
        {
            var propertyToCoumnMapping = new Dictionary<PropertyInfo, int>();
            var properties = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            var rowCounter = 0;
            foreach (var p in inputs)
            {
                if (rowCounter == 0)
                {
                    MapProperties(p, properties, ref propertyToCoumnMapping);
                    rowCounter += 1;
                }
                else
                {
                    if (rowCounter < CurrentConfiguration.HeaderRowCount)
                    {
                        rowCounter += 1;
                    }
                    else
                    {
                        // The row number reported in errors is one-based: the fourth input row, at
                        // rowCounter 3, is reported as row 4.
                        yield return CreateMappedObject(propertyToCoumnMapping, p, rowCounter + 1);
                        rowCounter += 1;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a header line from T's public instance property names, which MapProperties
        /// matches by exact name. For sepperator ';' and properties Id and Name it returns
        /// "Id;Name".
        /// </summary>
        public static string CreateImportTemplate(char sepperator)
        {
            var propertyNames = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public).Select(p => p.Name);
            return string.Join(sepperator.ToString(), propertyNames);
        }

        private static T CreateMappedObject(Dictionary<PropertyInfo, int> propertyToCoumnMapping, CsvRow input,
            int row)
        {
            // A null or empty cell is false. Other values are matched case-insensitively against
            // 0/false/no and 1/true/yes, and anything else throws.
            bool ConvertBool(string bl)
            {
                if (string.IsNullOrEmpty(bl))
                {
                    return false;
                }

                bool res;
                switch (bl.ToLower())
                {
                    case "0":
                    case "false":
                    case "no":
                        res = false;
                        break;
                    case "1":
                    case "true":
                    case "yes":
                        res = true;
                        break;
                    default:
                        throw new CsvParseException("Not valid boolean value.");
                }

                return res;
            }

            IConvertible ConvertType(string bn, Type target)
            {
                // A comma is read as the decimal separator only for double, float and decimal:
                // "3,5" becomes "3.5" and parses as 3.5 under the invariant culture. Other types
                // get the text unchanged.
                if (bn.Contains(','))
                {
                    if ((target == typeof(double)) || (target == typeof(float)) || (target == typeof(decimal)))
                    {
                        return (IConvertible)Convert.ChangeType(bn.Replace(',', '.'), target,
                            CultureInfo.InvariantCulture);
                    }
                }

                if (target == typeof(bool))
                {
                    return ConvertBool(bn);
                }

                return (IConvertible)Convert.ChangeType(bn, target, CultureInfo.InvariantCulture);
            }

            // One-based column of the property being filled, declared outside the try so the catch
            // can report where filling failed.
            var currentColumnNumber = 1;
            try
            {
                // Requires T to have a public parameterless constructor; if it lacks one, the
                // failure is reported as a parse error at column 1.
                var ti = (T)Activator.CreateInstance(typeof(T));

                foreach (var p in propertyToCoumnMapping)
                {
                    currentColumnNumber = p.Value + 1;

                    var optionalAttribute = p.Key.GetCustomAttribute<CsvOptionalColumnAttribute>();
                    // True when the row has fewer fields than the mapped index, e.g. index 4 in a
                    // row of 3 fields. A mandatory property fails here, while an optional one gets
                    // its type's default (0, false or null).
                    if (p.Value > input.ColumnCount - 1)
                    {
                        if (optionalAttribute == null)
                        {
                            throw new CsvParseException(row, currentColumnNumber, null);
                        }

                        p.Key.SetValue(ti,
                            p.Key.PropertyType.IsValueType ? Activator.CreateInstance(p.Key.PropertyType) : null);
                    }
                    else if ((string.IsNullOrEmpty(input[p.Value])) && (optionalAttribute != null))
                    {
                        // An empty cell in an optional column also gets the default. An empty
                        // mandatory cell goes on to conversion, where it becomes false for bool or
                        // "" for string but fails for numbers.
                        p.Key.SetValue(ti,
                            p.Key.PropertyType.IsValueType ? Activator.CreateInstance(p.Key.PropertyType) : null);
                    }
                    else
                    {
                        p.Key.SetValue(ti, ConvertType(input[p.Value], p.Key.PropertyType));
                    }
                }

                return ti;
            }
            catch (Exception e)
            {
                // Every failure inside the try, including the missing-column error above, ends up
                // as a CsvParseException carrying the row and the current column.
                throw new CsvParseException(row, currentColumnNumber, e);
            }
        }

        /// <summary>
        /// Mandatory properties are mapped first, so they claim columns before optional ones. Each
        /// takes the leftmost matching header column not already taken: with headers Name, Name and
        /// two properties both matching Name, the first gets column 0 and the second column 1.
        /// </summary>
        private void MapProperties(CsvRow headerRow, PropertyInfo[] properties,
            ref Dictionary<PropertyInfo, int> propertyToCoumnMapping)
        {
            var mappedProps = new List<int>(properties.Length);
            // Starts at the number of properties and drops by one per mapped property, so anything
            // left over means at least one property, optional or not, has no header column.
            var unMappedColumnCounter = properties.Length;

            var optionalProperties = properties.Where(p => p.GetCustomAttribute<CsvOptionalColumnAttribute>() != null)
                .ToArray();
            var nonOptionalProperties =
                properties.Where(p => p.GetCustomAttribute<CsvOptionalColumnAttribute>() == null).ToArray();

            foreach (var p in nonOptionalProperties)
            {
                var alternativeNames = p.GetCustomAttribute<CsvColumnNameAttribute>();

                // Check the headerrow for mapping the attrbiutes in the right order, in col order
                var colNum = -1;
                for (var col = 0; col < headerRow.ColumnCount; col++)
                {
                    if (ColumnNameCanBeMapped(headerRow[col], p, alternativeNames) && !mappedProps.Contains(col))
                    {
                        propertyToCoumnMapping.Add(p, col);
                        unMappedColumnCounter--;
                        colNum = col;
                        mappedProps.Add(colNum);
                        break;
                    }
                }
            }

            // Must have assigned all non optional properties...
            if ((nonOptionalProperties.Length != propertyToCoumnMapping.Count) &&
                CurrentConfiguration.ThrowsExceptionIfNotAllMandatoryColumnsFound)
            {
                // At this point the dictionary holds only mandatory properties, so comparing its
                // count with nonOptionalProperties.Length tells whether each one found a column.
                throw new CsvException("Not all mandatory headers found");
            }

            // Optional params don't have to be in the header row...
            foreach (var p in optionalProperties)
            {
                var alternativeNames = p.GetCustomAttribute<CsvColumnNameAttribute>();
                // A result of -1 leaves the property out of the dictionary. CreateMappedObject
                // then never sets it, so it keeps whatever value T's constructor gives it.
                var index = IndexOfOptionalPatamInHeader(headerRow, p, alternativeNames);
                if (index > -1)
                {
                    propertyToCoumnMapping.Add(p, index);
                    unMappedColumnCounter--;
                    mappedProps.Add(index);
                }
            }

            // With this option, optional properties must also appear in the header. Extra header
            // columns that match no property never cause this error.
            if ((unMappedColumnCounter != 0) && (CurrentConfiguration.ThrowsExceptionIfNotAllHeaderColumnsFound))
            {
                throw new CsvException("Not all headers found");
            }
        }

        /// <summary>
        /// Without a CsvColumnNameAttribute, only an exact, case-sensitive match on the property
        /// name counts. With one, the looser rules of ColumnNameCanBeMapped apply.
        /// </summary>
        private static int IndexOfOptionalPatamInHeader(CsvRow headerRow, PropertyInfo property,
            CsvColumnNameAttribute alternativeNames)
        {
            var headerRowAsList = headerRow.ToList();
            if (alternativeNames == null)
            {
                return headerRowAsList.IndexOf(property.Name);
            }

            for (var col = 0; col < headerRowAsList.Count; col++)
            {
                if (ColumnNameCanBeMapped(headerRowAsList[col], property, alternativeNames))
                {
                    return col;
                }
            }

            return -1;
        }

        private static bool ColumnNameCanBeMapped(string columnValue, PropertyInfo property,
            CsvColumnNameAttribute alternativeNames)
        {
            bool NamesCanBeMapped(string name)
            {
                return PropertyNameCompare(name, columnValue, true);
            }

            // Alternative names match ignoring spaces and case, but the property name itself must
            // match exactly. With [CsvColumnName("First Name")] on FirstName, headers "firstname"
            // and "FIRST NAME" match; without the attribute only "FirstName" does.
            return ((alternativeNames != null) && alternativeNames.Names.Any(NamesCanBeMapped)) ||
                   (columnValue == property.Name);
        }

        private static bool PropertyNameCompare(string prop1, string prop2, bool allowLoosenames)
        {
            if (allowLoosenames)
            {
                var p1 = prop1.Replace(" ", "");
                var p2 = prop2.Replace(" ", "");
                // The case-insensitive comparison uses the current culture.
                return string.Compare(p1, p2, true) == 0;
            }

            return prop1 == prop2;
        }
    }

    /// <summary>
    /// Settings read by CsvSerializer. They default to false and 0, so by default missing headers
    /// are tolerated and only the first row is a header.
    /// </summary>
    public class CsvSerializerConfiguration
    {
        /// <summary>
        /// When set, MapProperties throws if any property without CsvOptionalColumnAttribute has no
        /// matching header column.
        /// </summary>
        public bool ThrowsExceptionIfNotAllMandatoryColumnsFound { get; set; }

        /// <summary>
        ///     Properties don't have to be in order, but they must exist in row.
        /// </summary>
        public bool ThrowsExceptionIfNotAllHeaderColumnsFound { get; set; }

        /// <summary>
        ///     Zero indexed
        /// </summary>
        public int HeaderRowCount { get; set; }
    }
}
