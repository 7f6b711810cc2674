/*
 * View model for comparing the device types of one device family side by side. The data is a
 * DataTable: its first column holds one row header per compare property of the family, and each
 * further column holds the cells of one compared item. Refresh adds and removes item columns, and
 * the first item added builds the row frame from the product service. Reads of CompareItems go
 * through a search filter cache, which SearchText and every table replacement clear.
 * CompareItemsDifferenceValues derives a copy without the rows whose compared values all agree,
 * and the table shown feeds the PDF print, the clipboard CSV and GetPrintData.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyravex.Base.AppComponents;
using Cyravex.Base.Locale;
using Cyravex.Base.Printing;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Printing;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Printing.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.UI;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.Configuration;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.ValueObjects;
using Cyravex.Data;
using Cyravex.Logging;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Windows.Clipboard;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.ViewModels;

internal class DeviceTypesCompareViewModel : ViewModelBase, ITechnicalCompareArea
{
    private IClipboard _clipboard;
    /// <summary>
    /// Row headers the frame table was built from; their keys restrict which properties the product
    /// service returns when a column is added.
    /// </summary>
    private ObservableCollection<DeviceTypeTechnicalCompareRowHeader> _compareCriteria;
    /// <summary>
    /// The unfiltered table. Edits detach it, change it, and hand it back through the CompareItems
    /// setter so the filter cache is cleared.
    /// </summary>
    private DataTable _compareItems;
    private IConfiguration _configuration;

    private DeviceFamily _deviceFamily;
    /// <summary>
    /// Cached result of the search filter; null means it must be recomputed on the next read of
    /// CompareItems.
    /// </summary>
    private DataTable _filteredDataTable;
    private IInfoWaitingPopUpService _infoPopUpService;
    private IPrintManager _printManager;
    private IProductService _productService;
    private string _searchText;
    private bool _showCompareItemsDifference;
    private IStatisticsService _statisticsService;
    private ITextProvider<string> _textProvider;

    public DeviceTypesCompareViewModel(IEnumerable<object> additionalInfos, Action<string> itemSelectedAction, IDialogService dialogService)
    {
        DialogService = dialogService;
        ItemSelectedAction = itemSelectedAction;

        // additionalInfos must be non-null and contain a DeviceFamily, otherwise the constructor
        // throws.
        ArgumentNullException.ThrowIfNull(additionalInfos);

        List<object> additionalInfoList = additionalInfos.ToList();
        // Only the first DeviceFamily is used; any others in the list are ignored.
        _deviceFamily = additionalInfoList.OfType<DeviceFamily>()
                                          .FirstOrDefault();

        if (_deviceFamily == null)
        {
            throw new ArgumentException("device family is not set in parameter 'additionalInfos'");
        }

        // Commands are created once here, and UnregistCommands drops them on dispose.
        RegistCommands();
    }

    /// <summary>
    /// The Clipboard 
    /// </summary>
    public IClipboard Clipboard => _clipboard ?? (_clipboard = ServiceLocator.Current.GetInstance<IClipboard>());

    /// <summary>
    /// Created lazily; it stays empty until CreateCompareFrameTable fills it.
    /// </summary>
    public ObservableCollection<DeviceTypeTechnicalCompareRowHeader> CompareCriteria
        => _compareCriteria ?? (_compareCriteria = new ObservableCollection<DeviceTypeTechnicalCompareRowHeader>());


    /// <summary>
    /// The DataTable that holds all technical compare items
    /// </summary>
    public DataTable CompareItems
    {
        // Reads go through the filtered cache, so callers see rows matching SearchText, not the
        // raw table; the cache is cleared when SearchText or the table changes.
        get => GetFilteredDataTable(_compareItems);
        set
        {
            // Setting the field clears _filteredDataTable, so the next read filters the new table.
            _compareItems = value;
            _filteredDataTable = null;
            RaisePropertyChanged(nameof(CompareItems));
            // The difference table and the checkbox state both derive from the table, so their
            // bindings are notified as well.
            RaisePropertyChanged(nameof(CanShowCompareItemsDifference));
            RaisePropertyChanged(nameof(CompareItemsDifferenceValues));
        }
    }

    /// <summary>
    /// Contains Differents values of the the cells of multiple compareItems
    /// </summary>
    public DataTable CompareItemsDifferenceValues
    {
        get
        {
            // This reads the filtered CompareItems, so while a search is active only the matching
            // rows are compared. Every access recomputes the result on a fresh copy.
            if (CompareItems == null || CompareItems.Rows.Count < 1)
            {
                return null;
            }

            // Rows are removed from a copy, so the cached table keeps every row. The copy has the
            // same row order, so indices taken from CompareItems stay valid for it.
            DataTable compareItemsDifferenceValues = CompareItems.Copy();
            // A table with only the headings column has no items to compare and is returned as is.
            if (compareItemsDifferenceValues.Columns.Count == 1)
            {
                return compareItemsDifferenceValues;
            }

            List<int> rowIndicesToRemove = new();
            for (int i = 0; i < CompareItems.Rows.Count; i++)
            {
                bool isSameItem = false;
                // Column 1 is the base item. The raw CellValue strings are compared, not the
                // display text, and a missing cell counts as null, so two missing cells are equal.
                string firstValueOfRow1 = (CompareItems.Rows[i][1] as DeviceTypeTechnicalCompareCell)?.CellValue;
                // With a single item column isSameItem stays false and every row is kept. Example:
                // with three item columns, "230", "230", "400" is kept, while "230", "230", "230"
                // is removed.
                if (CompareItems.Columns.Count > 2)
                {
                    isSameItem = true;
                    for (int j = 2; j < CompareItems.Columns.Count; j++)
                    {
                        string currentValueOfRow = (CompareItems.Rows[i][j] as DeviceTypeTechnicalCompareCell)?.CellValue;
                        if (firstValueOfRow1 != currentValueOfRow)
                        {
                            isSameItem = false;
                            break;
                        }
                    }
                }

                if (isSameItem)
                {
                    rowIndicesToRemove.Add(i);
                }
            }

            // Rows are removed from the highest index down, so each removal leaves the indices
            // still to be removed unchanged.
            rowIndicesToRemove.Reverse();
            foreach (int index in rowIndicesToRemove)
            {
                compareItemsDifferenceValues.Rows.RemoveAt(index);
            }

            if (compareItemsDifferenceValues.Rows.Count == 0)
            {
                // When every row was equal, an empty row is added, so the result always has at
                // least one row.
                DataRow notExistingTextRow = compareItemsDifferenceValues.NewRow();
                compareItemsDifferenceValues.Rows.Add(notExistingTextRow);
            }

            return compareItemsDifferenceValues;
        }
    }

    /// <summary>
    /// Gets the Configuration
    /// </summary>
    protected IConfiguration Configuration
        => _configuration ?? (_configuration = ServiceLocator.Current.GetInstance<IConfiguration>());

    /// <summary>
    /// Shares its cache field with Configuration, so both return the same instance.
    /// </summary>
    public IConfiguration Confiugration => _configuration ?? (_configuration = ServiceLocator.Current.GetInstance<IConfiguration>());

    public DelegateCommand CreatePdfCommand { get; private set; }

    /// <summary>
    /// Gets the DialogService
    /// </summary>
    public IDialogService DialogService { get; }

    /// <summary>
    /// Assigned in RegistCommands and set to null in UnregistCommands.
    /// </summary>
    public DelegateCommand ExportClipboardCommand { get; set; }

    /// <summary>
    /// Gets the InfoPopUpService
    /// </summary>
    public IInfoWaitingPopUpService InfoPopUpService
        => _infoPopUpService ?? (_infoPopUpService = ServiceLocator.Current.GetInstance<IInfoWaitingPopUpService>());

    /// <summary>
    /// The Action when a Item is selected by User
    /// </summary>
    public Action<string> ItemSelectedAction { get; set; }

    /// <summary>
    /// Gets the PrintManager
    /// </summary>
    public IPrintManager PrintManager => _printManager ?? (_printManager = ServiceLocator.Current.GetInstance<IPrintManager>());

    /// <summary>
    /// Gets the ProductService
    /// </summary>
    public IProductService ProductService
        => _productService ?? (_productService = ServiceLocator.Current.GetInstance<IProductService>());

    public string SearchText
    {
        get => _searchText;
        set
        {
            // Setting the same text again skips the cache reset, the statistics record and the
            // notifications.
            if (value == _searchText)
            {
                return;
            }

            _searchText = value;
            // The cache is cleared before the notifications, so bindings that reread CompareItems
            // get a freshly filtered table.
            _filteredDataTable = null;

            KeyValuePair<string, string> searchInputOption = new("SearchInput", _searchText);
            // RecordAsync is called without await; the search input is recorded on every change of
            // the text.
            StatisticsService.RecordAsync(StatisticsEventIds.CompareSearchBar, searchInputOption);

            RaisePropertyChanged(nameof(SearchText));
            RaisePropertyChanged(nameof(CompareItems));
            RaisePropertyChanged(nameof(CompareItemsDifferenceValues));
        }
    }

    public DelegateCommand<string> SelectDeviceCommand { get; set; }

    public bool ShowCompareItemsDifference
    {
        get => _showCompareItemsDifference;
        set
        {
            // There is no equality check, so every set raises the notification. The flag decides
            // whether the full table or the difference table goes to the PDF, the clipboard and
            // GetPrintData.
            _showCompareItemsDifference = value;
            RaisePropertyChanged(nameof(ShowCompareItemsDifference));
        }
    }

    /// <summary>
    /// Gets the StatisticsService
    /// </summary>
    public IStatisticsService StatisticsService
        => _statisticsService ?? (_statisticsService = ServiceLocator.Current.GetInstance<IStatisticsService>());

    /// <summary>
    /// Gets the TextProvider
    /// </summary>
    public ITextProvider<string> TextProvider
        => _textProvider ?? (_textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>());

    /// <summary>
    /// Gets a value indicating whether ShowCompareItemsDifferenceCheckbox should be shown
    /// </summary>
    public bool CanShowCompareItemsDifference
    {
        get
        {
            if (CompareItems == null)
            {
                return false;
            }

            // column 0 is the first 'headings'-column
            // column 1 is the second 'base'-column
            // column 2 to (Count - 1) are the compare columns
            // If there are no compare columns, nothing can be highlighted (the values in compare column are used as colour-criteria
            return CompareItems.Columns.Count > 2;
        }
    }
    /// <summary>
    /// Add a new Compare Item to DataTable for Compare View
    /// </summary>
    /// <param name="compareItem">Mlfb Type</param>
    private void AddCompareItem(string compareItem)
    {
        // Null or empty item names are ignored.
        if (string.IsNullOrEmpty(compareItem))
        {
            return;
        }

        // The first item added, or the first after a reset, builds the frame: the headings column
        // plus one row per compare property of the family.
        if (CompareItems == null ||
            CompareItems.Columns.Count == 0)
        {
            CreateCompareFrameTable();
        }

        // If no frame could be built, for example because the service returned no compare
        // properties, a new empty table is used instead.
        DataTable tempDataTable = _compareItems ?? new DataTable();
        _compareItems = null;

        DataColumn dataColumn = new(compareItem, typeof(DeviceTypeTechnicalCompareCell));
        // Adding an item that already has a column changes nothing; the table is only handed back
        // through the setter, which raises the notifications again.
        if (tempDataTable.Columns.Cast<DataColumn>()
                         .Any(column => column.ColumnName == compareItem))
        {
            CompareItems = tempDataTable;
            return;
        }

        tempDataTable.Columns.Add(dataColumn);

        // Fetches this single item's values, limited to the criteria keys. The cast requires the
        // product service to also implement IBaseProductService.
        IEnumerable<IdentifiableKeyValuePair<string, string, Shared.Units.ValueWithUnit>> compareProperties =
            ((IBaseProductService)ProductService).GetPropertiesFromIdentifiables([compareItem],
                CompareCriteria.Select(item => item.ComparePropertyKey));

        // -10 matches no row index, because indices are 0 or more and -1 is skipped, so the first
        // property always creates a new cell.
        int lastIndex = -10;
        foreach (IdentifiableKeyValuePair<string, string, Shared.Units.ValueWithUnit> compareProperty in compareProperties)
        {
            int index = GetIndexOfCriteria(tempDataTable, compareProperty.Key);
            if (-1 != index)
            {
                // Consecutive entries with the same key form a range: later values are appended to
                // the existing cell after ", ", which DeviceTypeTechnicalCompareCell splits again
                // for display. A non-consecutive repeat replaces the cell instead.
                if (lastIndex == index) // Add Range-Property
                {
                    DeviceTypeTechnicalCompareCell deviceTypeTechnicalCompareRangeTypeCell = (DeviceTypeTechnicalCompareCell)tempDataTable.Rows[index][compareItem];
                    deviceTypeTechnicalCompareRangeTypeCell.CellValue = deviceTypeTechnicalCompareRangeTypeCell.CellValue + ", " + compareProperty.Value;
                }
                else
                {
                    tempDataTable.Rows[index][compareItem] = new DeviceTypeTechnicalCompareCell(compareProperty.Value.AsString(null));
                }

                lastIndex = index;
            }
        }

        // Handing the table back through the setter clears the filter cache and notifies the
        // bindings.
        CompareItems = tempDataTable;
    }

    /// <summary>
    /// Creates the filtered items based on the search text for the maintable and the differences
    /// </summary>
    /// <param name="compareItems">the item list</param>
    private DataTable CalculateFilteredItems(DataTable compareItems)
    {
        // Without a search the table itself is returned, not a copy, so the cache then holds the
        // unfiltered table.
        if (string.IsNullOrEmpty(SearchText))
        {
            return compareItems;
        }

        if (compareItems == null)
        {
            // With an active search and no table, an empty table is returned rather than null.
            return new DataTable();
        }

        // The filtering works on a copy, so the unfiltered table keeps all its rows.
        DataTable filteredDataTable = compareItems.Copy();
        List<DataRow> rowsToRemoveFromCompareItems = new();
        foreach (DataRow dataRow in filteredDataTable.Rows)
        {
            // Rows whose first cell is not a row header always stay in the result.
            DeviceTypeTechnicalCompareRowHeader header = dataRow.ItemArray.First() as DeviceTypeTechnicalCompareRowHeader;

            // Matching is a case-insensitive substring test on the localised header text. Example:
            // "volt" matches a header shown as "Rated Voltage".
            if (header != null && !header.ToString()
                                         .ToLower()
                                         .Contains(SearchText.ToLower()))
            {
                rowsToRemoveFromCompareItems.Add(dataRow);
            }
        }

        // Rows are removed after the loop, because removing them while enumerating Rows would
        // throw.
        foreach (DataRow dataRow in rowsToRemoveFromCompareItems)
        {
            filteredDataTable.Rows.Remove(dataRow);
        }

        // Marks the remaining copied rows as unchanged.
        filteredDataTable.AcceptChanges();

        return filteredDataTable;
    }

    /// <summary>
    /// Creates the Table structure
    /// </summary>
    private void CreateCompareFrameTable()
    {
        // Clears the old criteria first, so that rebuilding does not duplicate rows.
        ResetCompareCriteria();

        IEnumerable<string> compareProperties = ProductService.GetCompareProperties(_deviceFamily.Name);

        // With no compare properties the method returns without building a table, leaving the
        // criteria empty and CompareItems unchanged.
        if (compareProperties == null)
        {
            return;
        }

        foreach (string compareProperty in compareProperties)
        {
            DeviceTypeTechnicalCompareRowHeader deviceTypeTechnicalCompareRowHeader = new(compareProperty);
            CompareCriteria.Add(deviceTypeTechnicalCompareRowHeader);
        }

        DataTable tempDataTable = new();

        // Prepare main-column
        DataColumn dataColumn = new("Eigenschaften", typeof(DeviceTypeTechnicalCompareRowHeader));
        tempDataTable.Columns.Add(dataColumn);

        // Add "Criterias" (rows) to table.
        int rowIndex = 0;
        foreach (DeviceTypeTechnicalCompareRowHeader criteria in CompareCriteria)
        {
            DataRow dataRow = tempDataTable.NewRow();
            // The row is added first and filled by index afterwards. rowIndex equals the row's
            // position because the table starts empty.
            tempDataTable.Rows.Add(dataRow);
            tempDataTable.Rows[rowIndex][dataColumn.ColumnName] = criteria;
            rowIndex++;
        }

        // The frame replaces any previous table through the setter.
        CompareItems = tempDataTable;
    }

    public override void Dispose()
    {
        base.Dispose();

        _textProvider = null;
        _clipboard = null;
        _productService = null;
        _deviceFamily = null;
        _printManager = null;
        _infoPopUpService = null;

        UnregistCommands();

        // Clears the rows of the table the getter returns, then sets the property to null, which
        // also drops the filter cache and notifies the bindings.
        if (CompareItems != null && CompareItems.Rows.Count > 0)
        {
            CompareItems.Clear();
        }

        CompareItems = null;
        _compareCriteria = null;
    }

    /// <summary>
    /// The argument is used only while the cache is empty; until SearchText or the table changes,
    /// every call returns the cached table.
    /// </summary>
    public DataTable GetFilteredDataTable(DataTable compareItems)
        => _filteredDataTable ?? (_filteredDataTable = CalculateFilteredItems(compareItems));

    /// <summary>
    /// Returned die Rownummer für die Criteria
    /// </summary>
    /// <param name="tempDataTable">The Datatable</param>
    /// <param name="criteria">Criteria</param>
    /// <returns>Row Number</returns>
    private static int GetIndexOfCriteria(DataTable tempDataTable, string criteria)
    {
        // Column 0 is taken to be the headings column.
        DataColumn firstColumn = tempDataTable.Columns[0];

        int rowIndex = 0;

        // Only rows with a row header are counted, so the result is the index among those rows; in
        // frame tables every row has one, so it equals the row position. An absent key gives -1,
        // and AddCompareItem then skips that property.
        foreach (DataRow dataRow in tempDataTable.Rows)
        {
            if (dataRow[firstColumn] is DeviceTypeTechnicalCompareRowHeader)
            {
                if (((DeviceTypeTechnicalCompareRowHeader)dataRow[firstColumn]).ComparePropertyKey == criteria)
                {
                    return rowIndex;
                }

                rowIndex++;
            }
        }

        return -1;
    }

    /// <summary>
    /// The tuple pairs the difference flag with the table that flag selects.
    /// </summary>
    public object GetPrintData(PrintTypes printType, params object[] business) =>
        new Tuple<bool, DataTable>(ShowCompareItemsDifference, ShowCompareItemsDifference ? CompareItemsDifferenceValues : CompareItems);

    /// <summary>
    /// Determines whether this instance [can execute create PDF command].
    /// </summary>
    private bool OnCreatePdfCommandCanExecute() => CompareItems != null && CompareItems.Rows.Count > 0;

    /// <summary>
    /// Generates a PDF of the current compare data
    /// </summary>
    private void OnCreatePdfCommandExecute()
    {
        // Without a dialog service or a dialog, nothing happens.
        FileDialog saveFileDialog = DialogService?.CreateSaveFileDialog("pdf", string.Empty);

        if (saveFileDialog == null)
        {
            return;
        }

        // The localised comparer header is used both as the suggested file name and as the report
        // name.
        string fileName = TextProvider.GetText("Comparer.Header");
        saveFileDialog.FileName = fileName;
        DialogResult dialogResult = saveFileDialog.ShowDialog();

        // A cancelled dialog or a cleared file name stops here, before the waiting popup is shown.
        if (dialogResult != DialogResult.OK || string.IsNullOrEmpty(saveFileDialog.FileName))
        {
            return;
        }

        // The popup starts outside the try, and the finally block stops it on every path after
        // this point.
        InfoPopUpService.StartWaitingPopUp("ArticleComparer.Titel",
            TextProvider);

        try
        {
            PrintOptions printOptions = new()
            {
                TargetPath = saveFileDialog.FileName,
                TargetFormat = PrintFormats.Pdf,
                ReportName = fileName
            };

            // This uses the same table choice as the clipboard export. _textProvider is already
            // set here because TextProvider was read above.
            List<ComparePrintObject> printObjects = ComparePrintHelper.CreateTechnicalComparisonData(
                ShowCompareItemsDifference ? CompareItemsDifferenceValues : CompareItems, fileName,
                _textProvider.GetText("ArticleComparer.Properties"));

            string templatePath = PrintingHelper.GetTemplatePath(Configuration, "CompareData");
            PrintData printData = new(printObjects, "CompareData", templatePath);

            PrintManager.Print(printOptions, printData);

            // Opening the finished PDF has its own catch, so a failure to launch the file is only
            // logged.
            try
            {
                if (!string.IsNullOrEmpty(printOptions.TargetPath) && printOptions.TargetFormat == PrintFormats.Pdf)
                {
                    ProcessHelper.StartProcess(printOptions.TargetPath);
                }
            }
            catch (Exception e)
            {
                GLog.Error(this, e);
            }
        }
        catch (IOException e)
        {
            // Print failures are logged and not rethrown; the finally block still closes the
            // popup.
            GLog.Error(this, e);
        }
        catch (Exception e)
        {
            GLog.Error(this, e);
        }
        finally
        {
            InfoPopUpService.StopWaitingPopUp();
        }
    }


    private void OnExportClipboardCommandExecute()
    {
        // The CSV is built from the full or the difference table, chosen by the flag; nothing is
        // copied when no clipboard is available.
        Clipboard?.SetData(ClipboardFormat.Text,
            !ShowCompareItemsDifference
                ? CompareItems.ToCsv(true)
                : CompareItemsDifferenceValues.ToCsv(true));
    }

    /// <summary>
    /// Disables selection for null or empty device names.
    /// </summary>
    private bool OnSelectDeviceCommandCanExecute(string selectedDevice) => !string.IsNullOrEmpty(selectedDevice);

    private void OnSelectDeviceCommandExecute(string selectedDevice)
    {
        ItemSelectedAction.Invoke(selectedDevice);
    }

    /// <summary>
    /// Refresh the Compare List based on the Compare Items
    /// </summary>
    /// <param name="addCompareItems">Add to Compare Mlfb</param>
    /// <param name="removeCompareItems">Remove from COmpare Mlfb</param>
    /// <param name="resetAll">Structurereset</param>
    /// <param name="ignoreProductGroups">Should the product class and group be ignored?</param>
    public void Refresh(List<string> addCompareItems, List<string> removeCompareItems, bool resetAll = false, bool ignoreProductGroups = false)
    {
        // With resetAll both lists are ignored and the whole table is dropped.
        if (resetAll)
        {
            RemoveCompareItems();
        }
        else
        {
            if (addCompareItems.Any())
            {
                // Additions run before removals, so an item that appears in both lists ends up
                // removed.
                addCompareItems.ForEach(AddCompareItem);
            }

            if (removeCompareItems.Any())
            {
                removeCompareItems.ForEach(RemoveCompareItem);

                // When only the headings column is left, the whole table is dropped, so the next
                // addition rebuilds the frame.
                if (CompareItems.Columns.Count == 1)
                {
                    RemoveCompareItems();
                }
            }
        }
    }

    private void RegistCommands()
    {
        ExportClipboardCommand = new DelegateCommand(OnExportClipboardCommandExecute);
        SelectDeviceCommand = new DelegateCommand<string>(OnSelectDeviceCommandExecute, OnSelectDeviceCommandCanExecute);
        // The PDF command is enabled only while the filtered table has at least one row.
        CreatePdfCommand = new DelegateCommand(OnCreatePdfCommandExecute, OnCreatePdfCommandCanExecute);
    }

    /// <summary>
    /// Removes a CompareItem from the the compare table
    /// </summary>
    /// <param name="compareItem">The Mlfb</param>
    private void RemoveCompareItem(string compareItem)
    {
        // The lookup uses CompareItems, which may be the filtered copy; it has the same columns.
        // Unknown names are ignored.
        DataColumn removedCompareItem = CompareItems.Columns.Cast<DataColumn>()
                                                    .FirstOrDefault(column => column.ColumnName == compareItem);

        if (removedCompareItem == null)
        {
            return;
        }

        // The table is detached, its column removed, and then it is handed back through the setter
        // so the cache is cleared.
        DataTable tempDataTable = _compareItems;
        _compareItems = null;
        tempDataTable.Columns.Remove(compareItem);
        CompareItems = tempDataTable;
    }

    /// <summary>
    /// A null table also clears the filter cache, and the next AddCompareItem rebuilds the frame.
    /// </summary>
    private void RemoveCompareItems() => CompareItems = null;

    public void ResetCompareCriteria()
    {
        // Each header's key is set to null before the list is emptied, so header objects still
        // held by an older table no longer carry a key.
        foreach (DeviceTypeTechnicalCompareRowHeader criteria in CompareCriteria)
        {
            criteria.Reset();
        }

        CompareCriteria.Clear();
    }

    private void UnregistCommands()
    {
        ExportClipboardCommand = null;

        CreatePdfCommand = null;
    }
}
