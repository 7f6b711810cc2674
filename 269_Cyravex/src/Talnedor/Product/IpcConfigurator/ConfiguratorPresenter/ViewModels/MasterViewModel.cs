/*
 * Drives a configurator screen in which a product type is built from option lists and summed up as
 * an Mlfb string, with prices, stock variants, export and search around it. The constructor loads
 * the type structure into IpcMetaInfos, builds one view model per option, applies the current Mlfb
 * and starts a price request. Every user input (picking an option, typing a search, choosing a
 * stock variant) ends in UpdateBySearchObject, which checks the Mlfb against the structure and may
 * hand it to another type through CreateIpcActionFire. Otherwise it stores the Mlfb and refreshes
 * option states and prices. Prices come back through OnPossibleMlfbsPriceCallback, and total-price
 * and price-factor overrides are kept per device through the IpcMetaInfos get and set delegates.
 */
namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ViewModels;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Graphics;
using Cyravex.Business.ProductDefinition.Model.Ipc;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Text;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Core;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Printing.ValueObjects;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Search;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ValueObjects;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;
using Cyravex.XGraph;
using Microsoft.Practices.Prism.Commands;

internal class MasterViewModel : BaseViewModel, IIpcConfiguratorPresenter
{
	#region Fields

	/// <summary>
	/// Options of every option list plus an optional fixed-content entry. The view binds to this
	/// collection, and handlers are hooked onto its items as they are added.
	/// </summary>
	private ObservableCollection<IpcOptionViewModel> _ipcOptions = new ObservableCollection<IpcOptionViewModel>();

	private bool _autoExpandGroups = true;

	private string _currentMlfb;

	/// <summary>
	/// Null means no discount has been set, so DiscountIpcPrice falls back to OriginalIpcPrice.
	/// </summary>
	private double? _discountIpcPrice;

	/// <summary>
	/// Expanded state per group object, filled lazily by ExpandIpcGroupsStatus and by
	/// DefineIpcConfiguratorPrintMetaInfos.
	/// </summary>
	private IDictionary<object, bool> _expandIpcGroupsStatus;

	private string _graphicContent;

	private IpcOptionViewModel _invalidNavigateOption;

	private readonly IIpcService _ipcService;

	private bool _isCurrentMlfbValid;

	/// <summary>
	/// Set by UpdateMlfbByOption after an option is picked, and reset to 0 by every
	/// UpdateBySearchObject.
	/// </summary>
	private int _lastChangedMlfbPosition;

	private int _lastChangedMlfbPositionCount;

	private bool _onlyStockVariantsConfiguration;

	/// <summary>
	/// Reference price of the current Mlfb, written only when a price answer contains that Mlfb.
	/// </summary>
	private double _originalIpcPrice;

	/// <summary>
	/// Tied to the price request in flight. A newer request cancels it before replacing it.
	/// </summary>
	private CancellationTokenSource _priceCancellationToken;

	private ISearchPresenter<string> _searchPresenter;

	private IpcOptionViewModel _selectedIpcOption;

	private StockVariantViewModel _selectedStockVariantsViewModel;

	/// <summary>
	/// The Mlfb list of the last price request, compared with the next one so the same request is
	/// not sent twice while it is still running.
	/// </summary>
	private List<string> _lastPriceRequestMlfbs = new List<string>();

	private string _warningPriceTextIdFront;

	private string _warningPriceTextIdTail;

	#endregion

	private DelegateCommand _copyVisibleContentCommand;

	private DelegateCommand _createDocxCommand;

	private DelegateCommand _createPdfCommand;

	private DelegateCommand _goToOrderListCommand;

	private DelegateCommand _supportHelpCommand;

	private DelegateCommand _navigateToInvalidOption;

	private DelegateCommand _toggleMlfbDigitCommand;

	private DelegateCommand _resetFactorCommand;

	public bool ShowMflbDigit { get; set; } = true;

	public MasterViewModel(IpcConfiguratorMetaInfos metaInfos)
		: base(metaInfos)
	{
		// Fails at once without an IPC service, because almost every method below calls it.
		_ipcService = IpcMetaInfos.IpcService ?? throw new Exception("no ipc service defined.");

		// Commands must exist before DefineIpcConfigurator runs. The IsCurrentMlfbValid setter it
		// reaches calls RaiseCanExecuteChanged on NavigateToInvalidOption and SupportHelpCommand.
		RegistCommands();
		// Subscribed before DefineIpcOptions fills the collection, so options added from then on
		// get their UserChangedPrice handler through OnOptionsChanged.
		IpcOptions.CollectionChanged += OnOptionsChanged;
		// Sets IpcMetaInfos.IpcTypeStructure. DefineIpcConfigurator returns at once if that
		// structure is still null, so this call must come first.
		DefineIpcOptions();
		DefineIpcConfigurator(true);
		DefineIpcConfiguratorPrintMetaInfos();
		RefreshAllIpcOptionPrices();
		AutoExpandGroups = true;

		metaInfos.CommercialService.MallConnectionChanged += OnMallConnectionChanged;
		OpenSupportHelp += OnOpenSupportHelp;
	}

	private bool AutoExpandGroups
	{
		get
		{
			return _autoExpandGroups;
		}
		set
		{
			_autoExpandGroups = value;
			RaisePropertyChanged("AutoExpandGroups");
		}
	}

	public bool CanResetFactor
	{
		get
		{
			// False while the command is null, for example after Dispose.
			return ResetFactorCommand?.CanExecute() ?? false;
		}
	}

	public ConfiguratorModes ConfiguratorMode
	{
		get
		{
			// Falls back to Debug when there are no meta infos.
			return IpcMetaInfos?.ConfiguratorMode ?? ConfiguratorModes.Debug;
		}
	}

	public DelegateCommand CopyVisibleContentCommand
	{
		get
		{
			return _copyVisibleContentCommand;
		}
		private set
		{
			if (value == _copyVisibleContentCommand)
			{
				return;
			}
			_copyVisibleContentCommand = value;
			RaisePropertyChanged("CopyVisibleContentCommand");
		}
	}

	public DelegateCommand CreateDocxCommand
	{
		get
		{
			return _createDocxCommand;
		}
		private set
		{
			if (value == _createDocxCommand)
			{
				return;
			}
			_createDocxCommand = value;
			RaisePropertyChanged("CreateDocxCommand");
		}
	}

	public DelegateCommand CreatePdfCommand
	{
		get
		{
			return _createPdfCommand;
		}
		private set
		{
			if (value == _createPdfCommand)
			{
				return;
			}
			_createPdfCommand = value;
			RaisePropertyChanged("CreatePdfCommand");
		}
	}

	public string Currency
	{
		get
		{
			if (IpcMetaInfos != null)
			{
				// No currency is shown in WithFixPriceChange mode.
				if (ConfiguratorMode != ConfiguratorModes.WithFixPriceChange)
				{
					return IpcMetaInfos.Currency;
				}
			}
			return null;
		}
	}

	public PriceMode? PriceMode { get; private set; }

	public CultureInfo CurrentCultureInfo
	{
		get
		{
			return IpcMetaInfos?.LocaleAppComponent.CurrentCulture;
		}
	}

	public double DiscountIpcPrice
	{
		get
		{
			// Before a discount is set, the discount price equals the reference price from the
			// last price answer.
			return _discountIpcPrice ?? OriginalIpcPrice;
		}
		set
		{
			_discountIpcPrice = value;
			RaisePropertyChanged("EditIpcPrice");
			RaisePropertyChanged("IsUserEditIpcPrice");
		}
	}

