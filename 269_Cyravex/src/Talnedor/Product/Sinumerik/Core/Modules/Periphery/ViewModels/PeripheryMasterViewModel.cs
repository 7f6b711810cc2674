/*
 * View model for the periphery selection screen. It keeps three lists: the full article list
 * loaded from the periphery content, a search-filtered view of it, and configured entries
 * mirroring the periphery model's selections. The select, edit, delete and duplicate commands
 * change the periphery model, commit it through the update handler's TransactionCompleted, and
 * update ConfiguredItems. Where the number of configured entries changes, they also recompute
 * which filtered articles are still enabled. UpdatedExternally reloads everything from the update
 * handler and the content, unless BlockUpdates is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Text;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.Periphery;
using Cyravex.Talnedor.Product.Sinumerik.Core.Views;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Periphery.ViewModels;

internal class PeripheryMasterViewModel : MasterViewModelBase, IUpdatingViewModel
{
	private readonly ILocalizationService _localizationService;
	private readonly IUpdateHandler _updateHandler;
	private readonly IPopupService _popupService;
	private readonly ISinumerikPopupService _sinumerikPopupService;
	private readonly IDialogService _dialogService;
	private readonly ITextProvider<string> _textProvider;
	private readonly ICommercialService _commercialService;
	private readonly ITechnicalCompareService _technicalCompareService;
	private readonly IPeripheryContent _peripheryContent;
	/// <summary>
	/// Catalog entries with a null ItemModel. Both displayed lists are derived from this list by
	/// matching Mlfb.
	/// </summary>
	private readonly List<PeripheryItemViewModel> _items = [];
	private string? _searchText;
	private ArticleListMode _articleListMode;
	/// <summary>
	/// Null until the first UpdatedExternally. While it is null, every command returns early, and
	/// IsMaximumCountReached reports true.
	/// </summary>
	private PeripheryModel? _peripheryModel;

	public FastObservableCollection<PeripheryItemViewModel> FilteredItems { get; } = [];

	public FastObservableCollection<PeripheryItemViewModel> ConfiguredItems { get; } = [];

	public PeripheryMasterViewModel(ILocalizationService localizationService, IUpdateHandler updateHandler, IPopupService popupService,
		ISinumerikPopupService sinumerikPopupService, IDialogService dialogService, ITextProvider<string> textProvider,
		ICommercialService commercialService, ITechnicalCompareService technicalCompareService, IPeripheryContent peripheryContent)
	{
		_localizationService = localizationService;
		_updateHandler = updateHandler;
		_popupService = popupService;
		_sinumerikPopupService = sinumerikPopupService;
		_dialogService = dialogService;
		_textProvider = textProvider;
		_commercialService = commercialService;
		_technicalCompareService = technicalCompareService;
		_peripheryContent = peripheryContent;

		ArticleListMode = ArticleListMode.SingleSelection;

		CompareSelectedItemsCommand = new DelegateCommand(CompareSelectedPeriphery);
		ShowInfoCommand = new DelegateCommand<PeripheryItemViewModel>(ShowSoftwareInfo);
		ToggleComparisonModeCommand = new DelegateCommand(ToggleComparisonMode);
		SelectPeripheryCommand = new DelegateCommand<PeripheryItemViewModel>(OnSelectPeripheryCommand);
		EditPeripheryCommand = new DelegateCommand<PeripheryItemViewModel>(OnEditPeripheryCommand);
		DeletePeripheryCommand = new DelegateCommand<PeripheryItemViewModel>(OnDeletePeripheryCommand);
		DuplicatePeripheryCommand = new DelegateCommand<PeripheryItemViewModel>(OnDuplicatePeripheryCommand);
	}

	/// <summary>
	/// The getter maps null to an empty string. The setter ignores a value equal to the current
	/// one, and otherwise re-runs the filter and raises a change for FilteredItems.
	/// </summary>
	public string SearchText
	{
		get => _searchText ?? string.Empty;
		set
		{
			if (_searchText == value)
				return;
			_searchText = value;
			UpdateFilteredItems();
			OnPropertyChanged(nameof(FilteredItems));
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

	public ICommand SelectPeripheryCommand { get; }

	public ICommand EditPeripheryCommand { get; }

	public ICommand DeletePeripheryCommand { get; }

	public ICommand DuplicatePeripheryCommand { get; }

	/// <summary>
	/// When true, Update and UpdatedExternally return without reloading anything.
	/// </summary>
	public bool BlockUpdates { get; set; }

	/// <summary>
	/// Sends every article's Mlfb through the content filter with the search text. It then keeps
	/// the articles whose Mlfb is in the returned set, in the order of _items.
	/// </summary>
	private void UpdateFilteredItems()
	{
		var catalogItems = _items.Select(i => i.Mlfb);
		var filteredCatalogItems = _peripheryContent.Filter(catalogItems, SearchText).ToHashSet();

		var filteredItems = _items.Where(v => filteredCatalogItems.Contains(v.Mlfb));

		FilteredItems.Clear();
		FilteredItems.AddRange(filteredItems);
	}

	/// <summary>
	/// Rebuilds the configured list from the model. Each selected entry is paired with the first
	/// catalog article with the same Mlfb. An entry with no matching article is left out of the
	/// list but stays in the model.
	/// </summary>
	private void UpdateConfiguredItems()
	{
		if (_peripheryModel == null)
			return;

		ConfiguredItems.Clear();
		foreach (var selectedPeriphery in _peripheryModel.SelectedPeripheryAndAccessories)
		{
			var articleItem = _items.FirstOrDefault(i => i.Mlfb == selectedPeriphery.Mlfb);
			if (articleItem != null)
				ConfiguredItems.Add(new PeripheryItemViewModel(_localizationService, selectedPeriphery, articleItem.Item, articleItem.AccessoriesAvailable,
					_dialogService, _popupService));
		}
	}

	/// <summary>
	/// Only filtered articles are updated. An article at its maximum count is disabled and shows
	/// the content's disabled tooltip, and an enabled article gets no tooltip.
	/// </summary>
	private void UpdateFilteredItemsEnabledFlags()
	{
		foreach (var filteredItem in FilteredItems)
		{
			var canSelect = !IsMaximumCountReached(filteredItem);
			filteredItem.IsEnabled = canSelect;
			filteredItem.TooltipText = canSelect ? null : _peripheryContent.DisabledToolTip;
		}
	}

	public override void Reset()
	{
		base.Reset();
		_items.Clear();
	}

	public override void Update()
	{
		UpdatedExternally();
	}

	public override void UpdatedExternally()
	{
		if (BlockUpdates)
			return;

		// The model is fetched first, because UpdateConfiguredItems and the enabled-flag check
		// both read it.
		_peripheryModel = _updateHandler.GetPeripheryModel();

		// Articles are wrapped with no ItemModel. They are marked as having accessories when their
		// accessory list is non-empty.
		var peripheryItems = _peripheryContent.LoadItems().Select(m => new PeripheryItemViewModel(_localizationService, null,
			m, m.AccessoryList.Count > 0, _dialogService, _popupService));

		_items.Clear();
		_items.AddRange(peripheryItems);

		// The order matters: the enabled flags are set on FilteredItems, so the filter must run
		// before them.
		UpdateFilteredItems();
		UpdateConfiguredItems();
		UpdateFilteredItemsEnabledFlags();
	}

	private void ToggleComparisonMode()
	{
		// Switches between single selection and technical comparison. Any other mode switches to
		// single selection.
		ArticleListMode = ArticleListMode == ArticleListMode.SingleSelection ? ArticleListMode.TechnicalComparison : ArticleListMode.SingleSelection;
	}

	private void CompareSelectedPeriphery()
	{
		// Compares only the articles selected in the filtered list, each wrapped in a CatalogItem
		// with fixed extra arguments. The wrapper is disposed as soon as ShowArticleComparison
		// returns.
		var compareViewModel = new CompareWrapperViewModel(FilteredItems.Where(c => c.IsSelected)
			.Select(c => new CatalogItem(c.Mlfb, c.Text.Name, "M", "Article", null, true)), _dialogService, _popupService, _textProvider,
			_commercialService, _technicalCompareService);
		_sinumerikPopupService.ShowArticleComparison(compareViewModel);
		compareViewModel.Dispose();
	}

	private void ShowSoftwareInfo(PeripheryItemViewModel softwareItemViewModel)
	{
		InformationHelper.ShowArticlePopup(softwareItemViewModel.Mlfb, false, _dialogService, _popupService);
	}

	/// <summary>
	/// Adds a new configured entry for a catalog article unless its maximum count is reached.
	/// </summary>
	private void OnSelectPeripheryCommand(PeripheryItemViewModel obj)
	{
		if (_peripheryModel == null)
			return;
		if (IsMaximumCountReached(obj))
			return;

		var accessoryViewModels = obj.Item.AccessoryList.Select(al => new PeripheryAccessoryViewModel(_localizationService,
			new PeripheryAccessoryItem(al))).ToList();

		var selectionViewModel = new AccessorySelectionPopupControlViewModel(accessoryViewModels, _dialogService, _popupService);
		// The popup is shown only when the article has accessories. If it closes with any state
		// other than OK, nothing changes. With accessories and no popup service, the null result
		// also ends the command. Without accessories, the entry is added with whatever
		// GetSelectedAccessories returns for an empty list.
		if ((accessoryViewModels.Count > 0) && (_popupService?.ShowModal<AccessorySelectionPopupControl>(selectionViewModel)?.ResultState != PopupCloseStates.OK))
			return;

		// A new Guid gives each entry its own id, so several entries with the same Mlfb can
		// coexist.
		var itemModel = new PeripheryItemModel
		{
			Id = Guid.NewGuid(),
			Mlfb = obj.Mlfb,
			Accessories = selectionViewModel.GetSelectedAccessories()
		};
		ConfiguredItems.Add(new PeripheryItemViewModel(_localizationService, itemModel, obj.Item, accessoryViewModels.Count > 0,
			_dialogService, _popupService));

		_peripheryModel.SelectedPeripheryAndAccessories.Add(itemModel);

		// The model is committed after both lists are updated. The flags are then recomputed,
		// because this Mlfb's count just went up.
		_updateHandler.TransactionCompleted(_peripheryModel);
		UpdateFilteredItemsEnabledFlags();
	}

	private void OnEditPeripheryCommand(PeripheryItemViewModel obj)
	{
		// Only configured entries, which carry an ItemModel, can be edited.
		if (_peripheryModel == null || obj.ItemModel == null)
			return;

		var accessoryViewModels = obj.Item.AccessoryList.Select(al => new PeripheryAccessoryViewModel(_localizationService,
			new PeripheryAccessoryItem(al))).ToList();

		// Pre-fills the popup from the stored counts. A count of 1 becomes a selection, and any
		// other count, including 0 for an accessory not stored, is set as Count. For example, a
		// stored 3 sets Count to 3.
		foreach (var accessory in accessoryViewModels)
		{
			obj.ItemModel.Accessories.TryGetValue(accessory.Mlfb, out var accessoryCount);
			if (accessoryCount == 1)
				accessory.IsSelected = true;
			else
				accessory.Count = accessoryCount;
		}

		var selectionViewModel = new AccessorySelectionPopupControlViewModel(accessoryViewModels, _dialogService, _popupService);

		// Cancelling leaves the stored accessories unchanged.
		if ((accessoryViewModels.Count > 0) && (_popupService?.ShowModal<AccessorySelectionPopupControl>(selectionViewModel)?.ResultState != PopupCloseStates.OK))
			return;

		// The stored dictionary is replaced, not merged. The number of entries stays the same, so
		// the enabled flags are not recomputed.
		obj.ItemModel.Accessories = selectionViewModel.GetSelectedAccessories();

		_updateHandler.TransactionCompleted(_peripheryModel);
	}

	private void OnDeletePeripheryCommand(PeripheryItemViewModel obj)
	{
		// Asks for confirmation first. Declining leaves both lists and the model untouched.
		if (!_sinumerikPopupService.RequestDeleteAcknowledgement("SinumerikDeletePeripheryWarning"))
			return;

		if (_peripheryModel != null && obj.ItemModel != null)
		{
			// Removes this exact view model from ConfiguredItems and its ItemModel from the model,
			// then commits and re-enables articles that have dropped below their maximum.
			ConfiguredItems.Remove(obj);
			_peripheryModel.SelectedPeripheryAndAccessories.Remove(obj.ItemModel);
			_updateHandler.TransactionCompleted(_peripheryModel);
			UpdateFilteredItemsEnabledFlags();
		}
	}

	private void OnDuplicatePeripheryCommand(PeripheryItemViewModel obj)
	{
		if (_peripheryModel != null && obj.ItemModel != null)
		{
			// Checks the limit against the number of entries already configured for this article's
			// Mlfb.
			if (IsMaximumCountReached(obj))
				return;
			var itemModel = new PeripheryItemModel
			{
				Id = Guid.NewGuid(),
				Mlfb = obj.Mlfb,
				Accessories = obj.ItemModel.Accessories.ToDictionary(a => a.Key, a => a.Value)
			};
			ConfiguredItems.Add(new PeripheryItemViewModel(_localizationService, itemModel, obj.Item, obj.AccessoriesAvailable,
				_dialogService, _popupService));
			_peripheryModel.SelectedPeripheryAndAccessories.Add(itemModel);

			_updateHandler.TransactionCompleted(_peripheryModel);
			UpdateFilteredItemsEnabledFlags();
		}
	}

	/// <summary>
	/// Compares the model's current count for the Mlfb with the article's maximum. For example, a
	/// maximum of 2 and a count of 2 means the limit is reached. With no model loaded, the method
	/// returns true, so nothing can be added.
	/// </summary>
	private bool IsMaximumCountReached(PeripheryItemViewModel obj)
	{
		if (_peripheryModel != null)
		{
			var maxCount = obj.Item.GetMaxCount();
			return _peripheryModel.GetPeripheryCount(obj.Mlfb) >= maxCount;
		}

		return true;
	}
}
