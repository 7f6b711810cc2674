/*
 * Warns when carriers are configured for a multi-carrier system on a motion-control device whose
 * plugged CPU lacks the multi-carrier feature. When() queues each device from the helper's
 * GetMotionControlDevices. Then() reads the first Cpu-group module in the device's racks, that
 * module's MotionControlFcsMultiCarrierSystems flag and the device's carrier count. Only
 * violations are recorded.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.ValueObjects;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.GeneralFinal
{
  public class MultiCarrierSystemsNotAvailableRule : BaseRule
  {
    private readonly CpuAssistantHelper _helper;
    public MultiCarrierSystemsNotAvailableRule()
    {
      _helper = new CpuAssistantHelper();
      RuleType = "Warning";
    }

    public override void Then()
    {
      base.Then();

      var whenResult = GetWhenResultObjects<Device>();
      foreach (var device in whenResult)
      {
        var cpu = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Cpu", SolutionGraph, ProductService)
          .FirstOrDefault();

        // Devices without a plugged CPU are skipped; the remaining devices are still evaluated.
        if (null == cpu) continue;

        var multiCarrierFeatureAvailable = ProductService.GetArticlePropertyValue(cpu.Mlfb, "MotionControlFcsMultiCarrierSystems").AsBool();
        // A missing carrier count defaults to 0, so such a device never gets this warning.
        var motorSectorNumber = device.GetKeyValueAsInt("MultiCarrierSystemCarriersNumber").GetValueOrDefault();

        // Any positive count, even 1, is a violation when the feature is absent. Excess counts on
        // a capable CPU are flagged by MultiCarrierSystemsExceededRule.
        if (motorSectorNumber > 0 && !multiCarrierFeatureAvailable)
          ConstraintViolations.Add(new RuleConstraintViolation
          {
            Object = device,
            Rule = this,
            InvolvedObjects = [new TextId(cpu.Mlfb)]
          });
      }
    }
    public override bool When()
    {
      if (!base.When()) return false;

      foreach (var device in _helper.GetMotionControlDevices(SolutionGraph))
        WhenResults.Add(new RuleConstraint(device, this));

      return true;
    }
  }
}
