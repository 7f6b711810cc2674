/*
 * Reports an informational result for each ET200_SP device that has a module from article group
 * "ImHighSpeed" plugged in its racks. It detects the module the same way
 * HighSpeedImMaxDeviceWidthRule does but has no width check, so presence alone is enough. The
 * entry goes into ConstraintViolations with RuleType "Info" and the device name as its only
 * involved object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class HighSpeedImS2RedundancyRule: BaseDeviceRuleEt200Sp
    {
        public HighSpeedImS2RedundancyRule()
        {
            RuleType = "Info";
        }

        private bool CheckModulesForHighSpeedIm(IEnumerable<Module> pluggedModules)
        {
            return pluggedModules.Any(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "ImHighSpeed"));
        }

        private bool DeviceContainsHighSpeedIm(Device device, ISolutionGraph deviceGraph)
        {
            var plugged = device.GetArticlesPluggedInRacks<Module>(deviceGraph);
            return CheckModulesForHighSpeedIm(plugged);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (device == null)
            {
                return;
            }

            if (!DeviceContainsHighSpeedIm(device, deviceGraph))
            {
                return;
            }

            // Unlike the width rule, nothing is retracted here, so the device and its graph stay
            // in FactLocator for later rules.
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[]
                {
                    device.Name,
                }
            });
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            var iterateDevices = IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
            return iterateDevices;
        }
    }
}
