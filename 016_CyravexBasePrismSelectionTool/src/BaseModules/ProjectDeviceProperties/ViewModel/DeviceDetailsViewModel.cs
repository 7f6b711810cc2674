using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Popups;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.StarterKits;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin.Wpf;
using IArticle = Cyravex.Business.Model.IArticle;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ViewModel;

/// <summary>
/// The view model for the device detail view.
/// </summary>
internal class DeviceDetailsViewModel : ViewModelBase
{
    #region Constants and Fields

    private const string CheckAvailabilityMessageId = "DDS.DV.CheckAvailabilityMessage";

    private readonly ILocaleAppComponent _appComponent;
    private readonly ICommercialService _commercialService;
    private readonly BaseModules.Compare.Modern.Service.ITechnicalCompareService _technicalCompareService;
    private readonly IPluginRepository _pluginRepository;

    private readonly DeviceInformations _deviceInformation;
    private readonly DevicePresentationHelper _devicePresentationHelper;
    private readonly IDevicePropertiesStrategyRepository _selectionStrategyRepository;
    private readonly IPluginDeviceAnalyzer _pluginDeviceAnalyzer;
    private readonly ITextProvider<string> _textProvider;
    private readonly IDialogService _dialogService;
    private readonly ITextAppComponent _textAppComponent;
    private readonly IPopupService _popupService;

    private IArticle _article;
    private Device _device;
    private string _graphicContent;
    private IGraphicPresenterArea _graphicPresenter;
    private string _identifiableDescription;
    private ProjectDevicePropertiesModel _projectDevicePropertiesModel;

    #endregion

    public string ArticlePrice { get; private set; }
    public PriceMode? PriceMode { get; private set; }

    #region public properties

    /// <summary>
    /// Gets the additional information URL.
    /// </summary>
    /// <value>The additional information URL.</value>
    public string AdditionalInfoUrl
    {
        get
        {
            string url = _projectDevicePropertiesModel.ProductService
                .GetArticlePropertyValue(ResourceKey, "AdditionalCatalogInfo")
                .AsString();
            // A missing property value is passed as an empty key rather than null.
            return _textAppComponent?.GetText(url ?? string.Empty);
        }
    }

    public string ArticleMlfb
    {
        get
        {
            if (_article is Article article)
            {
                return article.Mlfb;
            }
            // Only a concrete Article carries an MLFB. With no article, or another IArticle type,
            // the device type id is shown instead.
            return _device.DeviceTypeId;
        }
    }

    /// <summary>
    /// Gets the article text.
    /// </summary>
    /// <value>The article text.</value>
    public string ArticleText
    {
        get
        {
            if (_deviceInformation != null && !string.IsNullOrEmpty(_deviceInformation.Text))
            {
                return _deviceInformation.Text;
            }

            if (_projectDevicePropertiesModel == null)
            {
                return null;
            }

            string text = _projectDevicePropertiesModel.ProductService
                .GetArticleText(ResourceKey, _projectDevicePropertiesModel.LocaleAppComponent.CurrentCulture,
                    _device.DeviceTypeId);

            // The selected IPC options are appended only when there is no article and the device
            // type id equals the product type.
            if (_article == null && ArticleMlfb == _device.ProductType)
            {
                text += _projectDevicePropertiesModel.ProductService.GetSelectedIpcOptions(ArticleMlfb);
            }

            return text;
        }
    }

    /// <summary>
    /// Gets or sets the graphic content.
    /// </summary>
    /// <value>The graphic content.</value>
    public string GraphicContent
    {
        get => _graphicContent;
        set
        {
            _graphicContent = value;
            OnPropertyChanged(nameof(GraphicContent));
        }
    }

    /// <summary>
    /// Gets or sets the graphic presenter.
    /// </summary>
    /// <value>The graphic presenter.</value>
    public IGraphicPresenterArea GraphicPresenter
    {
        get => _graphicPresenter;
        set
        {
            _graphicPresenter = value;
            OnPropertyChanged(nameof(GraphicPresenter));
        }
    }

