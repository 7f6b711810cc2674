/*
 * Page that manages the lists of UPS 8600 and buffer module articles. The create commands open a
 * modal chooser of the matching type, and accepted results are added as list elements inside one
 * core transaction. Edit reopens the chooser with the article's number and sub-selection; for a
 * buffer module it rebuilds the whole buffer list, and for a UPS it overwrites that one article.
 * Remove deletes one element and may empty the buffer list. Refresh re-evaluates the create
 * commands, while Edit and Remove are enabled only for editable articles.
 */
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.Views.Popups;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Popups;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core;
using static Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.Constants;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.PowerFailureBridging;

internal class PowerFailureBridgingPsu8600PageViewModel : PsuPageViewModel
{
    private readonly ServiceWrapper _serviceWrapper;

    public PowerFailureBridgingPsu8600PageViewModel(IUserSelectionConfiguratorCore core,
        UserSelectionConfiguratorComposition compositionModel,
        ServiceWrapper serviceWrapper) : base(core, compositionModel, "PsuAssistant", null)
    {
        _serviceWrapper = serviceWrapper;

        CreateUpsCommand = new DelegateCommand(OnCreateUpsCommandExecute,
            CanCreateUpsArticle);
        CreateBufCommand = new DelegateCommand(OnCreateBufCommandExecute,
            CanCreateBufArticle);
        EditCommand = new DelegateCommand<ArticleViewModel>(OnEditCommandExecute,
            CanArticleBeModified);
        RemoveCommand = new DelegateCommand<ArticleViewModel>(OnRemoveCommandExecute,
            CanArticleBeModified);
    }

    #region Properties

    [UserSelectionList("PowerFailureBridging.Buf860Articles.Units")]
    public ObservableUserSelectionList BufUnits { get; set; }
    public DelegateCommand? CreateBufCommand { get; set; }
    public DelegateCommand CreateUpsCommand { get; }
    public override bool DisableIfInvisible => false;

    public DelegateCommand<ArticleViewModel>? EditCommand { get; set; }

    public DelegateCommand<ArticleViewModel>? RemoveCommand { get; set; }

    [UserSelectionList("PowerFailureBridging.Ups8600Articles.Units")]
    public ObservableUserSelectionList UpsUnits { get; set; }

    #endregion

    #region Methods

    public bool CanCreateUpsArticle()
    {
        // UPS creation is allowed while both lists together hold fewer than 2 entries. For
        // example, 1 buffer and 0 UPS gives 1 and is allowed, while 1 and 1 gives 2 and is not.
        var amountOfAllCreatedPowerFailureBridgingArticles = BufUnits.Count + UpsUnits.Count;
        return 2 > amountOfAllCreatedPowerFailureBridgingArticles;
    }

    public bool CanCreateBufArticle()
    {
        // && binds tighter than ||. With no buffer entries, 0 UPS passes the first clause and 1
        // UPS passes the second; any buffer entry makes both clauses false. The result is true
        // only when there are no buffer entries and fewer than 2 UPS entries.
        return BufUnits.Count < 1 &&
               !UpsUnits.Any() ||
               UpsUnits.Count < 2 &&
               !BufUnits.Any();
    }

    private void OnCreateBufCommandExecute()
    {
        OpenPowerFailureBridgingChooser(PowerFailureBridgingTypes.Buf8600);
        // Refresh runs after the popup closes, whether or not it was accepted, so the create
        // commands reflect the new counts.
        Refresh();
    }

    private void OnCreateUpsCommandExecute()
    {
        OpenPowerFailureBridgingChooser(PowerFailureBridgingTypes.Ups8600);
        Refresh();
    }

