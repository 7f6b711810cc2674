/*
 * Finds the software that every given communication processor can use. Each CP article id is
 * resolved and wrapped in a small catalog item chain, and the chain is used to query the product
 * catalog. Only items present in every CP's catalog are returned. GetCommunicationProcessorArticle
 * supplies such ids from a PC communication processor device.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;


namespace Cyravex.Business.SelectionTool.Specific.SimaticNetSoftware;

public static class SimaticNetSoftwareHelper
{
    /// <summary>
    /// Builds a "Software" item whose parent item carries the CP's Mlfb. The caller queries the
    /// catalog by that parent's id, with this item as the root.
    /// </summary>
    private static CatalogItem CreateParentCatalogItem(IArticle cp)
    {
        var ti = new CatalogItem("Software", string.Empty, null, null,
            new CatalogItem(cp.Mlfb, string.Empty, null, null, null)
            {
                Position = "0"
            });
        ti.Position = "0.1";
        return ti;
    }

    public static IEnumerable<string> GetAvailableSoftwareForCp(ISolutionGraph solutionGraph,
        IProductService productService, IEnumerable<string> communicationProcessorsIds)
    {
        if (!communicationProcessorsIds.Any())
        {
            return Enumerable.Empty<string>();
        }

        var lists = communicationProcessorsIds
            .Select(solutionGraph.GetIdentifiable<Article>)
            .Select(CreateParentCatalogItem)
            .Select(root => productService.GetCatalog(root.ParentCatalogItem!.Id, root)).ToList();

        if (!lists.Any())
        {
            return Enumerable.Empty<string>();
        }


        // Aggregate intersects the catalogs pairwise, so {A,B} and {B,C} give {B}, and a single
        // CP's catalog is returned whole. The match relies on CatalogItem equality.
        return lists
            .Aggregate((previous, next) => previous.Intersect(next)).ToList()
            .Select(catalogItem => catalogItem.Mlfb);
    }

    public static IEnumerable<string> GetCommunicationProcessorArticle(Device cpDevice,
        ISolutionGraph solutionGraph, IProductService productService)
    {
        // A null device or a type other than CommunicationProcessorPc yields an empty list rather
        // than an error.
        if (cpDevice == null)
        {
            return Enumerable.Empty<string>();
        }

        if (cpDevice.DeviceTypeId != "CommunicationProcessorPc")
        {
            return Enumerable.Empty<string>();
        }

        // Takes the first child article in the CommunicationProcessor group and ignores any
        // others.
        var article = solutionGraph.GetChildren<Article>(cpDevice, false).FirstOrDefault(
            article => productService.IsMemberOfArticleGroup(article.Mlfb, "CommunicationProcessor"));
        if (article != null)
        {
            IEnumerable<string> result = new List<string> { article.Id };
            return result;
        }

        return Enumerable.Empty<string>();
    }
}
