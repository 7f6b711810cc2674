/*
 * Warns when the summed Length property of all cable-group accessories plugged in a Simocode Pro V
 * or Pro S device's racks exceeds 3 meters. The device is retracted from the fact locator when the
 * warning is raised.
 */
using Productgroups = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using Products = Cyravex.Business.SelectionTool.Model.DeviceTypes.IndustrialControls;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.IndustrialControls;

/// <summary>
/// The combined length of all Cable Accessories is limited to a maximum of 3 meters.
/// </summary>
public class SimocodeMaxAllowedCableLengthRule : BaseDeviceRule
{
    private static readonly ValueWithUnit MaxAllowedLength = ValueWithUnit.Create(3, Unit.Meter);

    public SimocodeMaxAllowedCableLengthRule()
    {
        RuleType = RuleTypes.Warning;
    }
    
    protected override void OnDeviceSelected(Device device)
    {
        if (null == device)
            return;

        // DefaultIfEmpty supplies a null meter value so Sum always has an element when no cables
        // are plugged. Example: cables of 1.5 m and 2 m sum to 3.5 m, which exceeds 3 m and raises
        // the warning. Exactly 3 m passes because the comparison is <=.
        if (device.GetArticlesAllPluggedInRacks<Accessory>(SolutionGraph).Where(c => ProductService.IsMemberOfArticleGroup(c.Mlfb, Productgroups.Cable)).Select(c => ProductService.GetArticlePropertyValue(c.Mlfb, "Length")).DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Meter)).Sum() <= MaxAllowedLength)
        {
            return;
        }

        var violation = new RuleConstraintViolation { Object = device, Rule = this };
        
        ConstraintViolations.Add(violation);
        FactLocator.Retract(device);
    }
    
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        
        return IterateDevices(d => d.DeviceTypeId.Equals(Products.SimocodeProV) || d.DeviceTypeId.Equals(Products.SimocodeProS));
    }
}