    /// <summary>
    /// Gets or sets the device detail description.
    /// </summary>
    /// <value>The device detail description.</value>
    public string IdentifiableDescription
    {
        get => _identifiableDescription;
        set
        {
            _identifiableDescription = value;
            OnPropertyChanged(nameof(IdentifiableDescription));
        }
    }

    /// <summary>
    /// Opens the technical values command.
    /// </summary>
    /// <value>The open technical values command.</value>
    public DelegateCommand OpenTechnicalValuesCommand { get; private set; }

    /// <summary>
    /// Gets the resource key for determining the new identifiable description.
    /// </summary>
    /// <value>The resource key.</value>
    public string ResourceKey => _devicePresentationHelper.GetResourceKey(_device);

    /// <summary>
    /// Gets a value indicating whether to show the additional information button. Disables the button if there is no additional information for this device.
    /// </summary>
    /// <value>
    /// <c>true</c> if [show additional information button]; otherwise, <c>false</c>.
    /// </value>
    public bool ShowAdditionalInfoButton => !string.IsNullOrEmpty(AdditionalInfoUrl);

    /// <summary>
    /// Gets a value indicating whether to show the article mlfb reference.
    /// </summary>
    /// <value><c>true</c> if the resource key is a valid mlfb; otherwise, <c>false</c>.</value>
    public bool ShowArticleMlfb => !string.IsNullOrEmpty(ResourceKey) && Mlfbs.IsValidMlfb(ResourceKey);

    /// <summary>
    /// Gets a value indicating whether to identifiable description should be shown.
    /// </summary>
    /// <value>
    /// <c>true</c> if the identifiable description didn't equal the article mlfb reference and there is a description text; otherwise, <c>false</c>.
    /// </value>
    public bool ShowIdentifiableDescription =>
        (ArticleMlfb == null || IdentifiableDescription != ArticleMlfb) && !string.IsNullOrEmpty(IdentifiableDescription);

    /// <summary>
    /// Gets a value indicating whether to show price details
    /// </summary>
    public bool ShowPrice => !string.IsNullOrEmpty(ArticleMlfb) && _projectDevicePropertiesModel.CommercialService != null
                                                                && _projectDevicePropertiesModel.CommercialService.IsMember() && _deviceInformation?.DisplayPrices == true;

    /// <summary>
    /// Gets a value indicating whether to show the technical values button. Not showing if there is no external id.
    /// </summary>
    /// <value>
    /// <c>true</c> if [show technical values button]; otherwise, <c>false</c>.
    /// </value>
    public bool ShowTechnicalValuesButton =>
        !_projectDevicePropertiesModel.ProductService.GetArticlePropertyValue(ResourceKey, "ExternalId").IsNull;

    /// <summary>
    /// Gets the siosId of the device. The siosId represents the article or devicetype mlfb or the siosId mlfb in case of the plugin device.
    /// </summary>
    /// <value>The siosId mlfb.</value>
    public string SiosId
    {
        get
        {
            // For plugin devices, the plugin's SIOS id is preferred. If there is none, this falls
            // back to ResourceKey, as for ordinary devices.
            if (_pluginDeviceAnalyzer.IsPluginDevice(_device))
            {
                string siosQueryId = (_pluginRepository.GetPluginDeviceType(_device.DeviceTypeId) as PluginDeviceType)?.GetSiosId();
                if (!string.IsNullOrEmpty(siosQueryId))
                {
                    return siosQueryId;
                }
            }

            return ResourceKey;
        }
    }

    /// <summary>
    /// Gets or sets the start URL command.
    /// </summary>
    /// <value>The start URL command.</value>
    public DelegateCommand<string> StartUrlCommand { get; set; }

    #endregion

