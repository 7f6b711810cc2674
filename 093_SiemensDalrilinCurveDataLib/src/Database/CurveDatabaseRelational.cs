/*
 * Stores curve files in a SQLite database and reads them back, using Dapper for the queries. Each
 * file's payload text goes once into a CurveData row, and CurveAssociation rows point to it by
 * CurveDataId. Initialize must run first because every other method uses the connection it opens.
 * The read methods join the two tables and rebuild each file as a JSON object made from its stored
 * header and data texts.
 */
using Dapper;
using Microsoft.Data.Sqlite;
using Siemens.Dalrilin.CurveDataLib.Database;
using static Siemens.Dalrilin.CurveDataLib.Database.DatabaseExtensions;
namespace Siemens.Dalrilin.CurveDataLib.Database;

public class CurveDatabaseRelational: ICurveDatabase, IDisposable
{
    #region Private Attributes

    /// <summary>
    /// Stays null until Initialize runs.
    /// </summary>
    private SqliteConnection m_Connection = null!;

    #endregion Private Attributes


    #region Public

    /// <summary>
    /// Read-only mode suits the read methods; CreateTables and Insert need isReadonly false, and
    /// the default read-write mode also creates the file if it is missing.
    /// </summary>
    public void Initialize(string path, bool isReadonly = true)
    {

        if (isReadonly)
        {
            m_Connection = new ($"Data Source={path};Mode=ReadOnly;");
        }
        else
        {
            m_Connection = new($"Data Source={path}");
        }

        m_Connection.Open();
    }


    /// <summary>
    /// Both CREATE TABLE statements go in one batch. Without IF NOT EXISTS, a second call on the
    /// same database fails.
    /// </summary>
    public void CreateTables()
    {
        var sql = new[]
        {
            """
            CREATE TABLE CurveData(
                Id INTEGER PRIMARY KEY,              
                OriginalFileName TEXT NOT NULL,
                Data TEXT NOT NULL
            );
            """,
            
            """
            CREATE TABLE CurveAssociation(
                Id INTEGER PRIMARY KEY,
                Type TEXT NOT NULL,
                Protector TEXT NOT NULL,
                FileName TEXT NOT NULL,
                Header TEXT NOT NULL,
                CurveDataId INTEGER NOT NULL,
                FOREIGN KEY(CurveDataId)
                    REFERENCES CurveData(Id)
            );
            """
        };

        m_Connection.Execute(string.Join("\r\n\r\n", sql));
    }


    /// <summary>
    /// Returns at once on null or empty input; otherwise writes everything in one transaction and
    /// sets CurveDataId on each entry.
    /// </summary>
    public void Insert(IEnumerable<CurveSqlEntryModel> entries)
    {
        if (entries == null || !entries.Any()) return;

        using var transaction = m_Connection.BeginTransaction();

        var commandInsertData = m_Connection.CreateCommand(
            """
                INSERT INTO CurveData(
                    OriginalFileName,
                    Data)
                VALUES ($filename, $json)
            """);
        var paramInsertDataFileName = commandInsertData.CreateAndAddParameter("$filename");
        var paramInsertDataFile = commandInsertData.CreateAndAddParameter("$json");
        // Reads back the rowid that the CurveData insert just made, on the same connection.
        var commandSelectLastIndex = m_Connection.CreateCommand("SELECT last_insert_rowid()");

        // Lets entries that share an OriginalFileName share one CurveData row. For A("x"), B("x")
        // and C("y"), two CurveData rows and three associations are written, and A and B get the
        // same id. B's DataJson is never stored.
        Dictionary<string, long> originalFileNameLookup = new();

        foreach (var entry in entries)
        {
            if (originalFileNameLookup.TryGetValue(entry.OriginalFileName, out var value))
            {
                entry.CurveDataId = value;
            }
            else
            {
                paramInsertDataFileName.Value = entry.OriginalFileName;
                paramInsertDataFile.Value = entry.DataJson;
                commandInsertData.ExecuteNonQuery();
                entry.CurveDataId = (long)commandSelectLastIndex.ExecuteScalar()!;
                originalFileNameLookup.Add(entry.OriginalFileName, entry.CurveDataId);
            }
        }

        var commandInsert = m_Connection.CreateCommand(
            """
                INSERT INTO CurveAssociation(
                    Type,
                    Protector,
                    FileName,
                    Header,
                    CurveDataId)
                VALUES ($type, $protector, $fileName, $header, $curveDataId)
            """);

        var paramType = commandInsert.CreateAndAddParameter("$type");
        var paramProtector = commandInsert.CreateAndAddParameter("$protector");
        var paramFileName = commandInsert.CreateAndAddParameter("$fileName");
        var paramHeader = commandInsert.CreateAndAddParameter("$header");
        var paramCurveDataId = commandInsert.CreateAndAddParameter("$curveDataId");

        // Runs only after the first loop has set CurveDataId on every entry, so each association
        // row gets a valid foreign key.
        foreach (var entry in entries)
        {
            paramType.Value = entry.TypeVoltage;
            paramProtector.Value = entry.Protector;
            paramFileName.Value = entry.FileName;
            paramHeader.Value = entry.HeaderJson;
            paramCurveDataId.Value = entry.CurveDataId;

            commandInsert.ExecuteNonQuery();
        }

        // If an insert throws first, the transaction is disposed without commit and its rows are
        // not kept.
        transaction.Commit();

    }


