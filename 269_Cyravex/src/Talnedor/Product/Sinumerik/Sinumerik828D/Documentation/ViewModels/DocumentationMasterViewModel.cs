/*
 * Drives the 828D documentation selection view. Data enters through UpdatedExternally, unless
 * BlockUpdates is set. It reloads the application and software groupings, rebuilds the grouping
 * list with a leading all-articles entry, and maps the old selection onto the new list by title.
 * It then rebuilds the article list and unchecks articles that became disabled. An article is
 * enabled only when its Mlfb belongs to the entry matching the application area and software
 * package in the current 828D filter model. Choosing another grouping rebuilds the article list,
 * and Update does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Documentation.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.Documentation;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Documentation.Structure;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Documentation.ViewModels;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using DocumentationItemViewModel = Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.Documentation.DocumentationItemViewModel;
using GroupingViewModel = Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Documentation.ViewModels.GroupingViewModel;
using IUpdatingViewModel = Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.IUpdatingViewModel;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Documentation.ViewModels;

internal class DocumentationMasterViewModel : MasterViewModelBase, IUpdatingViewModel
{
    private readonly DocumentationLoader _loader;
    private readonly ILocalizationService _localization;
    private readonly IUpdateHandler _updateHandler;
    public FastObservableCollection<DocumentationItemViewModel> Documentations { get; set; } = [];
    public FastObservableCollection<GroupingViewModel> Groupings { get; } = [];

    /// <summary>
    /// Stays empty until the first UpdatedExternally. Before that, selecting a grouping produces no
    /// articles and leaves ArticleListVisible false.
    /// </summary>
    private IEnumerable<ApplicationSoftwareDocumentationGrouping> _applicationSoftwareGroupings = [];
    private GroupingViewModel? _selectedGrouping;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;

    public DocumentationMasterViewModel(ILocalizationService localization, IUpdateHandler updateHandler,
        IDialogService dialogService, IPopupService popupService, DocumentationLoader documentationLoader, string headerTextId,
        string subheaderTextId)
    {
        HeaderText = localization.GetProgramText(headerTextId).Text;
        SubheaderText = localization.GetProgramText(subheaderTextId).Text;
        _localization = localization;
        _updateHandler = updateHandler;
        _dialogService = dialogService;
        _popupService = popupService;
        _loader = documentationLoader;
        ShowDocumentationInfoCommand = new DelegateCommand<DocumentationItemViewModel?>(ShowDocumentationInfo);
    }

    public string SubheaderText { get; set; }
    public string HeaderText { get; set; }
    public ArticleListMode ArticleListMode => ArticleListMode.ArticleSelection;
    public bool ArticleListVisible { get; set; }
    public bool BlockUpdates { get; set; }

    public GroupingViewModel? SelectedGrouping
    {
        get => _selectedGrouping;
        set
        {
            // The static Equals treats two nulls as equal, so clearing an already empty selection
            // does not rebuild the list.
            if (Equals(_selectedGrouping, value))
            {
                return;
            }

            _selectedGrouping = value;
            OnPropertyChanged(nameof(SelectedGrouping));
            // Every real change of grouping discards the current item view models and creates new
            // ones for the chosen grouping.
            UpdateArticles();
        }
    }

    public ICommand ShowDocumentationInfoCommand { get; }

    /// <summary>
    /// Intentionally empty: this view model is refreshed only through UpdatedExternally.
    /// </summary>
    public override void Update()
    {
    }

    public override void UpdatedExternally()
    {
        // While BlockUpdates is true, external changes leave the loaded data, the groupings and
        // the articles untouched.
        if (BlockUpdates)
        {
            return;
        }

        _applicationSoftwareGroupings = _loader.LoadItems();
        UpdateGroupings();
        // This must run after UpdateGroupings, because only then do the Documentations items carry
        // the IsEnabled values computed for the current filter.
        ResetDisabledOptions();
    }

    /// <summary>
    /// One view model is yielded per grouping per application and software entry. A grouping listed
    /// under several entries therefore comes out several times, and the caller passes the result
    /// through Distinct.
    /// </summary>
    private IEnumerable<GroupingViewModel> GetGroupings()
    {
        foreach (var documentationGroupings in _applicationSoftwareGroupings.Select(a => a.Groupings))
        {
            foreach (var documentationGrouping in documentationGroupings)
            {
                yield return new GroupingViewModel(documentationGrouping);
            }
        }
    }

    private IEnumerable<DocumentationGrouping> GetSelectedGroupings()
    {
        // No selection, or the all-articles entry whose Grouping is null, yields every grouping of
        // every entry.
        if (_selectedGrouping?.Grouping == null)
        {
            foreach (var documentationGrouping in _applicationSoftwareGroupings.SelectMany(a => a.Groupings))
            {
                yield return documentationGrouping;
            }
        }
        else
        {
            foreach (var documentationGrouping in _applicationSoftwareGroupings.SelectMany(a => a.Groupings))
            {
                // Matching is by Title across all entries. Groupings titled "Manuals" under two
                // entries therefore both contribute their items.
                if (documentationGrouping.Title == _selectedGrouping.Grouping.Title)
                {
                    yield return documentationGrouping;
                }
            }
        }
    }

    private string GetTooltipText(bool isEnabled)
    {
        // Only disabled items get an explanatory tooltip; enabled items get an empty string.
        return !isEnabled ? _localization.GetProgramText("Sinumerik.Documentation.RequiresApplicationAndSWToolTip").Text : "";
    }

    private IEnumerable<string>? GetValidMlfbs()
    {
        // The filter model is read again on every call, so each result reflects the current
        // application area and software package.
        var filterModel = _updateHandler.GetFilterModel828D();
        var selectedApplicationArea = filterModel.ApplicationArea.ToString();
        var selectedSoftwarePackage = filterModel.SoftwarePackage.ToString();

        // Both enum values are compared as strings with the entry's fields. The first entry
        // matching both is used, and no match returns null, which disables every article.
        var grouping = _applicationSoftwareGroupings.FirstOrDefault(a => a.ApplicationArea == selectedApplicationArea && a.SoftwarePackage == selectedSoftwarePackage);

        return grouping?.Groupings.SelectMany(x => x.Items);
    }

    private void ResetDisabledOptions()
    {
        foreach (var item in Documentations)
        {
            // Deselects items that are now disabled, so a selection cannot survive a filter change
            // that made its article unavailable.
            if (item.IsEnabled == false)
            {
                item.IsSelected = false;
            }
        }
    }

    private void ShowDocumentationInfo(DocumentationItemViewModel? documentationItemViewModel)
    {
        InformationHelper.ShowArticlePopup(documentationItemViewModel.Mlfb, false, _dialogService, _popupService);
    }

    private void UpdateArticles()
    {
        Documentations.Clear();
        // Items are deduplicated by Mlfb and keep the order of their first appearance. Groupings
        // holding [x, y] and [y, z] give x, y, z.
        var distinctItems = new List<DocumentationItem>();
        foreach (var documentationGrouping in GetSelectedGroupings())
        {
            foreach (var item in documentationGrouping.Items)
            {
                DocumentationItem documentationItem = new DocumentationItem(item);
                if (distinctItems.All(i => i.Mlfb != documentationItem.Mlfb))
                {
                    distinctItems.Add(documentationItem);
                }
            }
        }

        // GetValidMlfbs is evaluated twice per item, once for IsEnabled and once for the tooltip,
        // each time against the current filter model. An item whose Mlfb is in the valid set is
        // enabled and gets an empty tooltip.
        Documentations.AddRange(distinctItems.Select(x =>
        {
            var item = new DocumentationItemViewModel(_localization, x, _updateHandler, this)
            {
                IsEnabled = GetValidMlfbs()?.Contains(x.Mlfb) == true,
                TooltipText = GetTooltipText(GetValidMlfbs()?.Contains(x.Mlfb) == true)
            };
            return item;
        }));
        // This is true only when at least one article was added for the current grouping.
        ArticleListVisible = Documentations.Count > 0;
    }

    private void UpdateGroupings()
    {
        // The old selection is captured before the list is cleared, so its title can be looked up
        // in the rebuilt list.
        var oldSelectedGrouping = _selectedGrouping;
        Groupings.Clear();
        // Add dummy all articles grouping.
        Groupings.Add(new GroupingViewModel(null));
        // Only the real groupings are sorted by Text, so the all-articles entry added before them
        // stays first.
        Groupings.AddRange(GetGroupings().Distinct().OrderBy(g => g.Text));

        // The previous selection is mapped to the matching new entry, or to the all-articles entry
        // when none matches, and the article list is rebuilt for the current filter.
        var newGrouping = Groupings.FirstOrDefault(g => g.Grouping?.Title == oldSelectedGrouping?.Grouping?.Title) ?? Groupings.First();
        // The field is written and the change is raised by hand, so UpdateArticles runs even when
        // the mapped grouping equals the old one. The property setter's guard would skip that
        // rebuild.
        _selectedGrouping = newGrouping;
        OnPropertyChanged(nameof(SelectedGrouping));
        UpdateArticles();
    }
}