    #region Construction and Destruction

    /// <summary>
    /// Initializes a new instance of the <see cref="DeviceDetailsViewModel" /> class.
    /// </summary>
    /// <param name="projectDevicePropertiesModel">The project device properties model.</param>
    /// <param name="device">The device.</param>
    /// <param name="metaInfos">The device meta infos.</param>
    /// <param name="selectionStrategyRepository">The selection strategy repository.</param>
    /// <param name="dialogService">The dialog service.</param>
    /// <param name="popupService">The popup service</param>
    /// <param name="pluginDeviceAnalyzer">The plugin device analyzer.</param>
    /// <param name="textProvider">The text provider.</param>
    /// <param name="commercialService">Commercial service to read external documents/support links and images.</param>
    /// <param name="technicalCompareService">The technical compare service.</param>
    /// <param name="pluginRepository">The plugin repository</param>
    public DeviceDetailsViewModel(ProjectDevicePropertiesModel projectDevicePropertiesModel, Device device,
        PropertiesPresenterMetaInfos metaInfos, IDevicePropertiesStrategyRepository selectionStrategyRepository,
        IDialogService dialogService, IPopupService popupService, IPluginDeviceAnalyzer pluginDeviceAnalyzer,
        ITextProvider<string> textProvider, ICommercialService commercialService,
        Compare.Modern.Service.ITechnicalCompareService technicalCompareService,
        IPluginRepository pluginRepository)
    {
        this._projectDevicePropertiesModel = projectDevicePropertiesModel;
        _device = device;
        _selectionStrategyRepository = selectionStrategyRepository;
        _dialogService = dialogService;
        _pluginDeviceAnalyzer = pluginDeviceAnalyzer;
        _textProvider = textProvider;
        _commercialService = commercialService;
        _technicalCompareService = technicalCompareService;
        _pluginRepository = pluginRepository;
        _popupService = popupService;

        if (metaInfos != null)
        {
            // This takes the first entry for this device, or null if there is none. Most members
            // therefore reach _deviceInformation through a null check.
            _deviceInformation = metaInfos.DeviceInformation.FirstOrDefault(info => info.Device == device);
            // When metaInfos is given, its CommercialService replaces the injected one, even if it
            // is null. Support links and the comparison then use that one.
            _commercialService = metaInfos.CommercialService;
            _appComponent = metaInfos.LocaleAppComponent;
            _textAppComponent = metaInfos.TextAppComponent;
        }

        _devicePresentationHelper = new DevicePresentationHelper(_projectDevicePropertiesModel.SolutionGraph,
            _projectDevicePropertiesModel.ProductService, _selectionStrategyRepository);

        // The article must be resolved first, because ArticleMlfb, the price lookup and the
        // description chain below all read _article.
        GetArticle();

        DefineArticlePrice();
        // define graphic
        DefineIdentifiableGraphic();

        // define description
        DefineIdentifiableDescription();

        RegisterCommands();
    }

    #endregion

    #region public methods

    /// <summary>
    /// Resets the viewmodel and prepares it for a new device.
    /// </summary>
    public override void Reset()
    {
        // The presenter is disposed before its reference is dropped. After Reset, members that
        // read _projectDevicePropertiesModel or _device need a new device before they are used
        // again.
        _projectDevicePropertiesModel = null;
        _device = null;
        _article = null;
        _identifiableDescription = null;
        _graphicPresenter?.Dispose();
        StartUrlCommand = null;
        _graphicPresenter = null;
    }

    #endregion public methods

