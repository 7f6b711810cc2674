/*
 * Presents the comparison grid and exports it as a PDF. The constructor subscribes to the grid's
 * item collection, its item-use event and its property changes, and Dispose removes all three
 * before disposing the grid. The export command gets the table through a function argument and
 * lets the user pick a file. It then runs the print manager while a waiting popup shows and opens
 * the written file afterwards. All services except the dialog service come from the service
 * locator.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Printing;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Logging;
using Cyravex.Text;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels;

using System.Linq;
using System.Threading.Tasks;

using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.ServiceLocation;

internal class CompareViewModel : ViewModelBase, IComparePresenter
{
    private const string InfoPopupTextId = "ArticleComparer.Titel";
    private const string PdfExportFileName = "Compare.PdfExport.FileName";

    private readonly IConfiguration _configuration;
    private readonly IDialogService _dialogService;
    private readonly IInfoWaitingPopUpService _infoWaitingPopUpService;
    private readonly IPrintManager _printManager;
    private readonly ITextProvider<string> _textProvider;
    private CompareState _selectedCompareState;

    public CompareViewModel(CompareGridBaseViewModel compareGrid, IDialogService dialogService)
    {
        _dialogService = dialogService;
        CompareGrid = compareGrid;
        // Adding or removing compare items re-evaluates whether the export can run.
        CompareGrid.CompareItems.CollectionChanged += RefreshCommands;
        CompareGrid.UseCompareItem += OnUseCompareItem;
        CompareGrid.PropertyChanged += OnCompareGridPropertyChanged;
        _printManager = ServiceLocator.Current.GetInstance<IPrintManager>();
        _infoWaitingPopUpService = ServiceLocator.Current.GetInstance<IInfoWaitingPopUpService>();
        _configuration = ServiceLocator.Current.GetInstance<IConfiguration>();
        _textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
        PdfExportCommandAsync = new AsyncCommand<Func<DataTable>>(OnPdfExportCommandExecuteAsync, OnPdfExportCommandCanExecute);
    }

    public CompareGridBaseViewModel CompareGrid { get; }

    public event Action<CatalogItem> UseCompareItem;

    /// <summary>
    /// Raises a change on every assignment, even when the value is unchanged.
    /// </summary>
    public CompareState SelectedCompareState
    {
        get => _selectedCompareState;
        set
        {
            _selectedCompareState = value;
            RaisePropertyChanged(nameof(SelectedCompareState));
        }
    }

    /// <summary>
    /// Mirrors the grid's flag and is false without a grid; OnCompareGridPropertyChanged forwards
    /// the grid's HasTop20 change as this property's change.
    /// </summary>
    public bool HasTop20
    {
        get => CompareGrid?.HasTop20 ?? false;
    }

    private void OnCompareGridPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "HasTop20") RaisePropertyChanged("HasTop20");
    }

    #region Pdf-Export Command

    public IAsyncCommand<Func<DataTable>> PdfExportCommandAsync { get; set; }

    private void RefreshCommands(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
    {
        PdfExportCommandAsync?.RaiseCanExecuteChanged();
    }

    private bool OnPdfExportCommandCanExecute(Func<DataTable> exportContentFunc)
    {
        // The export is enabled only while at least one item is being compared; the function
        // argument is ignored here.
        return CompareGrid.CompareItems.Any();
    }

    private async Task OnPdfExportCommandExecuteAsync(Func<DataTable> exportContentFunc)
    {
        // Each of the three early returns (no table function, no dialog, or the user cancelling)
        // ends the export before the popup starts, so nothing needs cleanup.
        if (exportContentFunc == null)
            return;

        var saveFileDialog = _dialogService?.CreateSaveFileDialog("pdf", string.Empty);
        if (saveFileDialog == null)
            return;

        // The localized report name presets the file name and also names the report and the page.
        var text = _textProvider.GetText(PdfExportFileName);
        saveFileDialog.FileName = text;

        if (saveFileDialog.ShowDialog() != DialogResult.OK)
            return;

        // The popup is started just before the try, so the finally stops it whether printing
        // succeeds or throws.
        _infoWaitingPopUpService.StartWaitingPopUp(InfoPopupTextId, _textProvider, null);

        try
        {
            var printOptions = new PrintOptions
            {
                TargetPath = saveFileDialog.FileName,
                TargetFormat = PrintFormats.Pdf,
                ReportName = text,
                PageName = text
            };

            var templatePath = PrintingHelper.GetTemplatePath(_configuration, "CompareData");
            // The table is fetched from the function only here, after the user has confirmed the
            // file. It goes through the same flattening and template as in ComparePrintProvider.
            var printData = new Cyravex.Base.Printing.PrintData(
                ComparePrintHelper.CreateTechnicalComparisonData(exportContentFunc(), text,
                    _textProvider.GetText("ArticleComparer.Properties")), "CompareData", templatePath);

            await _printManager.PrintAsync(printOptions, printData);

            // Öffne Pdf-Datei
            try
            {
                // A failure to open the written file is logged on its own and does not count as a
                // failed export.
                if (!string.IsNullOrEmpty(printOptions.TargetPath) && printOptions.TargetFormat == PrintFormats.Pdf)
                    ProcessHelper.StartProcess(printOptions.TargetPath);
            }
            catch (Exception innerEx)
            {
                GLog.Error(this, new ComparePresenterException(
                    $"Show compare file failed. Look at inner exception: {innerEx}", innerEx));
            }
        }
        catch (Exception ex)
        {
            // Any export error is logged and swallowed, so the awaited command does not fault.
            GLog.Error(this, ex);
        }
        finally
        {
            _infoWaitingPopUpService.StopWaitingPopUp();
        }
    }

    #endregion

    private void OnUseCompareItem(CatalogItem obj)
    {
        UseCompareItem?.Invoke(obj);
    }

    /// <summary>
    /// Releases the three grid subscriptions made in the constructor, then disposes the grid, which
    /// this view model owns.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        CompareGrid.CompareItems.CollectionChanged -= RefreshCommands;
        CompareGrid.UseCompareItem -= OnUseCompareItem;
        CompareGrid.PropertyChanged -= OnCompareGridPropertyChanged;
        CompareGrid.Dispose();
    }
}
