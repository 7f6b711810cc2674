/*
 * Turns the result of a print dialog into a print job or a file export and reports how it ended.
 * PrintPdfExportDialogResult builds the print options, asks for a target file in save mode,
 * refuses a target that is held open, shows a cancellable waiting popup and starts
 * IPrintManager.PrintAsync. The continuation OnPrinted shows an error popup on failure and records
 * an order list statistic after a successful PDF export. It then always closes the popup, calls
 * the derived class's OnPrintCompleted hook and disposes the cancellation source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cyravex.Base.Printing;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.Prism.SelectionTool.Plugin.Tasks;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Settings;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Logging;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

/// <summary>
///     Diese Klasse implementiert den Befehl, der das Drucken eines Ergebnisses steuert.
/// </summary>
public abstract class PrintCommandBase : BaseCommand
{
    private IAppSettings _appSettings;
    private readonly IDialogService _dialogService;
    private IInfoWaitingPopUpService _infoWaitingPopUpService;
    private IPendingOperationsService _pendingOperationService;
    private readonly IPopupService _popupService;
    private readonly IAppComponent _appComponent;
    private IPrintManager _printManager;

    private IAppSettings AppSettings => _appSettings ??= ServiceLocator.GetInstance<IAppSettings>();

    private IInfoWaitingPopUpService InfoWaitingPopUpService => _infoWaitingPopUpService ??= ServiceLocator.GetInstance<IInfoWaitingPopUpService>();

    private IPendingOperationsService PendingOperationsService => _pendingOperationService ??= ServiceLocator.GetInstance<IPendingOperationsService>();

    private IPrintManager PrintManager => _printManager ??= ServiceLocator.GetInstance<IPrintManager>();

    /// <summary>
    ///     Initialisiert eine neue Instanz der <see cref="PrintCommandBase" /> Klasse.
    /// </summary>
    /// <param name="dialogService">The dialog-service.</param>
    /// <param name="popupService">The popup service.</param>
    /// <param name="appComponent">The appComponent service.</param>
    protected PrintCommandBase(IDialogService dialogService, IPopupService popupService, IAppComponent appComponent)
    {
        _dialogService = dialogService;
        _popupService = popupService;
        _appComponent = appComponent;
    }
    
    /// <summary>
    ///     Checks whether the file can be written
    /// </summary>
    /// <param name="destinationPath">The path of the file to check.</param>
    /// <returns>File is locked or not</returns>
    private static bool IsFileLocked(string destinationPath)
    {
        // A file that does not exist yet cannot be locked; in print mode the target path is empty,
        // so File.Exists returns false and the check passes.
        if (!File.Exists(destinationPath))
        {
            return false;
        }
        FileStream? stream = null;
        try
        {
            // Opening with FileShare.None fails with an IOException if another handle is open on
            // the file, and that is taken as locked; other exception types are not caught here and
            // reach the caller.
            stream = File.Open(destinationPath, FileMode.Open, FileAccess.Read, FileShare.None);
        }
        catch (IOException e)
        {
            GLog.Error(e, "IO-Error happened while printing");
            return true;
        }
        finally
        {
            stream?.Close();
        }

        return false;
    }

    private void OnException(Exception ioException, string errorTextId)
    {
        GLog.Error(this, ioException);
        InfoWaitingPopUpService.StopWaitingPopUp();
        var msg = TextProvider.GetText(errorTextId);
        var title = TextProvider.GetText("PrintDialog.PrintError.Title");
        _popupService.ShowMessage(title, msg, PopupButtons.Ok, PopupIcon.Error);
    }

    private void OnPrinted(Task task, PrintOptions options, IEnumerable<IPrintProvider> targets, CancellationTokenSource source)
    {
        try
        {
            if (task.IsFaulted)
            {
                if (null != task.Exception)
                {
                    // A faulted task shows the IO-specific text if any IOException appears
                    // anywhere in the flattened aggregate, otherwise the general print error text.
                    var respectiveError = task.Exception.Flatten().InnerExceptions.OfType<IOException>().Any() ? "PrintDialog.PrintErrorIO.Text" : "PrintDialog.PrintError.Text";
                    OnException(task.Exception, respectiveError);
                }
            }
            else
            {
                // Cancellation through the waiting popup is silent: no message and no statistic.
                if (!task.IsCanceled)
                {
                    // The statistic is recorded only for a PDF export that included the provider
                    // with id OrderList.
                    if (options.TargetFormat == PrintFormats.Pdf && targets.Any(target => target.ProviderId == "OrderList"))
                    {
                        StatisticsService.RecordOrderListExportAsync(StatisticsEventIds.OrderListPdf);
                    }
                }
            }
        }
        catch (Exception e)
        {
            GLog.Error(this, e);
        }
        finally
        {
            // Runs for success, fault and cancellation alike, so the popup is closed, the derived
            // command is notified and the token source is disposed once per started print.
            InfoWaitingPopUpService.StopWaitingPopUp();
            OnPrintCompleted();
            source.Dispose();
        }
    }

    /// <summary>
    ///     Verarbeitet das Ergebnis des Druckdialogs und startet den Druck bzw. den Export in eine Datei.
    /// </summary>
    protected void PrintPdfExportDialogResult(PrintDialogResultTechMessage message)
    {
        var options = message.PrintOptionResult;
        var targets = message.PrintProviders.ToList();
        var title = string.IsNullOrEmpty(message.ProjectName) ? TextProvider.GetText("PrintDialog.Title.Xps") : message.ProjectName;
        var appSettings = ServiceLocation.ServiceLocator.Current.GetInstance<IAppSettingsBase>();
        // Sorting, direction and grouping of the order list are copied from the base app settings
        // into the options on every call.
        options.OrderListSortOptions = new OrderListSortOptions(appSettings.OrderListSorting, appSettings.OrderListSortDirection, appSettings.OrderListGrouping);
        if (message.Mode == PrintMode.SaveFile)
        {
            var format = message.PrintOptionResult.TargetFormat.ToString();
            // The lowercased format name, for example pdf for Pdf, is passed along with the start
            // folder from PathToSave.
            var saveDialog = _dialogService?.CreateSaveFileDialog(format.ToLower(), string.Empty, PathToSave(), title);
            // A missing dialog service or any result other than OK ends the command without
            // printing.
            if (saveDialog == null || saveDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            AppSettings.PrintSaveFilePath = Path.GetDirectoryName(saveDialog.FileName);
            options.TargetPath = saveDialog.FileName;
        }
        else
        {
            // Direct printing has no target file and always uses XPS, whatever format the dialog
            // returned.
            options.TargetPath = string.Empty;
            options.TargetFormat = PrintFormats.Xps;
        }
        if (IsFileLocked(options.TargetPath))
        {
            InfoWaitingPopUpService.StopWaitingPopUp();
            var msg = String.Format(TextProvider.GetText("PrintDialog.PrintErrorIO.Text"), options.TargetPath);
            var titlePrintError = TextProvider.GetText("PrintDialog.PrintError.Title");
            _popupService.ShowMessage(titlePrintError, msg, PopupButtons.Ok, PopupIcon.Error);
            return;
        }

        // From here on the continuation owns the source; OnPrinted disposes it after the print
        // ends.
        var source = new CancellationTokenSource();
        try
        {
            var info = new ProcessInformation(() => source.Cancel(), false);
            InfoWaitingPopUpService.StartWaitingPopUp("DokumentationInPreparation", " ", TextProvider, info);
            var token = source.Token;
            // Only synchronous failures while starting reach the catch blocks below; failures of
            // the running task are handled in OnPrinted.
            PrintManager.PrintAsync(options, targets, token).ContinueWith(t => OnPrinted(t, options, targets, source));
        }
        catch (IOException ioException)
        {
            OnException(ioException, "PrintDialog.PrintErrorIO.Text");
        }
        catch (Exception ex)
        {
            OnException(ex, "PrintDialog.PrintError.Text");
        }
    }

    /// <summary>
    /// Called from OnPrinted after every started print, whatever its outcome; not called when the
    /// save dialog is cancelled or the target is locked.
    /// </summary>
    protected abstract void OnPrintCompleted();

    private string PathToSave()
    {
        var tiaFilePath = _appComponent.FileProperties.ActivTiaFilePath;
        // For an active file with the .tiacloud extension, or one without a directory, the folder
        // falls back to My Documents; otherwise the file's own directory is suggested.
        var path = ".tiacloud" == Path.GetExtension(tiaFilePath) ? string.Empty : Path.GetDirectoryName(tiaFilePath);
        return string.IsNullOrEmpty(path) ? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) : path;
    }

    /// <summary>
    ///     Diese Methode wartet auf den Abschluss von Ausstehenden Operationen.
    /// </summary>
    protected bool WaitForPendingOperations()
    {
        return PendingOperationsService.WaitForPendingOperations(false);
    }
}