	public double? EditIpcPrice
	{
		get
		{
			// A total price stored for the device wins. Otherwise the value falls back to the
			// discount price and from there to the original price, so with a device present the
			// getter gives a number rather than null.
			var productIndependentValue = IpcMetaInfos.GetEditPrice?.Invoke(IpcMetaInfos.Device, "TotalPrice");
			var productSpecificValue = productIndependentValue ?? DiscountIpcPrice;
			return productSpecificValue;
		}
		set
		{
			// Setting the value back to the discount price stores null and so clears the override.
			// Null itself takes the else branch, because a null Nullable never equals a number,
			// and it also stores null. That is what the reset command relies on.
			if (value.Equals(DiscountIpcPrice))
			{
				IpcMetaInfos.SetEditPrice?.Invoke(IpcMetaInfos.Device, "TotalPrice", null);
			}
			else
			{
				IpcMetaInfos.SetEditPrice?.Invoke(IpcMetaInfos.Device, "TotalPrice", value);
			}
			RaisePropertyChanged("EditIpcPrice");
			RaisePropertyChanged("IsUserEditIpcPrice");
		}
	}

	public IDictionary<object, bool> ExpandIpcGroupsStatus
	{
		get
		{
			// Created on first access, so callers never see null here.
			return _expandIpcGroupsStatus ?? (_expandIpcGroupsStatus = new Dictionary<object, bool>());
		}
	}

	public DelegateCommand GoToOrderListCommand
	{
		get
		{
			return _goToOrderListCommand;
		}
		set
		{
			if (value == _goToOrderListCommand)
			{
				return;
			}
			_goToOrderListCommand = value;
			RaisePropertyChanged("GoToOrderListCommand");
		}
	}

	public string GraphicContent
	{
		get
		{
			return _graphicContent;
		}
		set
		{
			_graphicContent = value;
			RaisePropertyChanged("GraphicContent");
		}
	}

	public IpcOptionViewModel InvalidNavigateOption
	{
		get
		{
			return _invalidNavigateOption;
		}
		set
		{
			_invalidNavigateOption = value;
			RaisePropertyChanged("InvalidNavigateOption");
		}
	}

	public double IpcBasePrice { get; private set; }

	public ObservableCollection<IpcOptionViewModel> IpcOptions
	{
		get
		{
			return _ipcOptions;
		}
		set
		{
			// Null is replaced with an empty collection, so readers of IpcOptions never get null
			// from this setter.
			_ipcOptions = (value ?? new ObservableCollection<IpcOptionViewModel>());
			RaisePropertyChanged("IpcOptions");
		}
	}

	public string IpcTypeName { get; private set; }

	public bool IsCalculationRunning { get; set; }

	public bool IsCommercialConnected
	{
		get
		{
			// True only when a commercial service exists and reports membership.
			return IpcMetaInfos?.CommercialService != null && IpcMetaInfos.CommercialService.IsMember();
		}
	}

	public bool IsCurrentMlfbValid
	{
		get
		{
			return _isCurrentMlfbValid;
		}
		set
		{
			_isCurrentMlfbValid = value;
			RaisePropertyChanged("IsCurrentMlfbValid");
			// Both commands depend on validity: navigation to invalid options is enabled only
			// while the Mlfb is invalid, and support help only while it is valid.
			NavigateToInvalidOption.RaiseCanExecuteChanged();
			SupportHelpCommand.RaiseCanExecuteChanged();
		}
	}

	/// <summary>
	/// If user changed ipc price this will true
	/// </summary>
	public override bool IsUserEditIpcPrice
	{
		get
		{
			// True only if an edited value differs from the discount price by more than
			// double.Epsilon. Example: stored total 1200 against a discount price of 1000 gives
			// true. With nothing stored, EditIpcPrice falls back to 1000 and the result is false.
			return EditIpcPrice != null && Math.Abs(EditIpcPrice.Value - DiscountIpcPrice) > double.Epsilon;
		}
	}

	/// <summary>
	///     Position in der Mlfb die als letzte verändert wurde.
	///     Dient für die XLocale überstzung.
	/// </summary>
	public int LastChangedMlfbPosition
	{
		get
		{
			return _lastChangedMlfbPosition;
		}
		set
		{
			if (_lastChangedMlfbPosition == value)
			{
				return;
			}
			_lastChangedMlfbPosition = value;
			RaisePropertyChanged("LastChangedMlfbPosition");
		}
	}

	/// <summary>
	///     Dient für die XLocale überstzung.
	///     Anzahl der zuletzt veränderten Mlfb Stellen.
	/// </summary>
	public int LastChangedMlfbPositionCount
	{
		get
		{
			return _lastChangedMlfbPositionCount;
		}
		set
		{
			if (_lastChangedMlfbPositionCount == value)
			{
				return;
			}
			_lastChangedMlfbPositionCount = value;
			RaisePropertyChanged("LastChangedMlfbPositionCount");
		}
	}

	public DelegateCommand NavigateToInvalidOption
	{
		get
		{
			return _navigateToInvalidOption;
		}
		private set
		{
			if (value == _navigateToInvalidOption)
			{
				return;
			}
			_navigateToInvalidOption = value;
			OnPropertyChanged("NavigateToInvalidOption");
		}
	}

	public bool OnlyStockVariantsConfiguration
	{
		get
		{
			return _onlyStockVariantsConfiguration;
		}
		set
		{
			_onlyStockVariantsConfiguration = value;
			RaisePropertyChanged("OnlyStockVariantsConfiguration");
		}
	}

	public double OriginalIpcPrice
	{
		get
		{
			return _originalIpcPrice;
		}
	}

	public double ProductSpecificFactor
	{
		get
		{
			// A factor stored for this device comes first, then the global factor, then 0 when
			// neither delegate gives a value.
			var productIndependentValue = IpcMetaInfos?.GetEditPrice?.Invoke(IpcMetaInfos.Device, "PriceFactor");
			var productSpecificValue = productIndependentValue ?? IpcMetaInfos?.GetGlobalFactorFunc?.Invoke() ?? 0;
			return productSpecificValue;
		}
		set
		{
			// NaN, which the reset command passes, or a value equal to the global factor clears
			// the device entry, so the getter falls back to the global factor. Example: global
			// 1.2, set 1.5 stores 1.5; setting 1.2 or NaN stores null and the getter returns 1.2
			// again.
			if (double.IsNaN(value) || value.Equals(IpcMetaInfos.GetGlobalFactorFunc()))
			{
				IpcMetaInfos.SetEditPrice?.Invoke(IpcMetaInfos.Device, "PriceFactor", null);
			}
			else if(!value.Equals(IpcMetaInfos.GetGlobalFactorFunc()))
			{
				IpcMetaInfos.SetEditPrice?.Invoke(IpcMetaInfos.Device, "PriceFactor", value);
			}
			RaisePropertyChanged("ProductSpecificFactor");
			// The reset command's CanExecute depends on the stored factor, so it is refreshed
			// before CanResetFactor is raised.
			RefreshCommand();
			RaisePropertyChanged(nameof(CanResetFactor));
			// An empty list only raises the price notifications and changes no stored price.
			OnPossibleMlfbsPriceCallback(Enumerable.Empty<CommercialData>());
		}
	}

