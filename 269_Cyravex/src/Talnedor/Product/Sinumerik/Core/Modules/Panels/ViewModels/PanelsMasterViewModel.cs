// The panel screen of the SINUMERIK ONE and 828D (missing from the first commit), written after the periphery screen:
// a searchable catalog of the panels that fit the controller and the list of configured panels with their
// accessories, kept in step with the PanelsModel through the update handler.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Text;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Core.Views;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Panels.ViewModels;

/// <summary>
/// _panels and _items hold the catalog and are rebuilt in UpdatedExternally. FilteredItems is their
/// search-filtered view, and ConfiguredItems mirrors _model.Panels. Every change to the model is
/// handed to _updateHandler.TransactionCompleted before the lists are rebuilt.
/// </summary>
internal class PanelsMasterViewModel : MasterViewModelBase
{
	private readonly IUpdateHandler _updateHandler;
	private readonly ILocalizationService _localizationService;
	private readonly ISinumerikDataProvider _dataProvider;
	private readonly IPopupService _popupService;
	private readonly ISinumerikPopupService _sinumerikPopupService;
	private readonly IDialogService _dialogService;
	private readonly ITextProvider<string> _textProvider;
	private readonly ICommercialService _commercialService;
	private readonly ITechnicalCompareService _technicalCompareService;
	private readonly IPanelFilter _panelFilter;
	/// <summary>
	/// Catalog panels together with their accessories. SelectAccessories looks a panel's
	/// accessories up here, so add and edit depend on this list being filled.
	/// </summary>
	private readonly List<PanelWithAccessories> _panels = [];
	/// <summary>
	/// One list item per catalog panel, in the order of _panels. FilteredItems holds these same
	/// objects, so their IsEnabled and IsSelected survive a change of search text until the next
	/// reload.
	/// </summary>
	private readonly List<PanelAccessoryViewModel> _items = [];
	/// <summary>
	/// Null until the first Update. Add and edit do nothing while it is null.
	/// </summary>
	private PanelsModel? _model;
	private string? _searchText;
	private ArticleListMode _articleListMode;

	public PanelsMasterViewModel(IUpdateHandler updateHandler, ILocalizationService localizationService, ISinumerikDataProvider dataProvider,
		IPopupService popupService, ISinumerikPopupService sinumerikPopupService, IDialogService dialogService, ITextProvider<string> textProvider,
		ICommercialService commercialService, ITechnicalCompareService technicalCompareService, IPanelFilter panelFilter)
	{
		_updateHandler = updateHandler;
		_localizationService = localizationService;
		_dataProvider = dataProvider;
		_popupService = popupService;
		_sinumerikPopupService = sinumerikPopupService;
		_dialogService = dialogService;
		_textProvider = textProvider;
		_commercialService = commercialService;
		_technicalCompareService = technicalCompareService;
		_panelFilter = panelFilter;

		// Starts in single selection. ToggleComparisonMode switches between single selection and
		// technical comparison.
		ArticleListMode = ArticleListMode.SingleSelection;

		CompareSelectedItemsCommand = new DelegateCommand(CompareSelectedPanels);
		ShowInfoCommand = new DelegateCommand<ArticleListItemViewModel>(ShowInfo);
		ToggleComparisonModeCommand = new DelegateCommand(ToggleComparisonMode);
		SelectPanelCommand = new DelegateCommand<ArticleListItemViewModel>(AddPanel);
		EditPanelCommand = new DelegateCommand<ConfiguredPanelViewModel>(EditPanel);
		DeletePanelCommand = new DelegateCommand<ConfiguredPanelViewModel>(DeletePanel);
	}

	public FastObservableCollection<PanelAccessoryViewModel> FilteredItems { get; } = [];

	public FastObservableCollection<ConfiguredPanelViewModel> ConfiguredItems { get; } = [];

	public string SearchText
	{
		// Null reads as empty, so trimming and matching never see null.
		get => _searchText ?? string.Empty;
		set
		{
			// An unchanged text skips refiltering.
			if (_searchText == value)
				return;
			_searchText = value;
			UpdateFilteredItems();
			OnPropertyChanged(nameof(SearchText));
		}
	}