    /// <summary>
    /// DefineArticlePrice
    /// </summary>
    private void DefineArticlePrice()
    {
        // A price supplied in the device information wins and needs no service call. In that case
        // the price mode comes from the app settings, not from commercial data.
        if (!string.IsNullOrEmpty(_deviceInformation?.Price))
        {
            ArticlePrice = _deviceInformation.Price;
            PriceMode = _projectDevicePropertiesModel.AppSettings.PriceMode;
            OnPropertyChanged(nameof(PriceMode));
        }
        else if (ShowPrice && !string.IsNullOrEmpty(ArticleMlfb))
        {
            // This request is asynchronous. The result arrives later in OnCommercialDataCallback,
            // which checks that it still belongs to this article.
            _projectDevicePropertiesModel.CommercialService.GetCommercialDataAsync(ArticleMlfb, OnCommercialDataCallback);
        }
    }

    /// <summary>
    /// Defines and sets up the description of the device.
    /// </summary>
    private void DefineIdentifiableDescription()
    {
        // Descriptions are tried in this order: the one supplied in device information, the
        // article description if the device type asks for it, the starter-kit text, and finally a
        // choice driven by NeedArticleForDeviceCreation.
        if (!string.IsNullOrEmpty(_deviceInformation?.Description))
        {
            IdentifiableDescription = _deviceInformation.Description;
        }
        else if (UseArticleDescriptionInDeviceDetails())
        {
            GetArticleDescription();
        }
        else if (ArticleMlfb != null && StarterKitsHelper.IsStarterKit(ArticleMlfb, _projectDevicePropertiesModel.ProductService))
        {
            GetStarterKitsDescription();
        }
        else
        {
            var deviceFamily = _projectDevicePropertiesModel.ProductService.GetDeviceFamily(_device.DeviceTypeId);

            // The family-level flag takes precedence. The device type's own value is read only
            // when the family has none.
            var needArticleForDeviceCreation = _projectDevicePropertiesModel.ProductService.GetPropertyValueById(deviceFamily.Name, "NeedArticleForDeviceCreation");

            if (needArticleForDeviceCreation.IsNull)
            {
                needArticleForDeviceCreation = _projectDevicePropertiesModel.ProductService.GetPropertyValueById(_device.DeviceTypeId, "NeedArticleForDeviceCreation");
            }

            // If the flag is absent or false, the description comes from the device type. If it is
            // true, it comes from the article.
            if (!needArticleForDeviceCreation.AsBool())
            {
                GetDeviceDescription();
            }
            else
            {
                GetArticleDescription();
            }
        }
    }

    /// <summary> 
    /// Defines and sets up the graphic of the device.
    /// </summary>
    private void DefineIdentifiableGraphic()
    {
        if (_deviceInformation?.Graphic != null)
        {
            GraphicContent = _deviceInformation.Graphic.GraphicContent;
        }
        else if (_deviceInformation?.GraphicPresenter != null)
        {
            GraphicPresenter = _deviceInformation.GraphicPresenter;
        }
        else
        {
            // Without supplied graphics, a sketch is looked up by ResourceKey, with the device
            // type id as the fallback identifier.
            var graphicMetaInfos = new GraphicMetaInfos(_projectDevicePropertiesModel.ProductService, ImageTypes.Sketch)
            {
                FallbackIdentifier = _device.DeviceTypeId
            };

            GraphicPresenter = GraphicPresenterFactory.GetGraphicPresenter(ResourceKey, graphicMetaInfos);
        }
    }

    /// <summary>
    /// Gets the article.
    /// </summary>
    private void GetArticle()
    {
        if (_deviceInformation?.MasterArticle != null)
        {
            _article = _deviceInformation.MasterArticle;
        }
        else if (_projectDevicePropertiesModel.SolutionGraph.ExistsIdentifiable(_device))
        {
            var strategy = _selectionStrategyRepository.For(_device);
            _article = strategy.GetMainArticle(_projectDevicePropertiesModel.SolutionGraph, _device);
        }
    }

