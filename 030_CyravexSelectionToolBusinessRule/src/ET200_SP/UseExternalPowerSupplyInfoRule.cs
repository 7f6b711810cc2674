/*
 * Raises an info-level violation for ET 200SP devices whose power supply does not supply all
 * potential groups, although that supply is already at least as strong as the strongest one
 * offered, and some consumer lacks a supplied network. When waits for AllAutoRulesCompletedRule
 * and selects ET200_SP devices. Then reads the potential-group result fact, compares output
 * currents, checks the consumers' 24 V networks and marks UseExternalOrBiggerPowerSupplyInfoRule
 * as done.
 */
using System;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.Dc24Volt;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP;

public class UseExternalPowerSupplyInfoRule : BaseDeviceRuleEt200Sp, IAcknowledgeableRule, IRuleWithNavigation
{
    public string ModuleName => "Dc24VoltConfigurator";
    public string TextId => "SolutionNavigation.Dc24VConfigurator";

    public UseExternalPowerSupplyInfoRule()
    {
        RuleType = "Info";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        // Each selected device graph becomes one constraint in WhenResults.
        WhenResults.Add(new RuleConstraint(deviceGraph, this));
    }

    public override void Then()
    {
        base.Then();

        // First throws if no result fact is resolved for this rule. The fact maps each device to
        // its plug result.
        var resultFact  = FactLocator.Resolve<PlugArticlesIntoPowerSupplyPotentialGroupResultFact>(this).First();

        var ssg = FactLocator.ResolveGlobal<ISolutionGraph>();

        // Highest OutputCurrent among the ET200_SP power supplies allowed by the edition filter.
        // Max throws InvalidOperationException when the group has no members.
        var maxPs24Current = ProductService.GetArticleGroupMembers("ET200_SP",
            Cyravex.Business.EditionsFilterMode.Use, "PowerSupply").Select(mlfb => ProductService.GetArticlePropertyValue(mlfb, "OutputCurrent").AsDouble()).Max();

        foreach (var device in SolutionGraph.GetIdentifiables<Device>())
        {
            // Only ET200_SP devices with an entry in the result fact are checked.
            if (device.DeviceTypeId != "ET200_SP" || !resultFact.ContainsKey(device))
            {
                continue;
            }

            var result = resultFact[device];

            if (result.SuppliesAllPotentialGroups)
            {
                continue;
            }

            var psCurrent = ProductService.GetArticlePropertyValue(result.PowerSupply.Mlfb, "OutputCurrent").AsDouble();

            // True when every consumer found in the global graph has at least one network with a
            // supplying power supply device. All returns true when there are no consumers, so such
            // a device is never reported.
            var hasModuleNoAvailableSuppliedPowerSupply = Dc24VoltNetworkHelper.FindConsumers(ssg, device).All(ModuleHasPowerSupply);

            // Example: strongest 20 A, installed 20 A and one consumer without a supplied network
            // gives a violation. With 10 A installed there is no violation.
            if (Evaluate(maxPs24Current, psCurrent) && !hasModuleNoAvailableSuppliedPowerSupply)
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this
                });
            }
        }

        // Marks UseExternalOrBiggerPowerSupplyInfoRule as done, not this rule.
        MarkAsDone<UseExternalOrBiggerPowerSupplyInfoRule>();
    }

    private bool ModuleHasPowerSupply(Article article) => article.GetNetworks(SolutionGraph)
        .Any(network => Dc24VoltNetworkInterfaceHelper.GetSupplyingPowerSupplyDevice(ProductService, SolutionGraph, network) != null);

    /// <summary>
    /// The second argument receives the installed supply's OutputCurrent. The method is true when
    /// that current is at least the strongest available, and it is virtual so subclasses can change
    /// the test.
    /// </summary>
    protected virtual bool Evaluate(double strongestPowerSupply, double maxConsumption) => maxConsumption >= strongestPowerSupply;
    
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
