/*
 * An informational, acknowledgeable rule for LOGO8 devices whose "SiplusCatalog" property is true.
 * It reports the device, with its name as the involved object, when none of the LOGO8 Cpu or
 * ExpansionModule articles available under the edition filter belongs to the "Siplus" group.
 * Devices not flagged for that catalogue are skipped.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8
{
    public class NoSiplusModulesAvailableRule : BaseDeviceRuleS7Logo8, IAcknowledgeableRule
    {
        public NoSiplusModulesAvailableRule()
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

            var isSiplusDevice = device.GetBooleanProperty("SiplusCatalog");
            if (!isSiplusDevice)
            {
                return;
            }

            // This collects the members of the LOGO8 article groups "Cpu" and "ExpansionModule"
            // that remain after the edition filter.
            var availableModules = ProductService.GetArticleGroupMembers("LOGO8", EditionsFilterMode.Use, "Cpu", "ExpansionModule");
            var siemensModules = new List<string>();

            foreach (var module in availableModules)
            {
                if (ProductService.IsMemberOfArticleGroup(module, "Siplus"))
                {
                    siemensModules.Add(module);
                }
            }

            if (siemensModules.Any())
            {
                // One Siplus article is enough to suppress the message.
                return;
            }

            var violation = new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[]
                {
                    device.Name,
                },
            };
            // Unlike the error rules, this rule leaves the device in the facts, so other rules
            // still see it.
            ConstraintViolations.Add(violation);
        }

        public override bool When()
            {
                if (!base.When())
                {
                    return false;
                }

                return IterateDevices(d => "LOGO8" == d.DeviceTypeId);
            }
    }
}