	public DelegateCommand ResetFactorCommand
	{
		get
		{
			return _resetFactorCommand;
		}
		set
		{
			if (value == _resetFactorCommand)
			{
				return;
			}
			_resetFactorCommand = value;
			RaisePropertyChanged("ResetFactorCommand");
		}
	}

	public ISearchPresenter<string> SearchPresenter
	{
		get
		{
			// Built lazily on first access, which also subscribes OnSearchObjectChanged. It stays
			// null while there are no meta infos.
			return _searchPresenter ?? DefineSearchPresenter();
		}
	}

	public IpcOptionViewModel SelectedIpcOption
	{
		get
		{
			return _selectedIpcOption;
		}
		set
		{
			// In stock-variant-only configuration, picking a single option is ignored and no
			// change notification is raised.
			if (OnlyStockVariantsConfiguration)
			{
				return;
			}
			_selectedIpcOption = value;
			// Only an enabled option changes the Mlfb. A disabled one is stored as selected but
			// leaves the configuration as it is.
			if (_selectedIpcOption != null && _selectedIpcOption.IsEnabled)
			{
				UpdateMlfbByOption(_selectedIpcOption);
			}
			RaisePropertyChanged("SelectedIpcOption");
		}
	}

	public StockVariantViewModel SelectedStockVariantsViewModel
	{
		get
		{
			return _selectedStockVariantsViewModel;
		}
		set
		{
			_selectedStockVariantsViewModel = value;
			if (_selectedStockVariantsViewModel != null)
			{
				// Rebuilds the configuration from the variant's Mlfb and reloads the structure. At
				// its end UpdateBySearchObject may write the field again with the variant that
				// matches the resulting Mlfb.
				UpdateBySearchObject(_selectedStockVariantsViewModel.Mlfb, true);
				// The field is set directly, because going through the SelectedIpcOption setter
				// would run UpdateMlfbByOption again.
				_selectedIpcOption = null;
				RaisePropertyChanged("SelectedIpcOption");
			}
			RaisePropertyChanged("SelectedStockVariantsViewModel");
		}
	}

	public bool ShowPriceFactor
	{
		get
		{
			return IpcMetaInfos.ShowPriceFactor;
		}
	}

	public IEnumerable<StockVariantViewModel> StockVariants { get; private set; }

	public DelegateCommand SupportHelpCommand
	{
		get
		{
			return _supportHelpCommand;
		}
		private set
		{
			if (value == _supportHelpCommand)
			{
				return;
			}
			_supportHelpCommand = value;
			OnPropertyChanged("SupportHelpCommand");
		}
	}

	public DelegateCommand ToggleMlfbDigitCommand
	{
		get
		{
			return _toggleMlfbDigitCommand;
		}
		private set
		{
			if (value == _toggleMlfbDigitCommand)
			{
				return;
			}
			_toggleMlfbDigitCommand = value;
			RaisePropertyChanged("ToggleMlfbDigitCommand");
		}
	}

	public string WarningPriceTextIdFront
	{
		get
		{
			return _warningPriceTextIdFront;
		}
		set
		{
			_warningPriceTextIdFront = value;
			RaisePropertyChanged("WarningPriceTextIdFront");
		}
	}

	public string WarningPriceTextIdTail
	{
		get
		{
			return _warningPriceTextIdTail;
		}
		set
		{
			_warningPriceTextIdTail = value;
			RaisePropertyChanged("WarningPriceTextIdTail");
		}
	}

	#region Methods

	private bool AskForNewIpc(string messageText, string titleText, IBusinessObject newIpcType)
	{
		if (IpcMetaInfos.PopupService != null)
		{
			// With a candidate type the user gets a Yes/No question. Without one there is only an
			// OK error, so the method then always returns false.
			PopupResult<object> result = IpcMetaInfos.PopupService.ShowMessage(titleText, messageText, newIpcType != null ? PopupButtons.YesNo : PopupButtons.OK,
				newIpcType != null ? PopupIcon.Question : PopupIcon.Error);
			return result.ResultState == PopupCloseStates.Yes;
		}
		// The dialog service is used when no popup service is available, with the same button and
		// icon choice.
		var messageBoxResult = IpcMetaInfos.DialogService.ShowMessageBox(messageText, titleText, newIpcType != null ? MessageBoxButton.YesNo : MessageBoxButton.OK,
			newIpcType != null ? MessageBoxImage.Question : MessageBoxImage.Error);
		//Change to YES is high important
		return messageBoxResult == MessageBoxResult.Yes;
	}

	private IpcOptionViewModel CreateFixContentOptionViewModel(Group ipcType, string fixIpcContent)
	{
		// The fixed-content entry is priced with the commercial data of the base Mlfb, and gets a
		// null price when no data is found.
		var commercialData = IpcMetaInfos.CommercialService.GetCommercialData(_ipcService.GetBaseMlfb(IpcMetaInfos.IpcTypeStructure, ipcType));
		var ipcOptionViewModel = new IpcOptionViewModel(IpcMetaInfos, fixIpcContent, commercialData?.Price);
		return ipcOptionViewModel;
	}

	private IEnumerable<IpcOptionViewModel> CreateOptionViewModels(KeyValuePair<IBusinessObject, IEnumerable<IBusinessObject>> optionList)
	{
		// All values of one option list share the Mlfb position of their list.
		var mlfbPosition = _ipcService.GetMlfbPosition(IpcMetaInfos.IpcTypeStructure, optionList.Key);
		var optionViewModels =
			optionList.Value.OfType<OptionListValue>()
				.Select(ipcOption => { return new IpcOptionViewModel(IpcMetaInfos, ipcOption, optionList.Key as OptionList, mlfbPosition); }).ToList();
		// Selected routes a click in an option back to OptionSelected. Dispose detaches it again.
		optionViewModels.ForEach(ovm => ovm.Selected += OptionSelected);

		return optionViewModels;
	}

	private List<IpcOptionViewModel> CreateViewModelsForOptions()
	{
		var result = new List<IpcOptionViewModel>();
		foreach (var optionList in _ipcService.GetIpcOptions(IpcMetaInfos.IpcTypeStructure))
		{
			var optionViewModels = CreateOptionViewModels(optionList);
			result.AddRange(optionViewModels);
		}
		// OrderBy is stable, so the second sort decides the final order by Option.Sorting, and
		// options with equal Sorting keep their ParentSorting order.
		return result.OrderBy(model => model.ParentSorting).OrderBy(model => model.Option.Sorting).ToList();
	}

	private void DefineIpcConfigurator(bool updateIpcConfigurator)
	{
		if (IpcMetaInfos?.IpcTypeStructure == null)
		{
			return;
		}

		// SetBasicIpcProperties sets CurrentMlfb, the stock variants, the type name and the
		// graphic, all from this type object.
		IBusinessObject ipcType = _ipcService.GetIpcType(IpcMetaInfos.IpcTypeStructure);
		SetBasicIpcProperties(ipcType);
		if (updateIpcConfigurator)
		{
			// Applies CurrentMlfb to the structure and reloads it. This can open dialogs or hand
			// off to another type.
			UpdateBySearchObject(CurrentMlfb, true);
		}

		OnlyStockVariantsConfiguration = _ipcService.IsConfigurableOnlyByStockVariants(IpcMetaInfos.IpcTypeStructure);

		if (IsCommercialConnected)
		{
			// The base price is fetched only while connected, so IpcBasePrice keeps its last value
			// otherwise.
			GetBasePriceFromMall(ipcType);
		}
	}

