// TstViewModelFactory: produces the desktop view model of each selection option kind (missing from the first commit;
// 269's selections start their masters with it).
using Cyravex.Base.SelectionEngine.Options.Article;
using Cyravex.Base.SelectionEngine.Options.Article.Results;
using Cyravex.Base.SelectionEngine.Options.BlockList;
using Cyravex.Base.SelectionEngine.Wpf.Services;
using Cyravex.Base.SelectionEngine.Wpf.ViewModel.Tst.Article;
using Cyravex.Base.SelectionEngine.Wpf.ViewModel.Tst.Article.Results;
using Cyravex.Base.SelectionEngine.Wpf.ViewModel.Tst.BlockList;
using Cyravex.SelectionEngine.Core;
using Cyravex.SelectionEngine.Core.Configuration.Options;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.SingleSelection;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection;

namespace Cyravex.Base.SelectionEngine.Wpf.ViewModel;

public class TstViewModelFactory : IOptionViewModelFactory
{
    private readonly ITstServiceWrapper _tstServiceWrapper;
    private readonly IDesktopSpecificServiceWrapper _desktopSpecificServiceWrapper;
    private readonly IMaster _master;

    public TstViewModelFactory(ITstServiceWrapper tstServiceWrapper, IDesktopSpecificServiceWrapper desktopSpecificServiceWrapper, IMaster master)
    {
        _tstServiceWrapper = tstServiceWrapper;
        _desktopSpecificServiceWrapper = desktopSpecificServiceWrapper;
        _master = master;
        // One price service is built here from the wrapper's commercial service and program texts.
        // The price and article-list view models receive it directly, and the view models given
        // this factory can reach it through the property.
        OptionPriceService = new OptionPriceService(tstServiceWrapper.CommercialService, tstServiceWrapper.ProgramTextProvider);
    }

    public IOptionPriceService OptionPriceService { get; }

    /// <summary>The view model of the option; null for a kind that has no view of its own (the master skips it).</summary>
    public IOptionViewModel Produce(IConfigurationPart option)
    {
        // Arms are tried top to bottom and the first match wins, so the concrete option classes
        // must stay ahead of the interface arms. An ArticleOption that also implements
        // ICollectionOption therefore gets ArticleOptionViewModel, and an IArticleListOption is
        // caught before the general ICollectionOption arm. Compound view models receive this
        // factory so their child options are produced the same way. Anything unmatched, including
        // value options of types other than int and string, yields null.
        return option switch
        {
            ArticleOption article => new ArticleOptionViewModel(article, this),
            ArticlePresentationOption presentation => new ArticlePresentationOptionViewModel(presentation, _tstServiceWrapper),
            PriceOption price => new PriceOptionViewModel(price, OptionPriceService),
            InfoCommandOption info => new InfoCommandOptionViewModel(info, _desktopSpecificServiceWrapper, _tstServiceWrapper),
            ResultArticleOption resultArticle => new ResultArticleOptionViewModel(resultArticle, this),
            ResultGroupOption resultGroup => new ResultGroupOptionViewModel(resultGroup, this),
            MlfbSelectionOption mlfbSelection => new DesktopMlfbSelectionOptionViewModel(mlfbSelection),
            BlockListOption blockList => new BlockListOptionViewModel(blockList, this, _desktopSpecificServiceWrapper, _master),
            IArticleListOption articleList => new ArticleListOptionViewModel(articleList, this, OptionPriceService),
            ICollectionOption collection => new ListOptionViewModel(collection, this),
            IValueOption<int> number => new IntOptionViewModel(number),
            IValueOption<string> text => new StringOptionViewModel(text),
            _ => null
        };
    }
}
