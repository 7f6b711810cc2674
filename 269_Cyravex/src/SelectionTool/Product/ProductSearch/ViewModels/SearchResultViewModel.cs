/*
 * Presents one advanced search result in the result list: its Id, type, name, image, a short
 * device type summary and a mall price. The constructor copies the item's data, fetches commercial
 * data right away and subscribes to three events (search finished, mall connection changed,
 * culture changed) that refresh the price. Reset removes these subscriptions, and Refresh removes
 * and re-adds them around the base refresh. OpenInfoPopupCommand builds popup data from the
 * currently selected device and shows an InfoPopupViewModel modally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.SelectionTool.Globalization;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.ProductSearch.ValueObjects;
using Cyravex.SelectionTool.Product.ProductSearch.ViewModels.Popup;
using Cyravex.SelectionTool.Product.ProductSearch.Views.Popup;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Product.ProductSearch.ValueObjects;
using Cyravex.TstCloud.Business.ProjectionEntities;
using Cyravex.TstCloud.Business.Web.Models.Search;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using PriceMode = Cyravex.Business.SelectionTool.Model.PriceMode;

namespace Cyravex.SelectionTool.Product.ProductSearch.ViewModels
{
  [DebuggerDisplay("Id={Id}, Text={Text}, Type={Type}")]
  class SearchResultViewModel : ViewModelBase
  {
    #region Fields

    readonly ProductSearchCore _core;
    readonly IPopupService _popupService;
    readonly MainViewModel _parent;
    string _graphicUrl;
    bool _hasPrice;
    string _mallPrice;
    PriceMode? _priceMode;

    #endregion

    #region Constructors

    public SearchResultViewModel(ProductSearchCore core, IPopupService popupService, MainViewModel parent, AdvancedSearchResultItem advancedSearchResultItem, string applicationUrl)
    {
      _core = core;
      _popupService = popupService;
      _parent = parent;
      Id = advancedSearchResultItem.Id;
      Type = advancedSearchResultItem.Type;
      // The image URL is the application URL followed directly by the item's ImageUrl, with no
      // separator added.
      GraphicUrl = applicationUrl + advancedSearchResultItem.ImageUrl;
      ApplicationUrl = applicationUrl;
      DeviceTypesNames = advancedSearchResultItem.DeviceTypeNamesList;
      DeviceTypes = advancedSearchResultItem.DeviceTypes;
      Text = advancedSearchResultItem.Name;
      CreateCommands();
      GetMallData();
      // These subscriptions keep this instance reachable from the parent and the services until
      // Reset removes them.
      _parent.SearchFinished += OnMallConnectionOrPricesChanged;
      _core.CommercialService.MallConnectionChanged += OnMallConnectionOrPricesChanged;
      _core.LocaleAppComponent.CultureChanged += OnCultureChanged;
    }

    #endregion

    #region EventHandlers

    void OnCultureChanged(object sender, CultureEventArgs cultureEventArgs)
    {
      SetPrice();
    }

    /// <summary>
    /// Reloads only while signed in to the mall; when signed out, the current price stays as it is.
    /// </summary>
    void OnMallConnectionOrPricesChanged()
    {
      if (_core.CommercialService.IsSignedInToMall())
      {
        GetMallData();
      }
    }

    #endregion

    #region Properties

    public string ApplicationUrl { get; set; }

    /// <summary>
    /// Builds a new presenter on every read, so ArticleHasImage, which reads it twice, creates two.
    /// </summary>
    public IGraphicPresenterArea ArticleGraphicPresenter
    {
      get
      {
        var graphicMetaInfos = new GraphicMetaInfos(_core.ProductService, ImageTypes.Catalog);
        return GraphicPresenterFactory.GetGraphicPresenter(Id, graphicMetaInfos);
      }
    }

    public bool ArticleHasImage => ArticleGraphicPresenter != null && !ArticleGraphicPresenter.IsEmptyGraphic;

    public List<string> DeviceTypesNames { get; set; }
    public List<string> DeviceTypes { get; set; }

    /// <summary>
    /// Summarises at most three names. One name uses WithoutAnd; two use WithAnd with both names.
    /// Three or more use WithAnd with the first two joined by a comma and the third, so A, B, C, D
    /// gives "A, B" and "C", and D is not shown.
    /// </summary>
    public string DeviceTypesString
    {
      get
      {
        if(DeviceTypesNames == null || DeviceTypesNames.Count == 0) return string.Empty;

        var size = DeviceTypesNames.Count;

        if(size == 1)
        {
          return string.Format(_core.TextProvider.GetText("AdvancedSearch.DeviceTypes.WithoutAnd"), DeviceTypesNames.First());
        }

        if(size == 2)
        {
          return string.Format(_core.TextProvider.GetText("AdvancedSearch.DeviceTypes.WithAnd"), DeviceTypesNames.Take(1).First(), DeviceTypesNames.Skip(1).Take(1).First());
        }

        return string.Format(_core.TextProvider.GetText("AdvancedSearch.DeviceTypes.WithAnd"), string.Join(", ", DeviceTypesNames.Take(2)), DeviceTypesNames.Skip(2).Take(1).First());
      }
    }

    public string GraphicUrl
    {
      get => _graphicUrl;
      set
      {
        _graphicUrl = value;
        RaisePropertyChanged(nameof(GraphicUrl));
      }
    }

    void GetMallData()
    {
      // A null result means no data yet, and SetPrice then shows the loading text or nothing.
      MallData = _core.CommercialService.GetCommercialData(Id);
      SetPrice();
    }

    /// <summary>
    /// Three outcomes. When a price was found, it shows a formatted price or the price-on-request
    /// text; when data exists without a price, the price-not-found text. When no data exists, the
    /// price and mode are cleared before SetPriceLoadingString decides what to show. It runs again
    /// on culture change so the texts follow the new culture.
    /// </summary>
    void SetPrice()
    {
      if(MallData != null)
      {
        if(MallData.PriceFound)
        {
          MallPrice = MallData.ShowPrice ? CurrencyHelper.GetDisplayedPrize(MallData.Currency, MallData.Price, false, false, false)
                                         : _core.LocaleTextService.GetText("Order.MasterView.PrizeOnRequest", _core.LocaleAppComponent.CurrentCulture);
        }
        else
        {
          MallPrice = _core.LocaleTextService.GetText("Order.MasterView.PriceNotFound", _core.LocaleAppComponent.CurrentCulture);
        }

        PriceMode = MallData.PriceMode;
      }
      else
      {
        MallPrice = string.Empty;
        PriceMode = default(PriceMode?);
        SetPriceLoadingString();
      }
    }

    void SetPriceLoadingString()
    {
      // Only articles get the loading key while signed in, or an empty text when signed out; for
      // other types MallPrice keeps the empty string set by SetPrice.
      if(IsArticle && _core.CommercialService.IsSignedInToMall())
      {
        MallPrice = "AdvancedSearch.Price.Loading";
      }

      if(IsArticle && !_core.CommercialService.IsSignedInToMall())
      {
        MallPrice = string.Empty;
      }
    }

    /// <summary>
    /// Null stands for no commercial data yet; SetPrice checks it before reading any price field.
    /// </summary>
    CommercialData MallData { get; set; }

    public string MallPrice
    {
      get => _mallPrice;
      set
      {
        _mallPrice = value;
        // HasPrice only ever turns true here; setting MallPrice to empty leaves it as it was.
        if(!string.IsNullOrEmpty(value))
        {
          HasPrice = true;
        }

        RaisePropertyChanged(nameof(MallPrice));
      }
    }

    public PriceMode? PriceMode
    {
      get => _priceMode;
      set
      {
        _priceMode = value;
        RaisePropertyChanged(nameof(PriceMode));
      }
    }

    public bool HasPrice
    {
      get => _hasPrice;
      set
      {
        _hasPrice = value;
        RaisePropertyChanged(nameof(HasPrice));
      }
    }

    public string Id { get; }
    public DelegateCommand OpenInfoPopupCommand { get; set; }
    public string Text { get; set; }
    public string Type { get; set; }
    public bool IsArticle => AdvancedSearchHelper.IdentifiableIsArticle(Type);

    #endregion

    #region Functions

    void CreateCommands()
    {
      OpenInfoPopupCommand = new DelegateCommand(OnOpenInfoPopupCommandExecute, () => true);
    }

    void OnOpenInfoPopupCommandExecute()
    {
      // The device selected when the popup opens becomes both the popup's target device and part
      // of its data; the service locator is queried on each execution.
      var currentDevice = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>().GetState<DevicesSelectedState>().Device;
      var deviceFactory = ServiceLocator.Current.GetInstance<IDeviceFactoryService>();
      var popupData = new AdvancedSearchResultPopupData(Id,
                                                        Type,
                                                        currentDevice,
                                                        DeviceTypes,
                                                        _core.LocaleAppComponent.CurrentCulture,
                                                        _core.CommercialService,
                                                        _core.ProductService,
                                                        _core.SolutionGraph,
                                                        deviceFactory);
      var popupContext = new InfoPopupViewModel(_core, popupData, currentDevice, ArticleGraphicPresenter);
      // Without a popup service nothing is shown.
      _popupService?.ShowModal<InfoPopupView>(popupContext);
    }

    /// <summary>
    /// Removes the three handlers the constructor added, so price updates stop after Reset.
    /// </summary>
    public override void Reset()
    {
      _parent.SearchFinished -= OnMallConnectionOrPricesChanged;
      _core.LocaleAppComponent.CultureChanged -= OnCultureChanged;
      _core.CommercialService.MallConnectionChanged -= OnMallConnectionOrPricesChanged;
    }

    public override void Refresh()
    {
      // Removing each handler before adding it again keeps exactly one subscription per event,
      // even if Refresh is called repeatedly.
      _core.LocaleAppComponent.CultureChanged -= OnCultureChanged;
      _parent.SearchFinished -= OnMallConnectionOrPricesChanged;
      _core.CommercialService.MallConnectionChanged -= OnMallConnectionOrPricesChanged;
      base.Refresh();
      _core.LocaleAppComponent.CultureChanged += OnCultureChanged;
      _parent.SearchFinished += OnMallConnectionOrPricesChanged;
      _core.CommercialService.MallConnectionChanged += OnMallConnectionOrPricesChanged;
    }

    #endregion
  }
}
