/*
 * Warns when a motion-enabled device set to absolute synchronization has a CPU plugged that is not
 * a technology CPU. When() limits IterateDevices to the device types S7_1500, ET200_SP and
 * ET200_PRO. OnDeviceSelected applies its checks in order and returns at the first one that clears
 * the device. Only violations are recorded.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.GeneralFinal
{
  public class MotionFeaturesOnlyForTCpuRule : BaseDeviceRule
  {
    private readonly IMotionControlService _motionControlHelper;

    public MotionFeaturesOnlyForTCpuRule(IMotionControlService motionControlHelper)
    {
      _motionControlHelper = motionControlHelper;
      RuleType = "Warning";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
      var device = GetDevice(deviceGraph);
      if (!_motionControlHelper.IsMotionEnabled(device))
        return;

      // Without a plugged CPU there is nothing to judge, so the device is skipped. This query and
      // the next use the rule's SolutionGraph, not the deviceGraph parameter.
      if (!_motionControlHelper.IsCpuPlugged(this.ProductService, this.SolutionGraph, device))
        return;

      var isTechnologyCpuPlugged = _motionControlHelper.IsTechnologyCpuPlugged(this.ProductService, this.SolutionGraph, device);
      // A violation needs both conditions: extended (absolute) synchronization and no technology
      // CPU.
      if (!IsMotionFunctionalityExtended(device) || isTechnologyCpuPlugged)
        return;

      ConstraintViolations.Add(new RuleConstraintViolation
      {
        Object = device,
        Rule = this,
        InvolvedObjects = [device.Name]
      });
    }

    private bool IsMotionFunctionalityExtended(Device device)
    {
      // The as-string cast turns a missing or non-string value into null, which counts as not
      // extended.
      var synchronizationFunctionality = device["SynchronizationFunctionality"] as string;
      if (string.IsNullOrEmpty(synchronizationFunctionality))
        return false;

      return synchronizationFunctionality == "SynchronizationFunctionality.Absolute";
    }

    public override bool When()
    {
      if (!base.When()) return false;

      return IterateDevices(d => "S7_1500" == d.DeviceTypeId || "ET200_SP" == d.DeviceTypeId || "ET200_PRO" == d.DeviceTypeId);
    }
  }
}