    /// <summary>
    /// be aware when editing an existing article {OnRemoveCommandExecute} resets the current selection, this breaks the edit-logic
    /// </summary>
    public void OnRemoveCommandExecute(ArticleViewModel? article)
    {
        if (article is null) return;

        // The element is removed from the core model and the view model is then reset.
        Core.RemoveListElement(article.ListElementModel);
        article.Reset();

        // Only the buffer list is checked, whichever list the removed article came from. Only the
        // first buffer entry is created editable, so removing it leaves no editable entry and the
        // remaining buffer entries are removed as well. An empty list passes All, and clearing it
        // does nothing.
        ClearListIfAllEntriesAreNotEditable(BufUnits);

        Refresh();
    }

    private void ClearListIfAllEntriesAreNotEditable(ObservableUserSelectionList list)
    {
        if (list.OfType<ArticleViewModel>().ToList().All(x => x.IsEditable.YesChecked == false))
        {
            ClearArticleList(list);
        }
    }

    private void ClearArticleList(ObservableUserSelectionList list)
    {
        // ToList takes a snapshot, because removing elements can change the list during the loop.
        foreach (var article in list.OfType<ArticleViewModel>().ToList())
        {
            Core.RemoveListElement(article.ListElementModel);
            article.Reset();
        }
    }

    /// <summary>
    /// A null parameter disables Edit and Remove.
    /// </summary>
    private bool CanArticleBeModified(ArticleViewModel? articleViewModel)
    {
        if (articleViewModel is null)
            return false;

        return articleViewModel.IsEditable.YesChecked;
    }

    private void OnEditCommandExecute(ArticleViewModel? article)
    {
        EditArticle(article);
    }

    public void EditArticle(ArticleViewModel? article, IEnumerable<IUpsArticle>? determinedArticles = null)
    {
        // The article must not be null. Whether its number belongs to the buffer module group
        // decides which chooser type opens and which edit path follows.
        var isBufferModule = _serviceWrapper.ProductService.IsMemberOfArticleGroup(article!.ArticleNumberOption.SelectedValue, "SitopPsu8600BufferModule");
        var maxAmountOfCreatableModules = MaxAmountOfBufModulesCreatable();
        var popupViewModel = new Ups8600PowerFailureBridgingWrapperViewModel(Core, _serviceWrapper.TextProvider,
            article!.ArticleNumberOption.SelectedValue,
            article.SubUserSelectionOption.SelectedValue,
            isBufferModule ? PowerFailureBridgingTypes.Buf8600 : PowerFailureBridgingTypes.Ups8600, maxAmountOfCreatableModules, _serviceWrapper.DialogService);
        // If determinedArticles is given, the popup is built but not shown and those articles are
        // used instead. A cancelled popup returns null and leaves the page unchanged.
        var popupResult = (determinedArticles is null ? null : determinedArticles.ToList()) ??
            (OpenPowerFailureBridgingChooser(popupViewModel)?.ToList());
        if (popupResult is null)
            return;

        if (isBufferModule)
        {
            // A buffer edit replaces the whole buffer list, and only the first recreated entry is
            // made editable.
            ClearArticleList(BufUnits);
            CreateArticlesInModel(popupResult, BufUnits, true);
        }
        else
        {
            Core.OpenTransaction();
            // A UPS edit overwrites only the edited article with the first result; extra results
            // are ignored, and an empty result makes First throw.
            SetArticleProperties(popupResult.First(), article, true);
            Core.CloseTransaction();
        }

        Refresh();
    }

    /// <summary>
    /// since we only allow selecting 2 bridging modules (1 UPS, 1 BUF) we only need to determine what type of module this is and how many we already created and configured
    /// </summary>
    public int MaxAmountOfBufModulesCreatable()
    {
        // Returns 1 when any UPS entry exists and 2 otherwise; the buffer list count plays no
        // part.
        var upsCreatable = UpsUnits.Any() ? 1 : 2; 

        return upsCreatable;
    }

    public Ups8600PowerFailureBridgingWrapperViewModel GetPopUpWrapper(PowerFailureBridgingTypes type)
    {
        var amountOfCreatableModules = MaxAmountOfBufModulesCreatable();
        return new Ups8600PowerFailureBridgingWrapperViewModel(Core, _serviceWrapper.TextProvider, type, amountOfCreatableModules, _serviceWrapper.DialogService);
    }

