/*
 * Flags a highly available, redundant S7-1500 device when every one of its racks carries the
 * CreatedByAutoRule marker. It records the rack list and retracts both the device and its graph.
 * The rule is only evaluated once AllAutoRulesCompletedRule is marked done and the inherited
 * checks pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.Controller.S71500;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.S71500.Auto;

namespace Cyravex.SelectionTool.Business.Rules.S71500;

public class AllRacksAutoCreatedRule : BaseDeviceRule
{
    /// <summary>
    /// Builds a new calculator on every access, so no instance is kept between calls.
    /// </summary>
    private HighAvailabilityAndRedundancyCalculator Calculator
    {
        get
        {
            return new HighAvailabilityAndRedundancyCalculator();
        }
    }
    public AllRacksAutoCreatedRule()
    {
        RuleType = RuleTypes.Error;
    }
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        Device device = GetDevice(deviceGraph);

        List<Rack> racks = deviceGraph.GetRacks(device).ToList();

        // All returns true for an empty list, so a device with no racks is reported as well.
        if(!racks.All(rack => rack.GetProperty("CreatedByAutoRule").IsTruthy()))
            return;

        // The whole rack list goes in as one single element of InvolvedObjects.
        ConstraintViolations.Add(new RuleConstraintViolation
        {
            Object = device,
            Rule = this,
            InvolvedObjects = new object[]
            {
                racks
            }
        });

        FactLocator.Retract(device);
        FactLocator.Retract(deviceGraph);
    }

    public override bool When()
    {
        if(!IsDone<AllAutoRulesCompletedRule>())
            return false;

        if(!base.When())
            return false;

        return IterateDevices(d => (d.DeviceTypeId == "S7_1500") && Calculator.IsHighlyAvailableAndRedundant(d));
    }

}
