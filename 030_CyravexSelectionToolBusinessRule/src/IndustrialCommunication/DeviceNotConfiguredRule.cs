/*
 * Warns for each IWLAN device that has no articles besides racks, adding a violation that names
 * the device.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.IndustrialCommunication;

/// <summary>
/// Warning if a device is not configured
/// </summary>
public class DeviceNotConfiguredRule : PureBaseDeviceRule
{
    public DeviceNotConfiguredRule() : base()
    {
        RuleType = "Warning";
    }

    protected override void OnDeviceSelected(ISolutionGraph? deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        var articlesOrderOnly = device.GetArticlesAllWithOrderOnly<Article>(deviceGraph, false);

        // Racks are excluded from the count, so a device holding only racks, for example two racks
        // and nothing else, gives a count of 0 and is reported.
        if (articlesOrderOnly.Count(art => !(art is Rack)) < 1)
        {
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new[] { device.Name },
            });
        }
    }

    public override bool When()
    {
        if (!base.When()) return false;
        return IterateDevices(new Func<Device, bool>(d => "IWLAN" == d.DeviceTypeId));
    }
}