	private void DefineIpcConfiguratorPrintMetaInfos()
	{
		// Built again before every export, so IsUserEditIpcPrice and PrintWithPrices reflect the
		// state at export time.
		IpcConfiguratorPrintMetaInfo = new IpcConfiguratorPrintMetaInfo
		{
			IpcTypeStructure = IpcMetaInfos.IpcTypeStructure,
			PrintWithPrices = IsCommercialConnected,
			PrintWithDiscount = true,
			IsUserEditIpcPrice = IsUserEditIpcPrice
		};
		// Without recorded collapsed ids, ExpandIpcGroupsStatus is left as it is.
		if (!IpcMetaInfos.CollapsedIpcGroupsIds.Any())
		{
			return;
		}

		var collectedGroupIds = IpcMetaInfos.CollapsedIpcGroupsIds.ToList();
		// Groups without a recorded collapsed id start expanded. A group that already has an entry,
		// as when the print metainfo is rebuilt for a second export, keeps its current state.
		foreach (var ipcGroup in IpcOptions.DistinctBy(option => option.ParentOption).Select(viewModel => viewModel.ParentOption).ToList())
		{
			string matchingId = collectedGroupIds.FirstOrDefault(optionId => optionId == ipcGroup.Id);
			ExpandIpcGroupsStatus.TryAdd(ipcGroup, matchingId == null);
		}
	}

	private void DefineIpcOptions()
	{
		// Without a type name and without a device there is nothing to load, and the option list
		// stays empty.
		if (string.IsNullOrEmpty(IpcMetaInfos.IpcType) && null == IpcMetaInfos.Device)
		{
			return;
		}

		// The explicit type name wins over the device's type id.
		string ipcTypeName = !string.IsNullOrEmpty(IpcMetaInfos.IpcType) ? IpcMetaInfos.IpcType : IpcMetaInfos.Device.DeviceTypeId;
		SetIpcTypeStructureInMetaInfos(ipcTypeName);
		List<IpcOptionViewModel> ipcChoices = CreateViewModelsForOptions();

		// First throws InvalidOperationException if no group in the structure carries the type
		// name.
		Group ipcType = IpcMetaInfos.IpcTypeStructure.Nodes.OfType<Group>().First(nd => nd.Name == ipcTypeName);
		string fixIpcContent = _ipcService.GetFixIpcContent(IpcMetaInfos.IpcTypeStructure);
		if (!string.IsNullOrEmpty(fixIpcContent))
		{
			IpcOptionViewModel fixIpContentOptionViewModel = CreateFixContentOptionViewModel(ipcType, fixIpcContent);
			// Inserted at index 0 so the fixed-content entry leads the list, ahead of the sorted
			// options.
			ipcChoices.Insert(0, fixIpContentOptionViewModel);
		}
		SetIpcOptions(ipcChoices);
	}

	private ISearchPresenter<string> DefineSearchPresenter()
	{
		if (IpcMetaInfos == null)
		{
			return null;
		}

		// The field is cleared first, so callers of the getter during construction see no
		// half-built presenter.
		_searchPresenter = null;
		var searchMetaInfo = new SearchMetaInfo(SearchTypes.Search, CharacterCasing.Upper)
		{
			LocalizedWatermarkText = _ipcService.GetLocaleText("Watermark.Search.Mlfb"),
			ToolTipText = _ipcService.GetLocaleText("IpcConfigurator.Search.ToolTip"),
			WatermarkTextId = "Watermark.Search.Mlfb"
		};
		_searchPresenter = SearchPresenterFactory.GetStringSearchPresenter<string>(searchMetaInfo);
		_searchPresenter.SearchObjectChanged += OnSearchObjectChanged;
		return _searchPresenter;
	}

	private void DefineStockVariants(IBusinessObject ipcType)
	{
		// Only optional preconfigured IPCs become stock variants.
		IEnumerable<PreConfiguredIpc> preConfiguredIpc = IpcHelper.GetPreConfiguredIpcs(IpcMetaInfos.IpcTypeStructure as IProductDefinitionGraph).Where(pci => pci.IsOptional);

		// The base Mlfb is added as one more variant, named by the "BaseMlfb" text.
		var baseMlfb = new PreConfiguredIpc(IpcMetaInfos.TextProvider.GetText("BaseMlfb"),
			_ipcService.GetBaseMlfb(IpcMetaInfos.IpcTypeStructure, ipcType), false);
		IEnumerable<PreConfiguredIpc> enumerable = preConfiguredIpc.Append(baseMlfb);
		// The natural comparer sorts names with digits by number, so "Variant 2" comes before
		// "Variant 10".
		StockVariants = enumerable.OrderBy(item => item.Name, new NaturalStringComparer()).Select(item => new StockVariantViewModel(item, IpcMetaInfos.IpcTypeStructure, _ipcService))
			.ToList();
		RaisePropertyChanged("StockVariants");
	}

	private void GetBasePriceFromMall(IBusinessObject ipcType)
	{
		// An edited net price for the type wins. The commercial data of the base Mlfb is used only
		// when there is none.
		var price = _ipcService.GetNettoEditLPrice(ipcType);
		if (price == null)
		{
			CommercialData commercialData = IpcMetaInfos.CommercialService.GetCommercialData(_ipcService.GetBaseMlfb(IpcMetaInfos.IpcTypeStructure, ipcType));
			// If neither source gives a price, IpcBasePrice keeps its previous value.
			if (commercialData != null)
			{
				IpcBasePrice = commercialData.Price;
			}
		}
		else
		{
			IpcBasePrice = price.Value;
		}
	}

	private string MergeSearchMlfbWithBaseMlfb(IXGraph ipcTypeStructure, IBusinessObject ipcType, string mlfb)
	{
		if (ipcTypeStructure == null) return mlfb;
		if (ipcType == null) return mlfb;

		string baseMlfb = IpcMetaInfos.IpcService.GetBaseMlfb(ipcTypeStructure, ipcType);
		// An empty search yields the plain base Mlfb.
		if (string.IsNullOrEmpty(mlfb))
		{
			return baseMlfb;
		}

		string noDashBaseMlfb = baseMlfb.Replace("-", string.Empty);
		string noDashMlfb = mlfb.Replace("-", string.Empty);

		// The search fills the front and the base Mlfb supplies the rest, with dashes ignored.
		// Example: base "ABCD-EFG" and search "XY" give "XY" + "CDEFG". The search without dashes
		// must not be longer than the base without dashes, or Remove throws.
		string resultMlfb = noDashMlfb + noDashBaseMlfb.Remove(0, noDashMlfb.Length);

		return IpcQueries.NormalizeMlfb(resultMlfb);
	}

	private bool OnCopyVisibleContentCommandCanExecute()
	{
		// Copy, PDF and DOCX share this rule: a valid Mlfb, at least one option, and not
		// WithFixPriceChange mode.
		if (!IsCurrentMlfbValid)
		{
			return false;
		}
		return IpcOptions.Any() && ConfiguratorMode != ConfiguratorModes.WithFixPriceChange;
	}

