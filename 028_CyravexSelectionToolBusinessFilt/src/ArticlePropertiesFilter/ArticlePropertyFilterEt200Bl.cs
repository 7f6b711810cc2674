/*
 * Builds the property grid for an article of this device kind. After the base pass, it keeps the
 * properties whose conditions hold for the article and shows the SumCurrent setting only when the
 * article's outputs can carry current. The sum-current limit comes from the output count and the
 * per-output current, and the other kept properties pass through unchanged. A new container bound
 * to the article replaces the base result only when at least one property is kept.
 */
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.PropertyGrid;
using Cyravex.Shared.Units;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter;
internal sealed class ArticlePropertyFilterEt200Bl : ArticlePropertyFilterBase
{
    public override PropertyGridKeyValueContainer GetFilteredPropertyItems(Article article, ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService identifierService)
    {
        var container = base.GetFilteredPropertyItems(article, solutionGraph, productService, identifierService);
        var device = solutionGraph.GetDevice(article);
        if (null == device)
        {
            return container;
        }
        var deviceFamily = productService.GetDeviceFamily(device.DeviceTypeId);
        var propertyList = productService.GetArticleProperties(deviceFamily, new DeviceType(device.DeviceTypeId, deviceFamily));
        var propertiesToShow = propertyList.Keys
            .Where(key => ConditionEvaluator.Evaluate(article, propertyList.GetKeyValue(key), productService));

        var availableProperties = new List<PropertyGridItem>();

        foreach (var property in propertiesToShow)
        {
            if (property.SettingName == "SumCurrent")
            {
                var maxSumCurrent = CalculateMaxSumCurrent(article.Mlfb, productService);

                // A limit of zero or less drops SumCurrent entirely, for example for an article
                // with no digital outputs.
                if (maxSumCurrent > ValueWithUnit.Create(0, Unit.Ampere))
                {
                    SetSumCurrentValues(property, maxSumCurrent);
                    availableProperties.Add(property);
                }
            }
            else
            {
                availableProperties.Add(property);
            }
        }

        if (availableProperties.Any())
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
    /// Multiplies the output count by the per-output current and tags the product as amperes, so 8
    /// outputs at 0.5 give 4 A.
    /// </summary>
    private static ValueWithUnit CalculateMaxSumCurrent(string mlfb, IProductService productService)
    {
        var digitalOutputCount = productService.GetPropertyValueById(mlfb, "DigitalOutputCount", false).AsDouble();
        var digitalOutputCurrent = productService.GetPropertyValueById(mlfb, "DigitalOutputCurrent", false).AsDouble();

        return (digitalOutputCurrent * digitalOutputCount).As(Unit.Ampere);
    }

    /// <summary>
    /// Sets the range from 0 to the computed limit and the default to half of it, so 4 A gives a
    /// default of 2. A current value already entered is kept; an empty one takes the default.
    /// </summary>
    private static void SetSumCurrentValues(PropertyGridItem key, ValueWithUnit maxSumCurrent)
    {
        var item = (PropertyGridNumericUpDownItem)key;
        item.Min = "0";
        item.Max = maxSumCurrent.AsString();
        item.DefaultValue = (maxSumCurrent.AsDouble() / 2).ToString(CultureInfo.InvariantCulture);

        if (string.IsNullOrEmpty(key.CurrentValue))
        {
            key.CurrentValue = key.DefaultValue;
        }
    }
}
