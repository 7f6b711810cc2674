/*
 * Drives a compare grid for DC UPS article instances that is read-only apart from prices. The
 * constructor subscribes to mall connection changes and builds a header listing the compared
 * configurations. It then fills the grid through DefineCompareItems, which creates the item view
 * models, requests their prices and picks a compare table. It also loads the property rows and
 * each item's values, with IsLoading set for the duration. Dispose removes the price subscription,
 * and WaitUntilPropertiesAreLoaded lets callers wait for loading to finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels.Details;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.Service;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Results;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Popups.Compare
{
    /// <summary>
    /// Defines the <see cref="ArticlesInstanceCompareGridViewModel" />
    /// </summary>
    internal sealed class ArticlesInstanceCompareGridViewModel : CompareGridForArticlesBaseViewModel
    {
        #region Fields
        /// <summary>
        /// Taken from the meta infos, subscribed in the constructor and unsubscribed in Dispose.
        /// </summary>
        private readonly ICommercialService _commercialService;
        private readonly ArticleInstanceCompareMetaInfos _metaInfos;
        private readonly IDcUpsTechnicalCompareService _dcUpsTechnicalCompareService;
        #endregion

        #region Constructors
        /// <summary>
        /// Chains with an empty configuration list, so the header shows no configurations.
        /// </summary>
        public ArticlesInstanceCompareGridViewModel(ArticleInstanceCompareMetaInfos metaInfos,
                                                    IDialogService dialogService, IPopupService popupService, IDcUpsTechnicalCompareService dcUpsTechnicalCompareService) : this(metaInfos, new List<DcUpsConfigurationViewModel>(), dialogService, popupService, dcUpsTechnicalCompareService)
        {
            _dcUpsTechnicalCompareService = dcUpsTechnicalCompareService;
        }

        public ArticlesInstanceCompareGridViewModel(ArticleInstanceCompareMetaInfos metaInfos,
                                                    IList<DcUpsConfigurationViewModel> configurationViewModels,
                                                    IDialogService dialogService,
                                                    IPopupService popupService, IDcUpsTechnicalCompareService dcUpsTechnicalCompareService) : base(metaInfos, metaInfos.TextProvider, dialogService, popupService, dcUpsTechnicalCompareService)
        {
            _metaInfos = metaInfos;
            _dcUpsTechnicalCompareService = dcUpsTechnicalCompareService;
            _commercialService = metaInfos.CommercialService;
            // The event holds a delegate to this view model until Dispose removes it.
            _commercialService.MallConnectionChanged += UpdateCommercialData;
            HasTop20 = false;
            InfoText = null;

            // Lazy query, evaluated when the header enumerates it. A view model is kept when its
            // DcUpsConfiguration is == to one of the meta info items.
            var selectedConfigurations = configurationViewModels.Where(vm => IsSelectedForComparison(metaInfos, vm));

            ContentAboveHeader = new MergedConfigurationHeaderViewModel(selectedConfigurations);

            // Runs last because DefineCompareItems reads _metaInfos, _dcUpsTechnicalCompareService
            // and _commercialService, which are assigned above.
            DefineCompareItems();
        }

        private bool IsSelectedForComparison(ArticleInstanceCompareMetaInfos metaInfos, DcUpsConfigurationViewModel viewModel)
        {
            return metaInfos.ConfigurationItems.Any(c => viewModel.DcUpsConfiguration == c);
        }
        #endregion

        #region Private Methods
        protected override void DefineCompareItems()
        {
            // Stays true until one of the two exits below, and WaitUntilPropertiesAreLoaded waits
            // on it.
            IsLoading = true;
            var selectedArticles =
                _metaInfos.CompareArticleItems
                          .Select(item => new ArticleInstanceCompareItemViewModel(item))
                          .ToList();

            CompareItems.Clear();
            CompareItems.AddRange(selectedArticles);

            // With no articles, no prices are requested and CompareTable is left unset.
            if (!CompareItems.Any())
            {
                IsLoading = false;
                return;

            }

            UpdateCommercialData();
            // Must follow filling CompareItems, because the table choice can read their Mlfb
            // values.
            CompareTable = GetCorrectCompareTable();

            // Without PMD values, the tree is flattened depth-first into one level, and any nested
            // Properties are cleared. With PMD values, the tree is passed as it is.
            if (!_metaInfos.ShowPmdValues)
            {
                CompareProperties.AddRange(LoadCompareProperties(CompareTable.CompareTree.DepthFlatten(row => row.ChildrenRows)));
                CompareProperties.Where(property => property.Properties.Any()).ForEach(property => property.Properties.Clear());
            }
            else
            {
                CompareProperties.AddRange(LoadCompareProperties(CompareTable.CompareTree));
            }
            
            // Only rows that carry RowValues become parameters for the per-item values.
            var parameters = CompareTable.CompareTree.DepthFlatten(row => row.ChildrenRows)
                                         .Where(row => row.RowValues.Any())
                                         .ToList();

            foreach (var iterateSelectedArticles in selectedArticles)
                iterateSelectedArticles.Properties
                                       .AddRange(LoadPropertyValues(iterateSelectedArticles, parameters));
            IsLoading = false;
        }

        private CompareTable GetCorrectCompareTable()
        {
            // PDF export builds the table from the configurations alone. Otherwise PMD mode uses
            // the selected Mlfbs plus the configurations, and the configuration compare uses only
            // the first configuration, which needs at least one item.
            if (_metaInfos.IsMetaInfoForPdfExport)
            {
                return _dcUpsTechnicalCompareService.GetTechnicalCompareTableForPdfExport(_metaInfos.ConfigurationItems);
            }
            
            var selectedMlfbs = CompareItems.Select(compareItem => compareItem.CompareItem.Mlfb).ToList();
            return _metaInfos.ShowPmdValues 
                ? _dcUpsTechnicalCompareService.GetTechnicalCompareTableForTechnicalValues(selectedMlfbs, _metaInfos.ConfigurationItems) 
                : _dcUpsTechnicalCompareService.GetTechnicalCompareTableForConfigurationCompare(_metaInfos.ConfigurationItems.First());
        }

        /// <summary>
        /// Does nothing, so the grid is built only by DefineCompareItems.
        /// </summary>
        protected override void UpdateCompare()
        {
        }

        public override void Dispose()
        {
            _commercialService.MallConnectionChanged -= UpdateCommercialData;
            base.Dispose();
        }

        private void OnCommercialCallBack(IEnumerable<CommercialData> commercialData)
        {
            // Materialized once because it is searched for every compare item.
            var commercialDataList = commercialData.ToList();

            foreach (var compareItem in CompareItems)
            {
                // The cast holds because DefineCompareItems adds only
                // ArticleInstanceCompareItemViewModel items.
                var article = (ArticleInstanceCompareItemViewModel)compareItem;

                // An item with no matching Mlfb gets null, the same state UpdateCommercialData
                // resets it to.
                var data = commercialDataList.FirstOrDefault(item => item.Mlfb.Equals(article.ArticleNumber));

                article?.UpdateSinglePrice(data);
            }

            // Notifies bindings on CompareItems so they refresh the updated prices.
            RaisePropertyChanged(nameof(CompareItems));
        }

        private void UpdateCommercialData()
        {
            // Prices are cleared first so stale values are not shown while the asynchronous
            // request is pending. OnCommercialCallBack then fills them in.
            CompareItems.Cast<ArticleInstanceCompareItemViewModel>().ForEach(item => item.UpdateSinglePrice(null));
            _commercialService.GetCommercialDataAsync(CompareItems.Select(x => x.CompareItem.Mlfb), OnCommercialCallBack);
        }
        #endregion

        #region Commands
        /// <summary>
        /// Always false, so items can never be removed from this grid.
        /// </summary>
        protected override bool OnRemoveCommandCanExecute(CompareItemViewModel compareItem)
        {
            return false;
        }
        #endregion

        /// <summary>
        /// Polls every half second. The task never completes while IsLoading stays true.
        /// </summary>
        public async Task WaitUntilPropertiesAreLoaded()
        {
            while (IsLoading)
            {
                await Task.Delay(TimeSpan.FromSeconds(0.5));
            }
        }
    }

    /// <summary>
    /// Header shown above the grid, listing the compared configurations.
    /// </summary>
    internal class MergedConfigurationHeaderViewModel : ViewModelBase
    {
        public FastObservableCollection<DcUpsConfigurationViewModel> ComparedConfigurations { get; } =
            new FastObservableCollection<DcUpsConfigurationViewModel>();

        public MergedConfigurationHeaderViewModel(IEnumerable<DcUpsConfigurationViewModel> comparedConfigurations)
        {
            // Sorted by Specification. OrderBy is stable, so configurations with equal
            // Specification keep their input order.
            ComparedConfigurations.AddRange(comparedConfigurations.OrderBy(c => c.Specification));
        }
    }
}
