using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

/// <summary>
/// Rule to check, if more than eight Im4610 modules per Im4600 module are plugged.
/// </summary>
public class MoreThanEightIm4610PerIm4600Rule : BaseDeviceRuleS7400
{
    /// <summary>
    /// Default constructor.
    /// </summary>
    public MoreThanEightIm4610PerIm4600Rule()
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
        // The names are reused: this counts Im4610 modules, and the following line counts Im4600
        // modules.
        var containedIm4650Count = moduleList.Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Im4610"));
        var containedExplIm4650Count = moduleList.Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Im4600"));

        // Without any Im4600 the ratio check is skipped, so Im4610 modules alone never raise this
        // error.
        if (containedExplIm4650Count == 0)
            return;

        // Each Im4600 allows up to eight Im4610; for example, two Im4600 allow 16 and a 17th
        // raises the error.
        if (containedIm4650Count > 8 * containedExplIm4650Count)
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
