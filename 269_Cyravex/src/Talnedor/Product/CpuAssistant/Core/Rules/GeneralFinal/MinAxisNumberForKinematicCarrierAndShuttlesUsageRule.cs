/*
 * Warns when a motion-control device has configured technologies that use axes but has too few
 * axes for them. When() queues each device from the helper's GetMotionControlDevices. Then()
 * builds a TechnologyRequirementsCalculator for each device, using the injected motion-control
 * service, and records one conformity or one violation per device.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.GeneralFinal
{
  public class MinAxisNumberForKinematicCarrierAndShuttlesUsageRule : BaseRule
  {
    private readonly CpuAssistantHelper _helper;
    private readonly IMotionControlService _motionHelper;

    public MinAxisNumberForKinematicCarrierAndShuttlesUsageRule(IMotionControlService motionHelper)
    {
      _helper = new CpuAssistantHelper();
      _motionHelper = motionHelper;
      RuleType = "Warning";
    }

    public override void Then()
    {
      base.Then();

      var whenResult = GetWhenResultObjects<Device>();
      foreach (var device in whenResult)
      {
        // The calculator is constructed around a single device, so a fresh one is made on each
        // pass.
        var technologyRequirementsCalculator = new TechnologyRequirementsCalculator(device, _motionHelper);

        // A device with zero axis-using technologies conforms without asking the calculator,
        // because || short-circuits. Otherwise the device conforms only if the calculator reports
        // enough axes.
        if (_motionHelper.TotalConfiguredTechnologiesWithAxisUse(device).AsInt() == 0 ||
            technologyRequirementsCalculator.HasEnoughAxesForConfiguredTechnologies())
        {
          Conformities.Add(new RuleConformity
          {
            Object = device,
            Rule = this
          });
        }
        else
        {
          // Only the device name is passed as the involved object.
          ConstraintViolations.Add(new RuleConstraintViolation
          {
            Object = device,
            Rule = this,
            InvolvedObjects = [device.Name]
          });
        }
      }

      MarkAsDone<MinAxisNumberForKinematicCarrierAndShuttlesUsageRule>();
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
