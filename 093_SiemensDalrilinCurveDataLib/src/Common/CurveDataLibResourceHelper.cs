/*
 * Reads curve file names and contents from the curve database. Each method opens its own
 * CurveDatabaseRelational, initializes it with the path from DatabaseHelper, reads, and disposes
 * it before returning. No connection is shared between calls. The listing methods then filter
 * names by extension, by an error marker or by a type suffix.
 */
using Siemens.Dalrilin.CurveDataLib.Common;
using Siemens.Dalrilin.CurveDataLib.Database;

namespace Siemens.Dalrilin.CurveDataLib.Common;

public static class CurveDataLibResourceHelper
{
    /// <summary>
    /// Prefix removed from listed names by GetAllTxtFiles.
    /// </summary>
    public static readonly string ResourceNameSpace = "Siemens.Dalrilin.CurveDataLib.Resources.CurveData.";

    public static IEnumerable<string> GetCurveFileNames()
    {
        IEnumerable<string> names;
        using (var db = new CurveDatabaseRelational())
        {
            db.Initialize(DatabaseHelper.GetDBPath());
            names = db.ReadAllFilenames();
        }

        return names;
    }

    public static IReadOnlyDictionary<string, string> GetCurveFiles()
    {
        IReadOnlyDictionary<string, string> entries;
        using (var db = new CurveDatabaseRelational())
        {
            db.Initialize(DatabaseHelper.GetDBPath());
            entries = db.ReadAllFiles();
        }
        return entries;
    }

    /// <summary>
    ///     Returns all file names which are available in the curve database.
    ///     The RESOURCE PREFIX is removed as well as filenames without ".txt" and files
    ///     conatining the string "Error_Curve"
    /// </summary>
    public static IReadOnlyCollection<string> GetAllTxtFiles()
    {
        var names = new List<string>();
        foreach (var name in GetCurveFileNames())
        {
            // The extension comparison is case-sensitive, so names ending in ".TXT" are skipped.
            if (Path.GetExtension(name) != ".txt" || name.Contains("Error_Curve", StringComparison.Ordinal))
            {
                continue;
            }

            // The prefix is removed wherever it occurs in the name, not only at the start.
            names.Add(name.Replace(ResourceNameSpace, "", StringComparison.Ordinal));
        }

        return names;
    }

    public static string GetFileContent(string filename)
    {
        string content = null;
        using (var db = new CurveDatabaseRelational())
        {
            db.Initialize(DatabaseHelper.GetDBPath());
            content = db.ReadFile(filename);
        }

        return content;
    }

    public static IReadOnlyDictionary<string, string> GetAllTxtFilesByType(string type)
    {
        IReadOnlyDictionary<string, string> namesToPath;
        using (var db = new CurveDatabaseRelational())
        {
            db.Initialize(DatabaseHelper.GetDBPath());
            namesToPath = db.ReadAllFiles();
        }

        var filteredNamesToPath = new Dictionary<string, string>();

        foreach (var name in namesToPath)
        {
            // Type "DE" keeps "B_400V_DE.txt" and any other name ending in "DE.txt", since only
            // the suffix is tested.
            if (name.Key.EndsWith(type + CurvesFilenameMatchHelper.FileExtension,
                                  StringComparison.InvariantCulture) == false)
            {
                continue;
            }

            // Only the first entry for a name is kept.
            if (filteredNamesToPath.ContainsKey(name.Key))
            {
                continue;
            }

            filteredNamesToPath.Add(name.Key, name.Value);
        }

        return filteredNamesToPath;
    }
}
