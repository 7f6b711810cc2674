/*
 * Fills in default values for module properties that are still unset. OnDeviceSelected queues
 * every selected device graph without condition. Then picks an article property filter by the
 * device type and skips devices that have none. For each module of the device, it asks the filter
 * for property grid items and applies their defaults.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public class BaseSetArticlePropertiesAutoRule : BaseDeviceAutoRule
{
    protected BaseSetArticlePropertiesAutoRule()
    {
        RuleType = "Auto";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        WhenResults.Add(new RuleConstraint
        {
            Object = deviceGraph,
            Rule = this
        });
    }

    public override void Then()
    {
        base.Then();

        var deviceGraphs = GetWhenResultObjects<ISolutionGraph>();

        foreach (var deviceGraph in deviceGraphs)
        {
            var device = GetDevice(deviceGraph);

            var articlePropertyFilter = ArticlePropertyFilterFactory.GetArticlePropertyFilter(device.DeviceTypeId);
            if (articlePropertyFilter == null) continue;

            var articles = device.GetArticlesAllWithOrderOnly<Module>(SolutionGraph, false);
            
            foreach (var article in articles)
            {
                var propertyGridKeyValueContainer = articlePropertyFilter.GetFilteredPropertyItems(article, SolutionGraph, ProductService, FactLocator.ResolveGlobal<IEquipmentIdentifierService>());

                if (propertyGridKeyValueContainer.PropertyGridItems is null) continue;

                foreach (var propertyItem in propertyGridKeyValueContainer.PropertyGridItems)
                {
                    if (propertyItem.SettingName is null) continue;

                    var propertyValue = article.GetProperty(propertyItem.SettingName);

                    // Only null values are replaced, so a setting that already holds any value,
                    // even an empty string, is kept. An item with default X writes X only when the
                    // module has nothing under that setting name.
                    if (propertyValue is null)
                    {
                        article.SetProperty(propertyItem.SettingName, propertyItem.DefaultValue);
                    }
                }
            }
        }
    }
}
