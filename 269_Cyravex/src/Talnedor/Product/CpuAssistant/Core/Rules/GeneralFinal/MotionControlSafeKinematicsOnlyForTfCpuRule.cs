/*
 * Warns when a device set to absolute synchronization with safe kinematics enabled has a CPU
 * module that is not capable of extended motion control with safe kinematics. When() passes
 * IterateDevices a filter for the device types S7_1500, ET200_SP and ET200_PRO. OnDeviceSelected
 * examines the device taken from a device graph and records only violations, never conformities.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System;
using System.Linq;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.GeneralFinal
{
  public class MotionControlSafeKinematicsOnlyForTfCpuRule : BaseDeviceRule
  {
    public MotionControlSafeKinematicsOnlyForTfCpuRule()
    {
      RuleType = "Warning";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
      var device = GetDevice(deviceGraph);
      // Devices without both settings are left alone before any module lookup.
      if (!IsMotionFunctionalityExtendedAndSafeKinematicsEnabled(device))
        return;

      // Every plugged module in the Cpu article group is tested, and a single incapable CPU is
      // enough for the warning. A device with no CPU modules makes Any() false, so it gets no
      // violation.
      var atLeastOneCpuModuleIsARegularExtendedMotionControlType = device.GetArticlesPluggedInRacks<Module>(deviceGraph)
        .Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu"))
        .Where(cpu => !new MotionControlDeviceAnalyzer().IsArticleExtendedWithSafeKinematicsCapable(ProductService, cpu.Mlfb))
        .Any();

      if (atLeastOneCpuModuleIsARegularExtendedMotionControlType)
        AddViolation(device);
    }

    private void AddViolation(Device device)
    {
      ConstraintViolations.Add(new RuleConstraintViolation
        {
          Object = device,
          Rule = this,
          InvolvedObjects = [device.Name]
        });
    }

    private bool IsMotionFunctionalityExtendedAndSafeKinematicsEnabled(Device device)
    {
      // The value is read with as string, so a missing or non-string value becomes null and the
      // device counts as not enabled.
      var synchronizationFunctionality = device["SynchronizationFunctionality"] as string;
      if (string.IsNullOrEmpty(synchronizationFunctionality))
        return false;

      // Both must hold: the exact value SynchronizationFunctionality.Absolute and a truthy
      // SimaticSafeKinematics property.
      return synchronizationFunctionality == "SynchronizationFunctionality.Absolute"
             && device.GetProperty("SimaticSafeKinematics").IsTruthy();
    }

    public override bool When()
    {
      return base.When() && IterateDevices(d => (d.DeviceTypeId == "S7_1500" || d.DeviceTypeId == "ET200_SP" || d.DeviceTypeId == "ET200_PRO"));
    }
  }
}
