/*
 * Raises an info-level violation for an ET200_M device that has a module with an ExZone catalog
 * value while its ActiveBackplaneBus is not "True". It also offers a correction that sets that
 * property to "True". Nothing is retracted.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200M;

public class AutoActiveBackplaneBusForExModuleRule : BaseDeviceRuleEt200M, IRuleConstraintViolationCorrection
{
    public AutoActiveBackplaneBusForExModuleRule()
    {
        RuleType = "Info";
    }

    /// <summary>
    /// The cast expects the violation's Object to be a Device, as set in OnDeviceSelected. The
    /// result of SetProperty is returned as is.
    /// </summary>
    public bool Correct(RuleConstraintViolation violation)
    {
        return ((Device)violation.Object).SetProperty(
            "ActiveBackplaneBus", bool.TrueString, true);
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (null == device)
        {
            return;
        }
        // All() is also true for an empty module list, so a device with no modules is skipped.
        if(device.GetArticlesPluggedInRacks<Module>(deviceGraph).All(
            mod => ProductService.GetArticlePropertyValue(mod.Mlfb, "ExZone").IsNull))
        {
            return;
        }
        if(device.GetProperty("ActiveBackplaneBus") as string == bool.TrueString)
        {
            return;
        }
        ConstraintViolations.Add(new RuleConstraintViolation
        {
            Parent = device,
            Object = device,
            Rule = this
        });
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
    }
}
