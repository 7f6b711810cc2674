/*
 * Prepares the equipment-related property items for the article's device type and hands back a
 * property container. It looks up the article's device in the solution graph and asks the product
 * service for the device family and its article properties. It then fills the unit and location
 * combo boxes with tag choices and sets the label default. The returned container is the empty one
 * built at the start; the work lies in changing the property items themselves. Each derived filter
 * shown calls this first.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter;

public class ArticlePropertyFilterBase : IArticlePropertyFilter
{
    public virtual PropertyGridKeyValueContainer GetFilteredPropertyItems(Article article, ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService identifierService)
    {
        var container = new PropertyGridKeyValueContainer();
        var device = solutionGraph.GetDevice(article);


        // An article with no device in the graph, or a device type with no properties, ends the
        // method with the empty container.
        if (device is null)
        {
            return container;
        }

        var deviceFamily = productService.GetDeviceFamily(device.DeviceTypeId);
        var properties = productService.GetArticleProperties(deviceFamily, new DeviceType(device.DeviceTypeId, deviceFamily));



        if (!properties.Any())
        {
            return container;
        }

        // Only an item named EquipmentUnit that is a combo box gets this list. Its choices start
        // with a None entry, followed by one entry per unit tag built from the tag's identifier
        // and Guid.
        if (properties.FirstOrDefault(fsp => fsp.Key.SettingName == "EquipmentUnit").Key is PropertyGridComboBoxItem property1)
        {
            var unitValues = new List<PossibleValueItem> { new PossibleValueItem("EquipmentUnit.None", "EquipmentUnit.None") };
            unitValues.AddRange(identifierService.UnitTags().Select(t => new PossibleValueItem(t.Identifier, t.Guid)));
            property1.PossibleValues = unitValues;
        }

        if (properties.FirstOrDefault(fsp => fsp.Key.SettingName == "EquipmentLocation").Key is PropertyGridComboBoxItem property2)
        {
            var locationValues = new List<PossibleValueItem> { new PossibleValueItem("EquipmentLocation.None", "EquipmentLocation.None") };
            locationValues.AddRange(identifierService.LocationTags().Select(t => new PossibleValueItem(t.Identifier, t.Guid)));
            property2.PossibleValues = locationValues;
        }

        var property = properties.FirstOrDefault(s => s.Key.SettingName == "EquipmentLabel").Key;
        if (property != null)
        {
            // Pseudo articles get an empty label default; every other article gets the tag the
            // identifier service gives for it.
            if (!IsPseudoArticle(article, productService))
            {
                property.DefaultValue = identifierService.GetTagFor(article);
            }
            else
            {
                property.DefaultValue = string.Empty;
            }
        }

        return container;
    }

    /// <summary>
    /// Membership is decided by the article's Mlfb in the PseudoArticle group.
    /// </summary>
    private static bool IsPseudoArticle(Article article, IProductService productService)
    {
        return productService.IsMemberOfArticleGroup(article.Mlfb, "PseudoArticle");
    }
}
