/*
 * Reports an error when an ET200_S device has at least one DpMasterInterface module and its
 * interface module or CPU either lacks the Profibus article group or belongs to
 * "Interfacmodule151Fo". The DP master list is collected first, and the private helper is
 * consulted only if that list is non-empty. On a match, the device and its graph are retracted.
 */
using ArticleGroups = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class DpMasterWithoutImCpuRule : BaseDeviceRuleEt200S
{
    public DpMasterWithoutImCpuRule()
    {
        // meta data
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        var dpMasterInterfaceModules = device
            .GetArticlesPluggedInRacks<Module>(deviceGraph)
            .Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroups.DpMasterInterface))
            .ToList();
        if (dpMasterInterfaceModules.Any() && ImOrCpuWithoutProfibusIsPlugged(device, deviceGraph))
        {
            ConstraintViolations.Add(new RuleConstraintViolation()
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new []{ dpMasterInterfaceModules.First() }
            });

            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    /// <summary>
    /// Only the first module returned for the "Interfacemodule" or CPU article groups is inspected.
    /// If none is plugged, the helper returns false and no violation is raised.
    /// </summary>
    private bool ImOrCpuWithoutProfibusIsPlugged(Device? device, ISolutionGraph deviceGraph)
    {
        var imCpuModule = device
            .GetPluggedModulesInRacksByArticleGroups(new List<string>() { "Interfacemodule", ArticleGroups.CPU },
                deviceGraph, ProductService)
            .FirstOrDefault();

        if (null == imCpuModule)
        {
            return false;
        }

        // True when that module is not in Profibus, or when it is in the "Interfacmodule151Fo"
        // group even though it is also Profibus.
        return !ProductService.IsMemberOfArticleGroup(imCpuModule.Mlfb, ArticleGroups.Profibus)
               || ProductService.IsMemberOfArticleGroup(imCpuModule.Mlfb, "Interfacmodule151Fo");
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
