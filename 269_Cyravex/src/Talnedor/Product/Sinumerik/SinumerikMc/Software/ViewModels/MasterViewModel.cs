/*
 * Shows the software articles for the selected PPU and keeps their enabled and selected states
 * consistent with rule data read from a JSON resource. The constructor loads the software filters
 * once. UpdatedExternally, which Update also reaches, reads the current filter model from the
 * update handler and rebuilds SoftwareItems from a SoftwareList. It then walks the items and
 * applies the include, exclude and dependency rules held in those filters. The three rule methods
 * are public and act only on articles already present in SoftwareItems.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Software.Structure;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Commands;
using GenericJsonLoader = Cyravex.Talnedor.Product.Sinumerik.Core.Persistence.GenericJsonLoader;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Software.ViewModels;

internal class MasterViewModel : MasterViewModelBase, IUpdatingRelatedSoftwareArticlesViewModel, IUpdatingViewModel
{
    private readonly ILocalizationService _localizationService;
    private readonly ISinumerikDataProvider _provider;
    private readonly IUpdateHandler _updateHandler;
    private readonly IPopupService _popupService;

    private readonly List<SoftwareFilter> _allSoftwareFilters;
    private readonly IDialogService _dialogService;

    public ProgramText Header { get; } = new("Sinumerik.Software.Header");

    public ProgramText SubHeader { get; } = new("Sinumerik.Software.SubHeader");

    public ObservableCollection<SoftwareItemViewModel> SoftwareItems { get; set; } = [];

    public MasterViewModel(ILocalizationService localizationService, IUpdateHandler updateHandler, IPopupService popupService,
        IDialogService dialogService, ISinumerikDataProvider dataProvider)
    {
        _localizationService = localizationService;
        _updateHandler = updateHandler;
        _popupService = popupService;
        _dialogService = dialogService;
        _provider = dataProvider;
        // Loaded once per instance and searched by every rule method below, with entries matched
        // on their Mlfb.
        _allSoftwareFilters = GenericJsonLoader.LoadItems<SoftwareFilter>("Cyravex.Tst.Product.Sinumerik.SinumerikMc.Software.Structure.SoftwareFilters.json");

        ShowInfoCommand = new DelegateCommand<SoftwareItemViewModel>(ShowSoftwareInfo);
    }

    public ICommand ShowInfoCommand { get; }
    
    public ArticleListMode ArticleListMode => ArticleListMode.ArticleSelection;

    public override void Reset()
    {
        base.Reset();

        // Runs after the base reset, so the list stays empty until the next update rebuilds it.
        SoftwareItems.Clear();
    }

    public override void Update()
    {
        UpdatedExternally();
    }

    public override void UpdatedExternally()
    {
        // This class only reads BlockUpdates and never sets it, so a caller must set and clear it
        // around work that should not trigger a rebuild.
        if (BlockUpdates)
        {
            return;
        }

        var model = _updateHandler.GetFilterModelMc();

        // Without a PPU nothing is rebuilt, so SoftwareItems keeps whatever the previous update
        // produced.
        if (model.SelectedPpu is null)
        {
            return;
        }

        var softwareList = new SoftwareList(model, _provider, _allSoftwareFilters);

        // Computed once and passed to every counted item below.
        var freeSpace = softwareList.FreeSpace(model);

        SoftwareItems.Clear();
        // Articles with a count come first. Each gets the shared free space, the maximum the
        // provider allows for that article on the selected PPU, and whether it needs free space.
        // The plain Values follow, with the fixed arguments 1, 1 and false in those same
        // positions.
        SoftwareItems.AddRange(softwareList.ValuesWithCount.Select(m => new SoftwareItemViewModel(_localizationService, this, _updateHandler, m,
            freeSpace, _provider.MaxSoftware(model.SelectedPpu, m.Mlfb), softwareList.NeedsFreeSpace(m))));
        SoftwareItems.AddRange(softwareList.Values.Select(m =>
            new SoftwareItemViewModel(_localizationService, this, _updateHandler, m, 1, 1, false)));

        // Non-null only while the rule cascade below runs, so anything reading it through the
        // interface during that time can tell these changes come from the cascade. It is reset to
        // null afterwards.
        UpdatingRelatedArticles = "DisableModelPersistingDuringRecovery";

        // Items are visited in list order, after the rules of earlier items have already been
        // applied to them, so the order of SoftwareItems affects the outcome. For example, a
        // selected article A whose filter auto-includes B sets B disabled and deselected before B
        // itself is visited.
        foreach (var article in SoftwareItems)
        {
            if (article.IsSelected)
            {
                DisableIncludingSoftwareArticles(article.Mlfb, article.IsSelected);
                DisableExcludingSoftwareArticles(article.Mlfb, article.IsSelected);
            }

            // Runs for selected and unselected items alike. Dependents of an unselected article
            // are disabled and deselected, while dependents of a selected one are enabled.
            EnableAllDependentSoftwareArticles(article.Mlfb, article.IsSelected);
        }

        UpdatingRelatedArticles = null;
    }

    private void ShowSoftwareInfo(SoftwareItemViewModel softwareItemViewModel)
    {
        InformationHelper.ShowArticlePopup(softwareItemViewModel.Mlfb, false, _dialogService, _popupService);
    }

    public bool BlockUpdates { get; set; }

    public string UpdatingRelatedArticles { get; set; }

    /// <summary>
    /// Finds the filter whose Mlfb equals the given article. For each auto-included article present
    /// in the list, it sets IsEnabled to the opposite of disabled and always clears IsSelected,
    /// even when disabled is false. Articles listed in the filter but absent from SoftwareItems are
    /// skipped.
    /// </summary>
    public void DisableIncludingSoftwareArticles(string mlfb, bool disabled)
    {
        var softwareFilter = GetSelectedSoftwareFilter(mlfb);

        if (softwareFilter is null)
        {
            return;
        }

        foreach (var automaticallyIncludedSoftwareArticle in softwareFilter.AutomaticallyIncludedSoftwareArticles)
        {
            var softwareItem =
                SoftwareItems.FirstOrDefault(si => si.Mlfb == automaticallyIncludedSoftwareArticle);

            if (softwareItem is not null)
            {
                softwareItem.IsEnabled = !disabled;
                softwareItem.IsSelected = false;
            }
        }
    }

    /// <summary>
    /// Returns null when no filter carries this Mlfb; List.Find takes the first match if several
    /// do.
    /// </summary>
    private SoftwareFilter GetSelectedSoftwareFilter(string mlfb)
    {
        return _allSoftwareFilters.Find(sf => sf.Mlfb == mlfb);
    }

    /// <summary>
    /// Uses the same lookup as the include rule, but deselects an auto-excluded article only when
    /// disabled is true; enabling leaves its selection unchanged.
    /// </summary>
    public void DisableExcludingSoftwareArticles(string mlfb, bool disabled)
    {
        var softwareFilter = GetSelectedSoftwareFilter(mlfb);

        if (softwareFilter is null)
        {
            return;
        }

        foreach (var automaticallyExcludedSoftwareArticle in softwareFilter.AutomaticallyExcludedSoftwareArticles)
        {
            var softwareItem =
                SoftwareItems.FirstOrDefault(si => si.Mlfb == automaticallyExcludedSoftwareArticle);

            if (softwareItem is not null)
            {
                softwareItem.IsEnabled = !disabled;

                if (disabled)
                {
                    softwareItem.IsSelected = false;
                }
            }
        }
    }

    /// <summary>
    /// Searches in the opposite direction from the other rules: it scans every filter, picks those
    /// that list mlfb as required, and changes the item whose Mlfb is that filter's own. For
    /// example, if filter C requires A, calling with A and false disables and deselects C, and
    /// calling with true enables C without selecting it.
    /// </summary>
    public void EnableAllDependentSoftwareArticles(string mlfb, bool enabled)
    {
        foreach (var softwareFilter in _allSoftwareFilters)
        {
            if (!softwareFilter.RequiredSoftwareArticles.Contains(mlfb))
            {
                continue;
            }

            var softwareItem = SoftwareItems.FirstOrDefault(si => si.Mlfb == softwareFilter.Mlfb);

            if (softwareItem is null)
            {
                continue;
            }

            softwareItem.IsEnabled = enabled;

            if (!enabled)
            {
                softwareItem.IsSelected = false;
            }
        }
    }
    
    public void SelectIfAllowedCombination(string mlfb, bool enabled)
    {
    }
}
