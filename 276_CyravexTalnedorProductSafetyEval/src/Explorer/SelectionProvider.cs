/*
 * Holds the explorer's current selection: the selected article, the selected group name, and the
 * tree of items the article is picked from. Setting the article or the group raises the matching
 * change event. Replacing the tree drops a selected article that is not among the new top-level
 * items, and GetAllArticles flattens the tree into its articles.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer
{
    public class SelectionProvider : ISelectionProvider
    {
        private FailsafeArticleViewModel _selectedArticle;
        private string _selectedGroup;

        private ObservableCollection<FailsafeTreeItemViewModel> _selectionArticles;

        public FailsafeArticleViewModel SelectedArticle
        {
            get => _selectedArticle;
            set
            {
                _selectedArticle = value;
                SelectedArticleChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public ObservableCollection<FailsafeTreeItemViewModel> SelectionArticles
        {
            get => _selectionArticles;
            set
            {
                _selectionArticles = value;
                // Contains compares against the top-level items only. Clearing goes through the
                // SelectedArticle setter, so SelectedArticleChanged is raised.
                if (SelectedArticle != null && !_selectionArticles.Contains(SelectedArticle))
                {
                    SelectedArticle = null;
                }
            }
        }

        public string SelectedGroup
        {
            get => _selectedGroup;
            set
            {
                _selectedGroup = value;
                SelectedGroupChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public IEnumerable<FailsafeArticleViewModel> GetAllArticles()
        {
            // The descendants of each top-level item are walked, but the top-level items
            // themselves are not yielded.
            return SelectionArticles.SelectMany(GetAllArticles);
        }

        public event EventHandler SelectedArticleChanged;
        public event EventHandler SelectedGroupChanged;

        /// <summary>
        /// Depth-first and lazy: articles are yielded in child order and folders are descended
        /// recursively. Children of any other type are skipped.
        /// </summary>
        private static IEnumerable<FailsafeArticleViewModel> GetAllArticles(FailsafeTreeItemViewModel parent)
        {
            foreach (var child in parent.Children)
            {
                if (child is FailsafeArticleViewModel article)
                {
                    yield return article;
                }
                else if (child is FailsafeFolderViewModel folder)
                {
                    foreach (var foundArticle in GetAllArticles(folder))
                    {
                        yield return foundArticle;
                    }
                }
            }
        }
    }
}
