/*
 * Loads a delimited table from a file or a string, checks its header line against a column
 * mapping, and parses the remaining lines into string arrays. Callers then look cells up by row
 * and column name. Init must run first: it stores the mapping, quote and separator, returns a
 * negative code on failure, and always leaves a row list in place, possibly empty. The mapping is
 * a flat array of pairs: even entries are the names used for lookup, odd entries the header texts
 * expected in the data. GetField and the Parse helpers read single cells, and GetRange
 * cross-checks a range cell against separate lower and upper cells.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.CPD.Common.Logger;
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class CsvTable
    {
        /// <summary>
        /// Before Init there is no list, so -1 tells "not initialised" apart from an empty table.
        /// </summary>
        public int RowCount
        {
            get
            {
                if (m_Table != null)
                    return m_Table.Count;
                else
                    return -1;
            }
        }

        /// <summary>
        /// Each column takes a name/header pair in the mapping, hence the division by two; -1
        /// before Init.
        /// </summary>
        public int ColumnCount
        {
            get
            {
                if (m_ColumnMappings != null)
                    return (m_ColumnMappings.Length / 2);
                else
                    return (-1);
            }
        }

        // Definition of products table
        public const int MASTER_CSV_FIELD_COUNT = 54;

        public const char WILDCARD_ANY_CHAR = '.';

        char FieldQuote { get; set; }
        char FieldSeperator { get; set; }
        /// <summary>
        /// Flat pairs {name0, header0, name1, header1, ...}; a column's position in each row is its
        /// pair index.
        /// </summary>
        string[] m_ColumnMappings { get; set; }
        List<string[]> m_Table { get; set; }

        /// <summary>
        /// Defaults are a double-quote character, a semicolon separator and the header on the first
        /// line.
        /// </summary>
        public int Init(string[] columnMappings, string pathTableCsv, string csvString, string name = " ")
        {
            return Init(columnMappings, pathTableCsv, csvString, '"', ';', 0, name);
        }

        /// <summary>
        /// Result codes: -101 for a mapping that is null or shorter than two entries, -102 when
        /// reading the file fails, -103 when the string has no CRLF, -104 when neither source is
        /// given, and -200 for a header mismatch. A non-empty path wins over csvString. Rows are
        /// parsed only when the result is not negative.
        /// </summary>
        public int Init(string[] columnMappings, string pathTableCsv, string csvString, char fieldQuote, char fieldSeperator, int headerLineIndex, string name = " ")
        {
            m_ColumnMappings = columnMappings;
            FieldQuote = fieldQuote;
            FieldSeperator = fieldSeperator;
            int result = 0;
            string csvTableContent = "";

            if ((columnMappings == null) || (columnMappings.Length < 2))
            {
                result = -101;
            }
            else if (!string.IsNullOrEmpty(pathTableCsv))
            {
                try
                {
                    using (FileStream fs = File.OpenRead(pathTableCsv))
                    {
                        using (StreamReader reader = new StreamReader(fs))
                        {
                            string csvHeader = "";
                            // Reads headerLineIndex + 1 lines and keeps the last one, so earlier
                            // lines are skipped; index 2 uses the third line as the header.
                            for (int i = 0; i <= headerLineIndex; i++)
                            {
                                csvHeader = reader.ReadLine();
                            }

                            result = CheckColumnMapping(csvHeader);
                            csvTableContent = reader.ReadToEnd();
                        }
                    }
                }
                catch
                {
                    result = -102;
                }
            }
            else if (csvString != null)
            {
                // In string mode the header is always the first line, ended by CRLF, and
                // headerLineIndex is not used.
                int csvHeaderIndexEnd = csvString.IndexOf("\r\n", StringComparison.OrdinalIgnoreCase);
                if (csvHeaderIndexEnd >= 0)
                {
                    string csvHeader = csvString.Substring(0, csvHeaderIndexEnd);
                    result = CheckColumnMapping(csvHeader);
                    csvTableContent = csvString.Substring(csvHeaderIndexEnd + 2);
                }
                else
                {
                    result = -103;
                }
            }
            else
            {
                result = -104;
            }

            // The list is replaced even on error, so RowCount reads 0 rather than -1 after a
            // failed Init.
            m_Table = new List<string[]>();

            if (result >= 0)
            {
                ParseCsv(csvTableContent, ColumnCount, m_Table);
            }

            return result;
        }

        /// <summary>
        /// The name match is case-insensitive. The result is an empty string when rowNo is not
        /// below RowCount or the name is not in the mapping.
        /// </summary>
        public string GetField(int rowNo, string name)
        {
            string value = "";
            int columnNo;

            if ((rowNo < RowCount) && ((columnNo = this.GetIndexOfColumn(name)) >= 0))
            {
                // Cells beyond the last field of a short line were never filled, so they come back
                // as null rather than "".
                value = m_Table[rowNo][columnNo];
            }

            return value;
        }

        public string GetField(int rowNo, int columnNo)
        {
            string value = "";

            if ((rowNo < RowCount) && (columnNo < this.ColumnCount))
            {
                value = m_Table[rowNo][columnNo];
            }

            return value;
        }

        /// <summary>
        /// A missing or empty cell gives 0. Commas become dots before the parse with invariant
        /// culture, and text that is not an integer throws.
        /// </summary>
        public int ParseIntField(int rowNo, string name)
        {
            string field;

            if (string.IsNullOrEmpty(field = this.GetField(rowNo, name)))
                return 0;
            else
                return int.Parse(field.Replace(',', '.'), NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Accepts a decimal comma, so "2,5" gives 2.5; a missing or empty cell gives 0.
        /// </summary>
        public double ParseDoubleField(int rowNo, string name)
        {
            string field;

            if (string.IsNullOrEmpty(field = this.GetField(rowNo, name)))
                return 0;
            else
                return double.Parse(field.Replace(',', '.'), NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Compares only the even (name) entries and returns the pair index. With
        /// {"Id","ID","Volt","Voltage"}, "volt" gives 1; an unknown name gives -1.
        /// </summary>
        public int GetIndexOfColumn(string name)
        {
            int result = -1;
            bool found = false;

            for (int i = 0; (found == false) && (i < (m_ColumnMappings.Length / 2)); i++)
            {
                if (m_ColumnMappings[i * 2].Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    found = true;
                    result = i;
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the three cells of one row and leaves all checking to the static overload.
        /// </summary>
        public int GetRange(int rowI, string rangeColumn, string lowerColumn, string upperColumn, out double lowerValue, out double upperValue)
        {
            return GetRange(GetField(rowI, rangeColumn), GetField(rowI, lowerColumn), GetField(rowI, upperColumn), out lowerValue, out upperValue);
        }

        /// <summary>
        /// Result 1 means the range text "a-b" matches lower and upper, or that lower and upper are
        /// both empty, in which case the outputs stay -1. The other codes are -1 for range text
        /// that is missing or not in two parts, -2 for different values, -3 for unparsable parts,
        /// -4 for an unparsable lower or upper, and -5 when only one of lower and upper is given.
        /// Example: "24-48" with 24 and 48 gives 1, while "24-60" gives -2.
        /// </summary>
        public static int GetRange(string range, string lower, string upper, out double lowerValue, out double upperValue)
        {
            lowerValue = -1;
            upperValue = -1;
            int result = 1;

            if (!string.IsNullOrEmpty(lower) && !string.IsNullOrEmpty(upper))
            {
                try
                {
                    lowerValue = double.Parse(lower.Replace(',', '.'), CultureInfo.InvariantCulture);
                    upperValue = double.Parse(upper.Replace(',', '.'), CultureInfo.InvariantCulture);
                    // Splitting on '-' means a negative number in the range text yields more than
                    // two parts and result -1.
                    string[] rangeParts = range?.Split('-');
                    if (rangeParts == null || rangeParts.Length != 2)
                    {
                        result = -1;
                    }
                    else
                    {
                        try
                        {
                            double part0 = double.Parse(rangeParts[0].Trim().Replace(',', '.'), CultureInfo.InvariantCulture);
                            double part1 = double.Parse(rangeParts[1].Trim().Replace(',', '.'), CultureInfo.InvariantCulture);
                            // The match uses IsEqual, with a tolerance of one millionth of the
                            // parsed part value.
                            if (!part0.IsEqual(lowerValue) || !part1.IsEqual(upperValue))
                            {
                                result = -2;
                            }
                        }
                        catch
                        {
                            result = -3;
                        }
                    }
                }
                catch
                {
                    result = -4;
                }
            }
            else if (string.IsNullOrEmpty(lower) != string.IsNullOrEmpty(upper))
            {
                result = -5;
            }

            return result;
        }

        /// <summary>
        /// Emits the odd (header) entries, each wrapped in the quote if one is set and followed by
        /// the separator, including after the last.
        /// </summary>
        public string HeaderToCsvString()
        {
            StringBuilder result = new StringBuilder();
            string quote;

            if (FieldQuote == '\0')
                quote = "";
            else
                quote = FieldQuote.ToString(CultureInfo.InvariantCulture);

            for (int i = 0; i < (m_ColumnMappings.Length / 2); i++)
            {
                result.Append(quote + m_ColumnMappings[i * 2 + 1] + quote + FieldSeperator);
            }

            return result.ToString();
        }

        public CsvTable()
        {
        }

        /// <summary>
        /// Wraps each non-null cell in double quotes and joins with ';'. The length - 2 leaves out
        /// the two spare slots every parsed record carries.
        /// </summary>
        private static string RowToString(IList<string[]> table, int rowNo)
        {
            string[] line;
            StringBuilder result = new StringBuilder();

            if (rowNo < table.Count)
            {
                line = table[rowNo];

                for (int i = 0; i < (line.Length - 2); i++)
                {
                    if (line[i] != null)
                        result.Append(((i == 0) ? "" : ";") + "\"" + line[i] + "\"");
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Consumes the text character by character and adds one record per CRLF-terminated line. A
        /// field that starts with FieldQuote is quoted and ends at a quote followed by the
        /// separator or CR. Any other field ends at the separator or at CRLF. A bare LF does not
        /// end a line.
        /// </summary>
        private void ParseCsv(string csv, int columnCount, ICollection<string[]> table)
        {
            int lineCount = 1;
            int parsePos = 0;
            bool isWarned = false;
            StringBuilder field = new StringBuilder();

            // For all chars of the string
            while (parsePos < csv.Length)
            {
                int fieldPos = 0;
                // The two spare slots let a line with one field more than the columns still be
                // stored. Only when fieldPos passes columnCount is the rest of the line dropped.
                string[] record = new string[(columnCount + 2)];
                bool nextRecord = false;

                // Parse one recood
                while (nextRecord == false)
                {

                    field.Clear();
                    bool quoted = false;

                    // Get one field
                    if (FieldQuote != '\0')
                    {
                        if (csv[parsePos] == FieldQuote)
                        {
                            quoted = true;
                            parsePos++;
                        }
                    }

                    // A quote right after the opening quote is an empty quoted field "", and only
                    // that quote is consumed.
                    if (quoted && (csv[parsePos] == FieldQuote))
                    {
                        parsePos++;
                    }
                    else
                    {
                        // A separator here is an empty field; nothing is consumed, and the
                        // separator is skipped after the field is stored.
                        if (csv[parsePos] == FieldSeperator)
                        {
                            // Empty field
                        }
                        else
                        {
                            if (quoted)
                            {
                                // Quoted
                                while (parsePos < csv.Length && (csv[parsePos] != FieldQuote || (parsePos + 1 < csv.Length && csv[parsePos + 1] != FieldSeperator && csv[parsePos + 1] != '\r')))
                                {
                                    field.Append(csv[parsePos++]);
                                }

                                if (parsePos < csv.Length && csv[parsePos] == FieldQuote)
                                {
                                    parsePos++;
                                }
                            }
                            else
                            {
                                while (parsePos < csv.Length && csv[parsePos] != FieldSeperator && !(csv[parsePos] == '\r' && parsePos + 1 < csv.Length && csv[parsePos + 1] == '\n'))
                                {
                                    // Not quoted
                                    field.Append(csv[parsePos++]);
                                }
                            }
                        }
                    }

                    // An extra field is logged for every such line, and the scan skips to the next
                    // CRLF.
                    if (fieldPos > columnCount)
                    {
                        if (!isWarned)
                        {
                            isWarned = true;
                        }
                        // Warning
                        CPDLogger.Debug("ParseCsvFile, warning in line=" + lineCount + ", more fields then column definitions, ignored");
                        // Skip rest of the line
                        while (parsePos < csv.Length && (csv[parsePos] != '\r' || parsePos + 1 >= csv.Length || csv[parsePos + 1] != '\n'))
                        {
                            parsePos++;
                            nextRecord = true;
                        }
                        nextRecord = true;

                    }
                    else
                    {
                        record[fieldPos] = field.ToString();
                        fieldPos++;

                        if (parsePos < csv.Length && csv[parsePos] == FieldSeperator)
                            parsePos++;

                        // The record ends at the end of the text or at CRLF; the step of two below
                        // moves past the CRLF.
                        if (!(parsePos < csv.Length) || (csv[parsePos] == '\r' && parsePos + 1 < csv.Length && csv[parsePos + 1] == '\n'))
                            nextRecord = true;
                    }

                    if (nextRecord)
                        parsePos += 2;
                }

                {
                    table.Add(record);
                }
                lineCount++;
            }
        }
      
        /// <summary>
        /// Splits the header on the separator and compares the first ColumnCount cells, trimmed of
        /// quotes and spaces, with the header entries case-insensitively. The first mismatch gives
        /// -200, and extra header cells are ignored. A null or empty header passes with 0. A header
        /// with fewer cells than the mapping throws on indexing, which Init reports as -102 only in
        /// file mode.
        /// </summary>
        private int CheckColumnMapping(string line)
        {
            int result = 0;

            if (!string.IsNullOrEmpty(line))
            {
                string[] columns = line.Split(FieldSeperator);

                // Check that the headers is matching the mapping
                for (int i = 0; (result >= 0) && (i < (m_ColumnMappings.Length / 2)); i++)
                {
                    char[] trimChars = (FieldQuote != '\0') ? new char[] { FieldQuote, ' ' } : new char[] { ' ' };

                    if (!columns[i].Trim(trimChars).Equals(m_ColumnMappings[i * 2 + 1], StringComparison.OrdinalIgnoreCase))
                    {
                        result = -200;
                    }
                }
            }

            return result;
        }
    }
}
