/*
 * Limits the width of a device's modules to 1 m, or to another limit when certain modules are in
 * the order. The limit is chosen from the article groups of all ordered modules and then compared
 * with the calculated module width. A wider device gets one violation carrying the excess and the
 * limit, and the device and its graph are retracted.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro;

public class MaxLength1mRule : BaseDeviceRuleEt200Pro
{
    public MaxLength1mRule()
    {
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        Shared.Units.ValueWithUnit maxDeviceWidth = 1.As(Unit.Meter);
        Device? device = GetDevice(deviceGraph);

        bool hardwareInModule150CmPlugged = device
            .GetArticlesAllWithOrderOnly<Module>(deviceGraph)
            .Any(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Im150cm"));

        bool hardwareInModules120CmPlugged = device
            .GetArticlesAllWithOrderOnly<Module>(deviceGraph)
            .Any(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Im120cm"));

        if (hardwareInModule150CmPlugged)
        {
            maxDeviceWidth = 1.5.As(Unit.Meter);
        }

        // The 1.2 m check comes second, so it wins when both groups are present: with Im150cm
        // alone the limit is 1.5 m, with both groups it is 1.2 m.
        if (hardwareInModules120CmPlugged)
        {
            maxDeviceWidth = 1.2.As(Unit.Meter);
        }

        ValueWithUnit deviceWidth =
            CalculationService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device, deviceGraph);

        // Example: a width of 1.3 m with both groups present meets a 1.2 m limit, so the violation
        // reports 100 mm of excess, rounded to two decimals, and the limit's numeric value.
        if (deviceWidth > maxDeviceWidth)
        {
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[]
                {
                    Math.Round((deviceWidth - maxDeviceWidth).AsUnit(Unit.MilliMeter).AsDouble(), 2),
                    maxDeviceWidth.AsDouble()
                }
            });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
    }
}
