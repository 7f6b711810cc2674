/*
 * Builds the property grid for an article of this device kind. After the base pass on the
 * equipment items, it keeps only the article properties whose conditions hold for the article and
 * sets upper limits for the two sum-current settings. Each kept property goes into a new container
 * bound to the article; when none is kept, the base result is returned unchanged. A null article
 * or a missing device also returns the base result.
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
internal class ArticlePropertyFilterEt200Al : ArticlePropertyFilterBase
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
        var deviceFamily = productService.GetDeviceFamily(device.DeviceTypeId);
        var propertyList = productService.GetArticleProperties(deviceFamily, new DeviceType(device.DeviceTypeId, deviceFamily));
        // ConditionEvaluator decides for each key, using the value paired with that key, whether
        // the property applies to this article.
        var propertiesToShow = propertyList.Keys
             .Where(key => ConditionEvaluator.Evaluate(article, propertyList.GetKeyValue(key), productService));
        var availableProperties = new List<PropertyGridItem>();
        foreach (var property in propertiesToShow)
        {
            switch (property.SettingName)
            {
                // Both sum-current settings stay in the list either way; only their limits and
                // current values are adjusted.
                case "SumCurrent1L":
                    SetMaxSumCurrent1L(property, article, productService);
                    availableProperties.Add(property);
                    break;

                case "SumCurrent2L":
                    SetMaxSumCurrent2L(property, article, productService);
                    availableProperties.Add(property);
                    break;

                default:
                    availableProperties.Add(property);
                    break;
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
    /// Reads SumCurrent1LMax for the article's Mlfb, and a missing value gives a limit of 0. The
    /// limit is written with invariant culture, so 8 becomes "8" and 2.5 becomes "2.5". The item
    /// must be a numeric up-down item or the cast throws. An empty current value is filled from the
    /// default; a value already entered stays.
    /// </summary>
    private void SetMaxSumCurrent1L(PropertyGridItem key, Article article, IProductService productService)
    {
        var maxValueForSumCurrent = productService.GetArticlePropertyValue(article.Mlfb, "SumCurrent1LMax");
        var max = !maxValueForSumCurrent.IsNull ? maxValueForSumCurrent.AsDouble() : 0;
        ((PropertyGridNumericUpDownItem)key).Max = max.ToString(CultureInfo.InvariantCulture);
        if (string.IsNullOrEmpty(key.CurrentValue))
        {
            key.CurrentValue = key.DefaultValue;
        }
    }

    /// <summary>
    /// Works the same way as the 1L variant but reads SumCurrent2LMax, so the two limits are
    /// independent.
    /// </summary>
    private void SetMaxSumCurrent2L(PropertyGridItem key, Article article, IProductService productService)
    {
        var maxValueForSumCurrent = productService.GetArticlePropertyValue(article.Mlfb, "SumCurrent2LMax");
        var max = !maxValueForSumCurrent.IsNull ? maxValueForSumCurrent.AsDouble() : 0;
        ((PropertyGridNumericUpDownItem)key).Max = max.ToString(CultureInfo.InvariantCulture);
        if (string.IsNullOrEmpty(key.CurrentValue))
        {
            key.CurrentValue = key.DefaultValue;
        }
    }
}
