
/*
 * Contract for the PMD store: open a database file, create tables, insert rows and file
 * references, and list MLFB values per table, optionally with a regex argument.
 */
namespace Siemens.Dalrilin.PmdDataLib.Database;

public interface IPmdDatabase: IDisposable
{
    /// <summary>
    /// isReadonly defaults to true, so callers that write must pass false.
    /// </summary>
    void Initialize(string path, bool isReadonly = true);
    void CreateTable(string tableName, IReadOnlyList<string> colNames, IReadOnlyList<string> colDataTypes);
    int Insert(string tablename, IEnumerable<PmdSqlEntryModel> entries);
    IEnumerable<string> GetAllMlfbs(string tablename);
    IEnumerable<string> GetAllMlfbs(string tablename, string regex);
    string GetTableName(string filename);
    int InsertReferenceFiles(string tablename, (string Mlfb, string filename)[] refrenceAssociations);
}
