/*
 * Warns when a motion-enabled device that has a user-defined kinematics value uses a CPU without
 * extended user-defined kinematics capability. When() gives IterateDevices a filter for the device
 * types S7_1500, ET200_SP and ET200_PRO. OnDeviceSelected checks the device from each device graph
 * through the injected motion-control service and records only violations.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.GeneralFinal
{
  public class MotionControlUserDefinedKinematicsNotForTfCpuRule : BaseDeviceRule
  {
    private readonly IMotionControlService _motionControlHelper;

    public MotionControlUserDefinedKinematicsNotForTfCpuRule(IMotionControlService motionControlHelper)
    {
      _motionControlHelper = motionControlHelper;
      RuleType = "Warning";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
      var device = GetDevice(deviceGraph);
      // Motion must be enabled and some user-defined kinematics value must be present before any
      // CPU lookup happens.
      if (!_motionControlHelper.IsMotionEnabled(device) || !_motionControlHelper.HasAnyUserDefinedKinematicsValue(device))
        return;

      // Only the first module of the Cpu article group found in the racks is checked.
      var cpuModule = device.GetArticlesPluggedInRacks<Module>(deviceGraph).FirstOrDefault(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu"));
      // A device with no plugged CPU gets no warning, and a capable CPU also ends the check
      // without one.
      if (cpuModule == null || _motionControlHelper.IsArticleExtendedWithUserDefinedKinematicsCapable(ProductService, cpuModule.Mlfb))
        return;

      AddViolation(cpuModule, device);
    }
   
    private void AddViolation(Module cpuModule, Device device)
    {
      // The involved object is the CPU module itself rather than the device name.
      ConstraintViolations.Add(new RuleConstraintViolation
      {
        Object = device,
        Rule = this,
        InvolvedObjects = [cpuModule]
      });
    }

    public override bool When()
    {
      return base.When() &&
        IterateDevices(d => "S7_1500" == d.DeviceTypeId || "ET200_SP" == d.DeviceTypeId || "ET200_PRO" == d.DeviceTypeId);
    }
  }
}
