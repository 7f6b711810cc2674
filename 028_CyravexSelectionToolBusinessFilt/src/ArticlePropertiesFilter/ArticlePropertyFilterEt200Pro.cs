/*
 * Builds the property grid for an article of this device kind. After the base pass, it keeps the
 * properties whose conditions hold for the article and sets limits and defaults for the SumCurrent
 * and SumCurrent400V settings. A new container bound to the article replaces the base result only
 * when at least one property is kept. A null article, a missing device or an empty property list
 * returns the base result.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.PropertyGrid;
using Cyravex.Shared.Units;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter;
public class ArticlePropertyFilterEt200Pro : ArticlePropertyFilterBase
{
    public override PropertyGridKeyValueContainer GetFilteredPropertyItems(
        Article article,
        ISolutionGraph solutionGraph,
        IProductService productService,
        IEquipmentIdentifierService identifierService)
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
        foreach (var property in propertiesToShow)
        {
            switch (property.SettingName)
            {
                case "SumCurrent":
                    SetSumCurrent(article, productService, property);
                    availableProperties.Add(property);
                    break;
                case "SumCurrent400V":
                    SetSumCurrent400V(article, productService, property);
                    availableProperties.Add(property);
                    break;
                default:
                    availableProperties.Add(property);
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

    /// <summary>
    /// Takes MaxSumCurrent from the article's data, falling back to 4 A when it is missing, and
    /// writes it as the item's upper limit. The default is 0, and the current value is reset to it
    /// on every call, so an entered value does not survive.
    /// </summary>
    private static void SetSumCurrent(Article article, IProductService productService, PropertyGridItem key)
    {
        var maxSumCurrent = productService.GetArticlePropertyValue(article.Mlfb, "MaxSumCurrent");
        if (maxSumCurrent.IsNull)
        {
            maxSumCurrent = ValueWithUnit.Create(4, Unit.Ampere);
        }

        ((PropertyGridNumericUpDownItem)key).Max =
            Convert.ToString(maxSumCurrent, CultureInfo.InvariantCulture);
        key.DefaultValue = "0";
        key.CurrentValue = key.DefaultValue;
    }

    /// <summary>
    /// The upper limit is the article's SumCurrent400V as text, and the default is half of it
    /// parsed with invariant culture, so a limit of 16 gives 8. A limit that double.Parse cannot
    /// read as a plain number throws a FormatException. The current value is always reset to this
    /// default.
    /// </summary>
    private static void SetSumCurrent400V(Article article, IProductService productService, PropertyGridItem key)
    {
        ((PropertyGridNumericUpDownItem)key).Max =
            productService.GetArticlePropertyValue(article.Mlfb, "SumCurrent400V").AsString();
        key.DefaultValue =
            (double.Parse(((PropertyGridNumericUpDownItem)key).Max, CultureInfo.InvariantCulture) / 2).ToString(CultureInfo.InvariantCulture);
        key.CurrentValue = key.DefaultValue;
    }
}
