using ArticleGroups = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

/// <summary>
/// Error rule for failsafe stations: a SIL2 module must not sit in a load group whose supplying
/// power module resolves to SIL3.
/// </summary>
public class ElectronicmoduleFdoInSil3LoadGroupRule : BaseDeviceRuleEt200S
{
    public ElectronicmoduleFdoInSil3LoadGroupRule()
    {
        // meta data
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        if (null == device)
        {
            return;
        }

        // failsafe station?
        if (device["Failsafe"].IsFalsy())
        {
            return;
        }

        // Unterschiedliche Failsafesysteme in einer Lastgruppe sind nicht erlaubt. 
        // Wird also die Parametrieroption „Gleiche Failsafebausteine verwenden“ gewählt, setzen sich Lastgruppen mit SIL2 und SIL3 Failsafemodulen nicht zusammen.
        if (device["FailsafeType"] as string == DeviceProperties.Values.FailsafeType.SolutionLocal)
        {
            return;
        }

        var electronicModuleSil2 = device
            .GetPluggedModulesInRacksByArticleGroup(ArticleGroups.Sil2, deviceGraph, ProductService)
            .ToList();
        if (!electronicModuleSil2.Any())
        {
            return;
        }

        // Load groups come from a fact resolved for this device. Without that fact, or with no
        // groups in it, nothing can be checked.
        var loadGroupEt200S = FactLocator
            .Resolve<ILoadGroupsEt200SFact>(this)
            .FirstOrDefault(fact => fact.Device == device);
        if (null == loadGroupEt200S)
        {
            return;
        }

        // no fdo anywhere?
        if (!loadGroupEt200S.LoadGroupsElectronicModules.Any())
        {
            return;
        }

        foreach (var sil2Module in electronicModuleSil2)
        {
            // A SIL2 module that belongs to no load group is skipped.
            var loadGroupElectronicSil2Group = loadGroupEt200S.LoadGroupsElectronicModules.FirstOrDefault(group => group.Modules.Contains(sil2Module));
            if (null != loadGroupElectronicSil2Group)
            {
                var electronicSil2PowerModule = loadGroupElectronicSil2Group.ModuleWithSupply;
                if (null == electronicSil2PowerModule)
                {
                    // this can happen, when a powermodule is missing in a sil2 loadgroup. 
                    // In this case, the product selection will throw its own error
                    // but the sil2 loadgroup needs to be checked
                    continue;
                }

                // The failsafe type is resolved in order: FailsafeType, then FailsafeTypeSil2,
                // then FailsafeTypeSil2Sil3. Each fallback is used only when the previous value is
                // an empty or null string.
                electronicSil2PowerModule.TryGetValue("FailsafeType", out object? failsafeType);
                if (ObjectHelper.IsStringAndNullOrEmpty(failsafeType))
                {
                    // fall back to the unchanged failsafe values of the powermodule (SIL2/SIL3)
                    electronicSil2PowerModule.TryGetValue("FailsafeTypeSil2", out failsafeType);
                    if (ObjectHelper.IsStringAndNullOrEmpty(failsafeType))
                    {
                        electronicSil2PowerModule.TryGetValue("FailsafeTypeSil2Sil3", out failsafeType);
                    }
                }

                // The first SIL2 module found in a SIL3 group reports once and then stops the
                // scan.
                if (!ObjectHelper.IsStringAndNullOrEmpty(failsafeType) &&
                    (failsafeType as string == ArticleProperties.Values.FailsafeType.Sil3))
                {
                    ConstraintViolations.Add(new RuleConstraintViolation(device, this));
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);
                    return;
                }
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
