using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

/// <summary>
/// Rule to check, if more than two Im4601 modules are plugged.
/// </summary>
public class MoreThanTwoIm4601Rule : BaseDeviceRuleS7400
{
    /// <summary>
    /// Default constructor.
    /// </summary>
    public MoreThanTwoIm4601Rule()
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
        // Despite its name, the variable counts modules in the Im4601 group across all racks of
        // the device.
        int pluggedIm4659PerDevice = (from module in device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList()
                                     where ProductService.IsMemberOfArticleGroup(module.Mlfb,"Im4601")
                                     select module).Count();

        // Two are allowed; a third raises the error and retracts the device.
        if (pluggedIm4659PerDevice > 2)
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
