/*
 * Exposes the current article and group selection, the tree items they come from, and a way to get
 * all articles. Each of the two selections has its own change event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;

public interface ISelectionProvider
{
    /// <summary>
    /// Provides the current selected/active article from the tree view.
    /// </summary>
    FailsafeArticleViewModel SelectedArticle { get; set; }
    /// <summary>
    /// The group selection is held as a plain string, not as a Group model object.
    /// </summary>
    string SelectedGroup { get; set; }
    ObservableCollection<FailsafeTreeItemViewModel> SelectionArticles { get; set; }
    IEnumerable<FailsafeArticleViewModel> GetAllArticles();

    event EventHandler? SelectedArticleChanged; 
    event EventHandler? SelectedGroupChanged;
}
