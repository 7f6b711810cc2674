/*
 * Warns when an ET200M device holds a module from the SiwarexModules incompatibility list and
 * shares a network with an S7_1200 device. Plugged modules are matched against that list by Mlfb.
 * Only when one matches are the device's networks and their connected devices looked up in the
 * globally resolved graph.
 */
using System;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using static Cyravex.Business.SelectionTool.Model.Mlfbs.Et200M;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;
using Cyravex.Business.Rules;

namespace Cyravex.SelectionTool.Business.Rules.Et200M;

public class SiwarexWithS1200Rule : BaseDeviceRuleEt200M, IAcknowledgeableRule
{
    public SiwarexWithS1200Rule()
    {
        RuleType = RuleTypes.Warning;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        // The join keeps each plugged module whose Mlfb equals an entry of
        // GetIncompatibleWithS71200.
        var incompatibleModulesInDevice = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList()
            .Join(SiwarexModules.GetIncompatibleWithS71200, a => a.Mlfb, s => s, (a, s) => a);

        if (!incompatibleModulesInDevice.Any())
        {
            return;
        }

        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
        if (solutionGraph == null)
        {
            throw new NullReferenceException(nameof(solutionGraph));
        }

        var busConnectedDevices =
            device.GetNetworks(solutionGraph).SelectMany(network =>
                NetworkHelper.GetConnectedDevices(solutionGraph, network));

        // Devices reached through any of the device's networks count, and a single S7_1200 match
        // is enough for the warning.
        var isIncompatibleConnected = busConnectedDevices.Any(d => d.DeviceTypeId == "S7_1200");

        if (isIncompatibleConnected)
        {
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });
        }
    }


    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
    }
}
