/*
 * Builds and maintains a DataTable that compares the technical data of several articles, each
 * identified by an mlfb string. Column 0 holds one TechnicalCompareRowHeader per criterion from
 * the product group's technical structure, and each further column holds one article's
 * TechnicalCompareCell values. Refresh is the entry point. With the group selector enabled,
 * articles are first sorted into ProductGroupViewModels and the selected group's checked articles
 * are compared; otherwise they are added or removed directly. Adding runs on a background task
 * whose continuation, on the injected TaskScheduler, publishes CompareItems; requests that arrive
 * meanwhile are queued and drained afterwards. Both published tables are pruned of empty rows and
 * headers and filtered by SearchText, and the PDF and clipboard exports pick one of them by
 * ShowDifferentItems.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cyravex.Base.AppComponents;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Printing;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Printing.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.UI;
using Cyravex.Base.Printing;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.Services;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.Tasks;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.ValueObjects;
using Cyravex.Business.Configuration;
using Cyravex.Collections;
using Cyravex.Data;
using Cyravex.Logging;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Shared;
using Cyravex.Shared.Units;
using Cyravex.Text;
using Cyravex.Windows.Clipboard;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.ViewModels
{
    internal class ArticlesCompareViewModel : ViewModelBase, ITechnicalCompareArea
    {
        #region private fields

        /// <summary>
        /// Text id resolved through TextProvider for the first column's header, both when the table
        /// is built and when the PDF is printed.
        /// </summary>
        private const string FirstColumnHeader = "ArticleComparer.Properties";

        /// <summary>
        /// Set once in the constructor from TechnicalCompareOptions; when true, Refresh routes all
        /// changes through AvailableProductGroups and SelectedProductGroup instead of comparing the
        /// given mlfbs directly.
        /// </summary>
        private readonly bool _groupSelectorEnabled;

        /// <summary>
        /// Product group id (ExternalId) taken when the table is created; later articles with a
        /// different non-empty group are rejected unless product groups are ignored.
        /// RemoveCompareItems clears it, so the next table may take a new group.
        /// </summary>
        private string _allowedProductGroup;

        private ObservableCollection<ProductGroupViewModel> _availableProductGroups;
        private IClipboard _clipboard;
        private ICommercialService _commercialService;

        /// <summary>
        /// Row headers in exactly the order of the rows of _internalCompareItems, so an index into
        /// this collection is also a row index; AddCompareItem depends on that alignment.
        /// </summary>
        private ObservableCollection<TechnicalCompareRowHeader> _compareCriteria;

        /// <summary>
        /// Last published table, already pruned by CheckCompareCriteria; the CompareItems getter
        /// filters it by SearchText on every read.
        /// </summary>
        private DataTable _compareItems;
        
        private bool _compareRunning;

        private IConfiguration _configuration;

        /// <summary>
        /// One cache shared by CompareItems and CompareItemsDifferenceValues, so each getter clears
        /// it before use to avoid returning the other table's result.
        /// </summary>
        private DataTable _filteredDataTable;

        /// <summary>
        /// Overwritten on every Refresh call; when true, the product group checks are skipped and
        /// all articles are kept in a single group.
        /// </summary>
        private bool _ignoreProductGroups;
        
        private IInfoWaitingPopUpService _infoPopUpService;
        
        private string _infoTextId;

        /// <summary>
        /// Working table that AddCompareItem and RemoveCompareItem mutate in place; null while
        /// nothing is compared.
        /// </summary>
        private DataTable _internalCompareItems;

        private ILocaleAppComponent _localeAppComponent;
        private IPrintManager _printManager;
        private IProductService _productService;

        private string _searchText;

        private ProductGroupViewModel _selectedProductGroup;

        private bool _showDifferentItems = true;

        private IStatisticsService _statisticsService;
        
        private TaskScheduler _taskScheduler;

        private ITextProvider<string> _textProvider;

        /// <summary>
        /// Mlfbs that were rejected for missing or mismatching product groups; they count toward
        /// IsArticlesSelected and are retried once the table becomes empty.
        /// </summary>
        private List<string> _nonComparableMlfbs = new List<string>();
        /// <summary>
        /// Mlfbs requested while a comparison is running; AddToComparer removes each one it
        /// handles, and the continuation re-submits whatever is left.
        /// </summary>
        private List<string> _reloadMlfbsToComparer = new List<string>();

        #endregion

        #region constructors and destructors

        /// <summary>
        /// The additionalInfos sequence must contain a TaskScheduler, used to run the result
        /// continuation, and may carry TechnicalCompareOptions flags. DialogService and
        /// ItemSelectedAction are assigned before validation, so they are set even when the
        /// constructor throws.
        /// </summary>
        public ArticlesCompareViewModel(IEnumerable<object> additionalInfos, Action<string> itemSelectedAction, IDialogService dialogService)
        {
            DialogService = dialogService;
            ItemSelectedAction = itemSelectedAction;

            ArgumentNullException.ThrowIfNull(additionalInfos, nameof(additionalInfos));
            var additionalInfoList = additionalInfos.ToList();

            var taskSchedulerObject = additionalInfoList.FirstOrDefault(item => item is TaskScheduler);
            if (taskSchedulerObject == null)
            {
                throw new ArgumentException("task scheduler is not set in parameter 'additionalInfos'");
            }

            _taskScheduler = taskSchedulerObject as TaskScheduler;

            if (additionalInfoList.OfType<TechnicalCompareOptions>().Any(option => option == TechnicalCompareOptions.ProductGroupSelector))
            {
                _groupSelectorEnabled = true;
            }

            // TargetIsMlfb sets FixDataTableColumns to 2; without it the value is 1.
            if (additionalInfoList.OfType<TechnicalCompareOptions>().Any(option => option == TechnicalCompareOptions.TargetIsMlfb))
            {
                FixDataTableColumns = 2;
            }
            else
            {
                FixDataTableColumns = 1;
            }
            // Commands are created before anything can touch CompareItems, whose setter raises
            // CreatePdfCommand's can-execute change.
            RegistCommands();

            AvailableProductGroups = new ObservableCollection<ProductGroupViewModel>();
        }

        #endregion
        
        #region Properties

        public ObservableCollection<ProductGroupViewModel> AvailableProductGroups
        {
            get => _availableProductGroups;
            private set
            {
                if (Equals(value, _availableProductGroups))
                {
                    return;
                }

                _availableProductGroups = value;
                RaisePropertyChanged(nameof(AvailableProductGroups));
            }
        }

        /// <summary>
        /// Each service property resolves its instance from the service locator on first access and
        /// caches it in the backing field.
        /// </summary>
        public IClipboard Clipboard => _clipboard ?? (_clipboard = ServiceLocation.ServiceLocator.Current.GetInstance<IClipboard>());
        public ICommercialService CommercialService => _commercialService ?? (_commercialService = ServiceLocation.ServiceLocator.Current.GetInstance<ICommercialService>());

        /// <summary>
        /// Created lazily and cleared with ResetCompareCriteria rather than replaced, so bound
        /// views keep the same collection instance.
        /// </summary>
        public ObservableCollection<TechnicalCompareRowHeader> CompareCriteria => _compareCriteria ?? (_compareCriteria = new ObservableCollection<TechnicalCompareRowHeader>());

        /// <summary>
        /// The getter clears the shared cache, so every read re-filters _compareItems against the
        /// current SearchText. The setter notifies the dependent properties; the null-conditional
        /// covers the state after Dispose has nulled the command.
        /// </summary>
        public DataTable CompareItems
        {
            get
            {
                _filteredDataTable = null;
                return GetFilteredDataTable(_compareItems);
            }
            set
            {
                _compareItems = value;
                _filteredDataTable = null;
                this.RaisePropertyChanged("CompareItems");
                this.RaisePropertyChanged("CompareItemsDifferenceValues");
                this.RaisePropertyChanged("IsArticlesSelected");
                CreatePdfCommand?.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Recomputes the equal-value pruning from the already filtered CompareItems on each read,
        /// then filters the result again through the shared cache.
        /// </summary>
        public DataTable CompareItemsDifferenceValues
        {
            get
            {
                var dataTable = CalculateCompareItemsDifferenceValues();
                _filteredDataTable = null;
                return GetFilteredDataTable(dataTable);
            }
        }

        public bool CompareRunning
        {
            get => _compareRunning;
            set
            {
                _compareRunning = value;
                RaisePropertyChanged(nameof(CompareRunning));
            }
        }

        protected IConfiguration Configuration => _configuration ?? (_configuration = ServiceLocation.ServiceLocator.Current.GetInstance<IConfiguration>());

        public DelegateCommand CreatePdfCommand { get; private set; }

        public IDialogService DialogService { get; }

        public DelegateCommand ExportClipboardCommand { get; private set; }

        public int FixDataTableColumns { get; set; }

        public IInfoWaitingPopUpService InfoPopUpService => _infoPopUpService ?? (_infoPopUpService = ServiceLocation.ServiceLocator.Current.GetInstance<IInfoWaitingPopUpService>());

        public string InfoTextId
        {
            get => _infoTextId;
            set
            {
                _infoTextId = value;
                RaisePropertyChanged(nameof(InfoTextId));
            }
        }

        /// <summary>
        /// True when a table exists or some mlfbs were rejected, so the view can show the rejection
        /// info text even when no column was added. The null check covers the state after Dispose.
        /// </summary>
        public bool IsArticlesSelected => _internalCompareItems != null || (_nonComparableMlfbs != null && _nonComparableMlfbs.Any());

        public Action<string> ItemSelectedAction { get; private set; }

        public ILocaleAppComponent LocaleAppComponent => _localeAppComponent ?? (_localeAppComponent = ServiceLocation.ServiceLocator.Current.GetInstance<ILocaleAppComponent>());

        public IPrintManager PrintManager => _printManager ?? (_printManager = ServiceLocation.ServiceLocator.Current.GetInstance<IPrintManager>());

        public IProductService ProductService => _productService ?? (_productService = ServiceLocation.ServiceLocator.Current.GetInstance<IProductService>());

        public DelegateCommand RefreshArticlesCommand { get; private set; }

        /// <summary>
        /// Each real change records a statistics event with the search input and invalidates the
        /// cached filter before notifying both table properties.
        /// </summary>
        public string SearchText
        {
            get => _searchText;
            set
            {
                if (value == _searchText)
                {
                    return;
                }
                _searchText = value;
                _filteredDataTable = null;

                var additionInformation = new KeyValuePair<string, string>("SearchInput", _searchText);
                StatisticsService.RecordAsync(StatisticsEventIds.SelectionToolCompareComparerSearch, additionInformation);

                RaisePropertyChanged(nameof(SearchText));
                RaisePropertyChanged(nameof(CompareItems));
                RaisePropertyChanged(nameof(CompareItemsDifferenceValues));
            }
        }

        public DelegateCommand<string> SelectArticleCommand { get; set; }

        /// <summary>
        /// Assigning a different group rebuilds the whole comparison from that group's selected
        /// articles through RefreshFromProductGroupSelector.
        /// </summary>
        public ProductGroupViewModel SelectedProductGroup
        {
            get => _selectedProductGroup;
            set
            {
                if (Equals(value, _selectedProductGroup))
                {
                    return;
                }

                _selectedProductGroup = value;
                RaisePropertyChanged(nameof(SelectedProductGroup));

                RefreshFromProductGroupSelector();
            }
        }

        /// <summary>
        /// Chooses whether exports and printing use CompareItemsDifferenceValues instead of
        /// CompareItems; it defaults to true and Dispose resets it to true.
        /// </summary>
        public bool ShowDifferentItems
        {
            get => _showDifferentItems;
            set
            {
                _showDifferentItems = value;
                _filteredDataTable = null;
                RaisePropertyChanged(nameof(ShowDifferentItems));
                RaisePropertyChanged(nameof(CompareItems));
                RaisePropertyChanged(nameof(CompareItemsDifferenceValues));
            }
        }

        /// <summary>
        /// The group selector is shown only while at least one product group exists; callers that
        /// change AvailableProductGroups raise this property themselves.
        /// </summary>
        public bool ShowGroupSelection => AvailableProductGroups.Count > 0;

        public DelegateCommand<string> StartUrlCommand { get; set; }

        public IStatisticsService StatisticsService => _statisticsService ?? (_statisticsService = ServiceLocation.ServiceLocator.Current.GetInstance<IStatisticsService>());
        public ITextProvider<string> TextProvider => _textProvider ?? (_textProvider = ServiceLocation.ServiceLocator.Current.GetInstance<ITextProvider<string>>());

        #endregion

        #region private methods

        /// <summary>
        /// Groups mlfbs by their ExternalId; mlfbs without one fall under a null key. A missing
        /// group is created with the next number (Count + 1), and only mlfbs not already listed in
        /// that group are added, as selected articles.
        /// </summary>
        private void AddAvailableProductGroupsForDistinctGroupIds(IEnumerable<string> mlfbs)
        {
            foreach (var group in mlfbs.GroupBy(this.GetProductGroup))
            {
                var matchingGroup = AvailableProductGroups.FirstOrDefault(groupViewModel => groupViewModel.GroupId == group.Key);

                if (matchingGroup == null)
                {
                    matchingGroup = new ProductGroupViewModel(group.Key, this.AvailableProductGroups.Count + 1);
                    AvailableProductGroups.Add(matchingGroup);
                }

                foreach (var mlfb in group.Where(mlfb => matchingGroup.Articles.All(article => (article.Mlfb != mlfb))))
                {
                    matchingGroup.Articles.Add(new ArticleViewModel(mlfb, true));
                }
            }
        }

        /// <summary>
        /// Appends one article column and fills its cells from ProductService.GetTechnicalDatas,
        /// whose tuples carry a property key in Item1 and a ValueWithUnit in Item2. The first
        /// article creates the table, and an mlfb that already has a column is ignored. Each datum
        /// goes to the row that GetIndexOfCriteria finds, and keys matching no criterion are
        /// skipped.
        /// </summary>
        private void AddCompareItem(string mlfb, IEnumerable<ValueWithUnit> allProductGroupIds)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                return;
            }

            if ((_internalCompareItems == null) || (_internalCompareItems.Columns.Count == 0))
            {
                CreateNewCompareTable(allProductGroupIds);
            }

            // CreateNewCompareTable returns without a table when no product group id was supplied,
            // so there is nothing to add to.
            if (_internalCompareItems == null)
            {
                return;
            }

            var dataColumn = new DataColumn(mlfb, typeof(TechnicalCompareCell));
            if (_internalCompareItems.Columns.Cast<DataColumn>().Any(column => (column.ColumnName == mlfb)))
            {
                return;
            }
            _internalCompareItems.Columns.Add(dataColumn);
            // The column index is taken after adding the column and is used with criterion indexes
            // as keys and as the cell address.
            var columnIndex = _internalCompareItems.Columns.IndexOf(dataColumn);
            _internalCompareItems.AcceptChanges();

            var instTechnicalDatas = ProductService.GetTechnicalDatas(mlfb);
            // lastIndex remembers the row of the previous non-range datum. The negative values
            // -10, -9 and -8 never equal a row index, so any datum after a range value starts a
            // fresh cell.
            var lastIndex = -10;
            var rangeCellValues = new Dictionary<Tuple<int, int>, ValueWithUnit>();
            foreach (var technicalDatas in instTechnicalDatas)
            {
                var index = GetIndexOfCriteria(technicalDatas.Item1);
                if (index == -1) continue;

                var tmpTechnicalCompareRowHeader = CompareCriteria[index];
                // A range row combines two property keys into one cell. The first value to arrive
                // is only stored; the second builds the cell, so a range that gets a single value
                // leaves its cell empty.
                if (tmpTechnicalCompareRowHeader.IsRangeType)
                {
                    var dictionaryIndex = new Tuple<int, int>(index, columnIndex);
                    if (!rangeCellValues.ContainsKey(dictionaryIndex))
                    {
                        rangeCellValues[dictionaryIndex] = technicalDatas.Item2;
                        lastIndex = -9;
                    }
                    else
                    {
                        var compareValue = rangeCellValues[dictionaryIndex];
                        var valueWithUnit = technicalDatas .Item2;

                        var value = compareValue;
                        var compareValueWithUnit = valueWithUnit;

                        var unit = technicalDatas.Item2.Unit == Unit.String ? null : technicalDatas.Item2.Unit.Symbol;
                        
                        // When the datum that arrives second belongs to the first
                        // RangePropertyKey, the two values are swapped, so the cell always shows
                        // the first key's value, with the other value converted into its unit.
                        if (tmpTechnicalCompareRowHeader.RangePropertyKeys.FirstOrDefault() == technicalDatas.Item1)
                        {
                            value = valueWithUnit;
                            compareValueWithUnit = compareValue;
                        }

                        var technicalCompareCell = new TechnicalCompareCell(value.AsDisplayValue(), compareValueWithUnit.AsUnit(value.Unit).AsDisplayValue(), unit);
                        _internalCompareItems.Rows[index][columnIndex] = technicalCompareCell;
                        lastIndex = -8;
                    }
                }
                else
                {
                    // Consecutive data for the same row are joined into one cell: keys A, A, B
                    // give row A the text "v1, v2". The appended part uses the value's string form
                    // rather than AsDisplayValue.
                    if (lastIndex == index)
                    {
                        var technicalCompareCell = (TechnicalCompareCell)_internalCompareItems.Rows[index][columnIndex];
                        technicalCompareCell.CellValue += ", " + technicalDatas.Item2;
                    }
                    else
                    {
                        var cellValue = technicalDatas.Item2.AsDisplayValue();
                        var unit = technicalDatas.Item2.Unit == Unit.String ? null : technicalDatas.Item2.Unit.Symbol;
                        var technicalCompareCell = new TechnicalCompareCell(cellValue, unit);
                        _internalCompareItems.Rows[index][columnIndex] = technicalCompareCell;
                    }
                    lastIndex = index;
                }
            }
        }

        /// <summary>
        /// While a comparison runs, the mlfbs are only queued, and the running continuation picks
        /// them up when its work is done.
        /// </summary>
        private void AddItemToComparer(IEnumerable<string> mlfbList)
        {
            if (CompareRunning)
            {
                _reloadMlfbsToComparer.AddRange(mlfbList);
                return;
            }

            AddToComparerAsync(mlfbList.ToArray());
            this.RaisePropertyChanged("IsArticlesSelected");
        }

        /// <summary>
        /// Puts every mlfb into one new group named after the first mlfb's group. When groups
        /// already exist and groups are ignored, GetProductGroup returns the first existing group's
        /// id instead.
        /// </summary>
        private void AddSingleAvailableProductGroupForAllMlfbs(IEnumerable<string> mlfbs)
        {
            var mlfbList = mlfbs.ToList();

            if (!mlfbList.Any()) return;

            var groupId = this.GetProductGroup(mlfbList.First());
            var commonGroup = new ProductGroupViewModel(groupId, AvailableProductGroups.Count + 1);
            mlfbList.ForEach(mlfb => commonGroup.Articles.Add(new ArticleViewModel(mlfb, true)));
            AvailableProductGroups.Add(commonGroup);
        }

        /// <summary>
        /// After adding, the current selection is kept if it still exists; otherwise the first
        /// group, or null, is selected, and that assignment rebuilds the comparison.
        /// </summary>
        private void AddToAvailableProductGroups(IEnumerable<string> mlfbs)
        {
            if (_ignoreProductGroups)
            {
                this.AddSingleAvailableProductGroupForAllMlfbs(mlfbs);
            }
            else
            {
                this.AddAvailableProductGroupsForDistinctGroupIds(mlfbs);
            }

            RaisePropertyChanged(nameof(ShowGroupSelection));

            if (!AvailableProductGroups.Contains(SelectedProductGroup))
            {
                SelectedProductGroup = AvailableProductGroups.FirstOrDefault();
            }
        }

        /// <summary>
        /// Runs on a background thread. The product group ids passed on come from every mlfb when
        /// groups are ignored, so the table holds the union of their structures, and otherwise only
        /// from the first mlfb. They are used only if this call creates the table. Returns true
        /// only when every mlfb was accepted.
        /// </summary>
        private bool AddToComparer(params string[] mlfbs)
        {
            ArgumentNullException.ThrowIfNull(mlfbs, nameof(mlfbs));

            var additionalInfos = (_ignoreProductGroups ? mlfbs : mlfbs.Take(1)).Select(mlfb => this.ProductService.GetArticlePropertyValue(mlfb, "ExternalId")).ToList();

            var hasError = false;

            foreach (var mlfb in mlfbs)
            {
                string productGroup;
                // Each branch removes the mlfb from the reload queue, so the continuation does not
                // re-submit an mlfb that was already handled or rejected.
                if (!HasProductGroup(mlfb, out productGroup) && !_ignoreProductGroups)
                {
                    InfoTextId = "MDC.TechnicalCompare.NoCompareCriteria";
                    _nonComparableMlfbs.Add(mlfb);
                    hasError = true;
                    RemoveReloadMlfbsToCompare(mlfb);
                    GLog.Warning($"the mlfb '{mlfb}' has no ExternalId for technical compare.", this);
                }
                else if (!string.IsNullOrEmpty(_allowedProductGroup) && _allowedProductGroup != productGroup && !_ignoreProductGroups)
                {
                    InfoTextId = "MDC.TechnicalCompare.NonComparable";
                    _nonComparableMlfbs.Add(mlfb);
                    hasError = true;
                    RemoveReloadMlfbsToCompare(mlfb);
                }
                else
                {
                    AddCompareItem(mlfb, additionalInfos);
                    RemoveReloadMlfbsToCompare(mlfb);
                }
            }
            return !hasError;
        }

        /// <summary>
        /// Returns early when every entry is null or empty. CompareRunning stays true across
        /// chained runs and is cleared only when the continuation finds the queue empty, so
        /// AddItemToComparer keeps queueing until then.
        /// </summary>
        private void AddToComparerAsync(params string[] mlfbs)
        {
            if (mlfbs == null || mlfbs.Length == 0 || mlfbs.All(string.IsNullOrEmpty))
            {
                return;
            }

            CompareRunning = true;
            // The heavy work runs on the default scheduler, while the continuation runs on the
            // injected scheduler so the properties are published there.
            Task.Factory.StartNew(() => AddToComparer(mlfbs))
                .ExceptionHandler(this)
                .ContinueWith(taskResult =>
                {
                    var checkedCompareItems = CheckCompareCriteria(_internalCompareItems);
                    CompareItems = checkedCompareItems;
                    RaisePropertyChanged(nameof(CompareItemsDifferenceValues));
                    // The info text is cleared only when every mlfb of this batch was accepted; a
                    // rejection's message stays.
                    if (taskResult != null && taskResult.Result)
                    {
                        InfoTextId = null;
                    }

                    if (_reloadMlfbsToComparer != null && _reloadMlfbsToComparer.Any())
                    {
                        AddToComparerAsync(_reloadMlfbsToComparer.ToArray());
                    }
                    else
                    {
                        CompareRunning = false;
                    }
                }
                    , _taskScheduler)
                .ExceptionHandler(this);
        }

        /// <summary>
        /// Removes the criterion rows on which all article columns share the same CompareValue,
        /// leaving the rows where the articles differ. For columns "5","5","5" the row goes, and
        /// for "5","5","6" it stays. With a single article column nothing is removed, and header
        /// rows are always kept.
        /// </summary>
        private DataTable CalculateCompareItemsDifferenceValues()
        {
            if (CompareItems == null)
            {
                return null;
            }

            // Works on a copy, so the published CompareItems table is never modified.
            var compareItemsDifference = CompareItems.Copy();

            if (compareItemsDifference.Columns.Count == 1)
            {
                return compareItemsDifference;
            }

            var removeableCompareCriterias = new List<int>();

            for (var i = 0; i < compareItemsDifference.Rows.Count; i++)
            {
                var rowTechnicalStructureObject = compareItemsDifference.Rows[i][0] as TechnicalCompareRowHeader;
                if ((rowTechnicalStructureObject?.IsHeaderType ?? false))
                {
                    continue;
                }

                var isCriteriaDifferent = false;
                var value = (compareItemsDifference.Rows[i][1] as TechnicalCompareCell)?.CompareValue;

                // With two or more article columns, each later column is compared with the first.
                // The row is marked for removal unless some column differs.
                if (compareItemsDifference.Columns.Count > 2)
                {
                    isCriteriaDifferent = true;

                    for (var y = 2; y < compareItemsDifference.Columns.Count; y++)
                    {
                        var compareValue = (compareItemsDifference.Rows[i][y] as TechnicalCompareCell)?.CompareValue;
                        if (value != compareValue)
                        {
                            isCriteriaDifferent = false;
                            break;
                        }
                    }
                }

                if (isCriteriaDifferent)
                {
                    removeableCompareCriterias.Add(i);
                }
            }

            // Rows are only marked with Delete and are physically removed by AcceptChanges, so the
            // collected indexes stay valid during the loop.
            removeableCompareCriterias.Reverse();
            foreach (var t in removeableCompareCriterias)
            {
                compareItemsDifference.Rows[t].Delete();
            }
            compareItemsDifference.AcceptChanges();

            if (compareItemsDifference.Rows.Count == 0)
            {
                var row = compareItemsDifference.NewRow();
                compareItemsDifference.Rows.Add(row);
            }

            // Removing equal rows can leave headers without children; CheckCompareCriteria drops
            // those and any row without values.
            return CheckCompareCriteria(compareItemsDifference);
        }

        /// <summary>
        /// Case-insensitive substring filter on each row header's text, applied to a copy. A
        /// matching header keeps every following row up to the next header, even rows that do not
        /// match themselves. Otherwise a row is kept only if its own header text matches. A row
        /// whose first cell is not a TechnicalCompareRowHeader counts as a header and is always
        /// removed while filtering.
        /// </summary>
        private DataTable CalculateFilteredItems(DataTable compareItems)
        {
            // An empty search returns the input unchanged, even when it is null; a non-empty
            // search on null returns an empty table.
            if (string.IsNullOrEmpty(SearchText))
            {
                return compareItems;
            }

            if (compareItems == null)
            {
                return new DataTable();
            }


            var hasGroupContent = false;
            var tmpTable = compareItems.Copy();
            var removeableCompareCriterias = new List<DataRow>();

            foreach (DataRow row in tmpTable.Rows)
            {
                var firstColumn = row.ItemArray.First() as TechnicalCompareRowHeader;
                var isHeader = (firstColumn == null) || firstColumn.IsHeaderType;

                // Any header row, including a nested one, ends the previous header's match, so the
                // children of a sub-header are kept only if the sub-header matches or they match
                // themselves.
                if (isHeader)
                {
                    hasGroupContent = false;
                }

                if (!hasGroupContent)
                {
                    var contains = firstColumn?.ToString().ToLower().Contains(SearchText.ToLower()) ?? false;

                    if (!contains)
                    {
                        removeableCompareCriterias.Add(row);
                    }
                    else if (isHeader)
                    {
                        hasGroupContent = true;
                    }
                }
            }

            RemoveCriterias(removeableCompareCriterias, tmpTable);

            // remove header rows without non header children
            removeableCompareCriterias.Clear();
            // Headers left without matching leaf rows are dropped in a second pass, after the
            // first removal, so the structure check sees the filtered rows.
            CheckTechnicalStructure(removeableCompareCriterias, tmpTable);

            RemoveCriterias(removeableCompareCriterias, tmpTable);

            return tmpTable;
        }

        /// <summary>
        /// Returns a pruned copy: null input gives an empty DataTable rather than null. The first
        /// pass drops rows that have no header or range row header in column 0 and no cell with a
        /// non-empty CellValue. The second pass drops header rows that have no leaf rows left below
        /// them.
        /// </summary>
        private DataTable CheckCompareCriteria(DataTable compareItems)
        {
            if (compareItems == null)
            {
                return new DataTable();
            }

            var comparedataTable = compareItems.Copy();
            var removeableCompareCriterias = new List<DataRow>();

            // remove rows with no values
            foreach (DataRow compareDataRow in comparedataTable.Rows)
            {
                var deletable = true;

                foreach (var t in compareDataRow.ItemArray.Where(item => item != null))
                {
                    if (t is TechnicalCompareRowHeader technicalCompareRowHeader)
                    {
                        // Header and range rows survive the first pass even when every cell is
                        // empty; the structure pass decides about headers.
                        if ((technicalCompareRowHeader.IsHeaderType) || (technicalCompareRowHeader.IsRangeType))
                        {
                            deletable = false;
                            break;
                        }
                    }

                    if (t is TechnicalCompareCell technicalCompareCell)
                    {
                        if (string.IsNullOrEmpty(technicalCompareCell.CellValue))
                        {
                            continue;
                        }
                        deletable = false;
                    }

                    if (!deletable)
                    {
                        break;
                    }
                }

                if (deletable)
                {
                    removeableCompareCriterias.Add(compareDataRow);
                }
            }

            foreach (var removeableCompareCriteria in removeableCompareCriterias)
            {
                comparedataTable.Rows.Remove(removeableCompareCriteria);
            }

            removeableCompareCriterias.Clear();

            // remove header rows without non header children
            CheckTechnicalStructure(removeableCompareCriterias, comparedataTable);

            foreach (var removeableCompareCriteria in removeableCompareCriterias)
            {
                comparedataTable.Rows.Remove(removeableCompareCriteria);
            }

            return comparedataTable;
        }

        /// <summary>
        /// Only collects rows to remove, leaving the table unchanged, so every check sees the
        /// complete structure; callers remove the collected rows afterwards.
        /// </summary>
        private static void CheckTechnicalStructure(ICollection<DataRow> removeableCompareCriterias, DataTable compareItems)
        {
            for (var i = 0; i < compareItems.Rows.Count; i++)
            {

                if (i > compareItems.Rows.Count - 1)
                {
                    break;
                }

                var tmpRow = compareItems.Rows[i];

                if (removeableCompareCriterias.Contains(tmpRow))
                {
                    continue;
                }

                if (!HasNonHeaderRows(i, compareItems))
                {
                    removeableCompareCriterias.Add(tmpRow);
                }
            }
        }

        /// <summary>
        /// Rebuilds CompareCriteria and a fresh one-column table with one row per criterion in the
        /// same order, so criterion index equals row index. The first product group id becomes
        /// _allowedProductGroup. The nested technical structures of all given groups are flattened
        /// through SubStructure, and HasNonHeaderRows relies on each header's descendants following
        /// it with deeper StructureLevels.
        /// </summary>
        private void CreateNewCompareTable(IEnumerable<ValueWithUnit> allProductGroupIds)
        {
            // Criteria are cleared even when no group id is given, which leaves no table to fill.
            ResetCompareCriteria();

            var allProductGroupIdsList = allProductGroupIds.ToList();
            if (!allProductGroupIdsList.Any())
            {
                return;
            }

            _allowedProductGroup = allProductGroupIdsList.FirstOrDefault()?.AsString();

            var allTechnicalHeaders = (allProductGroupIdsList
                .SelectMany(productGroupId => 
                    ProductService.GetTechnicalStructure(productGroupId.AsString())))
                .ToList()
                .DepthFlatten(item => item.SubStructure)
                .ToList()
                .Select(technicalStructureObject => 
                    new TechnicalCompareRowHeader(technicalStructureObject, ProductService, LocaleAppComponent));
                

            foreach (var item in allTechnicalHeaders)
            {
                CompareCriteria.Add(item);
            }


            var firstColumnHeader = TextProvider.GetText(FirstColumnHeader);

            var dataTable = new DataTable();
            var column = new DataColumn(firstColumnHeader, typeof(TechnicalCompareRowHeader));
            dataTable.Columns.Add(column);

            var row = 0;
            foreach (var compareCriterion in CompareCriteria)
            {
                var dr = dataTable.NewRow();
                dataTable.Rows.Add(dr);
                dataTable.Rows[row][column.ColumnName] = compareCriterion;
                row++;
            }
            
            _internalCompareItems = dataTable;
        }

        /// <summary>
        /// Records a statistics event listing the compared mlfbs, taken from the column names after
        /// the property column, and then drops the state, services, groups and commands. The final
        /// RemoveCompareItems also sets CompareItems to null, which raises its notifications after
        /// the commands have been nulled.
        /// </summary>
        public override void Dispose()
        {
            var mlfbs = new List<string>();
            if (CompareItems != null)
            {
                for (var column = 1; column < CompareItems.Columns.Count; column++)
                {
                    var mlfb = CompareItems.Columns[column].ColumnName;
                    mlfbs.Add(mlfb);
                }

                KeyValuePair<string, string> mlfbsInformation = new KeyValuePair<string, string>("Mlfbs", string.Join(";", mlfbs));
                StatisticsService.RecordAsync(StatisticsEventIds.SelectionToolCompareComparerCloseWindow, mlfbsInformation);
            }

            base.Dispose();

            _compareRunning = false;
            _showDifferentItems = true;
            _internalCompareItems = null;
            InfoTextId = null;
            _nonComparableMlfbs = null;
            _allowedProductGroup = null;
            _reloadMlfbsToComparer = null;
            _productService = null;
            _taskScheduler = null;
            _clipboard = null;
            _textProvider = null;
            _infoPopUpService = null;

            if (AvailableProductGroups.Any())
            {
                AvailableProductGroups.Clear();
            }

            UnregistCommands();
            ResetCompareCriteria();
            RemoveCompareItems();
        }

        /// <summary>
        /// Computes the filtered table only when the cache is empty; the table properties clear the
        /// cache before calling, so the result always matches their own input.
        /// </summary>
        public DataTable GetFilteredDataTable(DataTable compareItems) => _filteredDataTable ?? (_filteredDataTable = CalculateFilteredItems(compareItems));

        /// <summary>
        /// Linear search for the first criterion whose ComparePropertyKey equals the key, or a
        /// range criterion listing it among its RangePropertyKeys. Returns -1 when there is no
        /// match, and AddCompareItem skips such data.
        /// </summary>
        private int GetIndexOfCriteria(string criteria)
        {
            var index = 0;
            foreach (var tmpTmpTechnicalCompareRowHeader in CompareCriteria)
            {
                if ((tmpTmpTechnicalCompareRowHeader.ComparePropertyKey == criteria) || (tmpTmpTechnicalCompareRowHeader.IsRangeType && tmpTmpTechnicalCompareRowHeader.RangePropertyKeys.Contains(criteria)))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        /// <summary>
        /// Ignores its parameters and returns the ShowDifferentItems flag together with the table
        /// it selects.
        /// </summary>
        public object GetPrintData(PrintTypes printType, params object[] business)
        {
            return new Tuple<bool, DataTable>(this.ShowDifferentItems, this.ShowDifferentItems ? this.CompareItemsDifferenceValues : this.CompareItems);
        }

        /// <summary>
        /// When groups are ignored and a group exists, every mlfb maps to that first group, so
        /// lookups for adding and removing find the single combined group.
        /// </summary>
        private string GetProductGroup(string mlfb)
        {
            if (_ignoreProductGroups && AvailableProductGroups.Any())
            {
                return AvailableProductGroups.First().GroupId;
            }

            return this.HasProductGroup(mlfb, out var productGroup) ? productGroup : null;
        }

        /// <summary>
        /// Returns true for a non-header row. For a header, it walks the following rows and stops
        /// with false at the table end or at the first row whose StructureLevel is not deeper. Each
        /// deeper row is checked recursively. Example: header at level 1, sub-header at level 2,
        /// leaf at level 3 gives true; a header followed by a row at its own level gives false.
        /// </summary>
        private static bool HasNonHeaderRows(int rowIndex, DataTable compareItems)
        {
            // Throws when column 0 is not a TechnicalCompareRowHeader, so callers must first
            // remove rows without a header object.
            if (!(compareItems.Rows[rowIndex][0] is TechnicalCompareRowHeader thisHeaderCell))
            {
                throw new Exception("Could not be converted.");
            }

            if(!thisHeaderCell.IsHeaderType)
            {
                return true;
            }
            
            for (var i = rowIndex; i < compareItems.Rows.Count; i++)
            {
                if (i + 1 == compareItems.Rows.Count)
                {
                    return false;
                }

                if (!(compareItems.Rows[i + 1][0] is TechnicalCompareRowHeader nextHeaderCell))
                {
                    throw new Exception("next cell could not be converted.");
                }

                if (thisHeaderCell.StructureLevel >= nextHeaderCell.StructureLevel)
                {
                    return false;
                }

                if (HasNonHeaderRows(i + 1, compareItems))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Throws on a null or empty mlfb. The group id is the article's ExternalId property, and
        /// the result is false when that value is null; productGroup is assigned the value's string
        /// form in both cases.
        /// </summary>
        private bool HasProductGroup(string mlfb, out string productGroup)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException(nameof(mlfb));
            }

            var externalId = this.ProductService.GetArticlePropertyValue(mlfb, "ExternalId");
            productGroup = externalId.AsString();
            return !externalId.IsNull;
        }

        /// <summary>
        /// PDF export is possible only when the filtered comparison has at least one row; the
        /// CompareItems setter raises this check again.
        /// </summary>
        private bool OnCreatePdfCommandCanExecute() => (CompareItems != null) && (CompareItems.Rows.Count > 0);

        /// <summary>
        /// Asks for a target file preset to the localized report name, then prints the chosen table
        /// to PDF through a template and opens the file with the system's default program. Any
        /// failure is logged instead of thrown, and the finally block always closes the waiting
        /// pop-up that was opened before printing.
        /// </summary>
        private void OnCreatePdfCommandExecute()
        {
            var fileDialog = this.DialogService?.CreateSaveFileDialog("pdf", string.Empty);

            if (fileDialog == null)
            {
                return;
            }

            var reportName = TextProvider.GetText("Comparer.Header");
            fileDialog.FileName = reportName;

            // User cancelled dialog
            if (fileDialog.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(fileDialog.FileName))
            {
                return;
            }

            InfoPopUpService.StartWaitingPopUp("ArticleComparer.Titel", TextProvider);

            try
            {
                var printOptions = new PrintOptions
                    {
                        TargetPath = fileDialog.FileName,
                        TargetFormat = PrintFormats.Pdf,
                        ReportName = reportName
                    };

                // The _textProvider field is already set here because TextProvider was read for
                // the report name.
                var comparePrintData = ComparePrintHelper.CreateTechnicalComparisonData(this.ShowDifferentItems ? this.CompareItemsDifferenceValues : this.CompareItems, reportName, _textProvider.GetText(FirstColumnHeader));

                var templatePath = PrintingHelper.GetTemplatePath(Configuration, "CompareData");

                var printData = new PrintData(comparePrintData, "CompareData", templatePath);
                PrintManager.Print(printOptions, printData);

                // Open the created pdf in an OS default program
                try
                {
                    // Failing to open the file is logged separately, so the created PDF counts as
                    // printed even if no program opens it.
                    if (!string.IsNullOrEmpty(printOptions.TargetPath) && (printOptions.TargetFormat == PrintFormats.Pdf))
                    {
                        ProcessHelper.StartProcess(printOptions.TargetPath);
                    }
                }
                catch (Exception exception)
                {
                    GLog.Error(this, exception);
                }
            }
            catch (System.IO.IOException ioException)
            {
                GLog.Error(this, ioException);
            }
            catch (Exception exception)
            {
                GLog.Error(this, exception);
            }
            finally
            {
                InfoPopUpService.StopWaitingPopUp();
            }
        }

        /// <summary>
        /// Copies the table selected by ShowDifferentItems to the clipboard as CSV text.
        /// </summary>
        private void OnExportClipboardCommandExecute()
        {
            this.Clipboard?.SetData(
                ClipboardFormat.Text,
                this.ShowDifferentItems ? this.CompareItemsDifferenceValues.ToCsv() : this.CompareItems.ToCsv());
        }

        /// <summary>
        /// Calls Refresh with empty lists and the current group mode. With the group selector the
        /// selection is unchanged, so the comparison is rebuilt from the selected group; otherwise
        /// only IsArticlesSelected is raised.
        /// </summary>
        private void OnRefreshArticlesCommandExecute()
        {
            Refresh(new List<string>(), new List<string>(), false, _ignoreProductGroups);
        }

        private bool OnSelectArticleCommandCanExecute(string mlfb) => !string.IsNullOrEmpty(mlfb);

        private void OnSelectArticleCommandExecute(string mlfb)
        {
            ItemSelectedAction.Invoke(mlfb);
        }

        private bool OnStartUrlCommandCanExecute(string mlfb) => !string.IsNullOrEmpty(mlfb);

        private void OnStartUrlCommandExecute(string mlfb)
        {
            this.CommercialService.OpenSupportUrl(mlfb, this.LocaleAppComponent.CurrentCulture);
        }

        /// <summary>
        /// resetAll clears the groups and the table and returns. With the group selector, the lists
        /// only edit the groups; the comparison is then rebuilt either by the SelectedProductGroup
        /// setter when the selection changed, or explicitly when it stayed the same. Without it,
        /// the mlfbs are added and removed directly.
        /// </summary>
        public void Refresh(List<string> addCompareItems, List<string> removeCompareItems, bool resetAll = false, bool ignoreProductGroups = false)
        {
            _ignoreProductGroups = ignoreProductGroups;

            if (resetAll)
            {
                AvailableProductGroups.Clear();
                RemoveCompareItems();
                return;
            }

            if (_groupSelectorEnabled)
            {
                var previousProductGroup = _selectedProductGroup;
                AddToAvailableProductGroups(addCompareItems);
                RemoveFromAvailableProductGroups(removeCompareItems);

                if (Equals(previousProductGroup, _selectedProductGroup))
                {
                    RefreshFromProductGroupSelector();
                }

                return;
            }

            RefreshItems(addCompareItems, removeCompareItems);
        }

        /// <summary>
        /// Always starts from an empty table and then compares only the selected articles of the
        /// selected group; a null selection leaves the table empty.
        /// </summary>
        private void RefreshFromProductGroupSelector()
        {
            RemoveCompareItems();

            if (_selectedProductGroup == null)
            {
                RefreshItems(new List<string>(), new List<string>());
                return;
            }

            var addMlfbs = _selectedProductGroup.Articles.Where(article => article.Selected).Select(article => article.Mlfb).ToList();

            RefreshItems(addMlfbs, new List<string>());
        }

        /// <summary>
        /// Additions may still run in the background while removals run at once on the calling
        /// thread. When removals leave only the property column, the whole table is reset.
        /// </summary>
        private void RefreshItems(List<string> addCompareItems, List<string> removeCompareItems)
        {
            if (addCompareItems != null && addCompareItems.Any())
            {
                AddItemToComparer(addCompareItems);
            }

            if (removeCompareItems != null && removeCompareItems.Any())
            {
                removeCompareItems.ForEach(this.RemoveItemToComparer);

                // remove compare criterion
                if (CompareItems != null && CompareItems.Columns.Count == 1)
                {
                    RemoveCompareItems();
                }
            }

            this.RaisePropertyChanged("IsArticlesSelected");
        }

        private void RegistCommands()
        {
            ExportClipboardCommand = new DelegateCommand(this.OnExportClipboardCommandExecute);
            RefreshArticlesCommand = new DelegateCommand(this.OnRefreshArticlesCommandExecute);
            StartUrlCommand = new DelegateCommand<string>(this.OnStartUrlCommandExecute, this.OnStartUrlCommandCanExecute);
            SelectArticleCommand = new DelegateCommand<string>(this.OnSelectArticleCommandExecute, this.OnSelectArticleCommandCanExecute);
            CreatePdfCommand = new DelegateCommand(this.OnCreatePdfCommandExecute, this.OnCreatePdfCommandCanExecute);
        }

        /// <summary>
        /// Drops the article's column; when only the property column is left, the table and the
        /// allowed product group are reset, so the next article starts a new table.
        /// </summary>
        private void RemoveCompareItem(string mlfb)
        {
            var column = _internalCompareItems?.Columns.Cast<DataColumn>().FirstOrDefault(column => (column.ColumnName == mlfb));
            if (column == null)
            {
                return;
            }

            _internalCompareItems.Columns.Remove(column);

            // remove compare criterion
            if (_internalCompareItems.Columns.Count == 1)
            {
                RemoveCompareItems();
            }
        }

        private void RemoveCompareItems()
        {
            _allowedProductGroup = null;
            _internalCompareItems = null;
            CompareItems = null;
        }

        /// <summary>
        /// Rows.Remove takes rows out immediately, and AcceptChanges then commits the table's
        /// remaining changes.
        /// </summary>
        private static void RemoveCriterias(IEnumerable<DataRow> removeableCompareCriterias,
                                            DataTable dataTable)
        {
            foreach (var removeableCompareCriteria in removeableCompareCriterias)
            {
                dataTable.Rows.Remove(removeableCompareCriteria);
            }

            dataTable.AcceptChanges();
        }

        /// <summary>
        /// Finds each mlfb through its product group, removes the article, and drops a group once
        /// it has no articles. The selection is then kept or moved to the first remaining group,
        /// which rebuilds the comparison when it changes.
        /// </summary>
        private void RemoveFromAvailableProductGroups(IEnumerable<string> mlfbs)
        {
            foreach (var mlfb in mlfbs)
            {
                var groupId = this.GetProductGroup(mlfb);
                var groupViewModel = AvailableProductGroups.FirstOrDefault(groupViewModel => groupViewModel.GroupId == groupId);
                var articleViewModel = groupViewModel?.Articles.FirstOrDefault(article => article.Mlfb == mlfb);

                if (articleViewModel != null)
                {
                    groupViewModel.Articles.Remove(articleViewModel);

                    if (!groupViewModel.Articles.Any())
                    {
                        this.AvailableProductGroups.Remove(groupViewModel);
                    }
                }
            }

            RaisePropertyChanged(nameof(ShowGroupSelection));

            if (!AvailableProductGroups.Contains(SelectedProductGroup))
            {
                SelectedProductGroup = AvailableProductGroups.FirstOrDefault();
            }
        }

        /// <summary>
        /// A rejected mlfb is only forgotten, and the info text clears once none remain. Otherwise
        /// the column is removed. If that emptied the table while rejected mlfbs remain, they are
        /// re-submitted; with _allowedProductGroup cleared, the first of them can now set the
        /// group. Else the pruned table is published.
        /// </summary>
        private void RemoveItemToComparer(object additionalInfo)
        {
            if (additionalInfo == null)
            {
                return;
            }

            var mlfb = additionalInfo.ToString();

            if (_nonComparableMlfbs.Contains(mlfb))
            {
                _nonComparableMlfbs.Remove(mlfb);
                if (!_nonComparableMlfbs.Any())
                {
                    InfoTextId = null;
                }

                RaisePropertyChanged(nameof(IsArticlesSelected));
            }
            else
            {
                RemoveCompareItem(mlfb);
                var checkedCompareItems = CheckCompareCriteria(_internalCompareItems);

                if ((_internalCompareItems == null) && _nonComparableMlfbs.Any())
                {
                    var mlfbList = _nonComparableMlfbs.ToList();
                    _nonComparableMlfbs.Clear();
                    AddToComparerAsync(mlfbList.ToArray());
                }
                else
                {
                    CompareItems = checkedCompareItems;
                }

                RaisePropertyChanged(nameof(CompareItemsDifferenceValues));
            }
        }

        /// <summary>
        /// Ignores empty input; the queue can be null after Dispose, hence the null-conditional.
        /// </summary>
        private void RemoveReloadMlfbsToCompare(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                return;
            }

            _reloadMlfbsToComparer?.Remove(mlfb);
        }

        /// <summary>
        /// Clears the criteria while the table rows stay in place, so the index alignment holds
        /// only until CreateNewCompareTable rebuilds both.
        /// </summary>
        public void ResetCompareCriteria() => CompareCriteria.Clear();

        private void UnregistCommands()
        {
            this.ExportClipboardCommand = null;
            this.RefreshArticlesCommand = null;
            this.CreatePdfCommand = null;
        }

        #endregion
    }
}
