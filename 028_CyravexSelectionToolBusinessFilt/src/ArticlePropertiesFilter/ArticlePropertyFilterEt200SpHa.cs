/*
 * Builds the property-grid items shown for an article on an ET200_SP_HA device and gives two
 * current settings special handling. GetFilteredPropertyItems asks the product service for the
 * device family's properties and keeps those whose conditions hold for the article. It then sets
 * limits and defaults on the SumCurrent and SumCurrent500V items before collecting them.
 * ShowSumCurrent and its helpers decide whether SumCurrent appears at all, while SetMaxSumCurrent
 * and SetSumCurrent500V write Max, Min, DefaultValue and CurrentValue straight into the items.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.Business.SelectionTool.Specific.IoSystems.SpHa;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.PropertyGrid;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter;

public class ArticlePropertyFilterEt200SpHa : ArticlePropertyFilterBase
{
    public override PropertyGridKeyValueContainer GetFilteredPropertyItems(Article article,
                                                                           ISolutionGraph solutionGraph,
                                                                           IProductService productService,
                                                                           IEquipmentIdentifierService identifierService)
    {
        // This base result is returned unchanged when there is no article, no device, or no
        // property survives filtering.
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

        List<PropertyGridItem> resultPropertyItems = new List<PropertyGridItem>();

        DeviceFamily                                              deviceFamily = productService.GetDeviceFamily(device.DeviceTypeId);
        Dictionary<PropertyGridItem, IEnumerable<Condition>> propertyList = productService.GetArticleProperties(deviceFamily, new DeviceType(device.DeviceTypeId, deviceFamily));
        // Deferred query: each key's conditions are evaluated only when the loop below enumerates
        // it, once per key.
        IEnumerable<PropertyGridItem>                        filterPropertyList = propertyList.Keys.Where(key => ConditionEvaluator.Evaluate(article, propertyList.GetKeyValue(key), productService));

        foreach (var property in filterPropertyList)
        {
            switch (property.SettingName)
            {
            case "SumCurrent":
                // Irregular DI modules get a fixed 0.6 A ceiling; every other article takes
                // MaxSumCurrent from the product data for its order number.
                ValueWithUnit maxSumCurrent = Et200SpHaHelper.IsIrregularDiModule(solutionGraph, article)
                                                  ? 0.6.As(Unit.Ampere)
                                                  : productService.GetArticlePropertyValue(article.Mlfb, "MaxSumCurrent");

                // A SumCurrent item that fails ShowSumCurrent is dropped rather than added with
                // empty limits.
                if (ShowSumCurrent(productService, solutionGraph, article, maxSumCurrent))
                {
                    // The default-current formula is chosen by an exact order-number match, not by
                    // the IsIrregularDiModule check used for the maximum above.
                    SetMaxSumCurrent(property, maxSumCurrent, article.Mlfb == "6DL1132-6BH00-0PH1");
                    resultPropertyItems.Add(property);
                }

                break;
            case "SumCurrent500V":
                // SumCurrent500V is always added, with its limits read from product data.
                SetSumCurrent500V(article, productService, property);
                resultPropertyItems.Add(property);
                break;
            default:
                resultPropertyItems.Add(property);
                break;
            }
        }

        if (resultPropertyItems.Any())
        {
            // The base container is replaced only when something survived; an empty result falls
            // through to the base container.
            container = new PropertyGridKeyValueContainer
                        {
                            KeyValueContainer  = article,
                            PropertyGridItems = resultPropertyItems
                        };
        }

        return container;
    }

    /// <summary>
    /// Both group memberships are required for a sub-article to count.
    /// </summary>
    private static bool IsPseudoTerminalblock(IProductService productService, Article a) =>
        productService.IsMemberOfArticleGroup(a.Mlfb, "Terminalblock")
        && productService.IsMemberOfArticleGroup(a.Mlfb, "PseudoArticle");

    /// <summary>
    /// Only direct sub-articles are inspected, not deeper descendants.
    /// </summary>
    private static bool IsRedundantModule(IProductService productService, ISolutionGraph solutionGraph, Article module) =>
        module.GetSubArticlesDirect<Article>(solutionGraph)
              .Any(a => IsPseudoTerminalblock(productService, a));

    private static void SetMaxSumCurrent(PropertyGridItem key, ValueWithUnit maxSumCurrent, bool isIrregular)
    {
        // Hard cast: an item of any other type throws InvalidCastException.
        PropertyGridNumericUpDownItem upDownItem = (PropertyGridNumericUpDownItem) key;
        upDownItem.Max = maxSumCurrent.AsUnit(Unit.Ampere).AsString();

        key.DefaultValue = isIrregular
                               ? Et200SpHaHelper.CalculateDefaultSumCurrent(maxSumCurrent).AsString()
                               : Et200SpHelper.CalculateDefaultSumCurrent(maxSumCurrent).AsString();

        // A value already entered is kept; only an empty one takes the newly computed default.
        if (string.IsNullOrEmpty(key.CurrentValue))
        {
            key.CurrentValue = key.DefaultValue;
        }
    }

    private bool ShowSumCurrent(IProductService productService, ISolutionGraph solutionGraph, Article module, ValueWithUnit maxSumCurrent)
    {
        // A maximum of zero or below hides the item, e.g. a product value of 0 A returns false
        // here.
        if (maxSumCurrent <= 0.As(Unit.Ampere))
        {
            return false;
        }

        return !IsRedundantModule(productService, solutionGraph, module);
    }

    private static void SetSumCurrent500V(Article article, IProductService productService, PropertyGridItem key)
    {
        PropertyGridNumericUpDownItem key500async = (PropertyGridNumericUpDownItem) key;

        key500async.Max = productService.GetArticlePropertyValue(article.Mlfb, "SumCurrent500V").AsString();
        key500async.Min = productService.GetArticlePropertyValue(article.Mlfb, "MinSumCurrent500V").AsString();

        // The default is the parsed Max re-formatted in invariant culture, so "4.50" becomes
        // "4.5"; a Max that double.Parse cannot read throws FormatException.
        key.DefaultValue = double.Parse(key500async.Max, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        // Unlike SetMaxSumCurrent, any existing current value is overwritten on every call.
        key.CurrentValue = key.DefaultValue;
    }
}
