/*
 * Holds the shared state and commands for a comparison grid: the compared items, the property
 * rows, an info text, a loading flag and an optional view above the header. Derived classes fill
 * the grid in DefineCompareItems and recheck it in UpdateCompare. After deleting an item from
 * MetaInfos, the remove command calls both, so the grid is rebuilt from that list. Selecting an
 * item, or confirming it in the info popup, hands its catalog item to UseCompareItem subscribers.
 * Commands are enabled by default, and derived classes narrow this by overriding the CanExecute
 * methods.
 */
using System.Collections.ObjectModel;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels.Details;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels;

public abstract class CompareGridBaseViewModel : ViewModelBase
{
	private string _infoText;
	private bool _isLoading;
	private ObservableCollection<CompareItemViewModel> _compareItems = [];
	private ViewModelBase? _contentAboveHeader;

	private readonly IDialogService _dialogService;
	private readonly IPopupService _popupService;
	/// <summary>
	/// Derived classes assign this in DefineCompareItems, and the validation and loading steps read
	/// it afterwards.
	/// </summary>
	protected CompareTable CompareTable;

	protected abstract void DefineCompareItems();
	protected abstract void UpdateCompare();
	protected CompareGridBaseViewModel(CompareMetaInfos metaInfos, IDialogService dialogService, IPopupService popupService)
	{
		MetaInfos = metaInfos;
		_dialogService = dialogService;
		_popupService = popupService;
		ShowInfoCommand = new DelegateCommand<CompareItemViewModel>(OnShowInfoCommandExecute, OnShowInfoCommandCanExecute);
		SelectItemCommand = new DelegateCommand<CompareItemViewModel>(OnSelectItemCommandExecute, OnSelectItemCommandCanExecute);
		RemoveCommand = new DelegateCommand<CompareItemViewModel>(OnRemoveCommandExecute, OnRemoveCommandCanExecute);
	}

	public ObservableCollection<PropertyViewModel> CompareProperties { get; } = [];
	public DelegateCommand<CompareItemViewModel> RemoveCommand { get; }
	public DelegateCommand<CompareItemViewModel> SelectItemCommand { get; }
	public DelegateCommand<CompareItemViewModel> ShowInfoCommand { get; }

	public ObservableCollection<CompareItemViewModel> CompareItems
	{
		get => _compareItems;
		protected set
		{
			// ObservableCollection does not override Equals, so this is a reference check:
			// assigning the same instance raises no notification.
			if (_compareItems.Equals(value))
			{
				return;
			}

			_compareItems = value;
			RaisePropertyChanged(nameof(CompareItems));
		}
	}

	public virtual bool HasTop20 { get; set; }

	public string InfoText
	{
		get => _infoText;
		set
		{
			if (_infoText == value)
			{
				return;
			}

			_infoText = value;
			RaisePropertyChanged(nameof(InfoText));
		}
	}

	public bool IsLoading
	{
		get => _isLoading;
		set
		{
			if (_isLoading == value)
			{
				return;
			}

			_isLoading = value;
			RaisePropertyChanged(nameof(IsLoading));
		}
	}

	public ViewModelBase? ContentAboveHeader
	{
		get => _contentAboveHeader;
		protected set
		{
			if (_contentAboveHeader == value)
			{
				return;
			}

			_contentAboveHeader = value;
			OnPropertyChanged(nameof(ContentAboveHeader));
		}
	}

	protected CompareMetaInfos MetaInfos { get; }

	private void OnRemoveCommandExecute(CompareItemViewModel? compareItem)
	{
		if (compareItem is null)
		{
			return;
		}

		// First throws InvalidOperationException if no meta entry has this Mlfb, and with
		// duplicates only the first entry is removed.
		MetaInfos.CompareItems.Remove(MetaInfos.CompareItems.First(ci => ci.Mlfb == compareItem.CompareItem.Mlfb));

		// Order matters: items are rebuilt from the updated meta list before UpdateCompare
		// validates them, and the commands are re-queried last.
		DefineCompareItems();
		UpdateCompare();
		RefreshCommands();
	}

	private void OnSelectItemCommandExecute(CompareItemViewModel? compareItem)
	{
		if (compareItem is null)
		{
			return;
		}

		RaiseUseCompareItem(compareItem.CompareItem);
	}

	private void OnShowInfoCommandExecute(CompareItemViewModel? compareItem)
	{
		// The item is passed on, as a direct selection would be, only when the popup helper
		// returns true.
		if (InformationHelper.ShowCatalogItemPopupWithSelection(compareItem!.CompareItem, _dialogService, _popupService))
		{
			RaiseUseCompareItem(compareItem.CompareItem);
		}
	}

	public event Action<CatalogItem>? UseCompareItem;

	private void RaiseUseCompareItem(CatalogItem compareItem)
	{
		// Subscribers never receive null, because a null catalog item throws before the event
		// fires.
		ArgumentNullException.ThrowIfNull(compareItem);
		UseCompareItem?.Invoke(compareItem);
	}

	private void RefreshCommands()
	{
		ShowInfoCommand?.RaiseCanExecuteChanged();
		SelectItemCommand?.RaiseCanExecuteChanged();
		RemoveCommand?.RaiseCanExecuteChanged();
	}

	protected virtual bool OnShowInfoCommandCanExecute(CompareItemViewModel? compareItem) => true;

	protected virtual bool OnSelectItemCommandCanExecute(CompareItemViewModel? compareItem) => true;

	protected virtual bool OnRemoveCommandCanExecute(CompareItemViewModel? compareItem) => true;
}
