/*
 * Hides failsafe catalog articles while the single selected ET200_SP device has no failsafe
 * result, and leaves every other item at CatalogItemState.None.
 */
using Cyravex.Business.SelectionTool.CatalogFilters;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Program.Solution.RulePrototype.CatalogFilters;

public class FailsafeFilterEt200Sp : Et200SpFilterBase
{
    private readonly IProductService _productService;

    public FailsafeFilterEt200Sp(IProductService productService)
    {
        _productService = productService;
    }

    public override CatalogItemState ItemState(ICatalogItem item, IReadOnlyResultList resultList)
    {
        var deviceSelection = SingleDeviceSelectionOrNone(resultList);

        if (deviceSelection.DeviceTypeId != "ET200_SP")
            return CatalogItemState.None;
        
        // The IsFailsafe article property, looked up by the item's Mlfb, decides whether the rule
        // applies, and non-failsafe items return None.
        var itemIsSelectable = _productService
                .GetArticlePropertyValue(item.Mlfb, "IsFailsafe")
                .AsBool();
        if (!itemIsSelectable)
            return CatalogItemState.None;
            
        // The business object checked is the device selection's AssociatedObject; any
        // IsFailSafeResult for it keeps the item, otherwise it is Hidden.
        var isFailsafeResult = resultList.For<IsFailSafeResult>(((BaseResult)deviceSelection).AssociatedObject).Any();
        if (isFailsafeResult)
            return CatalogItemState.None;
        return CatalogItemState.Hidden; 
    }
} 
