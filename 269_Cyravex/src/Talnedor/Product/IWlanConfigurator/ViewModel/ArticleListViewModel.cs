/*
 * Shows one named article list of a composition as rows of list elements. Refresh lets the base
 * class rebuild the list model and its rows, and passes RefreshArticleRows as the handler for
 * later changes to that model. Each change rebuilds the rows and tells the view that ShowList may
 * have changed. Reset clears the list with that same handler before the base class resets.
 */
using System;
using System.Collections.ObjectModel;
using Cyravex.ComponentModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.ViewModel
{
    public sealed class ArticleListViewModel : CompositionViewModel
    {
        private readonly string _articleListName;
        /// <summary>
        /// Holds the model that RefreshList returns, so later calls and ShowList use the current
        /// list rather than the one from an earlier Refresh.
        /// </summary>
        private UserSelectionConfiguratorList _articleRowsModel;

        public ArticleListViewModel(IUserSelectionConfiguratorCore core, 
									UserSelectionConfiguratorComposition compositionModel, 
									String articleListName) 
									: base(core, compositionModel)
        {
            _articleListName = articleListName;
            ArticleRows = new ObservableCollection<ListElementViewModel>();
        }

        public ObservableCollection<ListElementViewModel> ArticleRows { get; }

        public bool ShowList
        {
            get { return _articleRowsModel.Visible; }
        }

        public override void Refresh()
        {
            base.Refresh();
            // The base refresh runs first, so the list is looked up on a refreshed composition.
            _articleRowsModel = RefreshList(_articleRowsModel, ArticleRows, _articleListName, RefreshArticleRows);
        }

        private void RefreshArticleRows(object sender, ObjectChangedEventArgs e)
        {
            RefreshRowViewModels(_articleRowsModel, ArticleRows);

            // The model's visibility can change along with its rows, so the view must read
            // ShowList again.
            RaisePropertyChanged("ShowList");
        }

        public override void Reset()
        {
            // The same handler is passed here as to RefreshList, so the list the base refresh set
            // up is the one taken down.
            ResetList(_articleRowsModel, ArticleRows, RefreshArticleRows);
            base.Reset();
        }
    }
}
