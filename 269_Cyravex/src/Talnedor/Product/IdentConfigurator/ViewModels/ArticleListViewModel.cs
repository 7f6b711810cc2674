/*
 * Wraps a main list of article rows and an optional second, foreign list, each mirrored into an
 * observable collection of row view models. Refresh obtains each list model by name through
 * RefreshList and registers RefreshArticleRows as the handler. Each time that handler fires, it
 * rebuilds both collections and announces ShowList. Reset releases the lists in reverse order
 * before resetting the base class. A null foreign name puts the instance in single-list mode, and
 * each method checks for that.
 */
using System.Collections.ObjectModel;
using Cyravex.ComponentModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.IdentConfigurator.ViewModels
{
    public class ArticleListViewModel : CompositionViewModel
    {
        /// <summary>
        /// The name used to look up the main row list on each Refresh.
        /// </summary>
        private readonly string _articleListName;
        /// <summary>
        /// Null means there is no foreign list, and every foreign-list step is skipped.
        /// </summary>
        private readonly string _foreignArticleListName;
        /// <summary>
        /// Null until the first Refresh assigns the model returned by RefreshList. ShowList
        /// dereferences it, so ShowList must be read only after Refresh.
        /// </summary>
        private UserSelectionConfiguratorList _articleRowsModel;
        private UserSelectionConfiguratorList _foreignArticleRowsModel;

        public ArticleListViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel,
            string articleListName, string foreignArticleListName) : base(core, compositionModel)
        {
            _articleListName = articleListName;
            _foreignArticleListName = foreignArticleListName;
            ArticleRows = new ObservableCollection<ListElementViewModel>();
            ForeignArticleRows = new ObservableCollection<ListElementViewModel>();
        }

        /// <summary>
        /// Single-list overload that forwards a null foreign name.
        /// </summary>
        public ArticleListViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel,
            string articleListName) : this(core, compositionModel, articleListName, null) { }

        public ObservableCollection<ListElementViewModel> ArticleRows { get; private set; }

        public ObservableCollection<ListElementViewModel> ForeignArticleRows { get; private set; }

        /// <summary>
        /// Example: if the main list is hidden and the foreign list is visible, the result is true.
        /// Without a foreign list, only the main list's Visible counts.
        /// </summary>
        public bool ShowList
        {
            get
            {
                if(_foreignArticleListName != null)
                    return _articleRowsModel.Visible || _foreignArticleRowsModel.Visible;
                return _articleRowsModel.Visible;
            }
        }
        /// <summary>
        /// Both lists share this one handler, so a change in either list rebuilds both collections.
        /// </summary>
        private void RefreshArticleRows(object sender, ObjectChangedEventArgs e)
        {
            RefreshRowViewModels(_articleRowsModel, ArticleRows);
            if (_foreignArticleListName != null)
                RefreshRowViewModels(_foreignArticleRowsModel, ForeignArticleRows);
            // The visibility of either list may have changed, so bindings are told to re-read
            // ShowList.
            RaisePropertyChanged("ShowList");
        }

        public override void Refresh()
        {
            base.Refresh();
            // The returned model is stored again, because RefreshList may hand back a different
            // instance than the one passed in.
            _articleRowsModel = RefreshList(_articleRowsModel, ArticleRows, _articleListName, RefreshArticleRows);
            if (_foreignArticleListName != null)
                _foreignArticleRowsModel = RefreshList(_foreignArticleRowsModel,
                    ForeignArticleRows, _foreignArticleListName, RefreshArticleRows);
        }

        /// <summary>
        /// The order mirrors Refresh: the foreign list first, then the main list, and the base
        /// reset last.
        /// </summary>
        public override void Reset()
        {
            if (_foreignArticleListName != null)
                ResetList(_foreignArticleRowsModel, ForeignArticleRows, RefreshArticleRows);
            ResetList(_articleRowsModel, ArticleRows, RefreshArticleRows);
            base.Reset();
        }
    }
}
