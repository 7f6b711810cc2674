/*
 * Reports an info-level finding when an ET200_ISP device mixes terminal modules with screw
 * contacts and terminal modules with spring contacts. The accessories of all the device's modules,
 * order-only ones included, are collected first. They are handed to the helper twice, once per
 * contact group, and a violation is added only when both groups turn up.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP
{
    public class TerminalDifferentTechnologiesRule : BaseDeviceRuleEt200Isp, IAcknowledgeableRule
    {
        public TerminalDifferentTechnologiesRule()
        {
            RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            // Collected once and passed to both helper calls below.
            var accessoriesInModules = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph).SelectMany(module => module.GetAccessories(deviceGraph)).ToList();
            var terminalsWithScrewContacts =
                SolutionProductHelper.GetAccessoriesInDeviceByArticleGroups(device,
                    new List<string> { "TerminalModuleScrewContacts" },
                    deviceGraph, ProductService, accessoriesInModules);
            var terminalsWithSpringContacts =
                SolutionProductHelper.GetAccessoriesInDeviceByArticleGroups(device,
                    new List<string> { "TerminalModuleSpringContacts" },
                    deviceGraph, ProductService, accessoriesInModules);

            // Either kind alone, or neither, raises nothing.
            if (terminalsWithScrewContacts.Any() && terminalsWithSpringContacts.Any())
            {
                ConstraintViolations.Add(new RuleConstraintViolation(device, this));
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);
        }
    }
}
