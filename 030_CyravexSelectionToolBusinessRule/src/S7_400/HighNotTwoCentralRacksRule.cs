/*
 * Warns when a highly available S7-400 device lacks a sufficient central rack setup.
 * OnDeviceSelected reads the device's HighlyAvailable.Cpu.S7_400H value and stops unless it parses
 * as true. It then gathers the unplugged racks of type Central. One violation is recorded for the
 * device when there are none, or when there is exactly one and it is not in article group
 * RackUr2h.
 */
using Cyravex.Rule;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Policy;
namespace Cyravex.SelectionTool.Business.Rules.S7_400

{
    public class HighNotTwoCentralRacksRule : BaseDeviceRuleS7400
    {
        public HighNotTwoCentralRacksRule()
        {
            RuleType = "Warning";
        }

        #region Overrides of BaseDeviceRuleS7400

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            bool highlyAvailable;
            // A value that is absent, not a string, or not a boolean text leaves highlyAvailable
            // false, so the rule stays quiet.
            bool.TryParse(device["HighlyAvailable.Cpu.S7_400H"] as string, out highlyAvailable);

            if (!highlyAvailable) return;

            List<Rack> racks = device.GetArticlesUnplugged<Rack>(deviceGraph).Where(ra => ra.RackType == "Central").ToList();
            
            if (racks.Count < 1)
            {
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                return;
            }

            if (racks.Count(rack => ProductService.IsMemberOfArticleGroup(rack.Mlfb, "RackUr2h")) >= 1 || racks.Count >= 2)
                return;
            
            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
        }
        
        /// <inheritdoc />
        public override bool When()
        {
            return base.When() && IterateDevices(d => "S7_400" == d.DeviceTypeId);
        }

        #endregion
    }
}
