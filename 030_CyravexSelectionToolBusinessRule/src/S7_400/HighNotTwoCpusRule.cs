/*
 * Warns when a highly available S7-400 device with one or two central racks does not carry CPUs
 * where they are expected. The HighlyAvailable.Cpu.S7_400H value must first parse as true. A
 * single central rack is checked only if it belongs to RackUr2h, and it must then hold at least
 * two modules of article group Cpu. With two central racks, each one must hold at least one Cpu
 * module, and at most one violation is recorded per device.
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
    public class HighNotTwoCpusRule : BaseDeviceRuleS7400
    {
        public HighNotTwoCpusRule()
        {
            RuleType = "Warning";
        }

        #region Overrides of BaseDeviceRuleS7400

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            bool highlyAvailable;
            bool.TryParse(device["HighlyAvailable.Cpu.S7_400H"] as string, out highlyAvailable);

            if (!highlyAvailable) return;

            List<Rack> racks = device.GetArticlesUnplugged<Rack>(deviceGraph).Where(ra => ra.RackType == "Central").ToList();
            
            // wenn kein Central Rack oder mehr als 2 dann nichts weiter prüfen:
            if (racks.Count < 1 || racks.Count > 2) return;

            if (racks.Count == 1)
            {
                var rack = racks.FirstOrDefault();
                // A single rack outside RackUr2h is left alone here; the central rack rule above
                // warns about that layout.
                if (!(rack != null && ProductService.IsMemberOfArticleGroup(rack.Mlfb, "RackUr2h"))) return;

                if (rack.GetPluggedModules(deviceGraph).Where(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Cpu")).ToList().Count >= 2) return;
                
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                return;
            }
            
            // Example: racks holding 2 and 0 Cpu modules make Any true and add the warning, while
            // 1 and 1 returns early.
            if (!racks.Any(rack => rack.GetPluggedModules(deviceGraph).Count(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Cpu")) < 1)) return;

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
