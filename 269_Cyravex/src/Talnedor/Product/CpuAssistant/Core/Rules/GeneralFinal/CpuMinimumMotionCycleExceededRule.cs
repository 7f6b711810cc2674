/*
 * Warns when a device's computed motion-control cycle time is shorter than the minimum its plugged
 * CPU's article allows. When() queues only the helper's active motion-control devices. Then()
 * finds the first Cpu-group module in each device's racks and asks a factory-built calculator for
 * the current cycle. It then compares that cycle with the article property MinMotionCycle. Devices
 * that pass add no conformity; they are simply left out.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared.Units;
using System.Linq;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.GeneralFinal
{
  public class CpuMinimumMotionCycleExceededRule : BaseRule
  {
    private readonly ICpuLoadCalculatorFactory _calculatorFactory;
    private readonly CpuAssistantHelper _helper;

    public CpuMinimumMotionCycleExceededRule(ICpuLoadCalculatorFactory calculatorFactory)
    {
      _calculatorFactory = calculatorFactory;
      _helper = new CpuAssistantHelper();
      RuleType = "Warning";
    }

    public override void Then()
    {
      base.Then();

      var whenResult = GetWhenResultObjects<Device>();
      foreach (var device in whenResult)
      {
        var cpu = GetPluggedCpu(device);
        // With no CPU in the racks there is no article to read the minimum from, so the device is
        // skipped and the loop goes on.
        if (null == cpu) continue;

        var calculator = _calculatorFactory.CreateLoadCalculator(device, SolutionGraph);
        var currentMotionCycle = calculator.MotionControlCycleTime();
        // A null cycle time means the calculator produced no value, so the device is skipped
        // rather than compared.
        if (currentMotionCycle.IsNull)
          continue;

        var minimalMotionCycle = ProductService.GetArticlePropertyValue(cpu.Mlfb, "MinMotionCycle");
        // A violation needs the minimum to be strictly greater than the current cycle. For
        // example, a minimum of 2 against a current cycle of 1 is a violation, while equal values
        // pass.
        if (!(minimalMotionCycle > currentMotionCycle))
          continue;

        // The involved objects are the CPU module, the device name, the minimum and the current
        // cycle, in that order.
        ConstraintViolations.Add(new RuleConstraintViolation
        {
          Object = device,
          Rule = this,
          InvolvedObjects = [cpu, device.Name, minimalMotionCycle, currentMotionCycle]
        });
      }

      MarkAsDone<CpuMinimumMotionCycleExceededRule>();
    }

    private Module GetPluggedCpu(Device device)
    {
      // Only the first module of the Cpu article group is returned, so with several CPUs plugged
      // only that one is checked.
      return SolutionProductHelper
        .GetPluggedModulesInRacksByArticleGroup(device, "Cpu", SolutionGraph, ProductService)
        .FirstOrDefault();
    }

    public override bool When()
    {
      if (!base.When()) return false;

      foreach (var device in _helper.GetActiveMotionControlDevices(SolutionGraph))
        WhenResults.Add(new RuleConstraint(device, this));

      return true;
    }
  }
}