    /// <summary>
    /// Gets the article availability message.
    /// </summary>
    private void GetArticleAvailabilityMessage()
    {
        string checkAvailabilityMessage = _projectDevicePropertiesModel.LocaleText.GetText(CheckAvailabilityMessageId);

        if (ArticleMlfb == null)
        {
            IdentifiableDescription = checkAvailabilityMessage;
            return;
        }

        string description = _projectDevicePropertiesModel.ProductService.GetDescription(ArticleMlfb,
            _projectDevicePropertiesModel.LocaleAppComponent.CurrentCulture, "DescriptionSpecific");
        // The specific description is used unless it is empty or just repeats the MLFB; otherwise
        // the generic description is used. Example: "Power module" and the message become "Power
        // module\n" followed by the availability message.
        if (!string.IsNullOrEmpty(description) && description != ArticleMlfb)
        {
            IdentifiableDescription = description + "\n" + checkAvailabilityMessage;
        }
        else
        {
            string descriptionSpecific = _projectDevicePropertiesModel.ProductService.GetDescription(ArticleMlfb,
                _projectDevicePropertiesModel.LocaleAppComponent.CurrentCulture);
            IdentifiableDescription = descriptionSpecific + "\n" + checkAvailabilityMessage;
        }
    }

    /// <summary>
    /// Gets the article description.
    /// </summary>
    private void GetArticleDescription()
    {
        if (_article == null && null == _device)
        {
            return;
        }

        IdentifiableDescription = _projectDevicePropertiesModel.ProductService.GetDescription(ArticleMlfb,
            _projectDevicePropertiesModel.LocaleAppComponent.CurrentCulture, "DescriptionSpecific");
    }

    /// <summary>
    /// Gets the device description.
    /// </summary>
    private void GetDeviceDescription()
    {
        // For plugin device
        if (_pluginDeviceAnalyzer.IsPluginDevice(_device))
        {
            // A plugin device whose type is not a PluginDeviceType leaves the description
            // unchanged.
            if (_pluginRepository.GetPluginDeviceType(_device.DeviceTypeId) is not PluginDeviceType pluginDeviceType)
            {
                return;
            }

            IdentifiableDescription = pluginDeviceType.GetDescription(_projectDevicePropertiesModel.LocaleAppComponent.CurrentCulture);
            return;
        }

        //generation of the article description without an article
        string mlfb = _device.DeviceTypeId;
        var descriptionSpecific = _projectDevicePropertiesModel.ProductService.GetDescription(mlfb,
            _projectDevicePropertiesModel.LocaleAppComponent.CurrentCulture, "DescriptionSpecific");

        // This uses the same rule as for articles: the specific text wins unless it is empty or
        // equals the device type id.
        if (!string.IsNullOrEmpty(descriptionSpecific) && descriptionSpecific != _device.DeviceTypeId)
        {
            IdentifiableDescription = descriptionSpecific;
        }
        else
        {
            IdentifiableDescription = _projectDevicePropertiesModel.ProductService.GetDescription
                (_device.DeviceTypeId, _projectDevicePropertiesModel.LocaleAppComponent.CurrentCulture);
        }
    }

    /// <summary>
    /// Gets the starter kits description.
    /// </summary>
    private void GetStarterKitsDescription()
    {
        // An available starter kit shows its article description. An unavailable one shows the
        // check-availability message instead.
        if (StarterKitsHelper.IsStarterKitAvailable(_projectDevicePropertiesModel.ProductService,
            _projectDevicePropertiesModel.NonPersistentProductService,
            ArticleMlfb))
        {
            // available
            GetArticleDescription();
        }
        else
        {
            // not available
            GetArticleAvailabilityMessage();
        }
    }

