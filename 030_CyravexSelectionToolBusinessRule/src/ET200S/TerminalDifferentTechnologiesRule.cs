/*
 * Raises an info notice when one ET200_S device mixes terminal module connection technologies.
 * OnDeviceSelected gathers the accessories of all ordered modules once. It then looks for
 * accessories in three article groups in that shared list: fast connect, screw contacts and spring
 * contacts. Unlike the error rules in this folder, it records the violation without retracting the
 * device or its graph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;


namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    [Serializable]
    public class TerminalDifferentTechnologiesRule : BaseDeviceRuleEt200S, IAcknowledgeableRule
    {
        public TerminalDifferentTechnologiesRule()
        {
            RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (device == null) return; 
            // The accessory list is built once and passed to each of the three group lookups
            // below, so all three search the same set.
            var accessories = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph, false).SelectMany(module => module.GetAccessories(deviceGraph)).ToList();
            var accHasFc = device.GetAccessoriesInDeviceByArticleGroups(new List<string>() { "TerminalModuleFastConnect"}, deviceGraph, ProductService, accessories, false).Any();
            var accHasScrew = device.GetAccessoriesInDeviceByArticleGroups(new List<string>() { "TerminalModuleScrewContacts" }, deviceGraph, ProductService, accessories, false).Any();
            var accHasSpring = device.GetAccessoriesInDeviceByArticleGroups(new List<string>() { "TerminalModuleSpringContacts" }, deviceGraph, ProductService, accessories, false).Any();

            // True when any two technologies coexist; e.g. fast connect plus spring gives a notice
            // even without screw, while a single technology alone, or none, gives nothing.
            if ((accHasFc && accHasScrew) || (accHasFc && accHasSpring) || (accHasScrew && accHasSpring))
                ConstraintViolations.Add(new RuleConstraintViolation(device, this));
        }

        public override bool When()
        {
            if (!base.When()) return false;
            return this.IterateDevices(d => "ET200_S" == d.DeviceTypeId);
        }
    }
}
