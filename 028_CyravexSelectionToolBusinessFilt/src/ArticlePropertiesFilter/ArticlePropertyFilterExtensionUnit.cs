/*
 * Builds the property-grid items for an extension unit or any panel type the factory maps here,
 * adjusting the two label settings. GetFilteredPropertyItems collects the device family's
 * properties whose conditions hold for the article. The LabelType item receives its choices from
 * the injected generator, based on the article's group names, and the LabelText item's TextId is
 * rebuilt from the LabelType value stored on the article. All other items pass through unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.PropertyGrid;
using Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter.Utils;

namespace Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter;

internal class ArticlePropertyFilterExtensionUnit : ArticlePropertyFilterBase
{
    /// <summary>
    /// Supplies label-type choices; set once in the constructor and read only by
    /// SetLabelTypePossibleValues.
    /// </summary>
    private readonly ILabelTypePossibleValuesGenerator _labelTypeValueGenerator;
    /// <summary>
    /// Used both as the setting name matched in the switch and as the prefix of the rebuilt TextId.
    /// </summary>
    private const    string LabelTextBaseId = "LabelText";

    public ArticlePropertyFilterExtensionUnit(ILabelTypePossibleValuesGenerator labelTypeValueGenerator)
    {
        _labelTypeValueGenerator = labelTypeValueGenerator;
    }

    public override PropertyGridKeyValueContainer GetFilteredPropertyItems(Article                  article,
                                                                           ISolutionGraph          solutionGraph,
                                                                           IProductService         productService,
                                                                           IEquipmentIdentifierService identifierService)
    {
        // Returned as is when the article or device is missing or no item passes its conditions.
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
        DeviceFamily deviceFamily = productService.GetDeviceFamily(device.DeviceTypeId);
        Dictionary<PropertyGridItem, IEnumerable<Condition>> propertyList = productService.GetArticleProperties(deviceFamily, new DeviceType(device.DeviceTypeId, deviceFamily));
        // Lazy: each key's conditions are checked only as the loop below enumerates it.
        IEnumerable<PropertyGridItem> filterPropertyList = propertyList.Keys.Where(key => ConditionEvaluator.Evaluate(article, propertyList.GetKeyValue(key), productService));

        foreach (PropertyGridItem key in filterPropertyList)
        {
            switch (key.SettingName)
            {
            case "LabelType":
                SetLabelTypePossibleValues(article, productService, key);
                resultPropertyItems.Add(key);
                break;
            case LabelTextBaseId:
                // The TextId follows the LabelType already stored on the article, not any value
                // chosen in this same item list.
                ChangeLabelTextId(article, key);
                resultPropertyItems.Add(key);
                break;
            default:
                resultPropertyItems.Add(key);
                break;
            }
        }

        if (resultPropertyItems.Any())
        {
            container = new PropertyGridKeyValueContainer
                        {
                            KeyValueContainer  = article,
                            PropertyGridItems = resultPropertyItems
                        };
        }

        return container;
    }

    private void ChangeLabelTextId(Article article, PropertyGridItem key)
    {
        // A missing property or a non-string value becomes null through the as cast.
        var labelType = article.GetProperty("LabelType") as string;

        // No label, or the explicit none value, falls back to the bare base id.
        if (labelType == null || "LabelType.None" == labelType)
        {
            key.TextId = LabelTextBaseId;
            return;
        }

        // Strips the length of "LabelType" from the front: "LabelTypeSmall" gives "Small" and so
        // "LabelTextSmall"; a shorter value makes Substring throw ArgumentOutOfRangeException.
        var labelSize = labelType.Substring("LabelType".Length);
        key.TextId = LabelTextBaseId + labelSize;
    }

    private void SetLabelTypePossibleValues(Article article, IProductService productService, PropertyGridItem propertyGridItem)
    {
        System.ArgumentNullException.ThrowIfNull(article, nameof(article));
        System.ArgumentNullException.ThrowIfNull(productService, nameof(productService));

        // A LabelType item that is not a combo box is left untouched but is still added by the
        // caller.
        if (propertyGridItem is not PropertyGridComboBoxItem key)
        {
            return;
        }

        List<string> articleGroupNames = productService.GetArticleGroupNames(article.Mlfb).ToList();
        IEnumerable<PossibleValueItem> possibleValues = _labelTypeValueGenerator.GetPossibleValuesFor(articleGroupNames);
        // Replaces any previous list of choices rather than appending to it.
        key.PossibleValues = possibleValues.ToList();
    }
}
