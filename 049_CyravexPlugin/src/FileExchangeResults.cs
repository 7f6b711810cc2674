// Written from the callers of IFileExchange (016 FileExchange, the plug-ins 275/276): the file filters of the open and
// save dialogs and their results.
using System.IO;

namespace Cyravex.Plugin;

/// <summary>
///   A filter of a file dialog: its description and its extensions without "*." (none means all files).
/// </summary>
[PublicAPI]
public class ExtensionFilter
{
    public ExtensionFilter(string description, IEnumerable<string> extensions)
    {
        Description = description;
        Extensions = extensions?.ToList() ?? new List<string>();
    }

    public string Description { get; }

    public IReadOnlyList<string> Extensions { get; }
}

/// <summary>
///   The file the user chose to open, opened for reading; Success is false when the dialog was cancelled.
/// </summary>
[PublicAPI]
public class OpenFileResult
{
    public OpenFileResult(bool success, Stream stream, string fileName)
    {
        Success = success;
        Stream = stream;
        FileName = fileName;
    }

    public bool Success { get; }

    public Stream Stream { get; }

    public string FileName { get; }
}

/// <summary>
///   Whether the data was saved, and where.
/// </summary>
[PublicAPI]
public class SaveFileResult
{
    private SaveFileResult(bool success, string fileName)
    {
        Success = success;
        FileName = fileName;
    }

    public static SaveFileResult Failure { get; } = new(false, string.Empty);

    public static SaveFileResult Successful(string fileName) => new(true, fileName);

    public bool Success { get; }

    public string FileName { get; }
}