    public void OpenPowerFailureBridgingChooser(PowerFailureBridgingTypes type)
    {
        var popupViewModel = GetPopUpWrapper(type);
        var popupResult = OpenPowerFailureBridgingChooser(popupViewModel);
        // A cancelled or failed popup adds nothing.
        if (popupResult is null)
            return;

        AddArticles(type, popupResult);
    }

    public void AddArticles(PowerFailureBridgingTypes type, IEnumerable<IUpsArticle> upsArticles)
    {
        if (type == PowerFailureBridgingTypes.Buf8600)
        {
            // Buffer entries are editable only in the first position; every new UPS entry is
            // editable.
            CreateArticlesInModel(upsArticles, BufUnits, onlyFirstEntryIsAllowedToBeEdited: true);
        }
        else
        {
            CreateArticlesInModel(upsArticles, UpsUnits, onlyFirstEntryIsAllowedToBeEdited: false);
        }
    }

    private IEnumerable<IUpsArticle>? OpenPowerFailureBridgingChooser(Ups8600PowerFailureBridgingWrapperViewModel viewModel, IEnumerable<IUpsArticle>? popupResult = null)
    {
        viewModel.Refresh();
        var dialogResult = _serviceWrapper
            .PopupService?.ShowModal<Ups8600PowerFailureBridgingView>(viewModel);
        // Returns null if there is no popup service or the popup was not accepted.
        if (dialogResult is null || dialogResult.ResultState != Windows.Prism.Popup.PopupCloseStates.Accept)
            return null;
        // The as-cast gives null if ResultInfos is not a sequence of IUpsArticle, and callers
        // treat that like a cancelled popup.
        var upsArticles = dialogResult.ResultInfos as IEnumerable<IUpsArticle>;
        return upsArticles;
    }

    private void CreateArticlesInModel(IEnumerable<IUpsArticle> upsArticles, ObservableUserSelectionList units, bool onlyFirstEntryIsAllowedToBeEdited)
    {
        // A single transaction covers all new elements and their property updates.
        Core.OpenTransaction();

        foreach (var upsArticle in upsArticles)
        {
            var newElement = units.CreateNewElement();
            var articleViewModel = new ArticleViewModel(Core, newElement);
            articleViewModel.Refresh();

            // isFirstEntry is true only when the new element is the only one in the list. Adding 3
            // articles to an empty buffer list gives counts 1, 2 and 3, which makes the entries
            // editable, not editable and not editable.
            var isFirstEntry = units.Count == 1;
            // create first entry anyway, to provide the opportunity for the user to edit the newly created article
            SetArticleProperties(upsArticle, articleViewModel, isFirstEntry || !onlyFirstEntryIsAllowedToBeEdited);
        }

        Core.CloseTransaction();
    }

    public override void Refresh()
    {
        base.Refresh();
        // Only the create commands are re-raised here; Edit and Remove evaluate their parameter
        // when the view next asks.
        RefreshCommands();
    }

    private void RefreshCommands()
    {
        CreateBufCommand?.RaiseCanExecuteChanged();
        CreateUpsCommand?.RaiseCanExecuteChanged();
    }
    
    private void SetArticleProperties(IUpsArticle source, ArticleViewModel target, bool isEditable)
    {
        target.ArticleNumberOption.SelectedValue = source.ArticleNumber;
        target.ArticleCountOption.SelectedValue = source.Count;
        target.SubUserSelectionOption.SelectedValue = source.SubUserSelection;
        // The target's accessories are removed through the core before the source's accessories
        // are added, so they are replaced rather than merged.
        ClearArticleList(target.Accessories);
        target.AddAccessories(source.Accessories);
        target.IsEditable.YesChecked = isEditable;
    }

    #endregion
}
