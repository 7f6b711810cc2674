/*
 * List-item view model for one periphery article. It either stands for a catalog entry, where
 * ItemModel is null, or for a configured entry whose ItemModel holds the chosen accessory counts.
 */
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Periphery.ViewModels;

internal class PeripheryItemViewModel : ArticleListItemViewModel
{
	private readonly IDialogService _dialogService;
	private readonly IPopupService _popupService;

	/// <summary>
	/// Null for catalog entries. Set for configured entries, whose Accessories map Mlfb to
	/// quantity.
	/// </summary>
	public PeripheryItemModel? ItemModel { get; }

	public PeripheryItem Item { get; }

	public PeripheryItemViewModel(ILocalizationService localizationService, PeripheryItemModel? itemModel, PeripheryItem item, bool hasAccessoriesAvailable,
		IDialogService dialogService, IPopupService popupService) : base(localizationService, item)
	{
		ItemModel = itemModel;
		Item = item;

		Max = 1;
		AccessoriesAvailable = hasAccessoriesAvailable;

		_dialogService = dialogService;
		_popupService = popupService;
		ShowInfoCommand = new DelegateCommand(ShowArticleDetails);
	}

	/// <summary>
	/// Sums the accessory quantities of the configured entry. For example, {A: 2, B: 1} gives 3.
	/// Without an ItemModel the result is 0.
	/// </summary>
	public int AccessoriesCount => ItemModel?.Accessories.Values.Sum() ?? 0;

	public bool AccessoriesAvailable { get; }

	public ICommand ShowInfoCommand { get; }

	private void ShowArticleDetails()
	{
		// Opens the article popup for this item's Mlfb, passing false.
		InformationHelper.ShowArticlePopup(Mlfb, false, _dialogService, _popupService);
	}
}
