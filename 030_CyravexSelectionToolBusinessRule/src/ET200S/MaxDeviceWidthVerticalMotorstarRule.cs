/*
 * Reports an Error when a vertically installed ET200_S device with a standard motor starter is
 * more than 1000 wide across its modules. The width comes from the calculation service key for
 * module dimensions, and a violation retracts the device and its graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class MaxDeviceWidthVerticalMotorstarRule : BaseDeviceRuleEt200S
{
    public MaxDeviceWidthVerticalMotorstarRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = this.GetDevice(deviceGraph);

        // The property must be exactly the string "vertical"; a missing or non-string value gives
        // null, and the check is skipped.
        if (device["InstallationPosition"] as string != "vertical")
        {
            return;
        }

        if (!device.GetArticlesPluggedInRacks<Module>(deviceGraph)
                .Any(m => this.ProductService.IsMemberOfArticleGroup(m.Mlfb, "MotorStarter") &&
                          this.ProductService.IsMemberOfArticleGroup(m.Mlfb, "Standard")))
        {
            return;
        }

        var width = this.CalculationService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device, deviceGraph).AsDouble();
        // A width of exactly 1000.0 passes, while 1000.5 is reported as [1000, 1000.5].
        if (width > 1000.0)
        {
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device, Rule = this, InvolvedObjects = [1000, width]
            });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    public override bool When()
    {
        var baseCheck = base.When();
        return baseCheck is true && IterateDevices(d => d.DeviceTypeId == "ET200_S");
    }
}
