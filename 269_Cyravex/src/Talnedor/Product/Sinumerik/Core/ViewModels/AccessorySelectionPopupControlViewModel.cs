/*
 * Shows a searchable list of accessories in a popup and reports the quantity chosen for each. The
 * constructor takes one snapshot of the accessories. Every change to the search text rebuilds the
 * visible collection from that snapshot, matching case-insensitively against Mlfb, name and
 * description. The visible list holds the same item instances as the snapshot, so counts edited on
 * screen are what GetSelectedAccessories later reads. The info command opens the article popup for
 * one item.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels
{
    public class AccessorySelectionPopupControlViewModel : BasePopupViewModel
    {
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private string _searchText;
        private readonly List<ArticleListItemViewModel> _allAccessories;

        public FastObservableCollection<ArticleListItemViewModel> AvailableAccessories { get; } = new();

        public AccessorySelectionPopupControlViewModel(IEnumerable<ArticleListItemViewModel> availableAccessories,
            IDialogService dialogService, IPopupService popupService)
        {
            // ToList enumerates the source only once; after that, filtering and
            // GetSelectedAccessories both work on this private list.
            _allAccessories = availableAccessories.ToList();
            _dialogService = dialogService;
            _popupService = popupService;

            ShowInfoCommand = new DelegateCommand<ArticleListItemViewModel>(ShowArticleInfo);
            // _searchText is still null at this point, so the first fill shows every accessory.
            FilterArticles();
        }

        public ArticleListMode ArticleListMode => ArticleListMode.ArticleSelection;

        public ICommand ShowInfoCommand { get; }

        public string SearchText
        {
            get => _searchText;
            set
            {
                // An unchanged value returns early, so the list is not rebuilt and no notification
                // is raised.
                if (value == _searchText) return;

                _searchText = value;
                FilterArticles();
                OnPropertyChanged(nameof(SearchText));
            }
        }

        private void FilterArticles()
        {
            // A null search becomes empty, and spaces and case are removed: "  6FC " becomes
            // "6fc".
            var cleanSearchText = (_searchText ?? string.Empty).Trim().ToLowerInvariant();

            AvailableAccessories.Clear();
            AvailableAccessories.AddRange(
                _allAccessories.Where(a =>
                    MatchesSearchText(a, cleanSearchText)));
        }

        private bool MatchesSearchText(ArticleListItemViewModel article, string text)
        {
            // This tests the raw field, not the cleaned text. A search of "   " passes this check,
            // but its cleaned text is "", and Contains("") is true for any string, so every item
            // still matches.
            if (string.IsNullOrEmpty(_searchText)) return true;

            // Any one of the three fields containing the text is enough; the order only decides
            // which check returns first.
            if (article.Mlfb.ToLowerInvariant().Contains(text)) return true;
            if (article.Text.Name.ToLowerInvariant().Contains(text)) return true;
            if (article.Text.Description.ToLowerInvariant().Contains(text)) return true;

            return false;
        }

        private void ShowArticleInfo(ArticleListItemViewModel articleListItem)
        {
            InformationHelper.ShowArticlePopup(articleListItem.Mlfb, _dialogService, _popupService);
        }

        public Dictionary<string, int> GetSelectedAccessories()
        {
            // All accessories are read, including those hidden by the search; a duplicate Mlfb
            // among them makes ToDictionary throw.
            return _allAccessories.Where(pa => pa.Count > 0).ToDictionary(pa => pa.Mlfb, pa => pa.Count);
        }
    }
}
