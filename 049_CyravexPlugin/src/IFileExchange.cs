using System.IO;
using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Interface for handling file operations within the plugin system.
/// </summary>
[PublicAPI]
public interface IFileExchange
{
    /// <summary>
    /// Writes the contents of the source stream to a file in the user storage with the specified file name.
    /// </summary>
    bool WriteToUserStorage(Stream sourceFile, string targetFileName);

    /// <summary>
    /// Enumerates all file names present in the user storage.
    /// </summary>
    IEnumerable<string> EnumerateFilesInUserStorage();

    /// <summary>
    /// Opens a file dialog to select a file, with the specified filters and title.
    /// </summary>
    OpenFileResult OpenFile(IEnumerable<ExtensionFilter> filters, string title);

    /// <summary>
    /// Opens a save file dialog to choose a file location, with the specified filters, title, default location, and data.
    /// </summary>
    SaveFileResult SaveFile(IEnumerable<ExtensionFilter> filters, string title, string defaultLocation, byte[] data);

    /// <summary>
    /// Removes a file with the specified file name from the user storage.
    /// </summary>
    bool RemoveFromUserStorage(string fileName);
}
