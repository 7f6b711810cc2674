/*
 * Raises an error on a failsafe ET200_S device when a failsafe electronic module sits in a load
 * group whose supplying module has FailsafeType equal to None. Load groups come from the
 * ILoadGroupsEt200SFact resolved for this device. Each failsafe electronic module is matched to
 * the first group containing it, and that group's ModuleWithSupply is checked. At most one
 * violation is added, after which the device and its graph are retracted.
 */
using ArticleGroups = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class FailsafeElectronicmoduleNoFailsRule : BaseDeviceRuleEt200S
{
    public FailsafeElectronicmoduleNoFailsRule()
    {
        // meta data
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        // failsafe station?
        if (device["Failsafe"].IsFalsy())
        {
            // Devices whose Failsafe property is falsy fall outside this rule.
            return;
        }

        // get list of entered sil2/sil3 failsafe Elektronikmodule
        var electronicModuleFailsafe = device
            .GetPluggedModulesInRacksByArticleGroup(ArticleGroups.ElectronicModuleFailsafe, deviceGraph, ProductService)
            .ToList();

        // not listed? 
        if (!electronicModuleFailsafe.Any())
        {
            return;
        }

        // Facts
        var loadGroupsEfaFact = FactLocator
            .Resolve<ILoadGroupsEt200SFact>(this)
            .FirstOrDefault(fact => fact.Device == device);

        // Without a load-group fact for this device, there is nothing to check.
        if (loadGroupsEfaFact == null)
        {
            return;
        }

        // die Lastgruppe zum Elektroniemodul suchen
        foreach (var electronicModule in electronicModuleFailsafe)
        {
            var loadgroups = loadGroupsEfaFact.LoadGroupsElectronicModules
                .FirstOrDefault(lg => lg.Modules.Contains(electronicModule));
            if (loadgroups == null)
            {
                // A module found in no load group ends the whole check, so modules listed after it
                // are not examined.
                return;
            }

            // Powermodul (DatensaetzPowermodule) in Lastgruppe?
            var loadgroupPowermodule = loadgroups.ModuleWithSupply;
            if (null == loadgroupPowermodule)
            {
                // Likewise, a load group without a supplying module ends the check instead of
                // moving on to the next module.
                return;
            }

            // Fehler?
            if (loadgroupPowermodule["FailsafeType"] as string == ArticleProperties.Values.FailsafeType.None)
            {
                ConstraintViolations.Add(new RuleConstraintViolation()
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new[] { electronicModule }
                });

                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);

                return;
            }
        }
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // Facts
        return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
