/*
 * Warns when the number of carriers configured for a multi-carrier system on a motion-control
 * device exceeds the CPU article's MotionControlFcsCarriersMax. When() queues each device from the
 * helper's GetMotionControlDevices. Then() takes the first Cpu-group module in the device's racks
 * and reads its feature flag and carrier maximum. Only violations are recorded.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.ValueObjects;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.GeneralFinal
{
  public class MultiCarrierSystemsExceededRule : BaseRule
  {
    private readonly CpuAssistantHelper _helper;
    public MultiCarrierSystemsExceededRule()
    {
      RuleType = "Warning";
      _helper = new CpuAssistantHelper();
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
        // motorSector holds the MultiCarrierSystemCarriersNumber value; a missing value becomes 0,
        // which never exceeds a non-negative maximum.
        var motorSector = device.GetKeyValueAsInt("MultiCarrierSystemCarriersNumber").GetValueOrDefault();
        var maximumModes = ProductService.GetArticlePropertyValue(cpu.Mlfb, "MotionControlFcsCarriersMax").AsInt();

        // The excess and the feature flag must both hold. For example, 9 carriers against a
        // maximumModes of 8 is a violation on a capable CPU, but the same count on a CPU without
        // the feature is not. The involved objects are the CPU's Mlfb as a TextId and
        // maximumModes.
        if (motorSector > maximumModes && multiCarrierFeatureAvailable)
          ConstraintViolations.Add(new RuleConstraintViolation
          {
            Object = device,
            Rule = this,
            InvolvedObjects = [new TextId(cpu.Mlfb), maximumModes]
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
