/*
 * Raises a warning for an ET200_ISP device when its watchdog modules are too few for its digital
 * output modules. One watchdog covers up to 16 output modules. For example, 1 watchdog with 17
 * outputs gives 16 < 17, so the warning is raised. With no watchdog at all, no warning is raised.
 * The warning carries the output module count.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP
{
    public class WatchdogForDigitalOutputRule : BaseDeviceRuleEt200Isp
    {
        public WatchdogForDigitalOutputRule()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
                return;
            var watchdogModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Watchdog", deviceGraph, ProductService).ToList();
            var doModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "DigitalOutput", deviceGraph, ProductService).ToList();
            if (watchdogModules.Any() && watchdogModules.Count*16 < doModules.Count)
            {
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this, InvolvedObjects = new object[] { doModules.Count() }});
            }
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);
        }
    }
}
