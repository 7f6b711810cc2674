using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

/// <summary>
/// Rule to check, if more than two Im4611 modules per Im4601 module are plugged.
/// </summary>
public class MoreThanTwoIm4611PerIm4601Rule : BaseDeviceRuleS7400
{
    /// <summary>
    /// Default constructor.
    /// </summary>
    public MoreThanTwoIm4611PerIm4601Rule()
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

        var moduleList = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();
        // The names are reused: this counts Im4611 modules, and the following line counts Im4601
        // modules.
        var containedIm4650Count = moduleList.Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb,"Im4611"));
        var containedExplIm4650Count = moduleList.Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Im4601"));

        // Without any Im4601 the check is skipped, so Im4611 modules alone never raise this error.
        if(containedExplIm4650Count == 0)
            return;

        // Each Im4601 allows up to two Im4611; for example, two Im4601 allow four and a fifth
        // raises the error.
        if (containedIm4650Count > 2 * containedExplIm4650Count)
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
