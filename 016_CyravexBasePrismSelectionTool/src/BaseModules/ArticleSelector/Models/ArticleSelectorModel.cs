/*
 * Holds the article selector's state for the current device and raises an event whenever the
 * article count, the current article or the selected summary MLFB changes. It also picks the
 * catalog factory for the device: IPC and panel types and switch types get group-based accessory
 * factories. Other devices get a default factory keyed by an article MLFB or by the device type
 * id. Factories fall back to MetaInfos.CurrentDevice and to the invariant culture when the model
 * provides none.
 */
using System.Globalization;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Models
{
    public class ArticleSelectorModel
    {
        /// <summary>
        /// Compared as a device type id in IsIpcOrPanel, alongside the known panel and IPC types.
        /// </summary>
        private const string PluginKeyPanel = "734a3fb2-012f-4c1c-a537-b5c3c8302719";

        public ArticleSelectorModel(ArticleSelectorMetaInfos metaInfos)
        {
            MetaInfos = metaInfos;
        }

        private int _articleCountInIdentifiable;
        private CatalogItem _currentArticle;
        private string _selectedSummaryArticleMlfb;

        public int ArticleCountInIdentifier
        {
            get => _articleCountInIdentifiable;
            set
            {
                // Raises the event with both the old and new counts, and only when the value
                // changes.
                var old = _articleCountInIdentifiable;
                _articleCountInIdentifiable = value;
                if (old != value)
                    OnArticleCountChanged(old, value);
            }
        }

        public CatalogItem CurrentArticle
        {
            get => _currentArticle;
            set
            {
                // Unlike the other two properties, this raises CurrentArticleChanged on every set,
                // even for the same item.
                _currentArticle = value;
                OnArticleChanged(_currentArticle);
            }
        }

        public string CurrentCatalogDeviceType { get; set; }
        public Device CurrentDevice { get; set; }
        public ArticleSelectorMetaInfos MetaInfos { get; }

        public string SelectedSummaryArticleMlfb
        {
            get => _selectedSummaryArticleMlfb;
            set
            {
                // The string equality check keeps a repeated MLFB from raising
                // SelectedSummaryMlfbChanged.
                if (value == _selectedSummaryArticleMlfb) return;

                _selectedSummaryArticleMlfb = value;
                OnSelectedSummaryMlfb(_selectedSummaryArticleMlfb);
            }
        }

        public event ArticleCountInIdentifiableChangedEventHandler ArticleCountInIdentifiableChanged;
        public event CurrentArticleChangedEventHandler CurrentArticleChanged;
        public event System.Action<CatalogItem> PriceChanged;
        public event SelectedSummaryMlfbChangedEventHandler SelectedSummaryMlfbChanged;

        /// <summary>
        /// Reads CurrentDevice directly, so it must be set before the call. The first matching rule
        /// wins: IPC or panel, then switch, then an article whose UseSpecificCatalog is true, then
        /// the first article of a communication processor PC, else the device type id.
        /// </summary>
        public ICatalogFactory GetCatalogFactory()
        {
            var deviceTypeId = CurrentDevice.DeviceTypeId;

            if (IsIpcOrPanel(deviceTypeId))
                return CreateIpcPanelFactory();

            if (IsIndustrialEthernetSwitches(deviceTypeId))
                return CreateIndustrialEthernetSwitchesFactory();

            var articles = CurrentDevice.GetArticlesUnpluggedWithOrderOnly<Article>(MetaInfos.SolutionGraph).ToList();

            var mlfbSpecific = articles.FirstOrDefault(HasMlfbSpecificCatalog);

            if (mlfbSpecific != null)
                return CreateDefaultFactory(mlfbSpecific.Mlfb);

            if (deviceTypeId == "CommunicationProcessorPc")
            {
                var main = articles.FirstOrDefault();
                if (main != null)
                    return CreateDefaultFactory(main.Mlfb);
            }

            return CreateDefaultFactory(deviceTypeId);
        }

        private ICatalogFactory CreateDefaultFactory(string lookupId)
        {
            return new DefaultCatalogFactory(lookupId, MetaInfos.ProductService, MetaInfos.SolutionGraph, CurrentDevice ?? MetaInfos.CurrentDevice, MetaInfos.LocalAppComponent?.CurrentCulture ?? CultureInfo.InvariantCulture);
        }

        private ICatalogFactory CreateIpcPanelFactory()
        {
            var device = CurrentDevice ?? MetaInfos.CurrentDevice;
            // When UseCaching is false, each factory gets its own new PriorityCache. When it is
            // true, null is passed.
            PriorityCache cache = MetaInfos.UseCaching ? null : new PriorityCache();
            var culture = MetaInfos.LocalAppComponent?.CurrentCulture ?? CultureInfo.InvariantCulture;
            return new IpcPanelCatalogFactory(MetaInfos.ProductService, MetaInfos.SolutionGraph, device, culture, MetaInfos.GroupService, cache);
        }

        private ICatalogFactory CreateIndustrialEthernetSwitchesFactory()
        {
            var device = CurrentDevice ?? MetaInfos.CurrentDevice;
            PriorityCache cache = MetaInfos.UseCaching ? null : new PriorityCache();
            var culture = MetaInfos.LocalAppComponent?.CurrentCulture ?? CultureInfo.InvariantCulture;
            return new IndustrialEthernetSwitchesCatalogFactory(MetaInfos.ProductService, MetaInfos.SolutionGraph, device, culture, MetaInfos.GroupService, cache);
        }

        public static bool IsIpcOrPanel(string deviceTypeId)
        {
            return DeviceTypes.Panel.All.Contains(deviceTypeId)
                   || DeviceTypes.Ipc.All.Contains(deviceTypeId)
                   || deviceTypeId == PluginKeyPanel;
        }

        public static bool IsIndustrialEthernetSwitches(string deviceTypeId)
        {
            return DeviceTypes.IndustrialCommunication.GetSwitches().Contains(deviceTypeId);
        }

        public static bool IsRelevantDeviceForArticleSelector(string deviceTypeId)
        {
            return IsIpcOrPanel(deviceTypeId) || IsIndustrialEthernetSwitches(deviceTypeId);
        }

        /// <summary>
        /// Unlike AccessoryCatalogFactory.GetMainArticle, this takes the first Module without
        /// excluding Accessory group members. It returns null if the device has no articles.
        /// </summary>
        public static Article GetMainArticleFor(Device device, ISolutionGraph graph)
        {
            var articles =
                device.GetArticlesUnpluggedWithOrderOnly<Article>(graph).ToList();
            return articles.FirstOrDefault(a => a is Module)
                ?? articles.FirstOrDefault();
        }

        private bool HasMlfbSpecificCatalog(Article a)
        {
            // Reads the article property as a bool and treats it as the switch for an MLFB-keyed
            // catalog.
            return MetaInfos.ProductService.GetArticlePropertyValue(a.Mlfb, "UseSpecificCatalog").AsBool();
        }

        public void Reset()
        {
            // Delegates entirely to MetaInfos; the model's own fields and properties are left
            // unchanged.
            MetaInfos.Reset();
        }

        internal void RaisePriceChanged(CatalogItem catalogItem)
        {
            PriceChanged?.Invoke(catalogItem);
        }

        private void OnArticleChanged(CatalogItem catalogItem)
        {
            CurrentArticleChanged?.Invoke(catalogItem);
        }

        private void OnArticleCountChanged(int oldValue, int newValue)
        {
            ArticleCountInIdentifiableChanged?.Invoke(oldValue, newValue);
        }

        private void OnSelectedSummaryMlfb(string mlfb)
        {
            SelectedSummaryMlfbChanged?.Invoke(mlfb);
        }

        public delegate void ArticleCountInIdentifiableChangedEventHandler(int oldCount, int newCount);

        public delegate void CurrentArticleChangedEventHandler(CatalogItem catalogItem);

        public delegate void SelectedSummaryMlfbChangedEventHandler(string mlfb);
    }
}
