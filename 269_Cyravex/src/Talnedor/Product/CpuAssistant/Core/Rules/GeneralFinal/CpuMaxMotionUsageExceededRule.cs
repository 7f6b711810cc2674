/*
 * Raises a warning for each motion-control device whose CPU load calculator reports the critical
 * credit-system-exceeded status. When() queues every device returned by the helper's
 * GetMotionControlDevices as a rule constraint. Then() reads those devices back and builds one
 * calculator per device from the injected factory. Each queued device gets either a violation or a
 * conformity.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.GeneralFinal;

internal class CpuMaxMotionUsageExceededRule : BaseRule
{
  private readonly ICpuLoadCalculatorFactory _calculatorFactory;
  private readonly CpuAssistantHelper _helper;

  public CpuMaxMotionUsageExceededRule(ICpuLoadCalculatorFactory calculatorFactory)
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
      // A new calculator is built for each device, because the factory takes both the device and
      // the current SolutionGraph.
      var calculator = _calculatorFactory.CreateLoadCalculator(device, SolutionGraph);

      // Only CriticalCreditSystemExceeded counts as a violation; every other status the calculator
      // returns is recorded as a conformity.
      if (calculator.LoadStatus() == CpuLoadStatus.CriticalCreditSystemExceeded)
        ConstraintViolations.Add(new RuleConstraintViolation
        {
          Object = device,
          Rule = this,
          InvolvedObjects = [device.Name]
        });
      else
        Conformities.Add(new RuleConformity
        {
          Object = device,
          Rule = this
        });
    }

    MarkAsDone<CpuMaxMotionUsageExceededRule>();
  }

  public override bool When()
  {
    if (!base.When()) return false;

    foreach (var device in _helper.GetMotionControlDevices(SolutionGraph))
      WhenResults.Add(new RuleConstraint(device, this));

    return true;
  }
}
