/*
 * Filters an article's property items through a table of actions keyed by setting name. The
 * constructor indexes the given FilterAction objects. GetFilteredPropertyItems keeps the device
 * family's properties whose conditions hold for the article; an item whose setting name has an
 * action is kept only if ShouldDisplay agrees, and SetDefaults then fills in its values. Items
 * without an action pass straight through, and FilterAction only bundles the name with those two
 * delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.PropertyGrid;

namespace Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter;

internal class ConfigurableArticlePropertiesFilter : ArticlePropertyFilterBase
{
    /// <summary>
    /// Lookup from setting name to action, filled only in the constructor.
    /// </summary>
    private readonly IDictionary<string, FilterAction> _filterActions = new Dictionary<string, FilterAction>();

    public ConfigurableArticlePropertiesFilter(IEnumerable<FilterAction> filterActions)
    {
        foreach (FilterAction filterAction in filterActions)
        {
            // Dictionary.Add throws ArgumentException when two actions share a setting name.
            _filterActions.Add(filterAction.SettingName, filterAction);
        }
    }

    public override PropertyGridKeyValueContainer GetFilteredPropertyItems(Article                  article,
                                                                           ISolutionGraph          solutionGraph,
                                                                           IProductService         productService,
                                                                           IEquipmentIdentifierService identifierService)
    {
        // Kept as the result for a missing article, a missing device, or an empty item list.
        var container = base.GetFilteredPropertyItems(article, solutionGraph, productService, identifierService);

        if (null == article)
        {
            return container;
        }

        Device device = solutionGraph.GetDevice(article);

        if (null == device)
        {
            return container;
        }

        DeviceFamily deviceFamily     = productService.GetDeviceFamily(device.DeviceTypeId);
        var          propertyList     = productService.GetArticleProperties(deviceFamily, new DeviceType(device.DeviceTypeId, deviceFamily));
        var          filterPropertyList = propertyList.Keys.Where(key => ConditionEvaluator.Evaluate(article, propertyList.GetKeyValue(key), productService));

        var resultPropertyItems = new List<PropertyGridItem>();

        foreach (var propertyItem in filterPropertyList)
        {
            // Names with no action are filtered only by their conditions.
            if (_filterActions.ContainsKey(propertyItem.SettingName))
            {
                FilterAction filter = _filterActions[propertyItem.SettingName];

                // ShouldDisplay runs first, so SetDefaults never touches an item that will be
                // hidden.
                if (filter.ShouldDisplay.Invoke(article, productService, solutionGraph))
                {
                    filter.SetDefaults.Invoke(productService, solutionGraph, article, propertyItem);
                    resultPropertyItems.Add(propertyItem);
                }
            }
            else
            {
                resultPropertyItems.Add(propertyItem);
            }
        }

        if (resultPropertyItems.Any())
        {
            // A non-empty result always yields a fresh container that holds the article.
            return new PropertyGridKeyValueContainer
                   {
                       KeyValueContainer = article,
                       PropertyGridItems = resultPropertyItems
                   };
        }

        return container;
    }
}

/// <summary>
/// All three members are set only in the constructor; their setters are private.
/// </summary>
internal class FilterAction
{
    /// <summary>
    /// The delegate parameter orders differ: ShouldDisplay takes the article first, while
    /// SetDefaults takes it third.
    /// </summary>
    public FilterAction(string                                                   settingName,
                        Func<Article, IProductService, ISolutionGraph, bool> shouldDisplay,
                        Action<IProductService, ISolutionGraph, Article, PropertyGridItem> setDefaults)
    {
        ShouldDisplay = shouldDisplay;
        SetDefaults   = setDefaults;
        SettingName   = settingName;
    }

    public Action<IProductService, ISolutionGraph, Article, PropertyGridItem> SetDefaults { get; private set; }

    public string SettingName { get; private set; }

    public Func<Article, IProductService, ISolutionGraph, bool> ShouldDisplay { get; private set; }
}
