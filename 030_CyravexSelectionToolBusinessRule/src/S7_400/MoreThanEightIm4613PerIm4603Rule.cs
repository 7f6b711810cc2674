using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

/// <summary>
/// Rule to check, if more than eight Im4613 modules per Im4603 module are plugged.
/// </summary>
public class MoreThanEightIm4613PerIm4603Rule : BaseDeviceRuleS7400
{
    /// <summary>
    /// Default constructor.
    /// </summary>
    public MoreThanEightIm4613PerIm4603Rule()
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
        // The names are reused: this counts Im4613 modules, and the following line counts Im4603
        // modules.
        var containedIm4650Count = moduleList.Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Im4613"));
        var containedExplIm4650Count = moduleList.Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Im4603"));

        // Without any Im4603 the check is skipped, so Im4613 modules alone never raise this error.
        if (containedExplIm4650Count == 0)
            return;

        // Each Im4603 allows up to eight Im4613; for example, three Im4603 allow 24 and a 25th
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