	private void OnCopyVisibleContentCommandExecute()
	{
		if (ConfiguratorMode == ConfiguratorModes.WithFixPriceChange)
		{
			return;
		}
		DataTable intent = ExportIpcHelperBase.GetExportContent(this, IpcOptions, IpcMetaInfos, null, IpcConfiguratorPrintMetaInfo);
		// A null table ends the call without touching the clipboard or showing a message.
		if (intent == null)
		{
			return;
		}
		IpcMetaInfos.Clipboard.SetData(intent, false);
		string clipboardMessageText = _ipcService.GetLocaleText("Ipc.Export.ClipboardText");
		string clipboardMessageTitle = _ipcService.GetLocaleText("Ipc.Export.ClipboardTitle");
		// Sorry I have to check if its a form or a VD.Engineering!
		if (IpcMetaInfos.PopupService != null)
		{
			IpcMetaInfos.PopupService.ShowMessage(clipboardMessageTitle, clipboardMessageText, PopupButtons.OK, PopupIcon.Info);
		}
		else
		{
			IpcMetaInfos.DialogService.ShowMessageBox(clipboardMessageText, clipboardMessageTitle, MessageBoxButton.OK, MessageBoxImage.Information);
		}
	}

	private bool OnCreateDocxCommandCanExecute()
	{
		if (!IsCurrentMlfbValid)
		{
			return false;
		}
		return IpcOptions.Any() && ConfiguratorMode != ConfiguratorModes.WithFixPriceChange;
	}

	private void OnCreateDocxCommandExecute()
	{
		// The print meta info is rebuilt before the Export handler reads it.
		DefineIpcConfiguratorPrintMetaInfos();
		Export?.Invoke(PrintFormats.Docx);
	}

	private bool OnCreatePdfCommandCanExecute()
	{
		if (!IsCurrentMlfbValid)
		{
			return false;
		}
		return IpcOptions.Any() && ConfiguratorMode != ConfiguratorModes.WithFixPriceChange;
	}

	private void OnCreatePdfCommandExecute()
	{
		DefineIpcConfiguratorPrintMetaInfos();
		Export?.Invoke(PrintFormats.Pdf);
	}

	private void OnGoToOrderListCommandExecute()
	{
		OpenOrderList?.Invoke();
	}

	private bool OnNavigateToInvalidOptionCanExecute()
	{
		return !IsCurrentMlfbValid;
	}

	private void OnNavigateToInvalidOptionExecute()
	{
		// Invalid options are the ones currently carrying an invalid-option text, in list order.
		List<IpcOptionViewModel> invalidOptions = IpcOptions.Where(option => !string.IsNullOrEmpty(option.InvalidOptionText)).ToList();
		if (!invalidOptions.Any())
		{
			return;
		}

		var nextIndex = 0;
		if (InvalidNavigateOption != null)
		{
			// Steps through the invalid options and wraps around. With invalid options [A, B, C],
			// current B gives C, and current C gives A. An option no longer in the list gives
			// IndexOf -1, so A is picked.
			int currentIndex = invalidOptions.IndexOf(InvalidNavigateOption);
			if (invalidOptions.Count > currentIndex + 1)
			{
				nextIndex = currentIndex + 1;
			}
		}
		InvalidNavigateOption = invalidOptions[nextIndex];

		// Set through the field so the option is highlighted without running UpdateMlfbByOption.
		_selectedIpcOption = InvalidNavigateOption;
		RaisePropertyChanged("SelectedIpcOption");
	}

	private void OnMallConnectionChanged()
	{
		RaisePropertyChanged("IsCommercialConnected");
		// A connection change can enable or disable prices, so the whole configurator is rebuilt,
		// base price included.
		DefineIpcConfigurator(true);
	}

	private void OnOpenSupportHelp()
	{
		if (IpcMetaInfos?.CommercialService == null)
		{
			return;
		}
		// FirstOrDefault returns null when no group carries the type name, which ends the call.
		string ipcTypeName = !string.IsNullOrEmpty(IpcMetaInfos.IpcType) ? IpcMetaInfos.IpcType : IpcMetaInfos.Device?.DeviceTypeId;
		Group ipField = IpcMetaInfos.IpcTypeStructure.Nodes.OfType<Group>().FirstOrDefault(nd => nd.Name == ipcTypeName);
		if (null == ipField)
		{
			return;
		}
		// Searches for the Mlfb stored in the meta infos together with the current culture.
		IpcMetaInfos.CommercialService.OpenSupportSearchUrl(IpcMetaInfos.CurrentMlfb, CurrentCultureInfo);
	}

	private void OnOptionsChanged(object sender, NotifyCollectionChangedEventArgs e)
	{
		switch (e.Action)
		{
			case NotifyCollectionChangedAction.Add:
				// Options added to the collection get the price-edit handler, so an edited option
				// price raises the price notifications here.
				foreach (IpcOptionViewModel ipcOptionViewModel in e.NewItems!.OfType<IpcOptionViewModel>())
				{
					ipcOptionViewModel.UserChangedPrice += OnUserEditedOptionPrice;
				}
				break;

			case NotifyCollectionChangedAction.Remove:
				foreach (IpcOptionViewModel ipcOptionViewModel in e.OldItems!.OfType<IpcOptionViewModel>())
				{
					ipcOptionViewModel.UserChangedPrice -= OnUserEditedOptionPrice;
				}
				break;

			case NotifyCollectionChangedAction.Replace:
			case NotifyCollectionChangedAction.Move:
			// Replace, Move and Reset leave all handlers as they are.
			case NotifyCollectionChangedAction.Reset:
				break;

			default:
				throw new ArgumentOutOfRangeException();
		}
	}

	/// <summary>
	/// Price results for the whole request arrive here. The first entry whose order number equals
	/// the current one sets the reference price, and each option's delta is taken against it. An
	/// empty list, which callers pass only to raise notifications, changes no price and only raises
	/// the price notifications.
	/// </summary>
	private void OnPossibleMlfbsPriceCallback(IEnumerable<CommercialData> commercialDatas)
	{
		if (IpcOptions == null)
		{
			return;
		}

		var datas = commercialDatas.ToList();
		// Only the price notifications are raised. IsCalculationRunning stays as it is.
		if (!datas.Any())
		{
			RaisePropertyChanged("EditIpcPrice");
			RaisePropertyChanged("OriginalIpcPrice");
			return;
		}
		// If the answer lacks the current Mlfb, nothing is updated and IsCalculationRunning stays
		// true. A later identical request is then skipped by SamePriceRequestRunning.
		CommercialData optionRootNode = datas?.FirstOrDefault(d => d.Mlfb == CurrentMlfb);
		if (optionRootNode == null)
		{
			return;
		}

		_originalIpcPrice = optionRootNode.Price;

		// Grouped by Mlfb, so when an Mlfb appears more than once only its first entry is used.
		List<IGrouping<string, CommercialData>> historyPrices = datas.GroupBy(item => item.Mlfb).ToList();
		foreach (IpcOptionViewModel ipcOption in IpcOptions)
		{
			CommercialData commercialData = historyPrices.FirstOrDefault(d => d.Key == ipcOption.TempModifiedMlfb)?.FirstOrDefault();
			if (commercialData != null)
			{
				// Each option gets its price compared with the reference price of the current
				// Mlfb. Options whose Mlfb is missing from the answer keep their old delta.
				ipcOption.CalculateOptionDeltaPrice(commercialData.Price, _originalIpcPrice);
			}
		}
		// The price mode is read from the first entry of the answer.
		PriceMode = commercialDatas?.FirstOrDefault()?.PriceMode;

		IsCalculationRunning = false;
		RaisePropertyChanged("IsCalculationRunning");
		RaisePropertyChanged("EditIpcPrice");
		RaisePropertyChanged("OriginalIpcPrice");
		RaisePropertyChanged("PriceMode");
	}

