/*
 * Implements file exchange with no file access: opening and saving always fail, storage writes
 * return false, and listing yields nothing.
 */
using System.Collections.Generic;
using System.IO;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

internal class FileExchangeCloud : IFileExchange
{
    #region Implementation of IFileExchange

    public bool WriteToUserStorage(Stream sourceFile, string targetFileName) => false;

    public IEnumerable<string> EnumerateFilesInUserStorage() => [];

    public OpenFileResult OpenFile(IEnumerable<ExtensionFilter> filters, string title) =>
        new(false, Stream.Null, string.Empty);

    public SaveFileResult SaveFile(
        IEnumerable<ExtensionFilter> filters,
        string title,
        string defaultLocation,
        byte[] data
    ) =>
        SaveFileResult.Failure;

    /// <summary>
    /// Removal reports success, since there is never anything stored to remove.
    /// </summary>
    public bool RemoveFromUserStorage(string fileName) => true;

    #endregion Implementation of IFileExchange
}
