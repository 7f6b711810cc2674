// IArticlesChooserPresenter: the interface that ArticleChooserViewModel implements and its callers use (missing from the first commit).
using System.Collections.ObjectModel;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ValueObjects;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels;

/// <summary>
/// Contract for a presenter that lets a user pick an article from catalog items, with search text,
/// a details area and an optional accessories chooser. SelectCommand and SelectAndFinishCommand
/// take a nullable CatalogItemViewModelBase. Callers learn the outcome through Finished, which
/// carries an ArticleChooserResult, or through Aborted.
/// </summary>
public interface IArticlesChooserPresenter
{
    DelegateCommand AbortCommand { get; }
    AccessoriesChooserViewModel? AccessoriesChooser { get; }
    DelegateCommand ApplyCommand { get; }
    ObservableCollection<CatalogItemViewModelBase>? CatalogItems { get; }
    ArticleChooserDetailsViewModel Details { get; set; }
    string? Mlfb { get; set; }
    string? SearchText { get; set; }
    DelegateCommand<CatalogItemViewModelBase?> SelectAndFinishCommand { get; }
    DelegateCommand<CatalogItemViewModelBase?> SelectCommand { get; }
    bool ShowSearchResult { get; set; }
    void SelectMainArticle(string? mlfb);
    event Action? Aborted;
    event Action<ArticleChooserResult>? Finished;
}
