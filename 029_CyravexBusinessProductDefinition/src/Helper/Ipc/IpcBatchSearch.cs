/*
 * Resolves a searched MLFB to a device type and its price. It selects product-type groups in the
 * family graph whose trunk MLFB is a prefix of the normalized search string and loads one type
 * graph file for each from the family file's folder. It then tries the candidates in order until
 * one can select list values for the MLFB. The accepted candidate is run through the conditioned
 * action processor and checked for visible info options. It then yields the type name with its LN
 * total price. Failures travel as IpcSearchResult values, and TypeGraphsForIpcs reports its
 * failure through a ref parameter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Exceptions;
using Cyravex.Business.ProductDefinition.Model.Prices;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Services;
using Cyravex.Business.Services;
using Cyravex.Logging;
using Cyravex.ServiceLocation;
using Cyravex.XGraph;

namespace Cyravex.Business.ProductDefinition.Helper.Ipc;

public static class IpcBatchSearch
{
    /// <summary>
    /// Type graph files use this extension and lie in the same folder as the family file.
    /// </summary>
    private const string ProductTypeExtension = "capt";

    private static IpcSearchResult FindIpcConfigurationFromCandidates(
        IProductDefinitionGraphService graphService,
        IEnumerable<ProductDefinitionGraph> graphsForIpcs,
        string searchMlfb,
        IBaseProductService baseProductService)
    {
        // Returned unchanged only when there are no candidates.
        var result = new IpcSearchResult(new IpcSearchFailure(0, FailureType.InvalidMlfb));
        foreach (var candidateIpcGraph in graphsForIpcs)
        {
            var productType = candidateIpcGraph.GetSelectedProductType();
            // On failure the result is overwritten with this candidate's failure, so when every
            // candidate fails the last candidate's failure is returned.
            if (IpcQueries.SelectListValuesForMlfbConfiguration(graphService, candidateIpcGraph, productType, searchMlfb, out var failure))
            {
                //run once to have provide calculation context for CAs
                RunConditionedActionProcessor(candidateIpcGraph, baseProductService);
                // An invalid configuration ends the search at once; later candidates are not
                // tried.
                if(IsInvalidConfiguration(candidateIpcGraph, productType))
                    return new IpcSearchResult(new IpcSearchFailure(0, FailureType.InvalidConfiguration));
                // The price is taken only after the conditioned actions have run on this graph.
                var price = IpcHelper.GetTotalPriceForIpc(candidateIpcGraph, PriceType.LN, productType);
                result = new IpcSearchResult(productType.Name, price);
                break;
            }

            result = new IpcSearchResult(failure);
        }

        return result;
    }

    private static bool IsInvalidConfiguration(ProductDefinitionGraph candidateIpcGraph, Group productType)
    {
        // some mlfb combinations are not valid, but it's not detectable during the search itself, we use the visibility of
        // information options as an indicator for an invalid mlfb, if validationValue > 0 we don't have a valid mlfb
        var mlfbListValueToInfoOptions = IpcHelper.GetInvalidMlfbListValueToInfoOption(candidateIpcGraph, productType);
        // Only selected list values that have mapped info options are checked; one visible mapped
        // option is enough to reject the configuration.
        foreach (var selectedListValue in candidateIpcGraph.GetInputElements<OptionListValue>()
                     .Where(el => el.Selected))
        {
            if (mlfbListValueToInfoOptions.ContainsKey(selectedListValue))
            {
                if (mlfbListValueToInfoOptions[selectedListValue].Any(c => c.Visible))
                    return true;
            }
        }
        return false;
    }

    private static void RunConditionedActionProcessor(ProductDefinitionGraph candidateIpcGraph, IBaseProductService productService)
    {
        var conditionProcessor = new ConditionedActionProcessor(candidateIpcGraph, productService);
        conditionProcessor.Process();
    }

    /// <summary>
    /// Given loaded graphs, find the families graph for the mlfb
    /// </summary>
    public static IXGraph FindIpcTypeGraphForMlfb(IEnumerable<IXGraph> graphs, string searchMlfb)
    {
        // The family graph is the ProductFamily-level graph with no selected type; null is
        // returned if it, a prefix match, or a type graph with the matching group Id is missing,
        // and only the first matching group is used.
        var familyGraph =
            graphs.OfType<IProductDefinitionGraph>()
                .FirstOrDefault(graph => (graph.ProductLevel == ProductLevels.ProductFamily) && graph.GetSelectedProductType() == null);
        if (familyGraph == null)
            return null;

        var ipcGroup = GetIpcModelsMatchingSearchPrefix(familyGraph, searchMlfb).FirstOrDefault();
        if (ipcGroup == null)
            return null;

        return graphs.OfType<IProductDefinitionGraph>()
            .FirstOrDefault(graph => graph.GetSelectedProductType() != null && graph.GetSelectedProductType().Id == ipcGroup.Id);
    }

    public static IEnumerable<Group> GetIpcModelsMatchingSearchPrefix(IProductDefinitionGraph familyGraph, string searchString)
    {
        if (familyGraph == null)
            return Enumerable.Empty<Group>();

        var productTypeGroups =
            familyGraph.GetInputElements<Group>().Where(group => group.ProductType).ToList();
        if (!productTypeGroups.Any())
        {
            GLog.Info(familyGraph, "Batch search: No product type group found in graph.");
            return Enumerable.Empty<Group>();
        }

        // Each type group is mapped to its trunk MLFB once; the match is an ordinal-like invariant
        // StartsWith, e.g. trunk "AB12" matches "AB12345" but not "AB1".
        var ipcTrunkMlfbLookup =
            productTypeGroups.ToDictionary(group => group,
                (typeGroup) => IpcHelper.GetTrunkMlfb(familyGraph, typeGroup));
        return productTypeGroups.Where((typeGroup) => searchString.StartsWith(ipcTrunkMlfbLookup[typeGroup], StringComparison.InvariantCulture));
    }

    private static IProductDefinitionGraph LoadTypeGraph(string typeFilePath, IFileAccess fileAccess)
    {
        // Reads the file text, parses it as XML and deserializes the root with a ProductType
        // factory; a wrong result type, a wrong level or no selected product type throws
        // ProductDefinitionGraphException.
        var typeGraph =
            XGraphXmlSerializer.Deserialize(XDocument.Parse(fileAccess.ReadAllAsText(typeFilePath)).Root, new ProductDefinitionGraphFactory(ProductLevels.ProductType)) as IProductDefinitionGraph;
        if (typeGraph == null)
            throw new ProductDefinitionGraphException("Deserialized graph is not an IProductDefinitionGraph");

        if (typeGraph.ProductLevel != ProductLevels.ProductType)
            throw new ProductDefinitionGraphException("Graph is not of type ProductFamily");

        if (typeGraph.GetSelectedProductType() == null)
        {
            throw new ProductDefinitionGraphException("No selected product type in file " + typeFilePath);
        }
        return typeGraph;
    }

    public static string PathToProductTypeFile(string ipcDeviceTypeName, string pathToFamily)
    {
        if(string.IsNullOrEmpty(pathToFamily))
            return string.Empty;
        // Example: family ".../data/fam.xml" and type "TypeA" give ".../data/TypeA.capt"; because
        // ChangeExtension replaces any existing extension, a name "T1.5" gives "T1.capt".
        var typeFilePath = System.IO.Path.ChangeExtension(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(pathToFamily), ipcDeviceTypeName), ProductTypeExtension);
        if (System.IO.File.Exists(typeFilePath))
            return typeFilePath;
        return string.Empty;
    }

    public static IpcSearchResult Search(IProductDefinitionGraphService graphService, string familyFilePath, IProductDefinitionGraph familyGraph, string searchMlfb, IFileAccess fileAccess)
    {
        var normalizedMlbf = IpcQueries.NormalizeMlfb(searchMlfb, false);
        var ipcNames = GetIpcModelsMatchingSearchPrefix(familyGraph, normalizedMlbf).Select(ipc => ipc.Name);
        // Stays the result when no type group matches the prefix, since TypeGraphsForIpcs then
        // returns an empty list without assigning.
        var result = new IpcSearchResult(new IpcSearchFailure(0, FailureType.IpcDefinitionDoesNotExist));
        IEnumerable<ProductDefinitionGraph> graphsForIpcs = TypeGraphsForIpcs(familyFilePath, ipcNames, ref result, fileAccess);
        if (!graphsForIpcs.Any())
            return result;// empty graph or failures are due to some reference data mismatch so we won't find a valid IPC option for the search

        // Resolved only when there are candidate graphs, so a service locator must be configured
        // by then.
        var productService = ServiceLocator.Current.GetInstance<IBaseProductService>();

        return FindIpcConfigurationFromCandidates(graphService, graphsForIpcs, normalizedMlbf, productService);
    }

    private static IEnumerable<ProductDefinitionGraph> TypeGraphsForIpcs(string familyFilePath, IEnumerable<string> ipcNames, ref IpcSearchResult searchResult, IFileAccess fileAccess)
    {
        var productTypeGraphs = new List<ProductDefinitionGraph>();
        // The first type file that cannot be found aborts the whole list, dropping graphs already
        // loaded and setting the failure.
        foreach (var ipcDeviceTypeName in ipcNames)
        {
            var typeFilePath = PathToProductTypeFile(ipcDeviceTypeName, familyFilePath);
            if (string.IsNullOrEmpty(typeFilePath))
            {
                searchResult = new IpcSearchResult(new IpcSearchFailure(0, FailureType.IpcDefinitionDoesNotExist));
                return new List<ProductDefinitionGraph>(); //empty like search result
            }
            GLog.Info("IpcBatchSearch", "Looking in file {typeFilePath} for candidateIpc {ipcName}", typeFilePath, ipcDeviceTypeName);
            var graphForIpcType = LoadTypeGraph(typeFilePath, fileAccess);
            if(graphForIpcType == null)
            {
                searchResult = new IpcSearchResult(new IpcSearchFailure(0, FailureType.IpcDefinitionFailedToLoad));
                return new List<ProductDefinitionGraph>();//empty like search result
            }
            productTypeGraphs.Add(graphForIpcType as ProductDefinitionGraph);
        }
        return productTypeGraphs;
    }
}
