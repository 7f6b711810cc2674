/*
 * Decides whether an article is a power supply whose output voltage range covers 48 V, using group
 * membership and min/max voltage properties read through the injected product service.
 */
namespace Cyravex.SelectionTool.Business.Calculation;

using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

public class Dc48VoltCalculationService : IDc48VoltCalculationService
{
    private readonly IProductService _productService;

    public Dc48VoltCalculationService(IProductService productService)
    {
        _productService = productService;
    }

    public bool IsDc48VPowerSupply(string articleMlfb)
    {
        var isPowerSupply = _productService.IsMemberOfArticleGroup(articleMlfb, "PowerSupply");
        var max = _productService.GetArticlePropertyValue(articleMlfb, "OutputVoltageMax").AsUnit(Unit.Volt);
        var min = _productService.GetArticlePropertyValue(articleMlfb, "OutputVoltageMin").AsUnit(Unit.Volt);

        var limitValue = ValueWithUnit.Create(48d, Unit.Volt);

        // The range check is inclusive at both ends, so min 24 V and max 48 V passes, while a
        // 24–28 V range fails.
        return isPowerSupply && min <= limitValue && max >= limitValue;
    }
}