	public ArticleListMode ArticleListMode
	{
		get => _articleListMode;
		set
		{
			_articleListMode = value;
			OnPropertyChanged(nameof(ArticleListMode));
		}
	}

	public ICommand ShowInfoCommand { get; }

	public ICommand ToggleComparisonModeCommand { get; }

	public ICommand CompareSelectedItemsCommand { get; }

	public ICommand SelectPanelCommand { get; }

	public ICommand EditPanelCommand { get; }

	public ICommand DeletePanelCommand { get; }

	/// <summary>
	/// False once as many panels are configured as the controller takes.
	/// </summary>
	public bool CanAddPanel => _model != null && _model.Panels.Count < _panelFilter.MaximumPanelCount();

	/// <summary>
	/// Only the catalog lists are cleared. _model, FilteredItems and ConfiguredItems are left as
	/// they are until the next UpdatedExternally rebuilds them.
	/// </summary>
	public override void Reset()
	{
		base.Reset();
		_panels.Clear();
		_items.Clear();
	}

	public override void Update()
	{
		// Internal and external updates follow the same path: everything is reloaded from the
		// update handler.
		UpdatedExternally();
	}

	public override void UpdatedExternally()
	{
		// The model is fetched anew each time, so changes made elsewhere are picked up.
		_model = _updateHandler.GetPanelsModel();

		_panels.Clear();
		_panels.AddRange(_panelFilter.GetPanels());
		_items.Clear();
		// New item view models are created on every reload. Ticks for comparison are lost when the
		// catalog reloads.
		_items.AddRange(_panels.Select(p => new PanelAccessoryViewModel(_localizationService, new ProductItem(p.Mlfb))));

		UpdateFilteredItems();
		UpdateConfiguredItems();
	}

	private void UpdateFilteredItems()
	{
		// Trimmed, so " ABC " searches for "ABC". An empty or whitespace-only text shows the whole
		// catalog.
		var text = SearchText.Trim();
		FilteredItems.Clear();
		FilteredItems.AddRange(_items.Where(i => text.Length == 0 || Matches(i, text)));
		// Flags are set only on the visible items. An item hidden by the search gets the current
		// flag when a later refilter shows it again.
		UpdateEnabledFlags();
	}

	/// <summary>
	/// A panel matches by the search text the data provider keeps for it (name, description and order number).
	/// </summary>
	private bool Matches(ArticleListItemViewModel item, string text)
	{
		// A case-insensitive substring test against the provider's search text for the article
		// number.
		return _dataProvider.GetSearchTexts(item.Mlfb).Contains(text, StringComparison.OrdinalIgnoreCase);
	}

	private void UpdateConfiguredItems()
	{
		// Rebuilt from scratch. Without a model the list stays empty.
		ConfiguredItems.Clear();
		if (_model == null)
			return;

		foreach (var panel in _model.Panels)
		{
			ConfiguredItems.Add(new ConfiguredPanelViewModel(_localizationService, panel));
		}
	}

	private void UpdateEnabledFlags()
	{
		// Read once, and every visible item gets the same flag. For example, with a maximum of 4
		// and 4 panels configured, all catalog items are disabled.
		var canAdd = CanAddPanel;
		foreach (var item in FilteredItems)
		{
			item.IsEnabled = canAdd;
		}

		OnPropertyChanged(nameof(CanAddPanel));
	}

	private void ToggleComparisonMode()
	{
		ArticleListMode = ArticleListMode == ArticleListMode.SingleSelection ? ArticleListMode.TechnicalComparison : ArticleListMode.SingleSelection;
	}

	private void CompareSelectedPanels()
	{
		// Only the ticked items among the current search results are compared. Ticked items hidden
		// by the search are left out.
		var compareViewModel = new CompareWrapperViewModel(FilteredItems.Where(c => c.IsSelected)
			.Select(c => new Cyravex.Business.SelectionTool.Model.CatalogItem(c.Mlfb, c.Text.Name, "M", "Article", null, true)), _dialogService, _popupService, _textProvider,
			_commercialService, _technicalCompareService);
		_sinumerikPopupService.ShowArticleComparison(compareViewModel);
		// Disposed as soon as ShowArticleComparison returns.
		compareViewModel.Dispose();
	}

