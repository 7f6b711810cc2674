using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

/// <summary>
/// Rule to check, if more than six Im4603 modules are plugged.
/// </summary>
public class MoreThanSixIm4603Rule : BaseDeviceRuleS7400
{
    /// <summary>
    /// Default constructor.
    /// </summary>
    public MoreThanSixIm4603Rule()
    {
        RuleType = "Error";
    }

    /// <summary>
    /// When the device is found.
    /// </summary>
    /// <param name="deviceGraph">The deviceGraph which contain the non-null device</param>
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        // Every Im4603 plugged in any rack of the device is counted, not just those in one rack.
        int pluggedImPerDevice = (from module in device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList()
                                  where ProductService.IsMemberOfArticleGroup(module.Mlfb, "Im4603")
                                  select module).Count();

        // Six are allowed; a seventh raises the error and retracts the device.
        if (pluggedImPerDevice > 6)
        {
            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    /// <summary>
    /// When the project is selected.
    /// </summary>
    /// <returns>IsActive (True: WhenStatement and rules will be active, False: OnProjectSelected actions are done)</returns>
    public override bool When()
    {
        if(!base.When()) return false;
        return IterateDevices((d) => "S7_400" == d.DeviceTypeId);
    }
}
