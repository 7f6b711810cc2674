using System;
using System.Collections.Generic;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;
using Cyravex.XGraph;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ValueObjects
{
	/// <summary>
	/// Class for transiting meta information to the presenter logic
	/// </summary>
	internal class IpcConfiguratorMetaInfos
	{
		#region Private Members

		/// <summary>
		/// Used whenever no currency, or an empty one, is given.
		/// </summary>
		private const string DefaultCurrency = "EUR";
		private string _currency;
		private IEnumerable<string> _collapsedIpcGroupsIds = new List<string>();

		#endregion

		#region Public Properties

		/// <summary>
		/// Function with signature: double GetEditPrice(Device device, string mlfb).
		/// </summary>
		public Func<Device, string, double?> GetEditPrice { get; set; }

		/// <summary>
		/// Action with signature: void SetEditPrice(Device device, string mlfb, double? price).
		/// </summary>
		public Action<Device, string, double?> SetEditPrice { get; set; }

		/// <summary>
		/// Never null: assigning null stores an empty list, so callers can enumerate without a
		/// check.
		/// </summary>
		public IEnumerable<string> CollapsedIpcGroupsIds
		{
			get => _collapsedIpcGroupsIds;
			set => _collapsedIpcGroupsIds = value ?? new List<string>();
		}

		public ICommercialService CommercialService { get; set; }

		/// <summary>
		/// Set only through the constructor.
		/// </summary>
		public Cyravex.Windows.Clipboard.IClipboard Clipboard { get; }

		public ConfiguratorModes ConfiguratorMode { get; private set; }

		public string CapdFilePath { get; set; }

		/// <summary>
		/// For dynamic price calculation: the ipcs are not under valuation any more so every change
		/// is no reload of any configuration but just a price change of some options or may of the whole config or dev.
		/// </summary>
		public string CurrentMlfb { get; set; }

		/// <summary>
		/// Falls back to "EUR" both when nothing was set and when null or an empty string is
		/// assigned.
		/// </summary>
		public string Currency
		{
			get => _currency ?? DefaultCurrency;
			set => _currency = string.IsNullOrEmpty(value) ? DefaultCurrency : value;
		}

		public bool ShowAbsoluteOptionPrice { get; private set; }

		public bool ShowPriceFactor { get; private set; }

		/// <summary>
		/// Currently selected device of filter or deviceview.
		/// </summary>
		public Device Device { get; set; }

		public IDialogService DialogService { get; set; }

		/// <summary>
		/// provides the current GlobalFactor from the ipcservice.
		/// </summary>
		public Func<double> GetGlobalFactorFunc { get; set; }

		public IIpcService IpcService { get; private set; }

		public IProductDefinitionGraphService ProdDefGraphService { get; private set; }

		public string IpcType { get; set; }

		public IXGraph IpcTypeStructure { get; set; }

		public ILocaleAppComponent LocaleAppComponent { get; private set; }

		public IMessenger Messenger { get; set; }

		public IPopupService PopupService { get; set; }

		public IProductService ProductService { get; private set; }

		public ISolutionGraph SolutionGraph { get; set; }

		public IStateMachineClientBusiness StateMachineClient { get; set; }

		public ITextProvider<string> TextProvider { get; private set; }

		#endregion

		#region Constructor

		/// <summary>
		/// Mode, services and the two price display flags are fixed here; only the settable members
		/// may be changed later by the presenter.
		/// </summary>
		public IpcConfiguratorMetaInfos(ConfiguratorModes configuratorMode,
			string ipcType,
			IProductService productService,
			ILocaleAppComponent localeAppComponent,
			IIpcService ipcService,
			IProductDefinitionGraphService graphService,
			IDialogService dialogService,
			IStateMachineClientBusiness stateMachineClient,
			ITextProvider<string> textProvider,
			bool showAbsoluteOptionPrice,
			bool showPriceFactor,
			Func<double> getGlobalFactorFunc,
			Cyravex.Windows.Clipboard.IClipboard clipboard)
		{
			ConfiguratorMode = configuratorMode;
			IpcType = ipcType;
			ProductService = productService;
			LocaleAppComponent = localeAppComponent;
			IpcService = ipcService;
			ProdDefGraphService = graphService;
			DialogService = dialogService;
			StateMachineClient = stateMachineClient;
			TextProvider = textProvider;
			ShowAbsoluteOptionPrice = showAbsoluteOptionPrice;
			ShowPriceFactor = showPriceFactor;
			GetGlobalFactorFunc = getGlobalFactorFunc;
			Clipboard = clipboard;
		}

		#endregion
	}
}
