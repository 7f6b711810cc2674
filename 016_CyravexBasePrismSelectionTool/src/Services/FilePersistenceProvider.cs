// FilePersistenceProvider: writes a saved solution to the file that was set as output medium (missing from the first
// commit; the shell registers it for IPersistenceProvider and the auto-save writes through it).
using System.IO;

namespace Cyravex.Base.Prism.SelectionTool.Services;

public class FilePersistenceProvider : IPersistenceProvider
{
    private string _outputMedium;

    public void SetOutputMedium(string outputMedium)
    {
        _outputMedium = outputMedium;
    }

    /// <summary>Replaces the file's content with the whole stream, read from its start.</summary>
    public void Save(Stream stream)
    {
        if (string.IsNullOrEmpty(_outputMedium)) throw new InvalidOperationException("No output medium set.");

        if (stream.CanSeek) stream.Position = 0;
        using var file = new FileStream(_outputMedium, FileMode.Create, FileAccess.Write);
        stream.CopyTo(file);
    }
}