	private void ShowInfo(ArticleListItemViewModel item)
	{
		InformationHelper.ShowArticlePopup(item.Mlfb, false, _dialogService, _popupService);
	}

	private void AddPanel(ArticleListItemViewModel item)
	{
		// The limit is checked again here, not only through the disabled items.
		if (_model == null || !CanAddPanel)
			return;

		// A new panel has no accessories chosen yet, so the popup opens with none ticked.
		// Cancelling adds nothing.
		if (!SelectAccessories(item.Mlfb, [], out var accessories))
			return;

		// A new Id keeps two panels with the same order number apart when one is edited or deleted.
		_model.Panels.Add(new Panel { Id = Guid.NewGuid(), Mlfb = item.Mlfb, Accessories = accessories });
		// The model is handed to the update handler before the view lists are rebuilt.
		_updateHandler.TransactionCompleted(_model);
		UpdateConfiguredItems();
		// The flags are refreshed because this panel may have reached the maximum count.
		UpdateEnabledFlags();
	}

	private void EditPanel(ConfiguredPanelViewModel item)
	{
		if (_model == null)
			return;

		// The panel's current accessories open ticked. Cancelling leaves the panel unchanged.
		if (!SelectAccessories(item.Panel.Mlfb, item.Panel.Accessories, out var accessories))
			return;

		// Changed in place: the panel keeps its Id and order number.
		item.Panel.Accessories = accessories;
		_updateHandler.TransactionCompleted(_model);
		UpdateConfiguredItems();
	}

	private void DeletePanel(ConfiguredPanelViewModel item)
	{
		// Confirmation comes before the model check. A declined prompt changes nothing.
		if (!_sinumerikPopupService.RequestDeleteAcknowledgement("SinumerikDeletePanelWarning"))
			return;

		// If the model does not hold the panel, nothing is removed and no transaction is reported.
		if (_model == null || !_model.Panels.Remove(item.Panel))
			return;

		_updateHandler.TransactionCompleted(_model);
		UpdateConfiguredItems();
		// Deleting frees a slot, which may enable the catalog items again.
		UpdateEnabledFlags();
	}

	/// <summary>
	/// Offers the accessories of the panel, the chosen ones ticked; a panel without accessories needs no popup. False when
	/// the popup is cancelled.
	/// </summary>
	private bool SelectAccessories(string panelMlfb, List<string> chosen, out List<string> accessories)
	{
		// Duplicates in the offered list are removed, so each accessory appears once in the popup.
		var offered = _panels.FirstOrDefault(p => p.Mlfb == panelMlfb)?.Accessories ?? [];
		var accessoryViewModels = offered.Distinct()
			.Select(a => new PanelAccessoryViewModel(_localizationService, new ProductItem(a)) { IsSelected = chosen.Contains(a) })
			.ToList();

		// The out value must be set on every return path. An empty list is the result when nothing
		// is offered.
		accessories = [];
		if (accessoryViewModels.Count == 0)
			return true;

		var selectionViewModel = new AccessorySelectionPopupControlViewModel(accessoryViewModels, _dialogService, _popupService);
		// A missing popup service, or a close with anything other than OK, counts as cancelled and
		// changes nothing.
		if (_popupService?.ShowModal<AccessorySelectionPopupControl>(selectionViewModel)?.ResultState != PopupCloseStates.OK)
			return false;

		// The result keeps the order in which accessories were offered, not the order in which
		// they were ticked.
		accessories = accessoryViewModels.Where(a => a.IsSelected).Select(a => a.Mlfb).ToList();
		return true;
	}
}

/// <summary>
/// One configured panel: its article with the accessories chosen for it.
/// </summary>
internal sealed class ConfiguredPanelViewModel(ILocalizationService localizationService, Panel panel)
	: ArticleListItemViewModel(localizationService, new ProductItem(panel.Mlfb))
{
	/// <summary>
	/// Holds the model's own Panel object, so DeletePanel can remove it from the model and
	/// EditPanel can change it in place.
	/// </summary>
	public Panel Panel { get; } = panel;

	/// <summary>
	/// Reads the panel's list on every access. After EditPanel assigns a new list, it returns the
	/// new one.
	/// </summary>
	public IReadOnlyList<string> Accessories => Panel.Accessories;
}
