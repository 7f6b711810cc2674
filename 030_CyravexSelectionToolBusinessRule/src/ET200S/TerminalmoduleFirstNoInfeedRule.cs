/*
 * Reports an error for an ET200_S device in which a motor starter, distance module or brake
 * control module lies outside every 400 V load group. It needs an ILoadGroupsEt200SFact for the
 * same device, and skips the device when there is none. On the first module found in no
 * LoadGroups400V group, it adds one violation and retracts the device and its graph. Checking then
 * stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;

namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    [Serializable]
    public class TerminalmoduleFirstNoInfeedRule : BaseDeviceRuleEt200S
    {
        public TerminalmoduleFirstNoInfeedRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (device == null) return;
            var articleGroupEt200SCritModuleTechnology =
                new List<string> { "MotorStarter", "DistanceModule", "BrakeControl" };

            // Facts resolved for this rule are filtered to the one whose Device is this device;
            // without it there is no load group data to judge by.
            var loadGroupsEt200SFact = FactLocator.Resolve<ILoadGroupsEt200SFact>(this).FirstOrDefault(fact => fact.Device == device);
            if (loadGroupsEt200SFact == null)
                return;

            var critTechModules = device.GetPluggedModulesInRacksByArticleGroups(articleGroupEt200SCritModuleTechnology, deviceGraph, ProductService, false).ToList();
            if (!critTechModules.Any())
                return;

            foreach (var critModule in critTechModules)
            {
                // A module counts as covered when any 400 V load group lists it among its Modules;
                // e.g. a motor starter in one such group is skipped, one in none triggers the
                // error.
                if (loadGroupsEt200SFact.LoadGroups400V.Any(groups => groups.Modules.Contains(critModule))) continue;
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
                // Returning here keeps it to one violation per device even when several modules
                // are uncovered.
                return;
            }
        }

        public override bool When()
        {
            if (!base.When()) return false;
            return this.IterateDevices(d => "ET200_S" == d.DeviceTypeId);
        }
    }
}
