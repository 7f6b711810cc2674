/*
 * Adds a main-menu command that imports a VDMA library file into user storage. The user picks an
 * XML file and the VDMA loader parses it; a null result shows an import error. Next, the info of
 * every stored library plus the built-in one is loaded. If any of them has the new library's
 * database file name, the import stops with an overwrite error. Otherwise the picked stream is
 * rewound, copied into user storage under the sanitized file name, and the collection is reloaded.
 * An unsuccessful file request ends the command without any message.
 */
using System.IO;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Catalog;

internal class VdmaImportMenuItem : MenuItem
{
    private readonly IFileExchange _fileExchange;
    private readonly ILocalization _localization;
    private readonly IPluginPopupService _popupService;
    private readonly VdmaCollection _vdmaCollection;
    private readonly IVdmaLoader _vdmaLoader;


    public VdmaImportMenuItem(
        IFileExchange fileExchange,
        IPluginPopupService popupService,
        IVdmaLoader vdmaLoader,
        ILocalization localization,
        VdmaCollection vdmaCollection)
    {
        _fileExchange = fileExchange;
        _popupService = popupService;
        _vdmaLoader = vdmaLoader;
        _localization = localization;
        _vdmaCollection = vdmaCollection;
    }

    public override string AutomationId => "MainMenuItem_Import_VdmaLibrary";
    public override ICommand Command => new DelegateCommand(OpenVdma);


    public override string GetTitle(System.Globalization.CultureInfo culture)
    {
        return _localization.GetText("SafetyEvaluation.VdmaImport.MenuItemTitle");
    }

    /// <summary>
    /// Opens a stored file by path and reads only its info. The using declaration closes the file
    /// when the method returns, after LoadInfo has finished.
    /// </summary>
    private VdmaInfo LoadVdmaInfo(string v)
    {
        using var file = File.OpenRead(v);
        return _vdmaLoader.LoadInfo(file);
    }

    private void OpenVdma()
    {
        var result = RequestVdma();
        if (!result.Success)
        {
            return;
        }

        var vdma = _vdmaLoader.Load(result.Stream);
        if (vdma == null)
        {
            ShowImportError();
            return;
        }

        // Every stored file is opened and parsed on each import, and Any stops at the first match.
        // The == comparison is ordinal and case-sensitive, so names that differ only in case do
        // not match.
        if (_fileExchange.EnumerateFilesInUserStorage().Select(LoadVdmaInfo)
            .Concat([ _vdmaLoader.LoadBuiltIn().Info ])
            .Any(info => info.DbFileName == vdma.Info.DbFileName))
        {
            ShowOverwriteError();
            return;
        }

        // Rewinding makes the write start at the beginning of the file, whatever position Load
        // left the stream at.
        result.Stream.Seek(0, SeekOrigin.Begin);
        // The stored file takes the sanitized name, while the duplicate check above compares the
        // unsanitized DbFileName.
        _fileExchange.WriteToUserStorage(result.Stream, vdma.Info.SanitizedDbFileName);
        // Reload lets the collection pick up the newly written file.
        _vdmaCollection.Reload();
    }

    private OpenFileResult RequestVdma()
    {
        var filterDescription = _localization.GetText(
            "SafetyEvaluation.VdmaImport.VdmaLibraryFilterDescription");
        // A single filter limits the dialog to files with the xml extension.
        var extensions = new[]
        {
            new ExtensionFilter(filterDescription, new[] { "xml" })
        };

        return _fileExchange.OpenFile(
            extensions,
            _localization.GetText("SafetyEvaluation.VdmaImport.ImportDialogTitle"));
    }

    private void ShowImportError()
    {
        var definition = new MessageBoxDefinition
        {
            FooterButtons = MessageBoxFooterButtons.Ok,
            Icon = MessageBoxIcons.Error,
            Message = _localization.GetText("SafetyEvaluation.VdmaImport.ErrorDialog.Message"),
            Title = _localization.GetText("SafetyEvaluation.VdmaImport.ErrorDialog.Title")
        };
        _popupService.ShowMessageBox(definition);
    }

    private void ShowOverwriteError()
    {
        var definition = new MessageBoxDefinition
        {
            FooterButtons = MessageBoxFooterButtons.Ok,
            Icon = MessageBoxIcons.Error,
            Message = _localization.GetText("SafetyEvaluation.VdmaImport.OverwriteDialog.Message"),
            Title = _localization.GetText("SafetyEvaluation.VdmaImport.OverwriteDialog.Title")
        };
        _popupService.ShowMessageBox(definition);
    }
}