	#region Editable IPC Price Commands

	protected override bool OnResetEditIpcPriceCommandCanExecute()
	{
		return true;
	}

	protected override void OnResetEditIpcPriceCommandExecute()
	{
		// A null value stores null for the device total price, which brings the discount price
		// back.
		EditIpcPrice = null;
	}

	#endregion

	private bool OnResetFactorCommandCanExecute()
	{
		// if ProductSpecificFactor value is independent => doesn't have product specific factor => no need to reset to global price factor
		var productIndependentValue = IpcMetaInfos.GetEditPrice?.Invoke(IpcMetaInfos.Device, "PriceFactor");
		// Without a device-specific factor there is nothing to reset.
		if (productIndependentValue == null)
		{
			return false;
		}

		if (IpcMetaInfos.GetGlobalFactorFunc == null)
		{
			return false;
		}

		var globalValue = IpcMetaInfos.GetGlobalFactorFunc();
		// Enabled only when the stored factor differs from the global one, compared with
		// DoubleExtensions.Equal.
		var result = !DoubleExtensions.Equal(productIndependentValue.Value, globalValue);
		return result;
	}

	private void OnResetFactorCommandExecute()
	{
		// NaN makes the setter clear the device factor.
		ProductSpecificFactor = double.NaN;
	}

	private void OnSearchObjectChanged(string searchString)
	{
		// An empty search is ignored and the configuration stays as it is.
		if (string.IsNullOrEmpty(searchString))
		{
			return;
		}
		// The option selection is cleared through the field, so the old option does not push its
		// Mlfb back.
		_selectedIpcOption = null;
		RaisePropertyChanged("SelectedIpcOption");
		UpdateBySearchObject(searchString, true);
	}

	private bool OnSupportHelpCommandCanExecute()
	{
		return IsCurrentMlfbValid;
	}

	private void OnSupportHelpCommandExecute()
	{
		OpenSupportHelp?.Invoke();
	}

	private void OnToggleMlfbDigitExecute()
	{
		ShowMflbDigit = !ShowMflbDigit;
		RaisePropertyChanged(nameof(ShowMflbDigit));
	}

	private void OnUserEditedOptionPrice(object sender, EventArgs e)
	{
		// Raises only the price notifications, so the totals are read again after an option price
		// edit.
		OnPossibleMlfbsPriceCallback(Enumerable.Empty<CommercialData>());
	}

	private void OptionSelected(IpcOptionViewModel ipcOptionViewModel)
	{
		if (ipcOptionViewModel == null)
		{
			return;
		}
		// Disabled options do not change the configuration.
		if (!ipcOptionViewModel.IsEnabled)
		{
			return;
		}

		// The master Mlfb is read back from the structure and applied without reloading the
		// structure.
		string mlfb = _ipcService.GetIpcMasterMlfb(IpcMetaInfos.IpcTypeStructure);
		UpdateBySearchObject(mlfb);
	}

	private void RaiseMlfbChanged(string newMlfb, string oldMlfb)
	{
		// In WithFixPriceChange mode Mlfb changes are not passed on to subscribers.
		if (ConfiguratorMode == ConfiguratorModes.WithFixPriceChange)
		{
			return;
		}
		MlfbChanged?.Invoke(newMlfb, oldMlfb);
	}

	private void RefreshAllIpcOptionPrices()
	{
		if (!IsCommercialConnected)
		{
			return;
		}
		// Every option is marked as calculating, even when the request is skipped below.
		IpcOptions.ForEach(option => option.IsCalculatingRunning = true);

		var nextPossibleMlfbs = IpcOptions.Where(item => !string.IsNullOrEmpty(item.TempModifiedMlfb)).Select(option => option.TempModifiedMlfb).ToList();
		// With no option Mlfbs there is still a request, for the base Mlfb, so a reference price
		// can arrive.
		if (!nextPossibleMlfbs.Any())
		{
			var ipcType = IpcMetaInfos.IpcService.GetIpcType(IpcMetaInfos.IpcTypeStructure);
			var baseMlfb = IpcMetaInfos.IpcService.GetBaseMlfb(IpcMetaInfos.IpcTypeStructure, ipcType);
			nextPossibleMlfbs.Add(baseMlfb);
		}
		// The comparison is order-sensitive: [A, B] against a running [A, B] is skipped, while [B,
		// A] starts a new request.
		if (SamePriceRequestRunning(nextPossibleMlfbs))
		{
			return;
		}
		IsCalculationRunning = true;
		RaisePropertyChanged("IsCalculationRunning");
		// A request still running is cancelled before a new token replaces it, so only the latest
		// request stays uncancelled.
		_priceCancellationToken?.Cancel();
		_priceCancellationToken = new CancellationTokenSource();
		CancellationToken cancellationToken = _priceCancellationToken.Token;
		_lastPriceRequestMlfbs = nextPossibleMlfbs;
		IpcMetaInfos.CommercialService.GetCommercialDataAsync(nextPossibleMlfbs, OnPossibleMlfbsPriceCallback, IpcMetaInfos.IpcTypeStructure, cancellationToken);
		RefreshCommand();
	}

	protected override void RefreshCommand()
	{
		base.RefreshCommand();
		// Null-conditional calls, because UnregistCommands and Dispose set these commands to null.
		GoToOrderListCommand?.RaiseCanExecuteChanged();
		CopyVisibleContentCommand?.RaiseCanExecuteChanged();
		CreatePdfCommand?.RaiseCanExecuteChanged();
		CreateDocxCommand?.RaiseCanExecuteChanged();
		ResetFactorCommand?.RaiseCanExecuteChanged();
	}

	protected sealed override void RegistCommands()
	{
		// Runs from the constructor, before any state is set up.
		base.RegistCommands();

		GoToOrderListCommand = new DelegateCommand(OnGoToOrderListCommandExecute);
		CopyVisibleContentCommand = new DelegateCommand(OnCopyVisibleContentCommandExecute, OnCopyVisibleContentCommandCanExecute);
		CreatePdfCommand = new DelegateCommand(OnCreatePdfCommandExecute, OnCreatePdfCommandCanExecute);
		CreateDocxCommand = new DelegateCommand(OnCreateDocxCommandExecute, OnCreateDocxCommandCanExecute);
		SupportHelpCommand = new DelegateCommand(OnSupportHelpCommandExecute, OnSupportHelpCommandCanExecute);
		NavigateToInvalidOption = new DelegateCommand(OnNavigateToInvalidOptionExecute, OnNavigateToInvalidOptionCanExecute);
		// Toggling the digit display is always allowed.
		ToggleMlfbDigitCommand = new DelegateCommand(OnToggleMlfbDigitExecute, () => true);
		ResetFactorCommand = new DelegateCommand(OnResetFactorCommandExecute, OnResetFactorCommandCanExecute);
	}

	private bool SamePriceRequestRunning(List<string> nextPossibleMlfbs)
	{
		// A request counts as the same only while a calculation is running and the Mlfb list
		// matches in order.
		return IsCalculationRunning && nextPossibleMlfbs.SequenceEqual(_lastPriceRequestMlfbs);
	}

