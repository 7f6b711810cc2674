/*
 * Forwards price-load requests from an article list option to the price service. The constructor
 * subscribes to the option's RequestLoadPrices event, and Dispose unsubscribes. In between, the
 * handler matches each requested configuration part to a child view model by GUID and passes the
 * article price view models to IOptionPriceService.
 */
using Cyravex.Base.SelectionEngine.Options.Article;
using Cyravex.Base.SelectionEngine.Wpf.Services;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection;

namespace Cyravex.Base.SelectionEngine.Wpf.ViewModel.Tst.Article;

public class ArticleListOptionViewModel : ListOptionViewModel
{
    private readonly IOptionPriceService _optionPriceService;

    public ArticleListOptionViewModel(IArticleListOption articleListOption, TstViewModelFactory tstViewModelFactory,
        IOptionPriceService optionPriceService)
        : base(articleListOption, tstViewModelFactory)
    {
        _optionPriceService = optionPriceService;
        // The option keeps a reference to this handler until Dispose removes it, so every
        // constructed instance must be disposed.
        articleListOption.RequestLoadPrices += ArticleListOptionOnRequestLoadPrices;
    }

    private void ArticleListOptionOnRequestLoadPrices(object? sender, RequestLoadPricesEventArgs e)
    {
        // Each requested part is matched to the first child with the same OptionGuid. A part with
        // no matching child gives null, which OfType drops, and so is any child that is not an
        // ArticleOptionViewModel. For example, three parts where one has no child and one maps to
        // another view model type yield one price. The query is deferred, so the Children lookups
        // run only when the sequence is enumerated.
        IEnumerable<PriceOptionViewModel> pricesForArticles = e.ForConfigurationParts
            .Select(o => Children.FirstOrDefault(vm => vm.OptionGuid == o.Guid))
            .OfType<ArticleOptionViewModel>()
            .Select(vm => vm?.ArticlePrice)
            .Where(x => x is not null)!;

        _optionPriceService.LoadPricesFor(pricesForArticles);
    }

    //Needed for decoration
    public ArticleListOptionViewModel()
    {
        
    }
    
    public override void Dispose()
    {
        base.Dispose();

        // Dispose unsubscribes through the option that Option() returns now, not the constructor
        // argument. It does nothing when that is null or not an IArticleListOption.
        if (Option() is not IArticleListOption articleListOption) return;
        articleListOption.RequestLoadPrices -= ArticleListOptionOnRequestLoadPrices;
    }
}
