/*
 * Provides a command that opens a catalog popup for one article. ShowInfo builds a catalog item
 * for the article's Mlfb, with text localized through the product service. Its children are the
 * article's sub-articles taken from the solution graph, and the item is then passed to the desktop
 * service's popup. Services are read from the TST service wrapper on each access. The view model
 * stores no value, so writing is empty and it never reports a difference.
 */
using System.Windows.Input;
using Cyravex.Base.SelectionEngine.Options.Article;
using Cyravex.Base.SelectionEngine.Wpf.Services;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionEngine.Core.Configuration.Options;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Base.SelectionEngine.Wpf.ViewModel.Tst.Article;

public class InfoCommandOptionViewModel :
    BaseOptionViewModel<InfoCommandOption>
{
    private readonly IDesktopSpecificServiceWrapper? _desktopSpecificServiceWrapper;
    private readonly ITstServiceWrapper _tstServiceWrapper;
    /// <summary>
    /// The article is captured once, from ForArticle, at construction. Later changes to the
    /// option's ForArticle are not seen.
    /// </summary>
    private readonly ArticleOption? _forArticle;

    public InfoCommandOptionViewModel(InfoCommandOption infoCommand, IDesktopSpecificServiceWrapper? desktopSpecificServiceWrapper,
        ITstServiceWrapper tstServiceWrapper)
        : base(infoCommand.Guid)
    {
        _desktopSpecificServiceWrapper = desktopSpecificServiceWrapper;
        _tstServiceWrapper = tstServiceWrapper;
        _forArticle = infoCommand.ForArticle;
        // Both constructors create the command, so Command is never null.
        Command = new DelegateCommand(ShowInfo);
    }

    //Needed for decoration
    public InfoCommandOptionViewModel() : base(Guid.Empty)
    {
        Command = new DelegateCommand(ShowInfo);
    }

    public ICommand Command { get; }
    
    private IProductService ProductService
        => _tstServiceWrapper.ProductService;

    private ISolutionGraph SolutionGraph
        => _tstServiceWrapper.SolutionGraph;

    private ILocaleAppComponent LocaleAppComponent
        => _tstServiceWrapper.LocaleAppComponent;

    private void ShowInfo()
    {
        // With no desktop wrapper or no article, the command does nothing. This covers a null
        // wrapper argument and the parameterless constructor.
        if (_desktopSpecificServiceWrapper is null || _forArticle is null) return;

        ICatalogItem moduleCatalogItem = CreateModuleCatalogItem(_forArticle.Article);
        _desktopSpecificServiceWrapper.ShowCatalogItemPopup(moduleCatalogItem);
    }

    private ICatalogItem CreateModuleCatalogItem(Cyravex.Business.SelectionTool.Model.Article article)
    {
        // The culture is read when the command runs, so texts follow the language active at that
        // moment.
        System.Globalization.CultureInfo culture = LocaleAppComponent.CurrentCulture;
        string mlfbText = ProductService.GetIdText(article.Mlfb, culture);
        // The article's Mlfb serves as the item's first argument and the localized text as its
        // second. Children are built with the same fixed remaining arguments as this parent.
        return new CatalogItem(article.Mlfb, mlfbText, "Module", "Article",
            null, true)
        {
            Children = CreateAccessoriesCatalogItems(SolutionGraph, article).ToList()
        };
    }

    /// <summary>
    /// This is an iterator method, so nothing runs until it is enumerated. The culture is read once
    /// per enumeration, and one catalog item is produced for each sub-article.
    /// </summary>
    private IEnumerable<ICatalogItem> CreateAccessoriesCatalogItems(ISolutionGraph solutionGraph,
        Cyravex.Business.SelectionTool.Model.Article article)
    {
        IEnumerable<Cyravex.Business.SelectionTool.Model.Article> subArticles = article.GetSubArticles<Cyravex.Business.SelectionTool.Model.Article>(solutionGraph);
        System.Globalization.CultureInfo culture = LocaleAppComponent.CurrentCulture;
        foreach (Cyravex.Business.SelectionTool.Model.Article subArticle in subArticles)
        {
            string mlfbText = ProductService.GetIdText(subArticle.Mlfb, culture);
            yield return new CatalogItem(subArticle.Mlfb, mlfbText, "Module", "Article",
                null, true);
        }
    }

    /// <summary>
    /// There is no value to store, so nothing is written.
    /// </summary>
    public override void WriteValueIntoConfiguration()
    {
    }

    public override bool IsValueDifferentFromConfiguration()
    {
        return false;
    }
}
