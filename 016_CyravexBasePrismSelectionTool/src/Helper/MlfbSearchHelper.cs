/*
 * Finds articles, identified by order numbers called MLFBs, that match a product search, in two
 * ways. CompareWithStaticMlfbs narrows the catalogue by family, device type and edition, then by
 * the search text, and keeps only articles that have at least one device type.
 * CompareWithConfiguredMlfbs checks instead whether a long search string is a configurable IPC
 * order number. It does this by deserializing the IPC product definition graph twice: once to find
 * a base model by prefix, then once for that model's delivery graph. The Normalize helpers strip
 * separator characters so that differently formatted numbers and names can be compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.ValueObjects.Search;
using Cyravex.Business;
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using IBaseProductService = Cyravex.Business.Services.IBaseProductService;

namespace Cyravex.Base.Prism.SelectionTool.Helper
{
    public static class MlfbSearchHelper
    {
        /// <summary>
        /// Checks the HideInProductSearch property first, so a hidden article is rejected without
        /// the article group lookup. Otherwise the article is accepted unless it belongs to the
        /// PseudoArticle group.
        /// </summary>
        public static bool ArticleCanBeUsedInProductSearch(IProductService productService, string mlfb)
        {
            if (productService.GetArticlePropertyValue(mlfb, "HideInProductSearch").AsBool())
            {
                return false;
            }

            return !productService.IsMemberOfArticleGroup(mlfb, "PseudoArticle");
        }

        /// <summary>
        /// Lazily drops search results whose MLFB has no device type ids. It always passes
        /// EditionsFilterMode.None, so it does not repeat the edition filter chosen by the caller.
        /// </summary>
        private static IEnumerable<SearchResult> ArticlesWithDeviceType(
            IProductService productService,
            IEnumerable<SearchResult> searchResults
        )
        {
            return searchResults.Where(
                searchResult =>
                    productService.GetDeviceTypeIdsForArticle(searchResult.Mlfb, EditionsFilterMode.None).Any()
            );
        }

        /// <summary>
        /// Returns at most one result, made from the search string itself and its base MLFB. Any
        /// failed check returns an empty sequence rather than null.
        /// </summary>
        private static IEnumerable<SearchResult> CompareWithConfiguredIpcMlfb(
            IXmlResourceService xmlResourceService,
            IProductService productService,
            IDeliveryXmlSerializer deliveryXmlSerializer,
            IProductDefinitionGraphService graphService,
            string searchMlfb,
            string familyFilter,
            string deviceTypeFilter
        )
        {
            //Zusätzlich dazu wird zurzeit noch die Übereinstimmung des (beginn des) Ipc-Mlfbs mit den Ipc-Produkt-Definitionen überprüft.
            //Es werden konfigurierte Ipc-Mlfbs zu den Treffern hinzugefügt, wenn sie den Filtern entsprechen.

            if (!string.IsNullOrEmpty(familyFilter) && familyFilter != "Ipc")
            {
                return Enumerable.Empty<SearchResult>();
            }

            // Only inputs of at least 18 characters are checked, so short or partial search text
            // never reaches the IPC graphs.
            if (string.IsNullOrEmpty(searchMlfb) || searchMlfb.Length < 18)
            {
                return Enumerable.Empty<SearchResult>();
            }

            // The first graph is deserialized at the Type level with type id "Ipc" and gives the
            // candidate base models whose order-number prefix matches the search string.
            var prefixMatchingIpcBaseModels = IpcBatchSearch.GetIpcModelsMatchingSearchPrefix(
                DeserializeIpcDeliveryGraph(xmlResourceService, productService, deliveryXmlSerializer,
                    ProductLevels.Type, "Ipc"),
                searchMlfb);
            // Only the first prefix match is used; any other candidates are ignored.
            var bestMatchingIpcBaseModel = prefixMatchingIpcBaseModels.FirstOrDefault();

            if (bestMatchingIpcBaseModel == null)
            {
                return Enumerable.Empty<SearchResult>();
            }

            // A device type filter counts only when it is set, and it must then equal the base
            // model name exactly.
            if (!string.IsNullOrEmpty(deviceTypeFilter) && deviceTypeFilter != bestMatchingIpcBaseModel.Name)
            {
                //Der Basismodell-Name der Ipc-Variante stimmt nicht mit dem eingeschränkten Filter überein!
                return Enumerable.Empty<SearchResult>();
            }

            // The second graph is loaded at the DeliveryModel level for the chosen base model.
            // This is the graph that the configuration check works on.
            var ipcBaseDeliveryGraph = DeserializeIpcDeliveryGraph(xmlResourceService, productService,
                deliveryXmlSerializer, ProductLevels.DeliveryModel, bestMatchingIpcBaseModel.Name);

            if (ipcBaseDeliveryGraph == null)
            {
                return Enumerable.Empty<SearchResult>();
            }

            var ipcTypeOfBaseModel = ipcBaseDeliveryGraph.GetSelectedProductType();

            // Tries to select list values in the delivery graph that reproduce the full search
            // MLFB, and reports through the bool whether this was possible.
            var mlfbResultIsConfigurable = IpcQueries.SelectListValuesForMlfbConfiguration(
                graphService,
                ipcBaseDeliveryGraph,
                ipcTypeOfBaseModel,
                searchMlfb);

            if (!mlfbResultIsConfigurable)
            {
                return Enumerable.Empty<SearchResult>();
            }

            // The result pairs the searched MLFB with the base MLFB read from the configured
            // delivery graph.
            var baseMlfb = IpcHelper.GetBaseMlfb(ipcBaseDeliveryGraph, ipcTypeOfBaseModel);

            return new List<SearchResult> {new SearchResult(searchMlfb, baseMlfb)};
        }

        /// <summary>
        /// Returns exactly the IPC comparison result, so an empty sequence means no configured IPC
        /// match.
        /// </summary>
        public static IEnumerable<SearchResult> CompareWithConfiguredMlfbs(
            IXmlResourceService xmlResourceService,
            IProductService productService,
            IDeliveryXmlSerializer deliveryXmlSerializer,
            IProductDefinitionGraphService graphService,
            string searchMlfb,
            string familyFilter,
            string deviceTypeFilter
        )
        {
            var ipcMatches = CompareWithConfiguredIpcMlfb(xmlResourceService, productService,
                deliveryXmlSerializer, graphService, searchMlfb, familyFilter, deviceTypeFilter);

            return ipcMatches;
        }

        /// <summary>
        /// Works in three stages: collect the MLFBs allowed by the filters and edition setting,
        /// match them against the search text, then drop those without a device type. The first and
        /// last stages are lazy, so the work runs when the caller enumerates the result.
        /// </summary>
        public static IEnumerable<SearchResult> CompareWithStaticMlfbs(
            IProductService productService,
            string searchText,
            string familyFilter,
            string deviceTypeFilter,
            Func<string, string> textLookup,
            bool ignoresEdition,
            CancellationToken? token
        )
        {
            var allMlfbsForFilterSettings = GetMlfbsForFilterSettings(productService, familyFilter, deviceTypeFilter,
                ignoresEdition);

            var matchingMlfbs = FilterMlfbsBySearchTerm(allMlfbsForFilterSettings, searchText, textLookup, token);

            return ArticlesWithDeviceType(productService, matchingMlfbs);
        }

        /// <summary>
        /// Returns null when no resource path is registered for "Ipc", which the caller at the
        /// delivery-model stage checks for.
        /// </summary>
        private static IProductDefinitionGraph DeserializeIpcDeliveryGraph(
            IXmlResourceService xmlResourceService,
            IBaseProductService productService,
            IDeliveryXmlSerializer deliveryXmlSerializer,
            ProductLevels productLevel,
            string typeId
        )
        {
            var ipcXmlPath = xmlResourceService.GetPathOfProductDefinitionGraph("Ipc");

            if (string.IsNullOrEmpty(ipcXmlPath))
            {
                return null;
            }

            var graph = deliveryXmlSerializer.Deserialize(ipcXmlPath, typeId, productLevel, true);
            // Conditioned actions are processed against the product service before the graph is
            // returned, so both callers get a graph that has already gone through this step.
            ProcessorValueHelper.ProcessConditionedActions(graph, productService);
            return graph;
        }

        private static IEnumerable<SearchResult> FilterMlfbsBySearchTerm(
            IEnumerable<string> mlfbsValidInContext,
            string searchText,
            Func<string, string> textLookup,
            CancellationToken? token)
        {
            // With no search text, every MLFB allowed by the filters becomes a result, and the
            // cancellation token is not consulted.
            if (string.IsNullOrEmpty(searchText))
            {
                return mlfbsValidInContext.Select(mlfb => new SearchResult(mlfb));
            }

            // Two forms of the search text are kept: the lowercased text for description matching,
            // and a form with spaces and dashes removed for MLFB matching.
            var searchTextLower = searchText.ToLower();
            var normalizedSearchText = NormalizeMlfb(searchTextLower);
            var matches = new List<SearchResult>();
            foreach (var mlfb in mlfbsValidInContext)
            {
                // On cancellation the loop stops and returns the matches collected so far, not an
                // empty list.
                if (token is { IsCancellationRequested: true })
                {
                    break;
                }

                // An MLFB matches by its own normalized number or, failing that, by its
                // description. For example, the search "6ES7 214-1" becomes "6es72141", which is
                // contained in "6ES7214-1AG40-0XB0" normalized and lowercased. If the search
                // normalizes to empty, such as "- -", only descriptions are compared.
                if (string.IsNullOrEmpty(normalizedSearchText) ||
                    !NormalizeMlfb(mlfb).ToLower().Contains(normalizedSearchText))
                {
                    var descriptionText = textLookup.Invoke(mlfb);
                    // A null description counts as no match.
                    if (descriptionText == null || !descriptionText.ToLower().Contains(searchTextLower))
                    {
                        continue;
                    }
                }

                matches.Add(new SearchResult(mlfb));
            }

            return matches;
        }

        private static IEnumerable<string> GetAllMlfbsForDeviceFamily(
            IProductService productService,
            string familyFilter,
            EditionsFilterMode editionFilter)
        {
            return productService.GetDeviceTypeIds(new DeviceFamily(familyFilter), editionFilter)
                .Where(dt => !productService.GetPropertyValueById(dt, "HideInProductSearch", false).AsBool())
                .SelectMany(dt => productService.GetArticlesForDeviceType(dt, false, editionFilter))
                .Where(mlfb => ArticleCanBeUsedInProductSearch(productService, mlfb));
        }

        private static IEnumerable<string> GetAllMlfbsForDeviceType(
            IProductService productService,
            string deviceTypeFilter,
            EditionsFilterMode editionFilter)
        {
            return productService.GetArticlesForDeviceType(deviceTypeFilter, false, editionFilter)
                .Where(mlfb => ArticleCanBeUsedInProductSearch(productService, mlfb));
        }

        private static IEnumerable<string> GetMlfbsForAllDeviceFamilies(
            IProductService productService,
            EditionsFilterMode editionFilter)
        {
            return productService.GetAllMlfb(editionFilter)
                .Where(mlfb => ArticleCanBeUsedInProductSearch(productService, mlfb));
        }

        /// <summary>
        /// Converts ignoresEdition into the edition mode used for every catalogue lookup in the
        /// chosen branch.
        /// </summary>
        private static IEnumerable<string> GetMlfbsForFilterSettings(
            IProductService productService,
            string familyFilter,
            string deviceTypeFilter,
            bool ignoresEdition
        )
        {
            var editionFilter = ignoresEdition ? EditionsFilterMode.None : EditionsFilterMode.Use;
            var familyFilterApplies = !string.IsNullOrEmpty(familyFilter);
            var deviceTypeFilterApplies = !string.IsNullOrEmpty(deviceTypeFilter);
            // No filters gives the whole catalogue, and a family filter alone gives that family's
            // device types. Whenever a device type filter is set, it alone decides the result and
            // any family filter is ignored.
            return !familyFilterApplies && !deviceTypeFilterApplies
                ? GetMlfbsForAllDeviceFamilies(productService, editionFilter)
                : familyFilterApplies && !deviceTypeFilterApplies
                    ? GetAllMlfbsForDeviceFamily(productService, familyFilter, editionFilter)
                    : GetAllMlfbsForDeviceType(productService, deviceTypeFilter, editionFilter);
        }

        /// <summary>
        /// Null or empty input gives an empty string, which FilterMlfbsBySearchTerm treats as a
        /// search that only descriptions can satisfy.
        /// </summary>
        internal static string NormalizeMlfb(string originalMlfb)
        {
            if (string.IsNullOrEmpty(originalMlfb))
            {
                return "";
            }

            return StringWithWhiteSpaceDashStripped(originalMlfb);
        }

        private static string StringWithWhiteSpaceDashStripped(string originalMlfb)
        {
            return originalMlfb.Replace(" ", "").Replace("-", "");
        }

        /// <summary>
        /// Removes spaces, underscores, dashes, dots and commas, so "S7-1200 CPU_1.2" becomes
        /// "S71200CPU12".
        /// </summary>
        public static string NormalizeDeviceTypeName(string deviceTypeName)
        {
            return deviceTypeName.Replace(" ", "").Replace("_", "").Replace("-", "").Replace(".", "").Replace(",", "");
        }

        /// <summary>
        /// Trims every trailing character named by question or backslash, repeatedly, so "ABC-.-"
        /// becomes "ABC". Characters inside the string are kept.
        /// </summary>
        public static string NormalizeIpcMlfb(string ipcMlfb)
        {
            const char question = '.';
            const char backslash = '-';
            return ipcMlfb.TrimEnd(question, backslash);
        }
    }
}
