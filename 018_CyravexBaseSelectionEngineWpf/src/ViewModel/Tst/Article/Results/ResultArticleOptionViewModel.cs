/*
 * Presents a result entry as an article view model plus a list view model. Both are resolved from
 * the ResultArticleOption's parts through the composite base. ResultChildren exposes the option's
 * Children part as a general list view model.
 */
using Cyravex.Base.SelectionEngine.Options.Article.Results;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection;

namespace Cyravex.Base.SelectionEngine.Wpf.ViewModel.Tst.Article.Results;

public class ResultArticleOptionViewModel : CompositeOptionViewModel<ResultArticleOption>
{
    public ResultArticleOptionViewModel(ResultArticleOption entryOption,
        TstViewModelFactory tstViewModelFactory) : base(entryOption, tstViewModelFactory)
    {
    }

    //Needed for decoration
    public ResultArticleOptionViewModel()
    {
    }

    public ArticleOptionViewModel Article
        => ViewModelPart<ArticleOptionViewModel>(x => x.Article);

    /// <summary>
    /// The Children part is exposed under the name ResultChildren.
    /// </summary>
    public ListOptionViewModel ResultChildren
        => ViewModelPart<ListOptionViewModel>(x => x.Children);
}
