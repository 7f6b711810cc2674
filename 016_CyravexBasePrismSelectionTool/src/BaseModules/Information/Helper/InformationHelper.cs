/*
 * Builds the selection tool's information popups and information reports. Article numbers, device
 * type ids, slots and articles become catalog items with text in the current culture, and each is
 * shown in a modal InformationView backed by an InformationViewModel. Topic HTML and RTF come from
 * embedded resources. A topic id comes from a product property, or straight from a plugin catalog
 * item, and is kept only if its revision passes the MedapsTopicsFeature check. The text is then
 * localized, styled and has its image placeholders replaced, possibly asynchronously. PrintReport
 * collects the print providers that apply, fills in the PrintOptions and hands both to the print
 * manager.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Collectors;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Views;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Printing;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Formatters;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.Text;
using Cyravex.Base.Web;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.Configuration;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.Services;
using Cyravex.Collections;
using Cyravex.IO;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Shared.Units;
using Cyravex.Text;
using Cyravex.Windows;
using Cyravex.Windows.Prism.Popup;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using CyravexUnitsUnit = Cyravex.Shared.Units.Unit;


namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper
{
    /// <summary>
    /// Stores the solution graph only for the instance ShowArticlePopup overload; every other
    /// member is static and gets its services as parameters or from the ServiceLocator.
    /// </summary>
    public class InformationHelper
    {
        #region Constants

        /// <summary>
        /// Embedded zip resource that GetInformationContentFromZipFile opens; entries inside it are
        /// matched by file name only, not by folder path.
        /// </summary>
        private const string TopicsAsRtfZipFileName = "TopicsAsRtf.zip";

        #endregion

        /// <summary>
        /// Set once in the constructor and read only when building a module catalog item for an
        /// Article.
        /// </summary>
        private readonly ISolutionGraph _solutionGraph;

        public InformationHelper(ISolutionGraph solutionGraph)
        {
            _solutionGraph = solutionGraph;
        }

        /// <summary>
        ///     Adds custom style to the specified topic content.
        /// </summary>
        public static string AddCustomStyle(string topicContent, IXmlResourceService xmlResourceService, IConfiguration configuration, string styleFile)
        {
            // Null or empty content is rejected before any resource is read.
            if (string.IsNullOrEmpty(topicContent))
            {
                throw new ArgumentNullException("topicContent");
            }

            // Reads the whole style file as text from the embedded resources under the configured
            // htm path; an empty file leaves the content untouched.
            var styles = GetInformationContent(xmlResourceService, configuration, styleFile);

            if (string.IsNullOrEmpty(styles))
            {
                return topicContent;
            }

            // Wraps the raw CSS in a style element with a line break on each side of the CSS and
            // of each tag, e.g. "p{margin:0}" ends up on its own line between the opening and
            // closing style tags.
            var styleTag = $"{Environment.NewLine}<style type=\"text/css\">{Environment.NewLine}{styles}{Environment.NewLine}</style>{Environment.NewLine}";

            // Each occurrence of the fixed marker string is replaced by the style block; content
            // without the marker comes back unchanged.
            return topicContent.Replace(
                "ae4ade70-6d95-4355-9752-b54b9ea7374c",
                styleTag);
        }

        /// <summary>
        /// Lazily yields one catalog item per sub-article, labelled with its localized id text;
        /// because of yield, services are resolved and texts looked up only when the sequence is
        /// enumerated, which CreateModuleCatalogItem forces with ToList.
        /// </summary>
        private static IEnumerable<ICatalogItem> CreateAccessoriesCatalogItems(ISolutionGraph solutionGraph, Article article)
        {
            var subArticles = article.GetSubArticles<Article>(solutionGraph, false);
            // The culture is fetched once per enumeration and reused for every sub-article.
            var currentCulture = ServiceLocator.Current.GetInstance<ILocaleAppComponent>().CurrentCulture;
            var productService = ServiceLocator.Current.GetInstance<IBaseProductService>();

            foreach (var subArticle in subArticles)
            {
                var subArticleText = productService.GetIdText(subArticle.Mlfb, currentCulture);
                // Sub-articles get the same "Module" and "Article" arguments as the module item
                // they belong to, whereas CreateArticleCatalogItem passes "A".
                yield return new CatalogItem(subArticle.Mlfb, subArticleText, "Module", "Article");
            }
        }

        /// <summary>
        /// Builds an item for a bare article number; unlike a module item it gets no Children and
        /// passes "A" as its third argument.
        /// </summary>
        private static CatalogItem CreateArticleCatalogItem(string mlfb)
        {
            var currentCulture = ServiceLocator.Current.GetInstance<ILocaleAppComponent>().CurrentCulture;
            var text = ServiceLocator.Current.GetInstance<IBaseProductService>().GetIdText(mlfb, currentCulture);
            return new CatalogItem(mlfb, text, "A", "Article");
        }

        /// <summary>
        /// Creates catalog item for the informationpopup from the given id
        /// </summary>
        public static CatalogItem CreateCatalogItemFromCatalogItemId(string catalogItemId)
        {
            // Any id given here is treated as a device type id, so the item gets a null
            // productType and "DeviceType" as its last argument.
            return CreateDeviceTypeCatalogItem(catalogItemId);
        }

        /// <summary>
        /// Text comes from the product service in the locale component's current culture.
        /// </summary>
        private static CatalogItem CreateDeviceTypeCatalogItem(string deviceTypeId)
        {
            var currentCulture = ServiceLocator.Current.GetInstance<ILocaleAppComponent>().CurrentCulture;
            var text = ServiceLocator.Current.GetInstance<IBaseProductService>().GetIdText(deviceTypeId, currentCulture);
            return new CatalogItem(deviceTypeId, text, productType: null, "DeviceType");
        }

        /// <summary>
        /// Resolves the module plugged into the slot through the graph and delegates to the Article
        /// overload; ShowSlotPopup checks HasModuleOrAccessory before calling this.
        /// </summary>
        private static ICatalogItem CreateModuleCatalogItem(ISolutionGraph solutionGraph, Slot slot)
        {
            var module = slot.PluggedModule(solutionGraph);
            return CreateModuleCatalogItem(solutionGraph, module);
        }

        /// <summary>
        /// The module item carries its sub-articles as Children, materialized with ToList so the
        /// popup gets a fixed list built at creation time.
        /// </summary>
        private static ICatalogItem CreateModuleCatalogItem(ISolutionGraph solutionGraph, Article article)
        {
            var currentCulture = ServiceLocator.Current.GetInstance<ILocaleAppComponent>().CurrentCulture;
            var text = ServiceLocator.Current.GetInstance<IBaseProductService>().GetIdText(article.Mlfb, currentCulture);
            return new CatalogItem(article.Mlfb, text, "Module", "Article")
            {
                Children = CreateAccessoriesCatalogItems(solutionGraph, article).ToList()
            };
        }

        /// <summary>
        /// Opens the named embedded resource under configuration.MedapsHtmFilePath and returns its
        /// full text, disposing reader and stream afterwards; used for both topic HTML and style
        /// files.
        /// </summary>
        private static string GetInformationContent(IXmlResourceService xmlResourceService, IConfiguration configuration, string fileName)
        {
            ArgumentNullException.ThrowIfNull(xmlResourceService, nameof(xmlResourceService));

            // A null or empty file name is rejected, so AddCustomStyle and GetLocalizedTopic fail
            // with this parameter name before touching resources.
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            using (var frame7StyleStream = xmlResourceService.GetEmbeddedResourceAsStream(fileName, configuration.MedapsHtmFilePath))
            {
                using (var reader = new StreamReader(frame7StyleStream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Reads the content of the specified file from the zipped topics.
        /// </summary>
        public static string GetInformationContentFromZipFile(IXmlResourceService xmlResourceService, IConfiguration configuration, string fileName)
        {
            ArgumentNullException.ThrowIfNull(xmlResourceService, nameof(xmlResourceService));

            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            // The archive is opened read-only over the embedded stream and both are disposed on
            // return, so the entry must be read completely inside these blocks.
            using (Stream zipStream = xmlResourceService.GetEmbeddedResourceAsStream(TopicsAsRtfZipFileName, configuration.MedapsHtmFilePath))
            using (ZipArchive archive = new ZipArchive(zipStream, ZipArchiveMode.Read))
            {
                // Name excludes the folder part of the entry, so if two folders hold the same file
                // name the first entry found is used.
                ZipArchiveEntry? entry = archive.Entries.FirstOrDefault(e => e.Name == fileName);

                if (entry == null)
                {
                    // A missing entry raises FileNotFoundException with the file name instead of
                    // returning null.
                    throw new FileNotFoundException(fileName);
                }

                using (Stream stream = entry.Open())
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Loads the topic file named after the topic id plus the htm extension and passes every
        /// text and url placeholder of that topic through localizeFunc.
        /// </summary>
        public static string GetLocalizedTopic(ValueWithUnit topicId, IXmlResourceService xmlResourceService, IConfiguration configuration, Func<Match, string> localizeFunc)
        {
            ArgumentNullException.ThrowIfNull(topicId, nameof(topicId));
            ArgumentNullException.ThrowIfNull(xmlResourceService, nameof(xmlResourceService));

            if (localizeFunc == null)
            {
                // Without a function each match is replaced by itself, so the raw HTML is returned
                // unchanged.
                localizeFunc = match => match.Value;
            }

            var text = GetInformationContent(xmlResourceService, configuration, topicId + FileConstants.Extensions.Htm);

            // Example: for an id whose string form is 42 the pattern matches placeholders such as
            // Topic.42.Text.3 or Topic.42.Url.10.
            var pattern = $"Topic.{topicId}.(Text|Url).\\d+";

            return Regex.Replace(text, pattern, match => localizeFunc(match));
        }

        /// <summary>
        /// Plugin catalog items carry their topic id themselves and it is wrapped as a Number-unit
        /// value; all other items look it up through the product service by their Id.
        /// </summary>
        public static ValueWithUnit GetTopicId(ICatalogItem catalogItem, IProductService productService)
        {
            var pluginCatalogItem = catalogItem as PluginCatalogItem;
            return pluginCatalogItem != null
                ? ValueWithUnit.Create(pluginCatalogItem.TopicId, CyravexUnitsUnit.Number)
                : GetTopicId(catalogItem.Id, productService);
        }

        /// <summary>
        /// Reads the "TopicID" property of the product with this id; the result can be a null
        /// value, which HasTopic treats as no topic.
        /// </summary>
        public static ValueWithUnit GetTopicId(string id, IProductService productService)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            ArgumentNullException.ThrowIfNull(productService, nameof(productService));

            return productService.GetPropertyValueById(id, "TopicID");
        }

        /// <summary>
        /// Returns the revisionnumber of the topic.
        /// </summary>
        private static int GetTopicRevision(string id, IProductService productService)
        {
            // AsInt is only applied when the property has a value.
            var topicRevision = productService.GetPropertyValueById(id, "TopicRevision");
            
            // An empty value is treated as revision 1
            return topicRevision.IsNull ? 1 : topicRevision.AsInt();
        }

        /// <summary>
        /// Plugin items count as having a topic whenever their TopicId is not null, with no
        /// revision check; other items need a non-empty Id and pass through the string overload.
        /// </summary>
        public static bool HasTopic(ICatalogItem catalogItem, IProductService productService, IFeatureService featureService)
        {
            var pluginCatalogItem = catalogItem as PluginCatalogItem;
            return pluginCatalogItem != null
                   ? pluginCatalogItem.TopicId != null
                   : !string.IsNullOrEmpty(catalogItem.Id) && HasTopic(catalogItem.Id, productService, featureService);
        }

        /// <summary>
        /// A topic counts only if the product has a TopicID and its revision does not exceed what
        /// the current MedapsTopicsFeature mode supports.
        /// </summary>
        public static bool HasTopic(string id, IProductService productService, IFeatureService featureService)
        {
            // If there is no topic identifier, there can't be a topic
            if (GetTopicId(id, productService).IsNull)
            {
                return false;
            }

            // Check if this topic is available under the current package revision
            MedapsTopicsFeature medapsTopicsFeature = MedapsTopicsFeature.Instance;
            FeatureMode feature = featureService.GetMode(medapsTopicsFeature);
            int supportedRevision = medapsTopicsFeature.GetRevision(feature);
            // Example: a topic with revision 2 is shown when the mode supports revision 2 or
            // higher and hidden when it supports only 1; a product without TopicRevision counts as
            // revision 1.
            return GetTopicRevision(id, productService) <= supportedRevision;
        }

        /// <summary>
        /// Joins the localized texts of the ids with single spaces, e.g. two ids with texts "Motor"
        /// and "Cable" yield "Motor Cable"; null or empty input returns null, not an empty string.
        /// </summary>
        public static string GetTextFromTextIds(IEnumerable<string> textIds, IProductService productService, CultureInfo currentCulture)
        {
            // Materialized once so the emptiness check and the join do not enumerate the input
            // twice.
            var textIdsList = textIds?.ToList();

            if (textIdsList == null || !textIdsList.Any())
            {
                return null;
            }

            string text = string.Join(
                ' ',
                textIdsList.Select(textId => productService.GetIdText(textId, currentCulture)));
            return text;
        }

        /// <summary>
        /// Replaces every image placeholder of this topic in the content through replaceFunc, one
        /// match at a time in input order.
        /// </summary>
        public static Task<string> ReplaceImages(ValueWithUnit topicId, string topicContent, Func<Match, Task<string>> replaceFunc)
        {
            if (topicId.IsNull)
            {
                throw new ArgumentNullException("topicId");
            }

            if (string.IsNullOrEmpty(topicContent))
            {
                throw new ArgumentNullException("topicContent");
            }

            if (replaceFunc == null)
            {
                // Without a function each placeholder is kept as it is.
                replaceFunc = (match) => Task.FromResult(match.Value);
            }

            // Example: for an id whose string form is 42, placeholders such as Topic.42.Image.7
            // are matched.
            string imagePattern = $"Topic.{topicId}.Image.\\d+";
            var imagePatternRegex = new Regex(imagePattern);
            return ReplaceAsync(imagePatternRegex, topicContent, async (match) => await replaceFunc(match));
        }

        /// <summary>
        /// Async counterpart of Regex.Replace: copies the text between matches and appends each
        /// awaited replacement; replacements are awaited one after another, never concurrently, so
        /// the output keeps the input order.
        /// </summary>
        public static async Task<string> ReplaceAsync(Regex regex, string input, Func<Match, Task<string>> replacementFn)
        {
            var sb = new StringBuilder();
            var lastIndex = 0;

            foreach (Match match in regex.Matches(input))
            {
                // Copies the gap since the previous match, e.g. for input "a X b" with a match at
                // index 2 of length 1 it appends "a " and then the replacement.
                sb.Append(input, lastIndex, match.Index - lastIndex)
                  .Append(await replacementFn(match));
                // Moves past the match so the next gap starts directly after it.
                lastIndex = match.Index + match.Length;
            }

            // Appends the tail after the last match; with no matches this copies the whole input.
            sb.Append(input, lastIndex, input.Length - lastIndex);
            return sb.ToString();
        }

        /// <summary>
        /// Opens the popup for a bare article number with selection not allowed.
        /// </summary>
        public static void ShowArticlePopup(
            string mlfb,
            IDialogService dialogService,
            IPopupService popupService)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException("mlfb");
            }

            ShowCatalogItemPopup(CreateArticleCatalogItem(mlfb), dialogService, popupService);
        }

        /// <summary>
        /// Builds a module item with accessory children from the stored solution graph, unlike the
        /// string overloads, whose items have no children.
        /// </summary>
        public void ShowArticlePopup(
            Article article,
            IDialogService dialogService,
            IPopupService popupService)
        {
            ArgumentNullException.ThrowIfNull(article, nameof(article));

            ShowCatalogItemPopup(CreateModuleCatalogItem(_solutionGraph, article), dialogService, popupService);
        }

        /// <summary>
        /// showSelection becomes the item's IsEnabled flag, which ShowCatalogItemPopupWithSelection
        /// passes to the view model as the selection setting; the popup result is discarded here.
        /// </summary>
        public static void ShowArticlePopup(
            string mlfb,
            bool showSelection,
            IDialogService dialogService,
            IPopupService popupService)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException("mlfb");
            }

            var catalogItem = CreateArticleCatalogItem(mlfb);
            catalogItem.IsEnabled = showSelection;

            ShowCatalogItemPopupWithSelection(catalogItem, dialogService, popupService);
        }

        /// <summary>
        /// Returns true only when the popup was closed with Save or Ok.
        /// </summary>
        public static bool ShowArticlePopupWithSelection(
            string mlfb,
            IDialogService dialogService,
            IPopupService popupService)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException("mlfb");
            }

            return ShowCatalogItemPopupWithSelection(CreateArticleCatalogItem(mlfb), dialogService, popupService);
        }

        /// <summary>
        /// The view model is disposed as soon as the modal popup closes; with a null popup service
        /// nothing is shown, but the view model is still created and disposed.
        /// </summary>
        public static void ShowCatalogItemPopup(
            ICatalogItem catalogItem,
            IDialogService dialogService,
            IPopupService popupService)
        {
            ArgumentNullException.ThrowIfNull(catalogItem, nameof(catalogItem));

            using (var viewModel = new InformationViewModel(catalogItem, allowSelection: false, dialogService, popupService))
            {
                popupService?.ShowModal<InformationView>(viewModel);
            }
        }

        /// <summary>
        /// Selection is allowed according to the item's IsEnabled flag.
        /// </summary>
        public static bool ShowCatalogItemPopupWithSelection(
            ICatalogItem catalogItem,
           IDialogService dialogService,
            IPopupService popupService)
        {
            ArgumentNullException.ThrowIfNull(catalogItem, nameof(catalogItem));

            using (var viewModel = new InformationViewModel(catalogItem, catalogItem.IsEnabled, dialogService, popupService))
            {
                var popupResult = popupService?.ShowModal<InformationView>(viewModel);
                // A null popup service or a null result gives false, because the pattern does not
                // match null.
                return popupResult?.ResultState is PopupCloseStates.Save or PopupCloseStates.Ok;
            }
        }

        /// <summary>
        /// Shows the device type item with selection not allowed.
        /// </summary>
        public static void ShowDeviceTypePopup(
            string deviceTypeId,
            IDialogService dialogService,
            IPopupService popupService)
        {
            if (string.IsNullOrEmpty(deviceTypeId))
            {
                throw new ArgumentNullException("deviceTypeId");
            }

            ShowCatalogItemPopup(CreateDeviceTypeCatalogItem(deviceTypeId), dialogService, popupService);
        }

        /// <summary>
        /// Returns true only when the popup was closed with Save or Ok.
        /// </summary>
        public static bool ShowDeviceTypePopupWithSelection(
            string deviceTypeId,
            IDialogService dialogService,
            IPopupService popupService)
        {
            if (string.IsNullOrEmpty(deviceTypeId))
            {
                throw new ArgumentNullException("deviceTypeId");
            }

            return ShowCatalogItemPopupWithSelection(CreateDeviceTypeCatalogItem(deviceTypeId), dialogService, popupService);
        }

        /// <summary>
        /// Unlike the Article overload of ShowArticlePopup, this static method takes the solution
        /// graph from the ServiceLocator.
        /// </summary>
        public static void ShowSlotPopup(
            Slot slot,
            IDialogService dialogService,
            IPopupService popupService)
        {
            ArgumentNullException.ThrowIfNull(slot, nameof(slot));

            var solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();

            if (!slot.HasModuleOrAccessory(solutionGraph))
            {
                // A slot with neither module nor accessory is rejected before any catalog item is
                // built.
                throw new ArgumentException("The slot has no items for which information can be displayed.");
            }

            ShowCatalogItemPopup(CreateModuleCatalogItem(solutionGraph, slot), dialogService, popupService);
        }

        /// <summary>
        /// Passes the catalog controller to the view model and records the opened event before the
        /// popup is shown; returns true only on Save or Ok.
        /// </summary>
        public static bool ShowCatalogItemPopupWithSelection(
            ICatalogItem catalogItem,
            ICatalogController catalogController,
            IDialogService dialogService,
            IPopupService popupService)
        {
            using (var viewModel = new InformationViewModel(
                catalogItem, 
                catalogItem.IsEnabled, 
                dialogService, 
                popupService, 
                catalogController : catalogController))
            {
                viewModel.TrackInformationOpenedEvent();

                var popupResult = popupService?.ShowModal<InformationView>(viewModel);
                return popupResult?.ResultState is PopupCloseStates.Save or PopupCloseStates.Ok;
            }
        }

        /// <summary>
        /// The name is the localized topic label, the subtopic label and the item text, separated
        /// by single spaces.
        /// </summary>
        private static string CreateReportName(ICatalogItem catalogItem, ITextProvider<string> textProvider)
        {
            ArgumentNullException.ThrowIfNull(catalogItem, nameof(catalogItem));
            ArgumentNullException.ThrowIfNull(textProvider, nameof(textProvider));

            var topicText = textProvider.GetText("Information.FileName.Topic");
            var subTopicText = textProvider.GetText("Information.FileName.SubTopic");

            return $"{topicText} {subTopicText} {catalogItem.Text}";
        }

        public static string CreateReportFileName(ICatalogItem catalogItem, ITextProvider<string> textProvider)
        {
            ArgumentNullException.ThrowIfNull(catalogItem, nameof(catalogItem));
            ArgumentNullException.ThrowIfNull(textProvider, nameof(textProvider));

            // Removes each run of characters other than hyphen, underscore, digits, letters, the
            // listed umlauts and space, e.g. "Info Topic Motor/Drive: 1" becomes "Info Topic
            // MotorDrive 1".
            return Regex.Replace(CreateReportName(catalogItem, textProvider), @"[^-_0-9\p{Ll}\p{Lu}\p{Lo}äöü ]+", "");
        }

        private static string CreateTitleImageIdString(ICatalogItem catalogItem)
        {
            ArgumentNullException.ThrowIfNull(catalogItem, nameof(catalogItem));

            // An item with id 6AB1 gets the title image id PdfTitleImage_6AB1.
            return "PdfTitleImage_" + catalogItem.Id;
        }

        private static bool CanArticleCatalogPdfExport(ICatalogItem catalogItem, IProductService productService)
        {
            // Membership in this article group decides whether PrintReport adds the article
            // catalog provider.
            return productService.IsMemberOfArticleGroup(catalogItem.Id, "ReportingArticleCatalog");
        }

        /// <summary>
        /// Walks the item and its filtered child items breadth first, keeps those that pass
        /// HasTopic and returns their topic ids; the sequence is lazy, so each enumeration repeats
        /// the walk and the product service queries.
        /// </summary>
        public static IEnumerable<ValueWithUnit> GetAllTopics(
            ICatalogItem catalogItem,
            ISolutionGraph solutionGraph,
            IProductService productService,
            IFeatureService featureService)
        {
            // Recursion, get all topics of all subcatalogs breadth first
            return catalogItem.Yield()
                .BreadthFlatten(item => productService.GetFilteredItems(null, null, solutionGraph, item.Item))
                .Where(child => HasTopic(child, productService, featureService))
                .Select(child => GetTopicId(child, productService));
        }

        /// <summary>
        /// Builds the report from up to three providers in a fixed order: the topic provider
        /// always, then the article catalog provider if the item is in the reporting group, then
        /// the IPC provider if its Id is an IPC device grouping. The print options are overwritten
        /// with culture, names and layout flags before printing, so caller values for those fields
        /// are replaced.
        /// </summary>
        public static async Task PrintReport(
            ICatalogItem catalogItem,
            IEnumerable<ValueWithUnit> topics,
            PrintOptions printOptions,
            ICommercialService commercialService,
            IProductService productService,
            ITextProvider<string> textProvider,
            IGraphicPresenterService graphicPresenterService,
            IInfoWaitingPopUpService infoWaitingPopService,
            IConfiguration configuration,
            IAppSettings appSettings,
            IMlfbFormatterProvider mlfbFormatterProvider,
            IPrintManager printManager,
            IXmlResourceService xmlResourceService,
            IIpcService ipcService,
            IProductDefinitionGraphService graphService,
            ITextAppComponent textAppComponent,
            IProductApplicationService productApplicationService,
            IUrlService urlService,
            ICatalogExportReporter? catalogExportReporter = null)
        {
            ArgumentNullException.ThrowIfNull(catalogItem, nameof(catalogItem));
            ArgumentNullException.ThrowIfNull(topics, nameof(topics));
            ArgumentNullException.ThrowIfNull(printOptions, nameof(printOptions));
            ArgumentNullException.ThrowIfNull(textProvider, nameof(textProvider));
            ArgumentNullException.ThrowIfNull(configuration, nameof(configuration));
            ArgumentNullException.ThrowIfNull(productService, nameof(productService));
            ArgumentNullException.ThrowIfNull(printManager, nameof(printManager));
            ArgumentNullException.ThrowIfNull(commercialService, nameof(commercialService));
            ArgumentNullException.ThrowIfNull(graphicPresenterService, nameof(graphicPresenterService));
            ArgumentNullException.ThrowIfNull(infoWaitingPopService, nameof(infoWaitingPopService));
            ArgumentNullException.ThrowIfNull(appSettings, nameof(appSettings));
            ArgumentNullException.ThrowIfNull(mlfbFormatterProvider, nameof(mlfbFormatterProvider));
            ArgumentNullException.ThrowIfNull(ipcService, nameof(ipcService));

            var reportName = CreateReportName(catalogItem, textProvider);

            var providers = new List<IPrintProvider>
            {
                new TopicPrintProvider(topics, textProvider.CurrentCulture, configuration, xmlResourceService)
            };

            if (CanArticleCatalogPdfExport(catalogItem, productService))
            {
                providers.Add(new ArticleCatalogPrintProvider(
                    catalogItem,
                    productService,
                    commercialService,
                    textProvider,
                    graphicPresenterService,
                    infoWaitingPopService,
                    configuration,
                    appSettings,
                    mlfbFormatterProvider,
                    urlService,
                    catalogExportReporter));
            }

            if (IsIpcCatalog(catalogItem))
            {
                providers.Add(
                    new IpcPrintProvider(
                        IpcOverviewCollector(
                            catalogItem, 
                            productService, 
                            ipcService, 
                            graphService, 
                            textProvider,
                            textAppComponent,
                            graphicPresenterService,
                            productApplicationService,
                            appSettings,
                            commercialService,
                            urlService),
                        configuration));
            }

            // The report name is used as the page name too; header numbers are switched off while
            // export date and page numbers are switched on.
            printOptions.CurrentCulture = textProvider.CurrentCulture;
            printOptions.ReportName = reportName;
            printOptions.PageName = reportName;
            printOptions.AddHeaderNumbers = false;
            printOptions.AddExportDate = true;
            printOptions.PrintPageNumbers = true;
            printOptions.TitleImageId = CreateTitleImageIdString(catalogItem);

            // ConfigureAwait(false) lets the rest of the method run outside the caller's context,
            // and CancellationToken.None means the print cannot be cancelled through this call.
            await printManager.PrintAsync(printOptions, providers, System.Threading.CancellationToken.None).ConfigureAwait(false);
        }

        /// <summary>
        /// Wires the IPC overview collectors: one HyperlinkBuilder is shared by the variant,
        /// system, accessories, data and preconfigured device collectors, and the variant options
        /// collector feeds the variant collector.
        /// </summary>
        private static IIpcOverviewCollector IpcOverviewCollector(
            ICatalogItem catalogItem, 
            IProductService productService, 
            IIpcService ipcService, 
            IProductDefinitionGraphService graphService, 
            ITextProvider<string> textProvider,
            ITextAppComponent textAppComponent,
            IGraphicPresenterService graphicPresenterService,
            IProductApplicationService productApplicationService,
            IAppSettings appSettings,
            ICommercialService commercialService,
            IUrlService urlService)
        {
            var hyperlinkBuilder = new HyperlinkBuilder(urlService, productService, textProvider, appSettings);
            var ipcVariantOptionsCollector = new IpcVariantOptionsCollector(ipcService, textAppComponent);
            var ipcVariantCollector = new IpcVariantCollector(ipcService, graphService, ipcVariantOptionsCollector, textProvider, hyperlinkBuilder);
            var ipcEquipmentTypeCollector = new IpcEquipmentTypeCollector(ipcService, textAppComponent);
            var ipcSystemCollector = new IpcSystemComponentsCollector(productService, hyperlinkBuilder);
            var ipcPriceCollector = new IpcPriceCollector(commercialService,appSettings,textProvider);

            return new IpcOverviewCollector(
                IpcTypeCatalogRoots(catalogItem, productService), 
                textProvider,
                new IpcAccessoriesCollector(productService, hyperlinkBuilder),
                new IpcDataCollector(
                    textProvider, 
                    graphicPresenterService,
                    productService,
                    ipcVariantCollector,
                    ipcEquipmentTypeCollector,
                    ipcSystemCollector,
                    productApplicationService, 
                    ipcService, 
                    graphService,
                    hyperlinkBuilder),
                new IpcPreconfiguredDeviceCollector(
                    ipcService, 
                    graphService, 
                    productService, 
                    hyperlinkBuilder),
                ipcPriceCollector
            );
        }

        /// <summary>
        /// Finds the item's subcatalog in the "Family" catalog and returns all of its items, as the
        /// predicate accepts every item.
        /// </summary>
        private static IEnumerable<ICatalogItem> IpcTypeCatalogRoots(ICatalogItem ipcFamilyCatalogRoot, IProductService productService)
        {
            return productService.GetCatalog("Family")
                .GetSubCatalog(ipcFamilyCatalogRoot.Id)
                .GetAllItems(_ => true);
        }

        /// <summary>
        /// An item counts as IPC only when its Id is listed in the IPC device groupings.
        /// </summary>
        private static bool IsIpcCatalog(ICatalogItem catalogItem) => InformationConstants.Ipc.IpcDeviceGroupings.Contains(catalogItem.Id);
    }
}
