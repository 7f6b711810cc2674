/*
 * Static checks behind the advanced search's create actions: whether a found article, device type,
 * device family or catalog item may be created, whether an article fits the selected device, and
 * the caption for that button. GetDeviceTypeDictionary lists an article's visible device types,
 * each with a false flag and ordered by family catalog position. CanIdsBeCreated keeps only the
 * types whose factory accepts the article and sets their flag to true.
 * CanCreateArticleInSelectedDevice looks up the selected device's type in a dictionary of that
 * shape. Product data comes from IProductService; device factories and editions come from
 * ServiceLocator.Current.
 */
namespace Cyravex.Business.SelectionTool.Helper
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.Business.SelectionTool.Services.Editions;
    using Cyravex.Text;

    public static class AdvancedSearchHelper
    {
        #region public static
        /// <summary>
        /// Method used to see if you can create an article in the selected device
        /// </summary>
        public static bool CanCreateArticleInSelectedDevice(
            ISolutionGraph solutionGraph,
            Device selectedDevice,
            Dictionary<string, KeyValuePair<string, bool>> supportedDeviceTypes,
            bool isArticle,
            string mlfb,
            IProductService productService)
        {
            // The checks run in order and stop at the first failure: not an article, no selection,
            // a device that is not in the graph, or an article whose product properties forbid
            // creation from search.
            if (!isArticle
                || selectedDevice == null
                || !solutionGraph.GetIdentifiables<Device>().Contains(selectedDevice)
                || IsExcludedFromSearchCreation(productService, mlfb))
            {
                return false;
            }

            // Only the key is checked, so the flag in the value does not matter here. Both this
            // lookup and the modifier check below are evaluated before they are combined.
            var isArticleDeviceTypeSupported = supportedDeviceTypes.ContainsKey(selectedDevice.DeviceTypeId);
            var canAddArticleToExistingDevice = CanAddArticleToExistingDevice(solutionGraph, mlfb, selectedDevice);
            return isArticleDeviceTypeSupported && canAddArticleToExistingDevice;
        }

        private static bool CanAddArticleToExistingDevice(ISolutionGraph solutionGraph, string mlfb, Device existingDevice)
        {
            var serviceLocator = Cyravex.ServiceLocation.ServiceLocator.Current;
            return
                serviceLocator.GetInstance<IDeviceFactoryService>()
                    .GetDeviceModifier(solutionGraph, existingDevice)
                    .CanAddArticle(mlfb);
        }

        /// <summary>
        /// Method used to determine if you can create an Article or a DeviceType in the current edition
        /// </summary>
        public static bool CanCreateArticleOrDeviceInCurrentEdition(IProductService productService, string id, string identifiableType)
        {
            // Matching is exact and case-sensitive. Any type not listed falls through to false,
            // and "CatalogItem" is accepted without asking the product service.
            switch (identifiableType)
            {
                case "Article":
                    {
                        return productService.GetAllMlfb(EditionsFilterMode.None).Contains(id);
                    }
                case "DeviceType":
                    {
                        return productService.GetAllDeviceTypeIds(EditionsFilterMode.None).Contains(id);
                    }
                case "DeviceFamily":
                    {
                        // A family counts as creatable when at least one device type id comes back
                        // for it.
                        var deviceFamily = new DeviceFamily(id);
                        return productService.GetDeviceTypeIds(deviceFamily, EditionsFilterMode.None).Any();
                    }
                case "CatalogItem":
                    {
                        return true;
                    }
            }

            return false;
        }

        public static string GenerateCreateInSelectedDeviceBtnText(ITextProvider<string> textProvider, string selectedDeviceName)
        {
            if (string.IsNullOrEmpty(selectedDeviceName))
            {
                return string.Empty;
            }

            // Names longer than 24 characters are cut and marked with dots. For example, a
            // 30-character name shows its first 24 characters plus "...", 27 in all. The result is
            // the single format argument of the localized text.
            var nameToShow = selectedDeviceName.Length <= 24 ? selectedDeviceName : $"{selectedDeviceName.Substring(0, 24)}...";
            return string.Format(textProvider.GetText("AdvancedSearch.CreateInSelectedDevice"), nameToShow);
        }

        /// <summary>
        /// Method used to get the device type dictionary when Article is selected
        /// </summary>
        public static Dictionary<string, KeyValuePair<string, bool>> GetDeviceTypeDictionary(
            bool isArticle,
            IProductService productService,
            string id,
            CultureInfo currentCultureInfo)
        {
            // Device types whose "HideInProductSearch" property reads true are dropped, and each
            // remaining id maps to its display text in the given culture.
            var deviceTypesDic = isArticle
                ? productService.GetDeviceTypeIdsForArticle(id, EditionsFilterMode.None)
                    .Where(dt => !productService.GetArticlePropertyValue(dt, "HideInProductSearch").AsBool())
                    .ToDictionary(x => x, y => productService.GetDeviceTypeText(y, currentCultureInfo))
                : null;

            // Non-article ids get null rather than an empty dictionary.
            if (!isArticle) return null;

            var deviceTypesPanelsFamilyOrdered = OrderDeviceTypeDictionary(productService, deviceTypesDic);
            // Every entry starts with false; CanIdsBeCreated sets the flag to true for the types
            // that can take the article.
            return
                deviceTypesPanelsFamilyOrdered.ToDictionary(
                    x => x.Key,
                    y => new KeyValuePair<string, bool>(y.Value, false));
        }

        /// <summary>
        /// Method that filters the device types and indicates if the ids can be created in the current edition
        /// </summary>
        public static Dictionary<string, KeyValuePair<string, bool>> CanIdsBeCreated(
            IProductService productService,
            ISolutionGraph graph,
            Dictionary<string, KeyValuePair<string, bool>> deviceTypesDic,
            string id,
            bool allowedInEdition)
        {
            // Only device types that pass are kept, each with its display text and the flag set to
            // true. For example, {"X": ("text", false)} becomes {"X": ("text", true)} when X's
            // factory accepts the id.
            var supportedDeviceTypes = new Dictionary<string, KeyValuePair<string, bool>>();
            // An excluded id yields an empty dictionary without consulting any factory.
            if (IsExcludedFromSearchCreation(productService, id))
            {
                return supportedDeviceTypes;
            }
            var serviceLocator = Cyravex.ServiceLocation.ServiceLocator.Current;
            var deviceFactoryService = serviceLocator.GetInstance<IDeviceFactoryService>();
            foreach (var item in deviceTypesDic)
            {
                var deviceFactory = deviceFactoryService.GetFactory(item.Key, graph);
                // With allowedInEdition false no entry passes, so the result is empty.
                if (allowedInEdition && deviceFactory.CanAddArticle(id))
                {
                    supportedDeviceTypes.Add(item.Key, new KeyValuePair<string, bool>(item.Value.Key, true));
                }
            }

            return supportedDeviceTypes;
        }

        private static bool IsExcludedFromSearchCreation(IProductService productService, string id)
        {
            // Either property reading true is enough to exclude the id.
            return productService.GetArticlePropertyValue(id, "CannotCreateDeviceTypeFromSearch").AsBool() ||
                   productService.GetArticlePropertyValue(id, "ArticleNotForDeviceCreation").AsBool();
        }

        /// <summary>
        /// Validates if an id that is a device type can be created
        /// </summary>
        public static bool CanDeviceTypeBeCreated(IProductService productService, string id, string type)
        {
            // All three must hold: the type is "DeviceType", the id needs no article to be
            // created, and the editions service does not list it among hidden device types.
            return type == "DeviceType" &&
                   !productService.GetArticlePropertyValue(id, "NeedArticleForDeviceCreation").AsBool() &&
                   !Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<IEditionsService>()
                        .GetHiddenDeviceTypes()
                        .Contains(id);
        }

        /// <summary>
        /// Determines whether an identifiable is the kind of article for advanced search
        /// </summary>
        public static bool IdentifiableIsArticle(string type)
        {
            return type == "Article";
        }

        /// <summary>
        /// Determines whether an identifiable is the kind of device type for advanced search
        /// </summary>
        public static bool IdentifiableIsDeviceType(string type)
        {
            return type == "DeviceType";
        }

        /// <summary>
        /// Determines whether an identifiable is the kind of device family for advanced search
        /// </summary>
        public static bool IdentifiableIsFamily(string type)
        {
            return type == "DeviceFamily";
        }
        #endregion

        #region private methods
        /// <summary>
        /// Orders a dictionary by family
        /// </summary>
        private static Dictionary<string, string> OrderDeviceTypeDictionary(IProductService productService, Dictionary<string, string> deviceTypeDictionary)
        {
            // Keys are family catalog positions, each mapped to the original id and text pair. Ids
            // without a position get a key built from a fixed prefix and a running counter, so
            // each still has a distinct key.
            var dictOrdered = new Dictionary<string, KeyValuePair<string, string>>();
            var itemsWithoutFamilyCount = 0;
            foreach (var item in deviceTypeDictionary)
            {
                var posInCatalog = productService.GetCatalogPosition(item.Key, "Family");
                if (string.IsNullOrEmpty(posInCatalog))
                {
                    posInCatalog = "Swag" + itemsWithoutFamilyCount++;
                }

                // Add throws on a repeated key, so two device types with the same catalog position
                // cannot both be added.
                dictOrdered.Add(posInCatalog, item);
            }

            // Positions are sorted with NaturalStringComparer after each dot becomes an
            // underscore, and the ids and texts go into a new dictionary in that order.
            var dictOrdered2 =
                dictOrdered.OrderBy(dic => dic.Key.Replace(".", "_"), new NaturalStringComparer())
                    .ToDictionary(keyValuePair => keyValuePair.Value.Key, keyValuePair => keyValuePair.Value.Value);

            return dictOrdered2;
        }
        #endregion
    }
}
