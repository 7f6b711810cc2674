/*
 * Builds the property grid for an article of this device kind. After the base pass, it keeps the
 * properties whose conditions hold for the article, turns the RackLengthActiv setting into
 * RackLength and shows the DC 24 V infeed setting only when its display rule allows it. All other
 * kept properties pass through as they are. A new container bound to the article replaces the base
 * result only when at least one property is kept. A null article, a missing device or an empty
 * property list returns the base result.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.PropertyGrid;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter;

public class ArticlePropertyFilterEt200M : ArticlePropertyFilterBase
{
    public override PropertyGridKeyValueContainer GetFilteredPropertyItems(Article article, ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService identifierService)
    {
        var container = base.GetFilteredPropertyItems(article, solutionGraph, productService, identifierService);
        if (null == article)
        {
            return container;
        }
        var device = solutionGraph.GetDevice(article);
        if (null == device)
        {
            return container;
        }

        var availableProperties = new List<PropertyGridItem>();
        var deviceFamily = productService.GetDeviceFamily(device.DeviceTypeId);
        var propertyList = productService.GetArticleProperties(deviceFamily, new DeviceType(device.DeviceTypeId, deviceFamily));
        if (!propertyList.Any())
        {
            return container;
        }
        var propertiesToShow = propertyList.Keys
             .Where(key => ConditionEvaluator.Evaluate(article, propertyList.GetKeyValue(key), productService));
        foreach (var propertyT in propertiesToShow)
        {
            switch (propertyT.SettingName)
            {
                // The RackLengthActiv item is shown as a fresh combo box named RackLength. It
                // copies the topic, description, value type, default, current value, enabled flag
                // and possible values. Only RackLength items added earlier in the loop are
                // removed, so the order of keys decides which one remains. The casts require the
                // source item to be a combo box.
                case "RackLengthActiv":
                    if (availableProperties.Any(propGrid => propGrid.SettingName == "RackLength"))
                    {
                        availableProperties.RemoveAll(propGrid => propGrid.SettingName == "RackLength");
                    }
                    var propertyContainer = new KeyValueContainer<string, object>();
                    {
                        propertyContainer.AddProperty("Topic", propertyT.Topic);
                        propertyContainer.AddProperty("SettingName", "RackLength");
                        propertyContainer.AddProperty("Description", propertyT.Description);
                        propertyContainer.AddProperty("ValueType", propertyT.ValueType);
                        propertyContainer.AddProperty("DefaultValue", propertyT.DefaultValue);
                        propertyContainer.AddProperty("CurrentValue", propertyT.CurrentValue);
                        propertyContainer.AddProperty("Enabled", propertyT.Enabled);
                        propertyContainer.AddProperty("PossibleValues", ((PropertyGridItemMultiValue)(PropertyGridComboBoxItem)propertyT).PossibleValues);
                    }
                    var propertyRackLengthItem = new PropertyGridComboBoxItem(propertyContainer);
                    availableProperties.Add(propertyRackLengthItem);
                    break;
                case "InfeedBySeparateDc24VoltPowerSupply":
                    // FilterActions.Dc24VInfeed decides from the article, the product data and the
                    // solution graph whether the infeed option applies; if it does not, the item
                    // is left out.
                    if (!FilterActions.Dc24VInfeed.ShouldDisplay(article, productService, solutionGraph))
                        break;
                    availableProperties.Add(propertyT);
                    break;
                default:
                    availableProperties.Add(propertyT);
                    break;
            }
        }
        if (availableProperties.Count > 0)
        {
            container = new PropertyGridKeyValueContainer
            {
                KeyValueContainer = article,
                PropertyGridItems = availableProperties
            };
        }

        return container;
    }
}
