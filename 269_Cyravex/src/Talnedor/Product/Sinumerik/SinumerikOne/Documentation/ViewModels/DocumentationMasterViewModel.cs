/*
 * Master view of documentation articles sorted into groupings. An external update reloads the
 * groupings from DocumentationLoader and rebuilds Groupings with an all-items entry first.
 * Changing SelectedGrouping rebuilds Documentations from the chosen grouping's items, or from
 * every grouping's items when the all-items entry is chosen. Each item string becomes a
 * DocumentationItem wrapped in a DocumentationItemViewModel, and the info command opens the
 * article popup for an item's Mlfb. Loading must come before selection, because the selection
 * setter reads the loaded groupings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Documentation.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.Documentation;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Documentation.Structure;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Mvvm;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Documentation.ViewModels
{
    internal class DocumentationMasterViewModel : MasterViewModelBase, IUpdatingViewModel
    {
        private readonly DocumentationLoader _loader;
        /// <summary>
        /// Starts empty so that enumerating before the first external update yields nothing instead
        /// of failing.
        /// </summary>
        private IEnumerable<DocumentationGrouping> _groupings = Enumerable.Empty<DocumentationGrouping>();
        private readonly ILocalizationService _localization;
        private readonly IUpdateHandler _updateHandler;
        private GroupingViewModel _selectedGrouping;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;


        public FastObservableCollection<DocumentationItemViewModel> Documentations { get; set; } = [];
        public FastObservableCollection<GroupingViewModel> Groupings { get; } = [];

        public DocumentationMasterViewModel(ILocalizationService localization, IUpdateHandler updateHandler, IDialogService dialogService, IPopupService popupService, DocumentationLoader documentationLoader, string headerTextId,
            string subheaderTextId)
        {
            HeaderText = localization.GetProgramText(headerTextId).Text;
            SubheaderText = localization.GetProgramText(subheaderTextId).Text;
            _localization = localization;
            _updateHandler = updateHandler;
            _dialogService = dialogService;
            _popupService = popupService;
            _loader = documentationLoader;
            ShowDocumentationInfoCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<DocumentationItemViewModel>(ShowDocumentationInfo);
        }

        public string SubheaderText { get; set; }

        public string HeaderText { get; set; }

        public Core.Model.ArticleListMode ArticleListMode => Core.Model.ArticleListMode.ArticleSelection;

        public bool ArticleListVisible { get; set; }

        /// <summary>
        /// While true, UpdatedExternally neither reloads nor touches the lists.
        /// </summary>
        public bool BlockUpdates { get; set; }

        public GroupingViewModel SelectedGrouping
        {
            get => _selectedGrouping;
            set
            {
                // Setting the same grouping again does not rebuild the article list.
                if (Equals(_selectedGrouping, value))
                {
                    return;
                }

                _selectedGrouping = value;
                OnPropertyChanged(nameof(SelectedGrouping));
                UpdateArticles();
            }
        }

        public ICommand ShowDocumentationInfoCommand { get; }

        /// <summary>
        /// Does nothing; reloading happens only in UpdatedExternally.
        /// </summary>
        public override void Update() { }

        public override void UpdatedExternally()
        {
            if (BlockUpdates)
            {
                return;
            }

            _groupings = _loader.LoadItems();
            UpdateGroupings();
        }

        private IEnumerable<DocumentationGrouping> GetSelectedGroupings()
        {
            // A null selection and the entry built with a null grouping both mean all groupings,
            // yielded in loader order.
            if (_selectedGrouping?.Grouping == null)
            {
                foreach (var x in _groupings)
                {
                    yield return x;
                }
            }
            else
            {
                yield return _selectedGrouping.Grouping;
            }
        }

        private void ShowDocumentationInfo(DocumentationItemViewModel documentationItemViewModel)
        {
            Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper.InformationHelper.ShowArticlePopup(documentationItemViewModel.Mlfb, false, _dialogService, _popupService);
        }

        private void UpdateArticles()
        {
            // Cleared first so the list holds only the current selection's articles; an item
            // string listed in two groupings appears twice when all are shown.
            Documentations.Clear();

            var documentationItems = GetSelectedGroupings()
                                    .SelectMany(x => x.Items)
                                    .Select(x => new DocumentationItem(x));

            Documentations.AddRange(documentationItems.Select(x => new DocumentationItemViewModel(_localization, x, _updateHandler, this)));
            // The article list is shown only when at least one article is present.
            ArticleListVisible = Documentations.Count > 0;
        }

        private void UpdateGroupings()
        {
            var oldSelectedGrouping = _selectedGrouping;

            Groupings.Clear();
            // The entry with a null grouping stands for all groupings and always sits at index 0.
            Groupings.Add(new GroupingViewModel(null));
            Groupings.AddRange(_groupings.Select(g => new GroupingViewModel(g)));

            // On the first load nothing is selected, so the all-items entry is chosen and its
            // setter fills Documentations. When a grouping is already selected, it is kept as is
            // and the article list is not rebuilt here.
            if (SelectedGrouping == null)
            {
                var grouping = oldSelectedGrouping ?? Groupings.First();
                SelectedGrouping = grouping;
            }
        }
    }
}
