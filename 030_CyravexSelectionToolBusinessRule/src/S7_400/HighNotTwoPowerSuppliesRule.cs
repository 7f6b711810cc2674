/*
 * Warns when a highly available S7-400 device with one or two central racks lacks power supplies
 * where they are expected. It follows the same flow as the CPU check: the
 * HighlyAvailable.Cpu.S7_400H value must parse as true. A single central rack is examined only
 * when it is in article group RackUr2h, and it then needs at least two PowerSupply modules. With
 * two central racks, every rack needs at least one, and at most one violation is added per device.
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
    public class HighNotTwoPowerSuppliesRule : BaseDeviceRuleS7400
    {
        public HighNotTwoPowerSuppliesRule()
        {
            RuleType = "Warning";
        }

        #region Overrides of BaseDeviceRuleS7400

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            
            bool highlyAvailable;
            // An absent or unparseable value leaves highlyAvailable false and skips the rest of
            // the rule.
            bool.TryParse(device["HighlyAvailable.Cpu.S7_400H"] as string, out highlyAvailable);

            if (!highlyAvailable) return;

            List<Rack> racks = device.GetArticlesUnplugged<Rack>(deviceGraph).Where(ra => ra.RackType == "Central").ToList();

            // wenn Anzahl an Central Racks nicht im zulässigen Bereich dann nichts weiter prüfen:
            if (racks.Count < 1 || racks.Count > 2) return;

            // wenn nur 1 Rack vorhanden und dieses das Ur2h ist, dann muss eine weitere Powersupply gesteckt sein:
            if (racks.Count == 1)
            {
                var rack = racks.FirstOrDefault();
                if (!(rack != null && ProductService.IsMemberOfArticleGroup(rack.Mlfb, "RackUr2h"))) return;
                
                if (rack.GetPluggedModules(deviceGraph).Where(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "PowerSupply")).ToList().Count >= 2) return;
                
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                return;
            }
            
            // Example: one rack with a PowerSupply and one without makes Any true, so the warning
            // is added; two racks with one supply each return early.
            if (!racks.Any(rack => rack.GetPluggedModules(deviceGraph).Count(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "PowerSupply")) < 1)) return;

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
