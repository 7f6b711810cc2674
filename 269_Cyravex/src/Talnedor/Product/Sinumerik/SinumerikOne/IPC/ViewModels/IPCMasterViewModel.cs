/*
 * Keeps two lists for the IPC page: a catalog of IPCs and the IPCs the user has configured. The
 * catalog comes from a JSON list loaded once. It is narrowed to the device type of the selected
 * control unit and to the search text. The configured list is rebuilt from the update handler's
 * IPC model. The add, duplicate, edit and delete commands change the configured list and then call
 * SaveIpcs, which writes the whole list back, reselects default software and completes a
 * transaction. Accessories are picked in a modal popup, and ticked catalog entries can be opened
 * in an article comparison.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.IPC;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure.Software;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.IPC;
using Cyravex.Talnedor.Product.Sinumerik.Core.Views;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.BasicDevice;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Software.ViewModels;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.IPC.ViewModels
{
	internal class IPCMasterViewModel : MasterViewModelBase
	{
		private readonly ISinumerikPopupService _sinumerikPopupService;
		private readonly IDialogService _dialogService;
		private readonly ITextProvider<string> _textProvider;
		private readonly ICommercialService _commercialService;
		private readonly ITechnicalCompareService _technicalCompareService;
		private readonly IGenericJsonLoader _jsonLoader;
		private readonly IPopupService _popupService;
		private readonly IUpdateHandler _updateHandler;
		private readonly ILocalizationService _localization;
		private readonly ISinumerikOneDataProvider _dataProvider;
		private ArticleListMode _articleListMode;
		private string _searchText;
		/// <summary>
		/// Full catalog, never changed after construction; AvailableIpcs is built from a filtered
		/// copy of it.
		/// </summary>
		private readonly List<IpcWithAccessories> _availableIpcs;
		private readonly SelectionLogic _softwareSelectionLogic;

		public ObservableCollection<IpcViewModel> AvailableIpcs { get; } = new ObservableCollection<IpcViewModel>();

		public ObservableCollection<IpcViewModel> ConfiguredIpcs { get; } = new ObservableCollection<IpcViewModel>();

		public IPCMasterViewModel(
			IUpdateHandler updateHandler,
			ILocalizationService localization,
			ISinumerikOneDataProvider dataProvider,
			IPopupService popupService,
			ISinumerikPopupService sinumerikPopupService,
			IDialogService dialogService,
			ITextProvider<string> textProvider,
			ICommercialService commercialService,
			ITechnicalCompareService technicalCompareService,
			IGenericJsonLoader jsonLoader)
		{
			_updateHandler = updateHandler;
			_localization = localization;
			_dataProvider = dataProvider;
			_popupService = popupService;
			_sinumerikPopupService = sinumerikPopupService;
			_dialogService = dialogService;
			_textProvider = textProvider;
			_commercialService = commercialService;
			_technicalCompareService = technicalCompareService;
			_jsonLoader = jsonLoader;
			// Later lookups use First on this list, so every configured MLFB must exist here, or
			// First throws InvalidOperationException.
			_availableIpcs = _jsonLoader.LoadItems<IpcWithAccessories>("Cyravex.Tst.Product.Sinumerik.SinumerikOne.IPC.Structure.IPC.json");
			// Starts in catalog mode; ToggleComparisonMode switches between this and
			// TechnicalComparison.
			_articleListMode = ArticleListMode.OpenCatalog;
			_softwareSelectionLogic = new SelectionLogic(_updateHandler);

			AddIpcCommand = new DelegateCommand<IpcViewModel>(AddIpc);
			DeleteIpcCommand = new DelegateCommand<IpcViewModel>(DeleteIpc);
			DuplicateIpcCommand = new DelegateCommand<IpcViewModel>(DuplicateIpc);
			EditIpcCommand = new DelegateCommand<IpcViewModel>(EditIpc);
			ShowInfoCommand = new DelegateCommand<IpcViewModel>(ShowInfo);
			CompareSelectedItemsCommand = new DelegateCommand(CompareSelectedItems);
			ToggleComparisonModeCommand = new DelegateCommand(ToggleComparisonMode);
		}

		public ICommand AddIpcCommand { get; }

		public ArticleListMode ArticleListMode
		{
			get => _articleListMode;
			set
			{
				_articleListMode = value;
				OnPropertyChanged(nameof(ArticleListMode));
			}
		}

		public ICommand CompareSelectedItemsCommand { get; }

		public ICommand DeleteIpcCommand { get; }

		public ICommand DuplicateIpcCommand { get; }

		public ICommand EditIpcCommand { get; }

		public bool CanAddIpc => true;

		public string SearchText
		{
			// A null search text is read as empty, so the IsNullOrEmpty check and the article
			// filter never receive null.
			get => _searchText ?? string.Empty;
			set
			{
				// An unchanged value returns early, so the catalog is not rebuilt for the same
				// text.
				if (_searchText == value)
				{
					return;
				}

				_searchText = value;
				OnPropertyChanged(nameof(SearchText));
				UpdateAvailableIpcs();
			}
		}

		public ICommand ShowInfoCommand { get; }

		public ICommand ToggleComparisonModeCommand { get; }

		public override void Update()
		{
		}

		public override void UpdatedExternally()
		{
			// Rebuilds the catalog list for the current control unit and search text; the loop
			// below does not depend on it.
			UpdateAvailableIpcs();
			// Configured view models are recreated from the model, keeping each stored Id.
			ConfiguredIpcs.Clear();
			foreach (var ipc in _updateHandler.GetIpcModel().Ipcs)
			{
				var ipcListItem = new IpcListItem(ipc.Mlfb);
				// Looked up in the full catalog, because AvailableIpcs holds only IPCs matching the
				// current control unit and search text.
				var isAccsAvailable = _availableIpcs.First(availableIpc => availableIpc.Mlfb == ipc.Mlfb).Accessories.Count > 0;

				var ipcViewModel = new IpcViewModel(
					_localization,
					ipcListItem,
					ipc.Id,
					ipc.Accessories.Select(a => new IpcAccessoryItem(a)),
					isAccsAvailable,
					ipc.HasIntegratedPanel
				);

				ConfiguredIpcs.Add(ipcViewModel);
			}
		}

		/// <summary>
		/// A null value means no control unit is chosen; UpdateAvailableIpcs then leaves the
		/// catalog as it is.
		/// </summary>
		private string? SelectedMcu => _updateHandler.GetFilterModelOne().SelectedPpu;

		private void AddIpc(IpcViewModel ipc)
		{
			// The copy gets a new Guid, and its accessories are cleared so the popup opens with
			// none ticked. If the popup is left with ESC, the emptied list comes back, and the IPC
			// is still added without accessories.
			var duplicate = Duplicate(ipc);
			duplicate.Accessories.Clear();
			var result = ConfigureAccessoriesInCatalogPopup(duplicate);
			duplicate.Accessories.AddRange(result);
			ConfiguredIpcs.Add(duplicate);

			SaveIpcs();
		}

		private void CompareSelectedItems()
		{
			// Only catalog entries ticked for comparison are passed on, and the comparison view
			// model is disposed once ShowArticleComparison returns.
			using (var vm = new CompareWrapperViewModel(
				       this.AvailableIpcs
					       .Where(c => c.IsSelected == true)
					       .Select(c => new CatalogItem(c.Mlfb, c.Text.Name, "M", "Article")),
				       _dialogService, _popupService, _textProvider, _commercialService, _technicalCompareService))
			{
				_sinumerikPopupService.ShowArticleComparison(vm);
			}
		}

		/// <summary>
		/// Returns the accessories to keep for an IPC. With no catalog accessories, no popup is
		/// shown and the result is empty. With ESC, the IPC's current accessories are returned
		/// unchanged. Otherwise the result is each accessory with a count above zero or ticked. For
		/// example, if A is ticked and B has count 2, both are kept, and an unticked C with count 0
		/// is dropped. The result is a lazy query.
		/// </summary>
		private IEnumerable<IpcAccessoryViewModel> ConfigureAccessoriesInCatalogPopup(IpcViewModel ipcFilter)
		{
			var availableAccessories = _availableIpcs
				.First(p => p.Mlfb == ipcFilter.Mlfb)
				.Accessories
				.Select(a => new IpcAccessoryItem(a))
				.Select(a => new IpcAccessoryViewModel(_localization, a))
				.ToList();

			foreach (var ipcAccessory in availableAccessories)
			{
				// Accessories already on the IPC are ticked by matching MLFB.
				ipcAccessory.IsSelected = ipcFilter.Accessories.Any(a => a.Mlfb == ipcAccessory.Mlfb);
			}

			if (availableAccessories.Count > 0)
			{
				var popupVM = new AccessorySelectionPopupControlViewModel(
					availableAccessories, _dialogService, _popupService);

				var res = _popupService.ShowModal<AccessorySelectionPopupControl>(popupVM);
				if (res?.ResultState == PopupCloseStates.ESC)
				{
					return ipcFilter.Accessories;
				}
			}

			return availableAccessories.Where(cpa => cpa.Count > 0 || cpa.IsSelected);
		}

		/// <summary>
		/// Only accessory MLFBs are stored in the model, so nothing else on an accessory view model
		/// is written back.
		/// </summary>
		private static IpcHelper ConvertToModel(IpcViewModel vm)
		{
			return new IpcHelper
			{
				Mlfb = vm.Mlfb,
				HasIntegratedPanel = vm.HasIntegratedPanel,
				Accessories = vm.Accessories.Select(x => x.Mlfb).ToList(),
				Id = vm.Id
			};
		}

		private void DeleteIpc(IpcViewModel ipc)
		{
			// Nothing changes and nothing is saved unless the user confirms.
			var confirmation = _sinumerikPopupService.RequestDeleteAcknowledgement("SinumerikDeleteIpcWarning");
			if (!confirmation)
			{
				return;
			}

			ConfiguredIpcs.Remove(ipc);
			SaveIpcs();
		}

		private IpcViewModel Duplicate(IpcViewModel ipc)
		{
			// A new Guid keeps the copy separate from its source, and accessories are copied by
			// MLFB only.
			return new IpcViewModel(
				_localization,
				ipc.Item,
				Guid.NewGuid(),
				ipc.Accessories.Select(a => new IpcAccessoryItem(a.Mlfb)),
				ipc.AccessoriesAvailable,
				ipc.HasIntegratedPanel
			);
		}

		private void DuplicateIpc(IpcViewModel selectedIpc)
		{
			ConfiguredIpcs.Add(Duplicate(selectedIpc));
			SaveIpcs();
		}

		private void EditIpc(IpcViewModel selectedIpc)
		{
			// ToList is needed here because on ESC the popup returns this IPC's own Accessories
			// collection. Without the copy, Clear would empty the source before AddRange reads it.
			var newAccessories = ConfigureAccessoriesInCatalogPopup(selectedIpc).ToList();
			selectedIpc.Accessories.Clear();
			selectedIpc.Accessories.AddRange(newAccessories);

			SaveIpcs();
		}

		private IEnumerable<string> FilterItems(IEnumerable<string> mlfbs)
		{
			// Narrows the MLFBs by the current search text using the data provider's article data.
			var filter = new ArticleFilter(_dataProvider);
			return filter.FilterItems(mlfbs, SearchText);
		}

		private void SaveIpcs()
		{
			var model = _updateHandler.GetIpcModel();
			// The whole configured list replaces the model's list, so the order and contents of
			// ConfiguredIpcs are what get stored.
			model.Ipcs = ConfiguredIpcs.Select(ConvertToModel).ToList();
			OnPropertyChanged(nameof(CanAddIpc));

			var filterModelOne = _updateHandler.GetFilterModelOne();
			// Software filters depend on the selected control unit, and default software is
			// reselected after every IPC change.
			var swFilters = _dataProvider.GetAvailableSoftwareFilters(filterModelOne.SelectedPpu);
			var softwareList = new SoftwareList(filterModelOne, _dataProvider,
				swFilters);

			// Articles that carry a count and plain values are merged; Union drops articles that
			// appear in both.
			var selectedSoftwareArticles = softwareList.ValuesWithCount.Union(softwareList.Values);
			_softwareSelectionLogic.SelectDefaultSoftwareArticles(filterModelOne, selectedSoftwareArticles);
			// Called last, after both the IPC model and the filter model are updated.
			_updateHandler.TransactionCompleted(model, filterModelOne);
		}

		private void ShowInfo(IpcViewModel ipc)
		{
			InformationHelper.ShowArticlePopup(ipc.Mlfb, false, _dialogService, _popupService);
		}

		private void ToggleComparisonMode()
		{
			ArticleListMode = ArticleListMode == ArticleListMode.OpenCatalog ? ArticleListMode.TechnicalComparison : ArticleListMode.OpenCatalog;
		}

		private void UpdateAvailableIpcs()
		{
			// Without a control unit the device type is unknown, so the catalog is left untouched.
			if (SelectedMcu == null)
			{
				return;
			}

			AvailableIpcs.Clear();
			// A copy is made so that RemoveAll never shrinks the full catalog.
			var availableIpcsList = _availableIpcs.ToList();
			var basicDeviceType = BasicDeviceTypeHelper.GetTypeOfMcu(_jsonLoader, SelectedMcu);
			// Drops IPCs not listed for this device type.
			availableIpcsList.RemoveAll(m => !m.ForBasicDeviceTypes.Contains(basicDeviceType));

			if (!string.IsNullOrEmpty(SearchText))
			{
				var tmpMlfbs = availableIpcsList.Select(p => p.Mlfb);
				// A hash set makes each MLFB check a constant-time lookup.
				var filtered = FilterItems(tmpMlfbs).ToHashSet();
				availableIpcsList = availableIpcsList.Where(p => filtered.Contains(p.Mlfb)).ToList();
			}

			foreach (var availableIpc in availableIpcsList)
			{
				var ipcListItem = new IpcListItem(availableIpc.Mlfb);
				// Catalog entries use Guid.Empty because they are templates; AddIpc and Duplicate
				// give each configured copy its own Guid.
				var ipcId = new IpcViewModel(
					_localization,
					ipcListItem,
					Guid.Empty,
					availableIpc.Accessories.Select(a => new IpcAccessoryItem(a)),
					availableIpc.Accessories.Count > 0,
					availableIpc.HasIntegratedPanel
				);

				AvailableIpcs.Add(ipcId);
			}
		}
	}
}