    /// <summary>
    /// Maps each file name of one protector to its rebuilt JSON.
    /// </summary>
    public IReadOnlyDictionary<string, string> ReadFileNames(string protectorMlfb)
    {
        var rows = m_Connection.Query<(string FileName, string Header, string Data)>(
            """
            SELECT FileName, Header, Data
            FROM CurveAssociation
            JOIN CurveData
            ON CurveAssociation.CurveDataId = CurveData.Id
            Where Protector = @protectorMlfb
            """, new { protectorMlfb });

        Dictionary<string, string> results = new();

        foreach (var row in rows)
        {
            var key = row.FileName;
            // Header and Data are spliced in unquoted, so the result is valid JSON only if both
            // stored texts are JSON values themselves.
            var value = @$"
                    {{
                        ""{CurveSqlEntryModel.JsonHeader}"":{row.Header},
                        ""{CurveSqlEntryModel.JsonData}"":{row.Data}
                    }}";

            // If one file name appears in several rows, the first row returned wins.
            if (!results.ContainsKey(key)) results.Add(key, value);
        }

        return results;
    }


    /// <summary>
    /// The aliases rename the Type, Header and Data columns to the model's property names so Dapper
    /// can fill them. ToList reads all rows before the method returns.
    /// </summary>
    public IEnumerable<CurveSqlEntryModel> ReadAllEntries()
    {
        return m_Connection.Query<CurveSqlEntryModel>(
            """
            SELECT *, Type AS TypeVoltage, Header AS HeaderJson, Data AS DataJson
            FROM CurveAssociation
            JOIN CurveData
            ON CurveAssociation.CurveDataId = CurveData.Id
            """).ToList();
    }


    /// <summary>
    /// Builds the same name-to-JSON map as ReadFileNames, but over every association row instead of
    /// one protector's.
    /// </summary>
    public IReadOnlyDictionary<string, string> ReadAllFiles()
    {
        var rows = m_Connection.Query<(string FileName, string Header, string Data)>(
            """
            SELECT FileName, Header, Data
            FROM CurveAssociation
            JOIN CurveData
            ON CurveAssociation.CurveDataId = CurveData.Id
            """);
        Dictionary<string, string> results = new();

        foreach (var row in rows)
        {
            var key = row.FileName;
            var value = @$"
                    {{
                        ""{CurveSqlEntryModel.JsonHeader}"":{row.Header},
                        ""{CurveSqlEntryModel.JsonData}"":{row.Data}
                    }}";

            if (!results.ContainsKey(key)) results.Add(key, value);
        }

        return results;
    }


    public IReadOnlyList<string> ReadAllFilenames()
    {
        // Distinct is needed because one file name can occur in several association rows.
        return m_Connection.Query<string>(
            """
            SELECT FileName
            FROM CurveAssociation
            JOIN CurveData
            ON CurveAssociation.CurveDataId = CurveData.Id
            """).Distinct().ToArray();
    }


    /// <summary>
    /// Returns null when no row matches, because FirstOrDefault on an empty dictionary yields a
    /// default pair.
    /// </summary>
    public string ReadFile(string fileName)
    {
        var rows = m_Connection.Query<(string FileName, string Header, string Data)>(
            """
            SELECT FileName, Header, Data
            FROM CurveAssociation
            JOIN CurveData
            ON CurveAssociation.CurveDataId = CurveData.Id
            Where FileName = @fileName
            """, new { fileName });

        Dictionary<string, string> results = new();

        foreach (var row in rows)
        { 
            var key = row.FileName;
            var value = @$"
                    {{
                        ""{CurveSqlEntryModel.JsonHeader}"":{row.Header},
                        ""{CurveSqlEntryModel.JsonData}"":{row.Data}
                    }}";

            if (!results.ContainsKey(key)) results.Add(key, value);
        }

        return results.FirstOrDefault().Value;
    }
    #endregion Public


    #region IDisposable and Finalizer

    /// <summary>
    /// Any exception from disposing the connection is caught and ignored, so Dispose does not throw
    /// because of it.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            try
            {
                m_Connection?.Dispose();
            }
            catch (Exception)
            {
            }
        }
    }
    public void Dispose()
    {
        Dispose(true);

        GC.SuppressFinalize(this);
    }

    #endregion IDisposable and Finalizer
}
