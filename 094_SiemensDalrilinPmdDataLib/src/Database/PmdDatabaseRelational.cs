/*
 * Stores and queries PMD rows keyed by an MLFB column in a SQLite file, through Dapper and
 * Microsoft.Data.Sqlite. Initialize must run first: it checks the file hash and sets the
 * connection string that every other method relies on. Each operation opens its own connection
 * through GetConnectionInternal, which registers the regexp and twosidedregexp functions used by
 * the search queries, and disposes it before returning. CreateTable defines a table whose value
 * columns are NOT NULL, and Insert fills it by pairing the column names from GenerateInsertCommand
 * with positional parameters. Several read methods return empty lists or default values instead of
 * throwing.
 */
using Dapper;
using Microsoft.Data.Sqlite;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.PmdDataLib.Common;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Siemens.Dalrilin.PmdDataLib.Database
{

    public class PmdDatabaseRelational : IPmdDatabase, IDisposable
    {
        /// <summary>
        /// Expected hash of the database file, handed to FileHashChecker.DoesFileHashMatch by
        /// Initialize.
        /// </summary>
        private const string m_ExpectedHash = "M/pZYKVnSzOmJyP8nOxzaFajrNBkuiX5zm7OXvlD+TM=";

        /// <summary>
        /// Name of the key column: CreateTable makes it the primary key, and every query selects or
        /// filters on it.
        /// </summary>
        private const string Mlfb = "MLFB";

        private string m_ConnectionString;

        /// <summary>
        /// The lock belongs to each instance, so it serialises hash checks only among calls on the
        /// same object.
        /// </summary>
        private readonly object m_Lock = new();

        /// <summary>
        /// Marker returned by GetTableName when no dictionary key matches; GetPmdValue treats it as
        /// no table and returns default.
        /// </summary>
        private readonly string m_UnknownTablename = "TableNameNotFound";

        /// <summary>
        /// Static, so it is shared by all instances; CheckFileHash sets it to true after a passing
        /// check, which makes every later Initialize in the process skip the check.
        /// </summary>
        public static bool IsHashCheckedDisabled { get; set; } = false;

        /// <summary>
        /// Must run before any other member, because it sets the connection string used by
        /// GetConnectionInternal; with isReadonly the file is opened read-only, so writes through
        /// this object fail.
        /// </summary>
        public void Initialize(string path, bool isReadonly = true)
        {
            // Runs before the connection string is set; a mismatching file ends the process here.
            CheckFileHash(path, m_ExpectedHash);

            if (isReadonly)
            {
                m_ConnectionString = $"Data Source={path};Mode=ReadOnly";
            }
            else
            {
                m_ConnectionString = $"Data Source={path}";
            }
        }

        /// <summary>
        /// Returns an already opened connection with the custom functions registered; the caller
        /// owns it and must dispose it, for example after passing it to the GetPmdValue overload
        /// that takes a connection.
        /// </summary>
        public IDbConnection GetTemporaryConnection()
        {
            return GetConnectionInternal();
        }

        /// <summary>
        /// Returns without doing anything when either list is null or empty or their counts differ,
        /// so a skipped table raises no error.
        /// </summary>
        public void CreateTable(string tableName, IReadOnlyList<string> colNames, IReadOnlyList<string> colDataTypes)
        {
            if (colNames is null || colNames.Count <= 0)
            {
                return;
            }

            if (colDataTypes is null || colDataTypes.Count <= 0)
            {
                return;
            }

            if (colDataTypes.Count != colNames.Count)
            {
                return;
            }

            string cmd = GeneratePMDDataCreateTableCommand(tableName, colNames, colDataTypes);

            using SqliteConnection connection = GetConnectionInternal();
            // The command has no IF NOT EXISTS, so executing it against an existing table throws.
            _ = connection.Execute(cmd);
        }

        /// <summary>
        /// Each entry becomes its own INSERT, whose column list comes from that entry's keys, so
        /// entries with different key sets can share one call.
        /// </summary>
        public int Insert(string tablename, IEnumerable<PmdSqlEntryModel> entries)
        {
            if (entries is null || !entries.Any())
            {
                return 0;
            }

            if (tablename is null || !tablename.Any())
            {
                return 0;
            }

            int inserts = 0;

            using SqliteConnection connection = GetConnectionInternal();
            using SqliteTransaction transaction = connection.BeginTransaction();
            foreach (PmdSqlEntryModel entry in entries)
            {
                using SqliteCommand command = new(GenerateInsertCommand(tablename, entry), connection, transaction);
                // Null values are stored as empty strings, since CreateTable declares the value
                // columns NOT NULL.
                _ = command.Parameters.AddWithValue("@mlfb", entry.Mlfb ?? string.Empty);
                for (int i = 0; i < entry.PmdValuesByKey.Count; ++i)
                {
                    // The names @p0, @p1 ... follow the same index order that
                    // GenerateInsertCommand used for the column names, which is what pairs each
                    // value with its key.
                    _ = command.Parameters.AddWithValue("@p" + i, entry.PmdValuesByKey[i].Value ?? string.Empty);
                }
                _ = command.ExecuteNonQuery();
                // Counts entries, not the row counts reported by ExecuteNonQuery.
                inserts++;
            }
            transaction.Commit();

            return inserts;
        }

        public int InsertReferenceFiles(string tablename, (string Mlfb, string filename)[] refrenceAssociations)
        {
            string cmd = $"INSERT INTO '{tablename}' ('{Mlfb}', 'TableName', 'SourceFile') VALUES (@index, @mlfb, @filename);";

            int inserts = 0;
            using SqliteConnection connection = GetConnectionInternal();
            using SqliteTransaction transaction = connection.BeginTransaction();
            for (int index = 0; index < refrenceAssociations.Length; ++index)
            {
                (string Mlfb, string filename) association = refrenceAssociations[index];
                // Sums the affected-row counts reported by Dapper; the index is passed as text
                // formatted with the invariant culture.
                inserts += connection.Execute(cmd, new
                {
                    index = index.ToString(CultureInfo.InvariantCulture),
                    mlfb = association.Mlfb ?? string.Empty,
                    filename = association.filename ?? string.Empty
                }, transaction);
            }
            transaction.Commit();

            return inserts;
        }

        public IEnumerable<string> GetAllMlfbs(string tablename)
        {
            using SqliteConnection connection = GetConnectionInternal();
            // ToList runs the query before the using declaration disposes the connection; deferred
            // enumeration would hit a closed connection.
            return connection.Query<string>($@"
                SELECT {Mlfb}
                FROM {tablename}
            ").ToList();
        }

        public IEnumerable<string> GetAllMlfbs(string tablename, string regex)
        {
            using SqliteConnection connection = GetConnectionInternal();
            // REGEXP is answered by the regexp function registered in GetConnectionInternal, with
            // @regex as pattern and each MLFB as input, so an unanchored pattern matches anywhere
            // in the value.
            return connection.Query<string>($@"
                SELECT {Mlfb}
                FROM {tablename}
                WHERE {Mlfb} REGEXP @{nameof(regex)}
            ", new { regex }).ToList();
        }

        /// <summary>
        /// Returns an empty list unless the descriptor is string-typed with a key and a table name
        /// and the search value is not empty.
        /// </summary>
        public IList<string> GetAllMatchingItemsUsingDbFunction(PmdDescr pmdDescr, string searchValue, PmdHelper.ReturnItemType returnItemType, bool matchStartsWith)
        {
            IList<string> retVal = [];
            if (pmdDescr is null || pmdDescr.Type != PmdValueType.PmdString ||
                string.IsNullOrEmpty(pmdDescr.Key) || string.IsNullOrEmpty(searchValue) ||
                string.IsNullOrEmpty(pmdDescr.TableName))
            {
                return retVal;
            }

            using SqliteConnection connection = GetConnectionInternal();
            IList<string> queryResult = null;

            // For ReturnItemType.Value the value column is returned, otherwise MLFB; Dapper maps
            // the first selected column into the result strings.
            string propMlfb = returnItemType == PmdHelper.ReturnItemType.Value ? pmdDescr.Key : Mlfb;
            try
            {
                // matchStartsWith is interpolated as the literal True or False, and twosidedregexp
                // calls TwoSideRegex once per row.
                queryResult = connection.Query<string>($@"
                    SELECT {propMlfb}, twosidedregexp(@{nameof(searchValue)}, {pmdDescr.Key}, {matchStartsWith}) as result
                    FROM {pmdDescr.TableName}
                    WHERE result == TRUE
                ", new { searchValue }).ToList();
            }
            catch (Exception ex)
            {
                // Any query or regex error is logged and turns into an empty result.
                CPDLogger.Error(ex, "Error during GetAllMatchingItems", false, true);
                queryResult = Array.Empty<string>();
            }
            return queryResult;
        }

        /// <summary>
        /// Returns the descriptor's key column for all rows of its table; a null descriptor or any
        /// query error yields an empty list.
        /// </summary>
        public IList<string> GetAllItems(PmdDescr pmdDescr)
        {
            IList<string> retVal = [];
            if (pmdDescr is null)
            {
                return retVal;
            }

            using SqliteConnection connection = GetConnectionInternal();
            IList<string> queryResult = null;

            try
            {
                queryResult = connection.Query<string>($@"
                    SELECT {pmdDescr.Key}
                    FROM {pmdDescr.TableName}
                ").ToList();
            }
            catch (Exception ex)
            {
                CPDLogger.Error(ex, "Error during GetAllItems", false, true);
                queryResult = Array.Empty<string>();
            }
            return queryResult;
        }

        public IReadOnlyList<string> GetAllExactMatchingItems(PmdDescr pmdDescr, string searchValue, PmdHelper.ReturnItemType returnItemType)
        {
            if (pmdDescr is null || pmdDescr.Type != PmdValueType.PmdString ||
                string.IsNullOrEmpty(pmdDescr.Key) || string.IsNullOrEmpty(searchValue) ||
                string.IsNullOrEmpty(pmdDescr.TableName))
            {
                return [];
            }

            // The selected column is always MLFB, while the filter column depends on
            // returnItemType: for Value, rows whose value column equals searchValue exactly;
            // otherwise, rows whose MLFB equals it.
            string propMlfb = returnItemType == PmdHelper.ReturnItemType.Value ? pmdDescr.Key : Mlfb;
            using SqliteConnection connection = GetConnectionInternal();
            return connection.Query<string>($@"
                SELECT {Mlfb}
                FROM {pmdDescr.TableName}
                WHERE {propMlfb} == @{nameof(searchValue)}
            ", new { searchValue }).ToList();
        }

        /// <summary>
        /// Opens a connection for this single lookup; the overload taking a connection lets many
        /// lookups share one.
        /// </summary>
        public T GetPmdValue<T>(string mlfb, PmdDescr pmdDescr)
        {
            using SqliteConnection connection = GetConnectionInternal();
            return GetPmdValue<T>(mlfb, pmdDescr, connection);
        }

        /// <summary>
        /// Returns default for an empty MLFB, a descriptor without a key, an unresolvable table, no
        /// matching row or any query error.
        /// </summary>
        public T GetPmdValue<T>(string mlfb, PmdDescr pmdDescr, IDbConnection connection)
        {
            if (string.IsNullOrEmpty(mlfb) || pmdDescr is null || string.IsNullOrEmpty(pmdDescr.Key))
            {
                return default;
            }

            string tableName = string.Empty;
            if (!string.IsNullOrEmpty(pmdDescr.TableName))
            {
                tableName = pmdDescr.TableName;
            }
            else
            {
                // Without a table name on the descriptor, the table is inferred from the MLFB
                // itself through the substring match in GetTableName.
                tableName = GetTableName(mlfb);
                if (tableName == m_UnknownTablename)
                {
                    return default;
                }
            }

            string getValueCommand = $"SELECT {pmdDescr.Key} FROM {tableName} WHERE {Mlfb} = @{nameof(mlfb)}";

            T retVal;
            try
            {
                // QueryFirstOrDefault yields default(T) when no row matches; otherwise Dapper
                // converts the column value to T.
                retVal = connection.QueryFirstOrDefault<T>(getValueCommand, new { mlfb });
            }
            catch (SqliteException)
            {
                // Errors are swallowed, so a missing column or a failed conversion looks the same
                // to the caller as a missing value.
                return default;
            }
            catch (Exception)
            {
                return default;
            }

            return retVal;
        }

        /// <summary>
        /// Returns the value of the first TableNameDict entry whose key occurs in the given name,
        /// in the dictionary's enumeration order; an empty input gives string.Empty rather than the
        /// unknown marker.
        /// </summary>
        public string GetTableName(string filename)
        {
            if (string.IsNullOrEmpty(filename))
            {
                return string.Empty;
            }
            string tableName = m_UnknownTablename;

            foreach (KeyValuePair<string, string> location in DatabaseHelper.TableNameDict)
            {
                if (filename.Contains(location.Key, StringComparison.InvariantCulture))
                {
                    tableName = location.Value;
                    break;
                }
            }

            return tableName;
        }

        /// <summary>
        /// For table T, columns [A, B] and types [TEXT, INTEGER] it builds CREATE TABLE 'T' (MLFB
        /// TEXT PRIMARY KEY,A TEXT NOT NULL,B INTEGER NOT NULL); so a second row with the same MLFB
        /// is rejected.
        /// </summary>
        private static string GeneratePMDDataCreateTableCommand(string tableName, IReadOnlyList<string> colNames, IReadOnlyList<string> colDataTypes)
        {
            StringBuilder strBuild = new();
            _ = strBuild.Append($"CREATE TABLE '{tableName}' ({Mlfb} TEXT PRIMARY KEY,");
            for (int i = 0; i < colNames.Count; ++i)
            {
                _ = strBuild.Append(colNames[i]);
                _ = strBuild.Append(' ');
                _ = strBuild.Append(colDataTypes[i]);
                _ = strBuild.Append(" NOT NULL");
                // The comma goes only between columns, so the closing parenthesis follows the last
                // column directly.
                if (i < colNames.Count - 1)
                {
                    _ = strBuild.Append(',');
                }
            }

            _ = strBuild.Append(");");
            return strBuild.ToString();
        }

        private static string GenerateInsertCommand(string tablename, PmdSqlEntryModel model)
        {
            StringBuilder strBuild = new();
            _ = strBuild.Append($"INSERT INTO {tablename}({Mlfb}, ");
            _ = strBuild.Append(string.Join(", ", model.PmdValuesByKey.Select(x => x.Key)));
            _ = strBuild.Append(") VALUES (@mlfb, ");
            _ = strBuild.Append(string.Join(", ", model.PmdValuesByKey.Select((x, i) => "@p" + i)));
            _ = strBuild.Append(')');
            return strBuild.ToString();
        }

        private void CheckFileHash(string filePath, string expectedHash)
        {
            if (IsHashCheckedDisabled)
            {
                return;
            }

            lock (m_Lock)
            {
                // A mismatch logs and calls Environment.FailFast, which ends the process at once
                // without running finally blocks, so leaving this block means the hash matched.
                if (!FileHashChecker.DoesFileHashMatch(filePath, expectedHash))
                {
                    CPDLogger.Error("TST closed because of validation error. (#CPD42)", true, true);
                    Environment.FailFast("TST closed because of validation error. (#CPD42)");
                }
            }

            //Only check it once
            IsHashCheckedDisabled = true;
        }

        /// <summary>
        /// Opens a new connection on every call and registers two scalar functions on it, so they
        /// exist only on connections created here.
        /// </summary>
        private SqliteConnection GetConnectionInternal()
        {
            SqliteConnection connection = new(m_ConnectionString);
            connection.Open();
            // SQLite evaluates X REGEXP Y as regexp(Y, X), so the first argument is the pattern
            // and the second the column value.
            connection.CreateFunction<string, string, bool>(
                 "regexp",
                 (pattern, input) => Regex.IsMatch(input, pattern));
            connection.CreateFunction(
                "twosidedregexp",
                (string searchValue, string val, bool matchStartsWith) => TwoSideRegex(searchValue, val, matchStartsWith));
            return connection;
        }

        /// <summary>
        /// Matches in both directions, case-insensitive, reading the stored value as a
        /// start-anchored regex: first the stored value against the search text, then the search
        /// text as a pattern against the stored value; true if either matches.
        /// </summary>
        private static bool TwoSideRegex(string searchValue, string compareValue, bool matchStartsWith)
        {
            //#NO_DATA# is sometimes searched for. In those cases we need to take
            //it as if no valid value was in the data base.
            if (!string.IsNullOrEmpty(compareValue) &&
                !compareValue.Equals("#NO_DATA#") &&
                !string.IsNullOrEmpty(searchValue))
            {
                //searche item expression is still a regex.
                //Beginning with ^ is maybe not set because of make string "<attr> like ^ <value> ^" as reg expression
                //So it is sure to begin with ^ to have a startswith expression.
                string cleanCompareValue = compareValue.TrimStart('^');
                Regex comparisonRegexToSearchItem;
                if (matchStartsWith)
                {
                    // Cuts the stored pattern to the search length, so a short search matches a
                    // longer stored prefix: search 6ES7 and stored ^6ES7214 give len = min(7, 4) =
                    // 4 and the regex ^6ES7, which matches.
                    int len = Math.Min(cleanCompareValue.Length, searchValue.Length);
                    comparisonRegexToSearchItem = new Regex($"^{cleanCompareValue.AsSpan(0, len)}", RegexOptions.IgnoreCase);
                }
                else
                {
                    comparisonRegexToSearchItem = new Regex("^" + cleanCompareValue, RegexOptions.IgnoreCase);
                }

                // Anchor characters are trimmed from the search text because here it is the input,
                // not a pattern.
                if (comparisonRegexToSearchItem.IsMatch(searchValue.Trim('^', '$')))
                {
                    return true;
                }

                // Reverse direction, with the search text as pattern and a leading ^ added only if
                // missing: with matchStartsWith false, search 6ES72 against stored 6ES7214 fails
                // above but matches here.
                Regex compRegexForCompareValue = new Regex((!searchValue.StartsWith('^') ? "^" : "") + searchValue, RegexOptions.IgnoreCase);
                if (compRegexForCompareValue.IsMatch(cleanCompareValue))
                {
                    return true;
                }
            }
            // Empty inputs fall through to false without building any regex.
            return false;
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
