/*
 * Reports an error for an S7-1500 device without an active backplane bus when both a highly
 * available CPU and a communication processor are plugged in its racks, then retracts the device.
 * It derives from PureBaseDeviceRule, receives the Device directly and reads modules through the
 * SolutionGraph property.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S71500;

public class HCpusWithCpModulesOnlyAllowedWithBackplaneBusRule : PureBaseDeviceRule
{
    public HCpusWithCpModulesOnlyAllowedWithBackplaneBusRule()
    {
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(Device device)
    {
        if(device == null)
            return;

        if(ActiveBackplaneBusHelper.IsActiveBackplaneBusActive(device))
        {
            return;
        }

        var pluggedArticles = device.GetArticlesAllPluggedInRacks<Module>(SolutionGraph).ToList();

        // A module counts as a highly available CPU only if its order number is in both the
        // HighlyAvailable and the CPU article groups.
        if(!pluggedArticles.Any(a => ProductService.IsMemberOfArticleGroup(a.Mlfb, "HighlyAvailable") && ProductService.IsMemberOfArticleGroup(a.Mlfb, ArticleProperties.Values.ArticleGroup.CPU)))                  
        {
            return;
        }

        // Without a communication processor the highly available CPU is accepted.
        if(!pluggedArticles.Any(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, ArticleProperties.Values.ArticleGroup.CommunicationProcessor)))
            return;

        
        ConstraintViolations.Add(new RuleConstraintViolation
        {
            Object = device,
            Rule = this,
            InvolvedObjects = []
        });

        FactLocator.Retract(device);
    }

    public override bool When()
    {
        // Whenever the device filter matches, WrongCpuImForRedundancyRule is marked done before
        // this rule returns true.
        if(!base.When() || !(IterateDevices(d => (d.DeviceTypeId == "S7_1500"))))
            return false;

        MarkAsDone<WrongCpuImForRedundancyRule>();
        return true;
    }
}
