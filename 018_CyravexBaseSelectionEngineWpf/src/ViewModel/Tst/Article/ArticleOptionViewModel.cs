/*
 * Presents an article option as typed child view models. Each property asks the composite base for
 * the view model of the part that a lambda selects on ArticleOption. Views can then bind to
 * quantity, price, Mlfb and the info command through one object.
 */
using Cyravex.Base.SelectionEngine.Options.Article;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.ObjectWrapping;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection;

namespace Cyravex.Base.SelectionEngine.Wpf.ViewModel.Tst.Article;

public class ArticleOptionViewModel :
    CompositeOptionViewModel<ArticleOption>
{
    public ArticleOptionViewModel(ArticleOption articleOption, IOptionViewModelFactory viewModelFactory)
        : base(articleOption, viewModelFactory)
    {
    }

    //Needed for decoration
    public ArticleOptionViewModel()
    {
    }

    public IntOptionViewModel ProposedOrderQuantity
        => ViewModelPart<IntOptionViewModel>(x => x.ProposedOrderQuantity);

    /// <summary>
    /// ArticleListOptionViewModel reads this property when prices are requested, so each article
    /// contributes exactly one price view model.
    /// </summary>
    public PriceOptionViewModel ArticlePrice
        => ViewModelPart<PriceOptionViewModel>(x => x.ArticlePrice);

    public StringOptionViewModel Mlfb
        => ViewModelPart<StringOptionViewModel>(x => x.Mlfb);

    public InfoCommandOptionViewModel Info
        => ViewModelPart<InfoCommandOptionViewModel>(x => x.InfoCommand);
}
