/*
 * Flags an ET200_S device whose rack is wider than its interface module allows. OnDeviceSelected
 * reads the MaxDeviceWidth article property of the first plugged interface module and computes the
 * width of the first unplugged rack. If the width is over the limit, it records an Error violation
 * carrying both numbers and retracts the device and its graph. When runs the rule only after the
 * base check passes and an ET200_S device matches.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class MaxDeviceWidthForImExceededRule : BaseDeviceRuleEt200S
{
    public MaxDeviceWidthForImExceededRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = this.GetDevice(deviceGraph);
        if (device == null)
        {
            return;
        }

        // Only the first interface module found is used, and a device without one is not checked.
        var im = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule", deviceGraph, this.ProductService).FirstOrDefault();
        if (im == null)
        {
            return;
        }

        var maxDeviceWidth = this.ProductService.GetArticlePropertyValue(im.Mlfb, "MaxDeviceWidth");
        var rack = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault();
        if (rack == null)
        {
            return;
        }

        var width = CalculationHelper.CalculateRackWidth(rack, device, deviceGraph, this.ProductService);
        // Only a width strictly above the limit fails: with a limit of 1000, a width of 1000
        // passes and 1020 is reported as [1000, 1020].
        if (maxDeviceWidth < width)
        {
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device, Rule = this, InvolvedObjects = [maxDeviceWidth, width]
            });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    public override bool When()
    {
        var baseCheck = base.When();
        if (baseCheck is false)
        {
            return false;
        }

        var et200sDevices = IterateDevices(d => d.DeviceTypeId == "ET200_S");
        return et200sDevices;
    }
}
