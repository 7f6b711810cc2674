/*
 * Applies property removals and updates to graph elements and records which objects need their
 * rules re-evaluated. Both public methods skip business objects that are not graph elements and
 * refresh the last write time of identifiables. They add to the caller's rulesTargets set: an
 * article's parent Device and ArticleContainer, or any other element itself. IsOrder updates are
 * special: pseudo articles keep their value, and for other targets the parsed value is also pushed
 * down to non-pseudo child articles.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Helpers;

public static class UpdatePropertiesHelper
{
    public static void RemoveProperties(
        IEnumerable<UpdateBusinessObjectProperty> propertiesToRemove,
        ISolutionGraph graph,
        HashSet<object> rulesTargets)
    {
        foreach (var property in propertiesToRemove)
        {
            if (property.BusinessObject is not GraphElement graphElement) continue;
            graphElement.RemoveProperty(property.PropertyKey);

            if (graphElement is Identifiable identifiable)
                BusinessCommandHelper.UpdateLastWriteTime(graph, identifiable);

            // The article itself is not added; its parents stand in for it, and the set keeps one
            // entry when several articles share a device.
            if (graphElement is Article articleElement)
            {
                var device = graph.GetParent<Device>(articleElement);
                if (device != null) rulesTargets.Add(device);

                var deviceContainer = graph.GetParent<ArticleContainer>(articleElement);
                if (deviceContainer != null) rulesTargets.Add(deviceContainer);
            }
            else
            {
                rulesTargets.Add(graphElement);
            }
        }
    }

    private static void UpdateIsOrderProperty(
        UpdateBusinessObjectProperty updateBusinessObject,
        ISolutionGraph graph, 
        IProductService productService)
    {
        var identifiable = updateBusinessObject.BusinessObject;
        var propertyValue = updateBusinessObject.PropertyValue;
        // A null or non-boolean value leaves the children unchanged, while the caller still sets
        // the raw value on the parent; "True" or true parse to true, "yes" does not.
        if (propertyValue == null) return;
        var parentOk = bool.TryParse(propertyValue.ToString(), out var parentValue);
        if (!parentOk) return;
        // The business object is cast to Identifiable to look up its child articles, and pseudo
        // articles among them are excluded.
        var articles = graph
            .GetChildren<Article>((Identifiable)identifiable)
            .Where(a => !IsPseudoArticle(productService, a));
        foreach (var article in articles) article.IsOrder = parentValue;
    }

    public static void UpdateProperties(
        IEnumerable<UpdateBusinessObjectProperty> updateBusinessObjectsProperties,
        ISolutionGraph graph,
        HashSet<object> rulesTargets,
        IProductService productService)
    {
        foreach (var property in updateBusinessObjectsProperties)
        {
            if (property.BusinessObject is not GraphElement graphElement) continue;
            if (property.PropertyKey == "IsOrder")
            {
                // A pseudo article gets no IsOrder change at all, yet still counts for last write
                // time and rule targets below.
                if (property.BusinessObject is not Article artikel || !IsPseudoArticle(productService, artikel))
                {
                    // Children are updated before the element's own property is set.
                    UpdateIsOrderProperty(property, graph, productService);
                    graphElement.SetProperty(property.PropertyKey, property.PropertyValue);
                }
            }
            else
            {
                graphElement.SetProperty(property.PropertyKey, property.PropertyValue);
            }

            if (graphElement is Identifiable identifiable)
                BusinessCommandHelper.UpdateLastWriteTime(graph, identifiable);

            if (graphElement is Article articleElement)
            {
                var device = graph.GetParent<Device>(articleElement);
                if (device != null) rulesTargets.Add(device);

                var deviceContainer = graph.GetParent<ArticleContainer>(articleElement);
                if (deviceContainer != null) rulesTargets.Add(deviceContainer);
            }
            else
            {
                rulesTargets.Add(graphElement);
            }
        }
    }

    private static bool IsPseudoArticle(IProductService productService, Article a)
    {
        // Pseudo status is membership of the PseudoArticle group, checked by Mlfb through the
        // product service.
        return productService.IsMemberOfArticleGroup(a.Mlfb, "PseudoArticle");
    }
}
