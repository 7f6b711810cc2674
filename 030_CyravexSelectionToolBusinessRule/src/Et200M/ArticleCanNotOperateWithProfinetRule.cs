/*
 * Checks ET200_M devices whose central unit runs PROFINET and reports the first plugged module
 * whose catalog marks it as unable to operate with PROFINET; otherwise the device is recorded as a
 * conformity. The central unit is the first module in the Interfacemodule or Cpu group. It counts
 * as PROFINET when its catalog Profinet property is truthy or it has a network interface of type
 * "Profinet".
 */
namespace Cyravex.SelectionTool.Business.Rules.Et200M;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;

public class ArticleCanNotOperateWithProfinetRule : BaseDeviceRuleEt200M
{
    public ArticleCanNotOperateWithProfinetRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        if (device is null)
        { 
            return;
        }
        var modules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();

        // Without a PROFINET central unit no module is checked, and control falls through to the
        // conformity entry.
        if (HasCentralUnitProfinet(modules))
        {
            foreach (var module in modules)
            {
                // The central unit is in this list as well, so it is checked like every other
                // module.
                if (false == CanModuleOperateWithProfinet(module))
                {
                    ConstraintViolations.Add(new RuleConstraintViolation(device, this)
                        {  
                          InvolvedObjects = new object[] { device.Name, module } 
                        } 
                    );
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);
                    // Returning here limits the result to one violation and skips the conformity
                    // entry below.
                    return;
                }
            }
        }

        // This is reached when there is no PROFINET central unit, and also when every module can
        // operate with it.
        Conformities.Add(new RuleConformity
        {
            Object = device,
            Rule = this
        });
    }

    private bool HasCentralUnitProfinet(IEnumerable<Module> modules)
    {
        // Only the first central unit in the list's order counts; any later interface module or
        // CPU is ignored.
        var centralUnit = modules.FirstOrDefault(IsCentralUnit);

        if (centralUnit is null)
        {
            return false;
        }

        return IsProfinet(centralUnit);
    }

    private bool IsProfinet(Module module)
    {
        return HasProfinetProperty(module) || HasAnyProfinetInterface(module);
    }

    private bool CanModuleOperateWithProfinet(Module module)
    {
        // A missing property means the module can operate; otherwise it can, unless the value is
        // truthy.
        return ProductService.GetArticlePropertyValue(module.Mlfb, "CanNotOperateWithProfinet") == null || ProductService.GetArticlePropertyValue(module.Mlfb, "CanNotOperateWithProfinet").IsTruthy() is false;
    }

    private bool HasProfinetProperty(Module module)
    {
        return ProductService.GetArticlePropertyValue(module.Mlfb, "Profinet").IsTruthy();
    }

    private bool HasAnyProfinetInterface(Module module)
    {
        // This uses the rule's SolutionGraph, not the per-device graph passed to OnDeviceSelected.
        return module.GetNetworkInterfaces(SolutionGraph).Any(i => i.NetworkType == "Profinet");
    }

    private bool IsCentralUnit(Module module)
    {
        return IsInterfaceModule(module) || IsCpu(module);
    }

    private bool IsInterfaceModule(Module module)
    {
        return ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule");
    }

    private bool IsCpu(Module module)
    {
        return ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu");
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
