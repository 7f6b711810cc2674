/*
 * Builds the data shown in an information popup for one catalog item, and runs the popup's export
 * and info commands. The constructor resolves its services from the service locator, decides
 * whether selection is allowed, asks for commercial data for articles, builds child view models
 * for accessories, loads the localized topic HTML, creates two commands and, for plugin items with
 * a controller, wraps the plugin's extra actions. Most properties read straight from the catalog
 * item and fall back to the product service for description and additional info. Export shows a
 * save dialog and a waiting popup while a helper prints all topics to PDF. A separate tracker
 * records statistics events tagged with the current application state.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Text;
using Cyravex.Business.Configuration;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Shared.Units;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Base.Locale;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Text;
using Cyravex.Windows;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Formatters;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.State;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using Cyravex;
using ICatalogItem = Cyravex.Business.SelectionTool.Model.ICatalogItem;
using Cyravex.Base.SelectionTool.Settings;
using IStatisticsService = Cyravex.Base.Services.IStatisticsService;
using Cyravex.ServiceLocation;
using Cyravex.Base.Windows.SelectionTool;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Base.Web;
using Cyravex.Collections.Generic;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.ViewModels
{
    public class InformationViewModel : BasePopupViewModel
    {
        /// <summary>
        /// Child view models, filled only when this item is an Article. Each child is built without
        /// an export reporter or catalog controller, so children never get additional actions.
        /// </summary>
        public ObservableCollection<InformationViewModel> Accessories { get; } = new ObservableCollection<InformationViewModel>();

        /// <summary>
        /// Filled once in the constructor, and only for a PluginCatalogItem when a catalog
        /// controller was passed in.
        /// </summary>
        public ObservableCollection<AdditionalActionViewModel> AdditionalActions { get; } = new ObservableCollection<AdditionalActionViewModel>();

        private readonly ICatalogItem _catalogItem;
        private readonly IConfiguration _configuration;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly IFeatureService _featureService;
        private readonly IInfoWaitingPopUpService _infoWaitingService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IPrintManager _printManager;
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly ITextProvider<string> _textProvider;
        private readonly IXmlResourceService _xmlResourceService;
        private readonly InformationViewStatisticTracker _statisticTracker;        
        /// <summary>
        /// Optional and possibly null, so every use goes through the null-conditional operator.
        /// </summary>
        private readonly ICatalogExportReporter _catalogExportReporter;        
        private readonly ICommercialService _commercialService;
        private readonly IGraphicPresenterService _graphicPresenterService;
        private readonly IAppSettings _appSettings;
        private readonly IMlfbFormatterProvider _mlfbFormatterProvider;
        private readonly IIpcService _ipcService;
        private readonly IProductDefinitionGraphService _prodDefGraphService;
        private readonly IProductApplicationService _productApplicationService;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IUrlService _urlService;

        private bool _hasTopic;
        /// <summary>
        /// Set by TrySetTopicInformation only when HasTopic is true; otherwise it keeps its default
        /// value.
        /// </summary>
        private ValueWithUnit _baseTopic;

        /// <summary>
        /// The order of steps matters: AllowSelection is computed before InitializeAccessoriesInfos
        /// passes it to children, and _catalogItem must be assigned before CatalogType is read
        /// below. A null catalogItem throws in GetAllowSelection on the first line.
        /// </summary>
        public InformationViewModel(ICatalogItem catalogItem, bool allowSelection, IDialogService dialogService, IPopupService popupService, ICatalogExportReporter catalogExportReporter = null, ICatalogController catalogController = null)
        {
            AllowSelection = GetAllowSelection(catalogItem, allowSelection);
            _catalogItem = catalogItem;
            _catalogExportReporter = catalogExportReporter;
            _dialogService = dialogService;
            _popupService = popupService;
            _productService = ServiceLocator.Current.GetInstance<IProductService>();
            _infoWaitingService = ServiceLocator.Current.GetInstance<IInfoWaitingPopUpService>();
            _printManager = ServiceLocator.Current.GetInstance<IPrintManager>();
            _textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
            _localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
            _commercialService = ServiceLocator.Current.GetInstance<ICommercialService>();
            _solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
            _xmlResourceService = ServiceLocator.Current.GetInstance<IXmlResourceService>();
            _configuration = ServiceLocator.Current.GetInstance<IConfiguration>();
            _graphicPresenterService = ServiceLocator.Current.GetInstance<IGraphicPresenterService>();
            _appSettings = ServiceLocator.Current.GetInstance<IAppSettings>();
            _mlfbFormatterProvider = ServiceLocator.Current.GetInstance<IMlfbFormatterProvider>();
            _ipcService = ServiceLocator.Current.GetInstance<IIpcService>();
            _prodDefGraphService = ServiceLocator.Current.GetInstance<IProductDefinitionGraphService>();
            _textAppComponent = ServiceLocator.Current.GetInstance<ITextAppComponent>();
            _featureService = FeatureFlags.Service;
            _productApplicationService = ServiceLocator.Current.GetInstance<IProductApplicationService>();
            _urlService = ServiceLocator.Current.GetInstance<IUrlService>();

            var statisticsService = ServiceLocator.Current.GetInstance<IStatisticsService>();
            var applicationStateMachine = ServiceLocator.Current.GetInstance<IStateMachineClientApplication>();
            _statisticTracker = new InformationViewStatisticTracker(applicationStateMachine, statisticsService);

            // For every other item type no price is requested, so SinglePrice stays null.
            if (CatalogType == "Article")
            {
                // OnCommercialCallback receives the data and raises change notifications for the
                // price properties.
                _commercialService.GetCommercialDataAsync(_catalogItem.Mlfb, OnCommercialCallback);
            }

            // Recursive: each child constructor runs this again, so accessories keep nesting for
            // as long as the children are themselves articles.
            InitializeAccessoriesInfos();

            TrySetTopicInformation();

            ExportDocumentationCommand = new DelegateCommand(OnExportDocumentationCommandExecute, OnExportDocumentationCommandCanExecute);
            ShowInfoCommand = new DelegateCommand(OnShowInfoCommandExecute, OnShowInfoCommandCanExecute);

            if (catalogController != null && catalogItem is PluginCatalogItem pluginCatalogItem)
            {
                // Each plugin action gets a CatalogController wrapper around this view model
                // rather than the raw controller, so a refresh triggered by the plugin also closes
                // this popup.
                AdditionalActions.AddRange(pluginCatalogItem
                    .GetAdditionalActions(new CatalogController(this, catalogController))
                    .Select(a => new AdditionalActionViewModel(a)));
            }
        }

        /// <summary>
        /// Adapts the plugin's controller interface so that a refresh first closes the owning
        /// information popup.
        /// </summary>
        public class CatalogController : Cyravex.Plugin.ICatalogController
        {
            private readonly InformationViewModel _informationViewModel;
            private readonly ICatalogController _catalogController;

            public CatalogController(InformationViewModel informationViewModel, ICatalogController catalogController)
            {
                _informationViewModel = informationViewModel;
                _catalogController = catalogController;
            }

            public void Refresh()
            {
                // The popup is closed before the underlying catalog is refreshed.
                _informationViewModel.CloseCommand.Execute();
                _catalogController.Refresh();
            }
        }

        public void TrackInformationOpenedEvent()
        {
            // Whether a topic was shown depends on TopicContent being non-empty, not on HasTopic,
            // so a topic that could not be loaded is recorded as no topic.
            _statisticTracker.TrackInformationViewOpened(_catalogItem, !string.IsNullOrEmpty(TopicContent));
        }

        /// <summary>
        /// Recomputed on every read, so each access, including the one from
        /// AdditionalInfoVisibility, queries the product service again.
        /// </summary>
        public string AdditionalInfoUrl
        {
            get
            {
                return GetAdditionalInfoUrl();
            }
        }

        /// <summary>
        /// Precedence: the item's own URL first, then the "AdditionalCatalogInfo" article property
        /// resolved through the text component, else an empty string.
        /// </summary>
        private string GetAdditionalInfoUrl()
        {
            if (!string.IsNullOrEmpty(_catalogItem.AdditionalInfoUrl))
            {
                return _catalogItem.AdditionalInfoUrl;
            }

            string additionalInfo = _productService.GetArticlePropertyValue(_catalogItem.Id, "AdditionalCatalogInfo").AsString();
            if (!string.IsNullOrEmpty(additionalInfo))
            {
                return _textAppComponent.GetText(additionalInfo);
            }

            return string.Empty;
        }

        public bool AdditionalInfoVisibility
        {
            get
            {
                return !string.IsNullOrEmpty(AdditionalInfoUrl);
            }
        }

        public bool AllowSelection { get; }

        public string CatalogType
        {
            get { return _catalogItem.CatalogItemType; }
        }

        public string Description
        {
            // The item's own description wins; only when it is null or empty is the product
            // service asked, using the current culture.
            get
            {
                if (!string.IsNullOrEmpty(_catalogItem.Description))
                {
                    return _catalogItem.Description;
                }

                return _productService.GetDescription(_catalogItem.Id, _localeAppComponent.CurrentCulture, null);
            }
        }

        public DelegateCommand ExportDocumentationCommand { get; set; }

        public bool HasTopic
        {
            get { return _hasTopic; }
            set
            {
                _hasTopic = value;
                RaisePropertyChanged(nameof(HasTopic));
            }
        }

        public override string Identifier
        {
            // Appends the item Id so that each item gets its own identifier; for example a base
            // identifier "Info" and Id "42" give "Info42".
            get { return base.Identifier + _catalogItem.Id; }
        }

        /// <summary>
        /// Returns either an image object or a string key (Mlfb or Id). The checks run in order:
        /// the item's graphic first, then the Item flags, then the ConfiguratorItem type. When
        /// Graphic is null, _catalogItem.Item is dereferenced, so it must not be null then.
        /// </summary>
        public object Image
        {
            get
            {
                var itemImage = _catalogItem.Graphic;
                if (itemImage is not null)
                {
                    return itemImage.Image;
                }

                if (_catalogItem.Item.IsArticle)
                {
                    return _catalogItem.Item.Mlfb;
                }

                if (_catalogItem.Item.IsDeviceType)
                {
                    return _catalogItem.Item.Id;
                }

                if (_catalogItem.Item.IsDeviceFamily)
                {
                    return _catalogItem.Item.Id;
                }

                if (_catalogItem.CatalogItemType == "ConfiguratorItem")
                {
                    return _catalogItem.Mlfb;
                }

                return null;
            }
        }

        public string Mlfb
        {
            get { return _catalogItem.Mlfb; }
        }

        public bool ShowDescription
        {
            // False when the description text is identical to the item Id; this also runs the
            // Description fallback on every read.
            get { return Description != _catalogItem.Id; }
        }

        public bool ShowImage
        {
            // Evaluates the whole Image getter again on each read.
            get { return Image != null; }
        }

        public DelegateCommand ShowInfoCommand { get; set; }

        public bool ShowMlfb
        {
            // Articles always show the Mlfb, configurator items only when they have one, and every
            // other type never does.
            get
            {
                if (_catalogItem.CatalogItemType == "Article")
                {
                    return true;
                }
                if (_catalogItem.CatalogItemType == "ConfiguratorItem")
                {
                    return !string.IsNullOrEmpty(Mlfb);
                }

                return false;
            }
        }

        public bool ShowSiosButton
        {
            get
            {
                // show button if sios id is available
                return !string.IsNullOrEmpty(_catalogItem.SiosId);
            }
        }

        /// <summary>
        /// Assigned by OnCommercialCallback; the setter itself raises no change notification.
        /// </summary>
        public string SinglePrice { get; set; }

        public PriceMode PriceMode { get; set; }

        public string SiosId
        {
            get { return _catalogItem.SiosId; }
        }

        public string Text
        {
            get { return _catalogItem.Text; }
        }

        /// <summary>
        /// Stays null when HasTopic is false or the topic id is null; otherwise holds the styled
        /// HTML from TrySetTopicInformation.
        /// </summary>
        public string TopicContent { get; set; }

        /// <summary>
        /// Type checks are exact, case-sensitive string comparisons, so any other spelling falls
        /// through to the caller's flag.
        /// </summary>
        private static bool GetAllowSelection(ICatalogItem catalogItem, bool allowSelection)
        {
            //We don´t want to allow the user to select this items. 
            //At this point the business part of it is handled already.
            //On our end we can´t search for these items by id, hence this method.
            if (catalogItem.CatalogItemType == "Configurator" ||
                catalogItem.CatalogItemType == "ConfiguratorItem" ||
                catalogItem.CatalogItemType == "Grouping")
            {
                return false;
            }
            
            return allowSelection;
        }
        
        private string GetLocalizedHtmlFromTopicId(ValueWithUnit topicId)
        {
            // Errors are logged and null is returned, so a broken topic never makes the
            // constructor throw.
            try
            {
                // The lambda replaces each regex match with the localized id text for the matched
                // value in the current culture.
                return InformationHelper.GetLocalizedTopic(topicId, _xmlResourceService, _configuration, match => _productService.GetIdText(match.Value, _localeAppComponent.CurrentCulture));
            }
            catch (Exception exception)
            {
                GLog.Error(this, exception);
                return null;
            }
        }

        private void InitializeAccessoriesInfos()
        {
            if (_catalogItem.CatalogItemType != "Article")
            {
                return;
            }

            foreach (ICatalogItem catalogItem in _catalogItem.GetChildren())
            {
                // Children start from the parent's already adjusted AllowSelection, and
                // GetAllowSelection applies its type rules again for each child.
                var informationViewModel = new InformationViewModel(catalogItem, AllowSelection, _dialogService, _popupService);

                Accessories.Add(informationViewModel);
            }
        }

        private void OnCommercialCallback(CommercialData commercialData)
        {
            // The price properties are assigned first and their notifications are raised
            // afterwards, because the auto-property setters do not notify on their own.
            ArgumentNullException.ThrowIfNull(commercialData, nameof(commercialData));

            SinglePrice = CurrencyHelper.GetDisplayedPrize(commercialData.Currency, commercialData.GetPrice(1));
            PriceMode = commercialData.PriceMode;
            RaisePropertyChanged(nameof(SinglePrice));
            RaisePropertyChanged(nameof(PriceMode));
        }

        private bool OnExportDocumentationCommandCanExecute()
        {
            // Export is only possible when the item has a topic.
            return HasTopic;
        }

        /// <summary>
        /// Being async void, no caller can observe its exceptions, so everything is caught and
        /// logged here, including failures from the print step.
        /// </summary>
        private async void OnExportDocumentationCommandExecute()
        {
            try
            {
                _statisticTracker.TrackExportClicked(_catalogItem);

                await PrintToFileWithPopUp();
            }
            catch (Exception exception)
            {
                GLog.Error(exception);
            }
        }

        private bool OnShowInfoCommandCanExecute()
        {
            return _catalogItem != null;
        }

        private void OnShowInfoCommandExecute()
        {
            InformationHelper.ShowCatalogItemPopup(_catalogItem, _dialogService, _popupService);
        }

        /// <summary>
        /// Flow: ask for a target file, show progress, print every topic to PDF, then close the
        /// popup. If the dialog is cancelled, no popup is shown and nothing is printed.
        /// </summary>
        private async Task PrintToFileWithPopUp()
        {
            // With no dialog service, or when no dialog is created, the export ends silently.
            System.Windows.Forms.FileDialog fileDialog = _dialogService?.CreateSaveFileDialog("pdf", string.Empty);
            if (fileDialog == null)
            {
                return;
            }
            // Proposes a default report file name built from the item.
            fileDialog.FileName = InformationHelper.CreateReportFileName(_catalogItem, _textProvider);
            if (fileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // The PDF opens automatically once it has been written to the chosen path.
            var printOption = new PrintOptions(false, true)
            {
                TargetPath = fileDialog.FileName,
                TargetFormat = PrintFormats.Pdf,
                AutoOpenTargetPath = true
            };

            string progressInfoText = _textProvider.GetText("Information.Reporting.Waiting.TopicExportText");

            _catalogExportReporter?.UpdateProgress(progressInfoText, 10);
            _infoWaitingService.StartWaitingPopUp("Information.Reporting.Waiting.TopicExportTitle",
                "Information.Reporting.Waiting.TopicExportText", _textProvider);

            try
            {
                // When the item yields no topics, nothing is printed, but the popup is still
                // closed afterwards.
                var topics = InformationHelper.GetAllTopics(_catalogItem, _solutionGraph, _productService, _featureService).ToList();
                if (topics.Any())
                {
                    await InformationHelper.PrintReport(_catalogItem, topics, printOption, _commercialService,
                        _productService, _textProvider, _graphicPresenterService, _infoWaitingService, _configuration, _appSettings, _mlfbFormatterProvider, _printManager, _xmlResourceService, _ipcService, _prodDefGraphService, _textAppComponent, _productApplicationService, _urlService, _catalogExportReporter).ConfigureAwait(false);
                }
            }
            finally
            {
                // The waiting popup is stopped even when printing fails; an exception then skips
                // ClosePopup and reaches the command handler's catch.
                _infoWaitingService.StopWaitingPopUp();
            }

            // Only reached after a successful print, or after an empty topic list.
            ClosePopup(PopupCloseStates.Custom1);
        }

        /// <summary>
        /// Exits early when the item has no topic or its topic id is null; otherwise loads the
        /// localized HTML and adds the stylesheet.
        /// </summary>
        private void TrySetTopicInformation()
        {
            HasTopic = InformationHelper.HasTopic(_catalogItem, _productService, _featureService);
            if (!HasTopic)
            {
                return;
            }

            _baseTopic = InformationHelper.GetTopicId(_catalogItem, _productService);

            if (_baseTopic.IsNull)
            {
                return;
            }

            string topicContent = GetLocalizedHtmlFromTopicId(_baseTopic);

            // The topic HTML is passed through the helper to add the named stylesheet, even when
            // loading returned null.
            TopicContent = InformationHelper.AddCustomStyle(topicContent, _xmlResourceService, _configuration, "Topic_Tst.css");
        }
    }

    /// <summary>
    /// Sends statistics for opening the information view and for clicking export, with parameters
    /// that identify the item and the view it came from.
    /// </summary>
    internal class InformationViewStatisticTracker
    {
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly IStatisticsService _statisticsService;

        public InformationViewStatisticTracker(IStateMachineClientApplication stateMachineClientApplication, IStatisticsService statisticsService)
        {
            _stateMachineClientApplication = stateMachineClientApplication;
            _statisticsService = statisticsService;
        }

        public void TrackExportClicked(ICatalogItem catalogItem)
        {
            // The recording call is started without being awaited, so tracking does not hold up
            // the export.
            _statisticsService.RecordAsync(StatisticsEventIds.InformationEventPrintClicked, CreateParameters(catalogItem));
        }

        public void TrackInformationViewOpened(ICatalogItem catalogItem, bool hasTopic)
        {
            if (string.IsNullOrEmpty(GetStatisticSource()))
            {
                return;
            }

            // The event id depends only on the hasTopic flag passed in by the view model.
            StatisticsEventIds eventId = hasTopic ? StatisticsEventIds.InformationEventTopicShown : StatisticsEventIds.InformationEventNoTopicShown;
            _statisticsService.RecordAsync(eventId, CreateParameters(catalogItem));
        }
        
        /// <summary>
        /// Builds the event parameters. CatalogItemId joins the Id with the plugin's DeviceType, or
        /// with PluginName when DeviceType is empty. For example, Id "ABC" on a non-plugin item
        /// gives "ABC " trimmed to "ABC", and a plugin with DeviceType "Drive" gives "ABC Drive".
        /// </summary>
        private Dictionary<string, string> CreateParameters(ICatalogItem catalogItem)
        {
            var parameters = new Dictionary<string, string>();

            var plugCatItem = catalogItem as PluginCatalogItem;

            var pluginString = plugCatItem?.DeviceType;
            if (string.IsNullOrEmpty(pluginString))
            {
                pluginString = plugCatItem?.PluginName;
            }

            parameters.Add("CatalogItemId", (catalogItem.Id + " " + pluginString).Trim());
            parameters.Add("Source", GetStatisticSource());

            // The placeholder item "OtherDevice" also gets its display text as Name, since its Id
            // alone does not identify it.
            if (catalogItem.Id == "OtherDevice")
            {
                parameters.Add("Name", catalogItem.Item.Text);
            }

            return parameters;
        }

        private string GetStatisticSource()
        {
            IState state = _stateMachineClientApplication.GetCurrentState();
            // Portal selection maps to "PortalView"; project selection and every other state map
            // to "ProjectView".
            return state switch
            {
                ModuleInPortalSelectedState => "PortalView",
                ModuleInProjectSelectedState => "ProjectView",
                _ => "ProjectView"
            };
        }
    }
}
