using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

/// <summary>
/// Rule to check, if more than four cpu modules are plugged.
/// </summary>
public class MoreThanFourCpuRule : BaseDeviceRuleS7400
{
    /// <summary>
    /// Default constructor.
    /// </summary>
    public MoreThanFourCpuRule()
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
        // Despite its name, the variable counts modules in the Cpu article group across all racks
        // of the device.
        int numLineRepeaterModules = (from module in device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList()
                                      where ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu")
                                      select module).Count();

        // Four processors are allowed; a fifth raises the error.
        if (numLineRepeaterModules > 4)
        {
            // No limit value is passed with the violation, so the message has to state the fixed
            // limit itself.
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
