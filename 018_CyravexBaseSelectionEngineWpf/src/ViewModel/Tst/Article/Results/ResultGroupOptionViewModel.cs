/*
 * Presents a result group as a read-only header string and a list of child results. Both are view
 * models that the composite base resolves from the ResultGroupOption's GroupHeader and Children
 * parts.
 */
using Cyravex.Base.SelectionEngine.Options.Article.Results;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.ReadOnly;

namespace Cyravex.Base.SelectionEngine.Wpf.ViewModel.Tst.Article.Results;

public class ResultGroupOptionViewModel : CompositeOptionViewModel<ResultGroupOption>
{
    public ResultGroupOptionViewModel(ResultGroupOption option, TstViewModelFactory tstViewModelFactory)
        : base(option, tstViewModelFactory)
    {
    }

    //Needed for decoration
    public ResultGroupOptionViewModel()
    {
    }

    public ReadOnlyStringOptionViewModel GroupHeader
        => ViewModelPart<ReadOnlyStringOptionViewModel>(x => x.GroupHeader);

    /// <summary>
    /// The Children part is exposed under the name ResultChildren, matching the property in
    /// ResultArticleOptionViewModel.
    /// </summary>
    public ListOptionViewModel ResultChildren
        => ViewModelPart<ListOptionViewModel>(x => x.Children);
}
