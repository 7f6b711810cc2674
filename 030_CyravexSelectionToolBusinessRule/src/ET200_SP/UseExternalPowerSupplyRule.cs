/*
 * Raises an error for each selected ET 200SP device whose first power supply module draws more 24
 * V current than it delivers, when either the installed supply is already the strongest or the
 * demand exceeds even the strongest. When gates on AllAutoRulesCompletedRule and ET200_SP devices.
 * Then walks the device graphs gathered in OnDeviceSelected, computes consumption with the DC 24 V
 * calculation service and marks itself done.
 */
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP;

public class UseExternalPowerSupplyRule : BaseDeviceRuleEt200Sp, IRuleWithNavigation
{
    public string ModuleName => "Dc24VoltConfigurator";
    public string TextId => "SolutionNavigation.Dc24VConfigurator";

    public UseExternalPowerSupplyRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        WhenResults.Add(new RuleConstraint(deviceGraph, this));
    }

    public override void Then()
    {
        base.Then();

        // Highest OutputCurrent among the allowed ET200_SP power supplies. Max throws when the
        // group is empty.
        var maxPs24Current = ProductService.GetArticleGroupMembers("ET200_SP",
            Cyravex.Business.EditionsFilterMode.Use, "PowerSupply").Select(mlfb => ProductService.GetArticlePropertyValue(mlfb, "OutputCurrent").AsDouble()).Max();

        foreach (var solutionGraph in GetWhenResultObjects<ISolutionGraph>())
        {
            var device = GetDevice(solutionGraph);

            // Collects all modules plugged anywhere in the device, but only the first one in group
            // "PowerSupply" is evaluated.
            var modules = device.GetArticlesPluggedAnywhere<Module>(solutionGraph).ToList();

            var calculationService = CalculationServiceLocator.GetDc24VoltCalculationService(ProductService);

            var powerSupplyModule = modules.FirstOrDefault(IsPowerSupply);

            // A device without a power supply module produces no violation.
            if (powerSupplyModule == null)
            {
                continue;
            }

            var psCurrent = ProductService.GetArticlePropertyValue(powerSupplyModule.Mlfb, "OutputCurrent").AsDouble();
            // Consumption is computed against the rule's SolutionGraph, not the per-device graph.
            var ps24Current = calculationService.GetCurrentConsumption(SolutionGraph, powerSupplyModule);

            if (Evaluate(maxPs24Current, psCurrent, ps24Current))
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this
                });
            }
        }

        MarkAsDone<UseExternalPowerSupplyRule>();
    }

    /// <summary>
    /// The arguments are the strongest available supply, the installed OutputCurrent and the
    /// consumption. Example with strongest 10 A and installed 5 A: a demand of 12 A gives true
    /// because even the strongest supply is too small, while 8 A gives false because a bigger
    /// supply would cover it.
    /// </summary>
    protected virtual bool Evaluate(double strongestPowerSupply, double maxConsumption, double consumption) => consumption > maxConsumption && (maxConsumption >= strongestPowerSupply || consumption > strongestPowerSupply);

    private bool IsPowerSupply(Module module) => ProductService.IsMemberOfArticleGroup(module.Mlfb, "PowerSupply");

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
      
        if (!IsDone<AllAutoRulesCompletedRule>())
        {
            return false;
        }
      
        return IterateDevices(device => device.DeviceTypeId == "ET200_SP");
    }
}