	private void SetBasicIpcProperties(IBusinessObject ipcType)
	{
		// CurrentMlfb comes first, so later steps can use it.
		SetCurrentMlfb(ipcType);
		DefineStockVariants(ipcType);
		IpcTypeName = _ipcService.GetLocaleText(IpcMetaInfos.IpcTypeStructure, ipcType, TextTypes.ShortName);
		SetIpcGraphic();
	}

	private void SetCurrentMlfb(IBusinessObject ipcType)
	{
		// The Mlfb stored in the meta infos wins, and the base Mlfb of the type is used when none
		// is stored.
		CurrentMlfb = IpcMetaInfos.CurrentMlfb ?? _ipcService.GetBaseMlfb(IpcMetaInfos.IpcTypeStructure, ipcType);
	}

	private void SetIpcGraphic()
	{
		// If the structure gives no Graphic, the previous graphic content stays.
		if (_ipcService.GetIpcGraphic(IpcMetaInfos.IpcTypeStructure) is Graphic graphic)
		{
			GraphicContent = graphic.GraphicContent;
		}
	}

	private void SetIpcOptions(IEnumerable<IpcOptionViewModel> optionViewModels)
	{
		// Cleared and refilled in place, so the view keeps its binding to the same collection.
		IpcOptions.Clear();
		IpcOptions.AddRange(optionViewModels);
	}

	private void SetIpcTypeStructureInMetaInfos(string ipcTypeName)
	{
		// The as cast turns a result that is not a product definition graph into null, which then
		// fails the same way as a missing one.
		IpcMetaInfos.IpcTypeStructure = _ipcService.GetIpcTypeStructure(ipcTypeName, IpcMetaInfos.CapdFilePath, true) as IProductDefinitionGraph;

		if (IpcMetaInfos.IpcTypeStructure == null)
		{
			throw new IpcConfiguratorPresenterException("ipc business graph could not found");
		}
	}

	private void ShowRestorationErrorMessage(string currentMlfb)
	{
		int firstInvalidPosition = _ipcService.GetFirstInvalidMlfbIndexForMlfb(IpcMetaInfos.IpcTypeStructure, currentMlfb);
		// A negative index means no invalid position was found, and no message is shown.
		if (firstInvalidPosition < 0)
		{
			return;
		}

		string messageText = _ipcService.GetLocaleText("Ipc.RestoreMlfb.ErrorText");
		// The index is shown 1-based: index 4 appears as 5.
		messageText = String.Format(messageText, firstInvalidPosition + 1);
		string messageTitle = _ipcService.GetLocaleText("Ipc.RestoreMlfb.ErrorTitle");

		// Sorry I have to check if its a form or a VD.Engineering!
		if (IpcMetaInfos.PopupService != null)
		{
			IpcMetaInfos.PopupService.ShowMessage(messageTitle, messageText, PopupButtons.OK, PopupIcon.Info);
		}
		else
		{
			IpcMetaInfos.DialogService.ShowMessageBox(messageText, messageTitle, MessageBoxButton.OK, MessageBoxImage.Information);
		}
	}

	protected override void UnregistCommands()
	{
		base.UnregistCommands();
		GoToOrderListCommand = null;
		CopyVisibleContentCommand = null;
		CreatePdfCommand = null;
		CreateDocxCommand = null;
		SupportHelpCommand = null;
		ResetFactorCommand = null;
	}

	private void UpdateBySearchObject(string mlfb, bool updateIpcStructure = false)
	{
		// The structure is preset from the Mlfb. Its result is the first validity check and is
		// tightened further below.
		IsCurrentMlfbValid = _ipcService.PreSelectIpcOptions(IpcMetaInfos.IpcTypeStructure, mlfb, updateIpcStructure);
		LastChangedMlfbPosition = 0;
		LastChangedMlfbPositionCount = 0;
		// An Mlfb shorter than 18 characters counts as incomplete, even if the structure accepted
		// it.
		bool validLength = mlfb.Length >= 18;
		if (!IsCurrentMlfbValid || !validLength)
		{
			// change ipcTypeStructure if current mlfb is invalid
			if (mlfb != IpcMetaInfos.CurrentMlfb)
			{
				IXGraph ipcTypeStructure = _ipcService.GetIpcFamilyStructure(IpcMetaInfos.CapdFilePath, true);
				// Searches the family for the first type whose structure accepts this Mlfb.
				// ipcType stays null when none does.
				IXGraph ipcType =
					_ipcService.GetIpcTypes(ipcTypeStructure)
						.Select(ipcTypeObject => _ipcService.GetIpcTypeStructure(ipcTypeObject.Name, IpcMetaInfos.CapdFilePath, true))
						.FirstOrDefault(ipcStructure => _ipcService.PreSelectIpcOptions(ipcStructure, mlfb, false));
				IBusinessObject ipcTypeBusiness = _ipcService.GetIpcType(ipcType);
				// True when a matching type was found. It picks the type name, rather than the raw
				// Mlfb, for the message.
				bool unknownIpcType = ipcTypeBusiness != null;
				string unknownMlfbMessageText = _ipcService.GetLocaleText(ipcTypeBusiness != null
																			  ? "IpcConfigurator.DifferentIpcType.Message"
																			  : "IpcConfigurator.UnknownMlfb.Message");
				unknownMlfbMessageText = string.Format(unknownMlfbMessageText, unknownIpcType ? ipcTypeBusiness.Name : mlfb);
				string unknownMlfbMessageTitle = _ipcService.GetLocaleText("IpcConfigurator.UnknownMlfb.Title");
				// A match on the current type skips the dialog. Otherwise the user must answer
				// Yes, and a DevicesSelectedState must exist. The dialog is only shown when the
				// first part is false.
				if ((ipcTypeBusiness != null && IpcMetaInfos.IpcType == ipcTypeBusiness.Name) ||
					(AskForNewIpc(unknownMlfbMessageText, unknownMlfbMessageTitle, ipcTypeBusiness) &&
					 IpcMetaInfos.StateMachineClient?.GetState<DevicesSelectedState>() != null))
				{
					// A found type is handed off together with the full or merged Mlfb. This view
					// model is not updated and the caller takes over.
					if (ipcTypeBusiness != null && CreateIpcActionFire != null)
					{
						string ipcTypeBusinessName = ipcTypeBusiness.Name;
						string mergedMlfb = validLength ? mlfb : MergeSearchMlfbWithBaseMlfb(ipcType, ipcTypeBusiness, mlfb);
						if (mergedMlfb != null)
						{
							CreateIpcActionFire(ipcTypeBusinessName, mergedMlfb);
						}
						return;
					}
					// No handler or no matching type: an incomplete Mlfb is reported, and the
					// configuration stays unchanged.
					if (!validLength)
					{
						string incompleteMlfbMessageText = _ipcService.GetLocaleText("IpcConfigurator.IncompleteMlfb.Message");
						string incompleteMlfbMessageTitle = _ipcService.GetLocaleText("IpcConfigurator.IncompleteMlfb.Title");
						incompleteMlfbMessageText = string.Format(incompleteMlfbMessageText, mlfb);
						// Sorry I have to check if its a form or a VD.Engineering!
						if (IpcMetaInfos.PopupService != null)
						{
							IpcMetaInfos.PopupService.ShowMessage(incompleteMlfbMessageTitle, incompleteMlfbMessageText, PopupButtons.OK, PopupIcon.Info);
						}
						else
						{
							IpcMetaInfos.DialogService.ShowMessageBox(incompleteMlfbMessageText, incompleteMlfbMessageTitle, MessageBoxButton.OK, MessageBoxImage.Information);
						}
						return;
					}
					// Otherwise the previous Mlfb is applied again. The structure is reloaded in
					// this second call.
					UpdateBySearchObject(CurrentMlfb, true);
					return;
				}
				// The user declined: the previous Mlfb is restored if the search differs from it.
				if (mlfb != CurrentMlfb)
				{
					UpdateBySearchObject(CurrentMlfb, true);
					return;
				}
			}
		}
		IDictionary<IBusinessObject, IEnumerable<IBusinessObject>> invalidOptions = _ipcService.IsValid(IpcMetaInfos.IpcTypeStructure);
		if (IsCurrentMlfbValid)
		{
			// A preset that looked valid turns invalid as soon as the structure reports any
			// invalid option.
			IsCurrentMlfbValid = !invalidOptions.Any();
		}
		if (!IsCurrentMlfbValid)
		{
			// CurrentMlfb still holds the previous value here, because it is assigned below.
			ShowRestorationErrorMessage(CurrentMlfb);
		}
		IpcMetaInfos.CurrentMlfb = mlfb;
		// The setter raises MlfbChanged even when the value is unchanged.
		CurrentMlfb = mlfb;
		RefreshCommand();
		// Options first take their new selection and invalid state from the map, and then update
		// their headers.
		IpcOptions.ForEach(item => item.RefreshSelection(invalidOptions));
		IpcOptions.ForEach(item => item.RefreshHeader());
		if (IsCommercialConnected)
		{
			// The Mlfbs of the options have just changed, so the prices are requested again.
			RefreshAllIpcOptionPrices();
		}
		if (StockVariants == null)
		{
			return;
		}
		// Set through the field so the stock-variant setter does not start another update. It
		// becomes null when no variant matches.
		_selectedStockVariantsViewModel = StockVariants.FirstOrDefault(item => item.Mlfb == CurrentMlfb);
		RaisePropertyChanged("SelectedStockVariantsViewModel");
	}

