/*
 * Contract for a disposable curve store that must be initialized with a path, read-only unless
 * told otherwise, before use.
 */
namespace Siemens.Dalrilin.CurveDataLib.Database;

public interface ICurveDatabase : IDisposable
{
    void Initialize(string path, bool isReadonly = true);

    void CreateTables();

    void Insert(IEnumerable<CurveSqlEntryModel> entries);

    IEnumerable<CurveSqlEntryModel> ReadAllEntries();

    IReadOnlyDictionary<string, string> ReadAllFiles();

    string ReadFile(string fileName);
}