    /// <summary>
    /// Called from CommercialService when the CommercialData is return
    /// </summary>
    /// <param name="commercialData">The commercial data returned by the service.</param>
    private void OnCommercialDataCallback(CommercialData commercialData)
    {
        // Both fields are null after Reset. A reply arriving then is dropped.
        if (_article == null && null == _device)
        {
            return;
        }
        if (string.IsNullOrEmpty(commercialData?.Mlfb))
        {
            return;
        }

        if (string.IsNullOrEmpty(ArticleMlfb))
        {
            return;
        }

        // The reply is ignored if it answers a different MLFB than the one now shown. This covers
        // a late reply after the article changed.
        if (ArticleMlfb != commercialData.Mlfb)
        {
            return;
        }

        SetArticlePrice(commercialData);
        // ArticlePrice has a private setter without notification, so the change is raised here by
        // hand.
        OnPropertyChanged(nameof(ArticlePrice));
        PriceMode = commercialData.PriceMode;
        OnPropertyChanged(nameof(PriceMode));
    }

    /// <summary>
    /// Set article price string according to commercial data.
    /// </summary>
    private void SetArticlePrice(CommercialData commercialData)
    {
        if (commercialData.PriceFound)
        {
            string priceText = CurrencyHelper.GetDisplayedPrize(commercialData.Currency, commercialData.GetPrice());
            // A price was found but formats to blank text. It is shown as "price on request"
            // instead of an empty field.
            if (string.IsNullOrWhiteSpace(priceText))
            {
                ArticlePrice = _textAppComponent.GetText("Order.MasterView.PrizeOnRequest");
            }
            else
            {
                ArticlePrice = priceText;
            }
        }
        else
        {
            ArticlePrice = _textAppComponent.GetText("Order.MasterView.PriceNotFound");
        }
    }

    #region Commands

    private void OnOpenTechnicalValuesCommandExecute()
    {
        // The catalog item type follows the key. A valid MLFB is compared as an article, anything
        // else as a device type.
        string identifierType = Mlfbs.IsValidMlfb(ResourceKey) ? "Article" : "DeviceType";
        var deviceFamily = new CatalogItem(_projectDevicePropertiesModel.ProductService.GetDeviceFamily(_device.DeviceTypeId).Name,
            string.Empty, string.Empty, "DeviceFamily", null, true);
        var deviceCatalogItem = new CatalogItem(ResourceKey, string.Empty, string.Empty, identifierType, deviceFamily, true);
        var catalogItems = new List<ICatalogItem>() { deviceCatalogItem };

        var compareWrapperViewModel = new CompareWrapperViewModel(catalogItems, _dialogService, _popupService, _textProvider, _commercialService,
            _technicalCompareService);
        _popupService?.ShowModal<CompareView>(compareWrapperViewModel);
        // The wrapper is disposed once ShowModal returns. If the popup service is null, it is
        // disposed without being shown.
        compareWrapperViewModel.Dispose();
    }

    private bool OnStartUrlCommandCanExecute(string mlfb)
    {
        return !string.IsNullOrEmpty(mlfb);
    }

    private void OnStartUrlCommandExecute(string mlfbOrResourceKey)
    {
        if (string.IsNullOrEmpty(mlfbOrResourceKey))
        {
            return;
        }

        _commercialService?.OpenSupportUrl(mlfbOrResourceKey, _appComponent.CurrentCulture);
    }

    /// <summary>
    /// Registers the commands.
    /// </summary>
    private void RegisterCommands()
    {
        // The start-URL command is disabled for an empty parameter. Execute checks again because
        // it can be invoked without CanExecute.
        StartUrlCommand = new DelegateCommand<string>(OnStartUrlCommandExecute, OnStartUrlCommandCanExecute);
        OpenTechnicalValuesCommand = new DelegateCommand(OnOpenTechnicalValuesCommandExecute);
    }

    #endregion Commands

    /// <summary>
    /// A missing property yields whatever AsBool returns for a null value.
    /// </summary>
    private bool UseArticleDescriptionInDeviceDetails()
    {
        ValueWithUnit useDescription = _projectDevicePropertiesModel.ProductService.GetPropertyValueById(_device.DeviceTypeId, "UseArticleDescriptionInDeviceDetails");
        return useDescription.AsBool();
    }
}