	private void UpdateMlfbByOption(IpcOptionViewModel selectedIpcOption)
	{
		if (selectedIpcOption == null)
		{
			return;
		}
		// Once the user picks an option, groups are no longer expanded automatically.
		AutoExpandGroups = false;
		string mlfb = _ipcService.UpdateIpcMlfbByOption(IpcMetaInfos.IpcTypeStructure, selectedIpcOption.Option, selectedIpcOption.ParentOption);
		// The position is read from the option's parent list before the update.
		int position = _ipcService.GetMlfbPosition(IpcMetaInfos.IpcTypeStructure, selectedIpcOption.ParentOption);
		UpdateBySearchObject(mlfb);
		// Set after UpdateBySearchObject, which resets both values to 0. Example: position 3
		// becomes 4, and position 9 becomes 11.
		LastChangedMlfbPosition = position + (position < 7 ? 1 : 2);
		// The count is the number of Mlfb characters that this option sets.
		LastChangedMlfbPositionCount = IpcHelper.GetMlfbCharactersSetByConfigurableIpcOption(IpcMetaInfos.IpcTypeStructure as IProductDefinitionGraph, selectedIpcOption.Option).Count();
	}

	#endregion

	#region IIpcConfiguratorPresenter Members

	public string CurrentMlfb
	{
		get
		{
			return _currentMlfb;
		}
		private set
		{
			string oldMlfb = _currentMlfb;
			_currentMlfb = value;
			// MlfbChanged gets the old value, which is read before the field is overwritten.
			RaiseMlfbChanged(_currentMlfb, oldMlfb);
			RaisePropertyChanged("CurrentMlfb");
		}
	}

	public string DeviceId
	{
		get
		{
			if (IpcMetaInfos?.Device == null)
			{
				// Callers get an empty string instead of null when there is no device.
				return string.Empty;
			}
			return IpcMetaInfos.Device.Id;
		}
	}

	public IpcConfiguratorPrintMetaInfo IpcConfiguratorPrintMetaInfo { get; set; }

	public event Action<string, string> CreateIpcActionFire;

	public event Action<PrintFormats> Export;

	public event Action<string, string> MlfbChanged;

	public event Action OpenOrderList;

	public event Action OpenSupportHelp;

	#endregion

	#region IDisposable Members

	public override void Dispose()
	{
		// Reading SearchPresenter builds a presenter if none exists yet, and that presenter is
		// then detached and disposed here too.
		if (SearchPresenter != null)
		{
			SearchPresenter.SearchObjectChanged -= OnSearchObjectChanged;
			SearchPresenter.Dispose();
		}
		_searchPresenter = null;
		if (IpcOptions != null)
		{
			// Each option is detached from both handlers before it is disposed.
			IpcOptions.ForEach(item => item.Selected -= OptionSelected);
			IpcOptions.ForEach(item => item.UserChangedPrice -= OnUserEditedOptionPrice);
			IpcOptions.ForEach(item => item.Dispose());
			IpcOptions.CollectionChanged -= OnOptionsChanged;
		}
		GoToOrderListCommand = null;
		CopyVisibleContentCommand = null;
		CreatePdfCommand = null;
		CreateDocxCommand = null;
		SupportHelpCommand = null;
		NavigateToInvalidOption = null;
		ToggleMlfbDigitCommand = null;
		ResetFactorCommand = null;
		_ipcOptions = null;
		MlfbChanged = null;
		_currentMlfb = null;
		StockVariants = null;
		_selectedStockVariantsViewModel = null;
		_currentMlfb = null;
		_graphicContent = null;
		_autoExpandGroups = true;
		_expandIpcGroupsStatus = null;
		_invalidNavigateOption = null;
		// Removes the subscription the constructor made on the commercial service.
		IpcMetaInfos.CommercialService.MallConnectionChanged -= OnMallConnectionChanged;
		base.Dispose();
	}

	public DataTable GetExportDatas()
	{
		if (ConfiguratorMode == ConfiguratorModes.WithFixPriceChange)
		{
			// No export data in WithFixPriceChange mode, which matches the disabled export
			// commands.
			return null;
		}
		return ExportIpcHelperBase.GetExportContent(this, IpcOptions, IpcMetaInfos, null, IpcConfiguratorPrintMetaInfo);
	}

	public IpcPrintObject GetPrintingObject()
	{
		return ExportIpcHelperBase.GetPrintObject(this, IpcOptions, IpcMetaInfos, IpcConfiguratorPrintMetaInfo);
	}

	public override void Refresh()
	{
		// Applies the current Mlfb again without reloading the structure, then raises the values
		// that depend on culture, mode and factor.
		UpdateBySearchObject(CurrentMlfb);
		RaisePropertyChanged("Currency");
		RaisePropertyChanged("CurrentCultureInfo");
		RaisePropertyChanged("ShowPriceFactor");
		RaisePropertyChanged("ProductSpecificFactor");
		RaisePropertyChanged("PriceMode");
	}

	public void SetCurrentMlfb(string mlfb)
	{
		// The setter raises MlfbChanged before Refresh applies the new Mlfb to the structure.
		CurrentMlfb = mlfb;
		Refresh();
	}

	#endregion
}
