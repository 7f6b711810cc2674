/*
 * Gives plugin code file access through dialogs and a private storage folder under the application
 * data path, named after the plugin id. Opening and saving turn extension filters into dialog
 * filters, show the dialog, then read or write the chosen file. Exceptions there are logged and
 * reported as a failed result. Storage writes and removals join the given name to the plugin
 * folder and refuse any result that resolves outside it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Settings;
using Cyravex.Business;
using Cyravex.Collections;
using Cyravex.Logging;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

internal class FileExchange : IFileExchange
{
    private readonly IAppDataPathHelper _appDataPathHelper;
    private readonly ICultureProvider _cultureProvider;
    private readonly IDialogService _dialogService;
    private readonly ILocaleTextService _localeTextService;
    private readonly Guid _pluginId;

    public FileExchange(
        IDialogService dialogService,
        TstPlugin pluginInstance,
        IAppDataPathHelper appDataPathHelper,
        ILocaleTextService localeTextService,
        ICultureProvider cultureProvider
    )
    {
        _dialogService = dialogService;
        _appDataPathHelper = appDataPathHelper;
        _localeTextService = localeTextService;
        _cultureProvider = cultureProvider;
        _pluginId = pluginInstance.Id;
    }

    /// <summary>
    /// Each read rebuilds the path AppData/PluginStorage/&lt;plugin id&gt; and creates the folder
    /// if needed, so callers can use it without checking that it exists.
    /// </summary>
    private string UserStoragePath
    {
        get
        {
            var path = Path.Combine(_appDataPathHelper.AppDataPath, "PluginStorage", _pluginId.ToString());

            Directory.CreateDirectory(path);
            return path;
        }
    }

    /// <summary>
    /// A trailing separator is added before comparing, so a folder "C:\data" does not match a path
    /// "C:\database\x". The comparison ignores case.
    /// </summary>
    private static bool IsInsideFolder(string folder, string path)
    {
        var basePath = Path.GetFullPath(folder)
            .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
    }

    private FileDialogFilterTuple CreateAllFilesFilter()
    {
        return new FileDialogFilterTuple(
            _localeTextService.GetText("All files",
                _cultureProvider.GetCurrentCulture()),
            "*"
        );
    }

    /// <summary>
    /// Example: description "Data" with extensions ["csv","txt"] joins to "csv;*.txt", giving the
    /// label "Data (*.csv;*.txt)" with "csv;*.txt" as the pattern. An empty extension list becomes
    /// the "All files" filter.
    /// </summary>
    private FileDialogFilterTuple FormatFilter(ExtensionFilter filter)
    {
        if (!filter.Extensions.Any()) return CreateAllFilesFilter();
        var extString = string.Join(";*.", filter.Extensions);
        return new FileDialogFilterTuple($"{filter.Description} (*.{extString})", extString);
    }

    private FileDialog GetOpenFileDialog(string title, IEnumerable<FileDialogFilterTuple> filterTuples)
    {
        var dialog = _dialogService.CreateOpenFileDialog(filterTuples);
        dialog.CheckFileExists = true;
        dialog.Title = title;
        return dialog;
    }

    #region Implementation of IFileExchange

    /// <summary>
    /// On OK, the opened FileStream goes to the caller, which owns it and must dispose it. A cancel
    /// or an exception both give an unsuccessful result with Stream.Null.
    /// </summary>
    public OpenFileResult OpenFile(IEnumerable<ExtensionFilter> filters, string title)
    {
        try
        {
            var filterTuples = CreateFilterTuples(filters);
            var dialog = GetOpenFileDialog(title, filterTuples);

            var result = dialog.ShowDialog();

            return result == DialogResult.OK
                ? new OpenFileResult(true, File.OpenRead(dialog.FileName), dialog.FileName)
                : new OpenFileResult(false, Stream.Null, string.Empty);
        }
        catch (Exception e)
        {
            GLog.Warning(this, e);
        }

        return new OpenFileResult(false, Stream.Null, string.Empty);
    }

    private IEnumerable<FileDialogFilterTuple> CreateFilterTuples(IEnumerable<ExtensionFilter> filters)
    {
        // The filters are materialised once so they can be counted. An empty list yields a single
        // "All files" filter.
        var filterList = filters.ToList();
        return filterList.Count == 0
            ? CreateAllFilesFilter().Yield()
            : filterList.Select(FormatFilter);
    }

    public SaveFileResult SaveFile(
        IEnumerable<ExtensionFilter> filters,
        string title,
        string defaultLocation,
        byte[] data
    )
    {
        try
        {
            var filterTuples = CreateFilterTuples(filters);

            // The default location is split so the dialog opens in its folder with its file name
            // filled in.
            var directory = Path.GetDirectoryName(defaultLocation);
            var fileName = Path.GetFileName(defaultLocation);

            var dialog = _dialogService.CreateSaveFileDialog(filterTuples, directory, fileName);
            var result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                // An existing file at the chosen path is overwritten.
                File.WriteAllBytes(dialog.FileName, data);
                return SaveFileResult.Successful(dialog.FileName);
            }

            return SaveFileResult.Failure;
        }
        catch (Exception e)
        {
            GLog.Error(e);
        }

        return SaveFileResult.Failure;
    }

    public bool WriteToUserStorage(Stream sourceFile, string targetFileName)
    {
        // The storage path is read outside the try, so a failure to create the folder is thrown to
        // the caller instead of returning false.
        var storagePath = UserStoragePath;
        var targetPath = Path.Combine(storagePath, targetFileName);

        try
        {
            // Path.Combine returns a rooted target name unchanged, and ".." segments resolve
            // upward. Both cases fail this check and are refused.
            if (!IsInsideFolder(storagePath, targetPath)) return false;

            // File.OpenWrite does not truncate, so deleting first stops a shorter new file from
            // keeping the tail of the old one. Delete does nothing when the file is missing.
            File.Delete(targetPath);

            using var destinationFile = File.OpenWrite(targetPath);

            // Copies from the source stream's current position. The source is not disposed here.
            sourceFile.CopyTo(destinationFile);

            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Returns full paths, enumerated lazily.
    /// </summary>
    public IEnumerable<string> EnumerateFilesInUserStorage() => Directory.EnumerateFiles(UserStoragePath);

    public bool RemoveFromUserStorage(string fileName)
    {
        var storagePath = UserStoragePath;
        var targetPath = Path.Combine(storagePath, fileName);

        try
        {
            if (!IsInsideFolder(storagePath, targetPath)) return false;

            // File.Delete does not throw for a missing file, so removing a name that does not
            // exist still returns true.
            File.Delete(targetPath);

            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    #endregion Implementation of IFileExchange
}
