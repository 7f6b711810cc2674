/*
 * View model for the modal popup that shows one advanced search result and offers actions on it:
 * creating a device with or without the article, adding the article to the selected device or the
 * order list, opening the catalog, and opening support, additional info or download links. The
 * constructor stores the core, culture and target device. DefineProperties then preselects a
 * device type and, for articles, requests price data that arrives later in OnCommercialCallback.
 * Command enablement follows HasSelectedDeviceType and PopupData flags. The create, add and
 * catalog actions close the popup with Confirm, while the link actions leave it open.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Product.ProductSearch.ValueObjects;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Product.ProductSearch.ValueObjects;
using Cyravex.TstCloud.Business.Web.Models.Search;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.SelectionTool.Product.ProductSearch.ViewModels.Popup
{
  class InfoPopupViewModel : BasePopupViewModel
  {
    #region Fields

    /// <summary>
    /// Text keys used as button labels. The SelectedDeviceType setter picks the first when the
    /// chosen type creates its device together with the article, and the second otherwise.
    /// </summary>
    const string CreateDeviceAndArticleText = "AdvancedSearch.CreateDeviceAndArticle";
    const string CreateDeviceText = "AdvancedSearch.CreateDevice";

    readonly ProductSearchCore _core;
    readonly CultureInfo _currentCulture;
    readonly Device _targetDevice;
    string _catalogItemId;
    bool _hasSelectedDeviceType;
    /// <summary>
    /// Key is the device type name passed to the create command. The inner bool tells whether the
    /// article's Id is passed along and which button text is shown.
    /// </summary>
    KeyValuePair<string, KeyValuePair<string, bool>> _selectedDeviceType;
    string _singlePrice;
    string _createDeviceButtonText;
    bool _showPrice;
    PriceMode _priceMode;

    #endregion

    #region Constructors

    public InfoPopupViewModel(ProductSearchCore core, AdvancedSearchResultPopupData popupData, Device targetDevice, IGraphicPresenterArea imagePresenter)
    {
      _core = core;
      _currentCulture = _core.LocaleAppComponent.CurrentCulture;
      _targetDevice = targetDevice;
      PopupData = popupData;
      ImagePresenter = imagePresenter;
      // DefineProperties assigns SelectedDeviceType, whose setter calls
      // CreateDevice.RaiseCanExecuteChanged, so CreateDevice must already be assigned by
      // RegistCommands before this line runs.
      DefineProperties();
    }

    #endregion

    #region Properties

    public DelegateCommand AddToOrderListCommand { get; set; }
    public DelegateCommand CreateDevice { get; set; }

    public string CreateDeviceButtonText
    {
      get => _createDeviceButtonText;
      set
      {
        _createDeviceButtonText = value;
        RaisePropertyChanged(nameof(CreateDeviceButtonText));
      }
    }

    public DelegateCommand CreateInExistingDevice { get; set; }
    /// <summary>
    /// The target device name is wrapped in single quotes; with no target device the quoted part is
    /// just ''.
    /// </summary>
    public string CreateInSelectedDeviceButtonText => AdvancedSearchHelper.GenerateCreateInSelectedDeviceBtnText(_core.TextProvider, "'" + _targetDevice?.Name + "'");
    public string Description => PopupData?.Description;
    public DelegateCommand DownloadTstCommand { get; set; }
    public DelegateCommand GotoAdditionalInfoCommand { get; set; }
    public DelegateCommand GoToCatalogCommand { get; set; }
    public DelegateCommand GotoSios { get; set; }

    public bool HasSelectedDeviceType
    {
      get => _hasSelectedDeviceType;
      set
      {
        _hasSelectedDeviceType = value;
        CreateDevice.RaiseCanExecuteChanged();
        RaisePropertyChanged(nameof(HasSelectedDeviceType));
      }
    }

    public IGraphicPresenterArea ImagePresenter { get; }
    public string Mlfb => PopupData.Id;
    public AdvancedSearchResultPopupData PopupData { get; }

    public string SiosButtonText
    {
      get
      {
        // Returns a text key, not display text; articles in the ForeignProduct group get the
        // third-party variant.
        if(!_core.ProductService.IsMemberOfArticleGroup(PopupData.Id, "ForeignProduct"))
        {
          return "Button.SIOS";
        }

        return "Button.SIOS.ThirdParty";
      }
    }

    public KeyValuePair<string, KeyValuePair<string, bool>> SelectedDeviceType
    {
      get => _selectedDeviceType;
      set
      {
        _selectedDeviceType = value;
        // A default pair has a null Key, so a FirstOrDefault that finds no match clears the
        // selection and disables CreateDevice. The create-with-article label needs both a
        // selection and a true flag.
        HasSelectedDeviceType = !string.IsNullOrEmpty(value.Key);
        CreateDeviceButtonText = HasSelectedDeviceType && _selectedDeviceType.Value.Value
                                   ? CreateDeviceAndArticleText
                                   : CreateDeviceText;
          
        CreateDevice.RaiseCanExecuteChanged();
        RaisePropertyChanged(nameof(SelectedDeviceType));
      }
    }

    /// <summary>
    /// Hides the description when it is the same string as the Id.
    /// </summary>
    public bool ShowDescription => Description != PopupData.Id;
    public bool ShowMlfb => PopupData.IsArticle;

    public string SinglePrice
    {
      get => _singlePrice;
      set
      {
        _singlePrice = value;
        RaisePropertyChanged(nameof(SinglePrice));
      }
    }

    public PriceMode PriceMode
    {
      get => _priceMode;
      set
      {
        _priceMode = value;
        RaisePropertyChanged(nameof(PriceMode));
      }
    }

    public bool ShowPrice
    {
      get => _showPrice;
      set
      {
        _showPrice = value;
        RaisePropertyChanged(nameof(ShowPrice));
      }
    }

    public string Text => PopupData?.Name;

    #endregion

    #region Functions

    void DefineProperties()
    {
      // For an article, preselects the first device type whose flag is true, meaning one created
      // together with the article. Price data is requested without waiting and arrives through
      // OnCommercialCallback.
      if(PopupData.IsArticle)
      {
        SelectedDeviceType = PopupData.DeviceTypes.FirstOrDefault(x => x.Value.Value);
        _core.CommercialService.GetCommercialDataAsync(PopupData.Id, OnCommercialCallback);
      }

      // Runs after the article branch, so when both apply this entry replaces the article's
      // preselection. Its flag is false, so the device is created without an article.
      if(AdvancedSearchHelper.IdentifiableIsDeviceType(PopupData.Type))
      {
        // Since this device type is provided by the Business Cloud, we assume that it is configured for this project.
        SelectedDeviceType = new KeyValuePair<string, KeyValuePair<string, bool>>(PopupData.Id, new KeyValuePair<string, bool>(PopupData.Id, false));
      }
    }

    void OnAddToOrderListCommandExecute()
    {
      var command = new CreateArticleToArticleContainerCommand
      {
        Mlfb = PopupData.Id,
        ContainerType = "SingleArticles"
      };
      command.Execute(null);

      ClosePopup(PopupCloseStates.Confirm);

      // Navigation to the order list happens only after the article was added and the popup
      // closed. The services it needs are resolved from the ServiceLocator on each call.
      GoToAppModuleHelper.GoToOrderList(_core.SolutionGraph,
                                        ServiceLocator.Current.GetInstance<IProductApplicationService>(),
                                        ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>(),
                                        ServiceLocator.Current.GetInstance<IStateMachineClientApplication>(),
                                        this);
    }

    void OnCommercialCallback(CommercialData commercialData)
    {
      // A null result throws ArgumentNullException instead of leaving the price blank.
      System.ArgumentNullException.ThrowIfNull(commercialData, nameof(commercialData));

      PriceMode = commercialData.PriceMode;
      // When the price may not be shown, the localized price-on-request text is used instead of a
      // formatted amount.
      SinglePrice = commercialData.ShowPrice ? CurrencyHelper.GetDisplayedPrize(commercialData.Currency, commercialData.Price, false, false, false)
                                             : _core.LocaleTextService.GetText("Order.MasterView.PrizeOnRequest", _core.LocaleAppComponent.CurrentCulture);

      // ShowPrice is only switched on here, so the price area stays hidden until commercial data
      // has arrived.
      ShowPrice = true;
    }

    void OnCreateIdExecute()
    {
      // The article Id is passed only when the selected device type's flag is true; otherwise null
      // creates the device without an article.
      CreateDeviceCommandHelper.ExecuteCreateDeviceCommand(_core.ProductService,
                                                           _core.CurrentProject,
                                                           SelectedDeviceType.Key,
                                                           SelectedDeviceType.Value.Value
                                                             ? PopupData.Id
                                                             : null);
      ClosePopup(PopupCloseStates.Confirm);
    }

    void OnCreateInExistingDevice()
    {
      // Adds the article to the device that was selected when the popup opened. The command is
      // enabled only when PopupData.CanCreateArticleInSelectedDevice is true.
      var cmd = new AddArticleToDeviceCommand(_targetDevice, PopupData.Id);
      cmd.Execute(null);
      ClosePopup(PopupCloseStates.Confirm);
    }

    void OnDownloadTstCommandExecute()
    {
      var command = new OpenUrlCommand();
      command.Execute(PopupData.DownLoadTstUrl);
    }

    void OnGotoAdditionalInfoCommandExecute()
    {
      _core.CommercialService.OpenAdditionalInfoUrl(PopupData.AdditionalCatalogInfoUrl, _currentCulture);
    }

    /// <summary>
    /// Besides answering whether the catalog can be opened, this stores the catalog id that the
    /// execute method reads, so Execute depends on this having been evaluated first. When no
    /// device-family id is found, the id stays empty and the command is disabled.
    /// </summary>
    bool OnGoToCatalogCommandCanExecute()
    {
      //The type of the identifiable is only given to identify if the stored Id is a device-family Id. In this case the id can be used directly. Otherwise the device-type has to be used to identify the device-family Id.
      _catalogItemId = PopupData.Type == "DeviceFamily"
                         ? PopupData.Id
                         : _core.ProductService.GetIdByPropertyKeyPropertyValue("DeviceType", PopupData.Id).FirstOrDefault();
      return !string.IsNullOrEmpty(_catalogItemId);
    }

    void OnGoToCatalogCommandExecute()
    {
      // Falls back to the solution itself when no project is current.
      var proj = _core.CurrentProject ?? _core.SolutionGraph.GetSolution();
      var command = new ShowNewDeviceCommand
      {
        PreSelection = _catalogItemId,
        Project = proj
      };
      command.Execute(null);
      ClosePopup(PopupCloseStates.Confirm);
    }

    void OnGotoSiosExecute()
    {
      _core.CommercialService.OpenSupportUrl(PopupData.Id, _currentCulture);
    }

    protected override void RegistCommands()
    {
      base.RegistCommands();

      GotoSios = new DelegateCommand(OnGotoSiosExecute, () => true);
      CreateDevice = new DelegateCommand(OnCreateIdExecute, () => HasSelectedDeviceType);
      CreateInExistingDevice = new DelegateCommand(OnCreateInExistingDevice, () => PopupData.CanCreateArticleInSelectedDevice);
      AddToOrderListCommand = new DelegateCommand(OnAddToOrderListCommandExecute, () => PopupData.IsArticle);
      GoToCatalogCommand = new DelegateCommand(OnGoToCatalogCommandExecute, OnGoToCatalogCommandCanExecute);
      GotoAdditionalInfoCommand = new DelegateCommand(OnGotoAdditionalInfoCommandExecute, () => true);
      DownloadTstCommand = new DelegateCommand(OnDownloadTstCommandExecute, () => true);
    }

    #endregion
  }
}
