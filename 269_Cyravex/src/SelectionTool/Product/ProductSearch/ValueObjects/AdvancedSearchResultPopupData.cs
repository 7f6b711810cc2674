// What the detail popup of one product search hit shows and offers: texts, device types to create, links.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Product.ProductSearch.ValueObjects
{
    /// <summary>
    /// Data of the info popup for one search hit, read from the catalog when the popup opens.
    /// </summary>
    public class AdvancedSearchResultPopupData
    {
        /// <summary>
        /// deviceTypes are the device types the hit names; when it names any, only those are
        /// offered. Each offered device type is flagged true when the hit's article can be created
        /// with it in the current edition.
        /// </summary>
        public AdvancedSearchResultPopupData(string id,
                                             string type,
                                             Device selectedDevice,
                                             List<string> deviceTypes,
                                             CultureInfo culture,
                                             ICommercialService commercialService,
                                             IProductService productService,
                                             ISolutionGraph solutionGraph,
                                             IDeviceFactoryService deviceFactoryService)
        {
            Id = id;
            Type = type;

            Name = IsArticle
                       ? productService.GetArticleText(id, culture)
                       : AdvancedSearchHelper.IdentifiableIsDeviceType(type)
                           ? productService.GetDeviceTypeText(id, culture)
                           : productService.GetText(id, culture);
            Description = productService.GetDescription(id, culture);

            var catalogDeviceTypes = AdvancedSearchHelper.GetDeviceTypeDictionary(IsArticle, productService, id, culture)
                                     ?? new Dictionary<string, KeyValuePair<string, bool>>();
            if (deviceTypes != null && deviceTypes.Count > 0)
            {
                catalogDeviceTypes = catalogDeviceTypes.Where(pair => deviceTypes.Contains(pair.Key))
                                                       .ToDictionary(pair => pair.Key, pair => pair.Value);
            }

            var allowedInEdition = AdvancedSearchHelper.CanCreateArticleOrDeviceInCurrentEdition(productService, id, type);
            var supportedDeviceTypes = IsArticle
                                           ? AdvancedSearchHelper.CanIdsBeCreated(productService, solutionGraph, catalogDeviceTypes, id, allowedInEdition)
                                           : new Dictionary<string, KeyValuePair<string, bool>>();
            DeviceTypes = catalogDeviceTypes.ToDictionary(pair => pair.Key,
                                                          pair => supportedDeviceTypes.TryGetValue(pair.Key, out var supported) ? supported : pair.Value);

            CanCreateArticleInSelectedDevice = AdvancedSearchHelper.CanCreateArticleInSelectedDevice(solutionGraph,
                                                                                                     selectedDevice,
                                                                                                     supportedDeviceTypes,
                                                                                                     IsArticle,
                                                                                                     id,
                                                                                                     productService);

            // The catalog holds a text id for the link, as the information pages read it.
            var additionalInfoTextId = productService.GetArticlePropertyValue(id, "AdditionalCatalogInfo")?.AsString();
            AdditionalCatalogInfoUrl = string.IsNullOrEmpty(additionalInfoTextId)
                                           ? string.Empty
                                           : ServiceLocator.Current.GetInstance<ITextAppComponent>().GetText(additionalInfoTextId);
        }

        public string AdditionalCatalogInfoUrl { get; }

        public bool CanCreateArticleInSelectedDevice { get; }

        public string Description { get; }

        /// <summary>
        /// Key: device type id; Value.Key: its text; Value.Value: the hit's article is created with
        /// the device.
        /// </summary>
        public IDictionary<string, KeyValuePair<string, bool>> DeviceTypes { get; }

        /// <summary>
        /// The catalog names no download address; it stays empty unless set, and the download
        /// command then opens nothing.
        /// </summary>
        public string DownLoadTstUrl { get; set; }

        public string Id { get; }

        public bool IsArticle => AdvancedSearchHelper.IdentifiableIsArticle(Type);

        public string Name { get; }

        public string Type { get; }
    }
}
