/*
 * Reports an error when, within one rack, the number of articles sharing an Mlfb exceeds that
 * article's MaxCountPerCpu property multiplied by the rack's CPU count. Each unplugged rack of the
 * device is scanned on its own. Racks with no article in group Cpu are skipped, and articles
 * without the property are never limited. The first excess found adds a violation carrying a
 * sample article and the per-CPU limit, retracts the device and graph from the FactLocator, and
 * ends the whole check.
 */
using Cyravex.Rule;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model.Extensions;
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Shared;
using Module = Cyravex.Business.SelectionTool.Model.Module;
using Rack = Cyravex.Business.SelectionTool.Model.Rack;

namespace Cyravex.SelectionTool.Business.Rules.S7_400
{
    public class MaxArticleCountPerCpuRule : BaseDeviceRuleS7400
    {
        public MaxArticleCountPerCpuRule()
        {
            RuleType = "Error";
        }

        #region Overrides of BaseDeviceRuleS7400

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            //alle steckplätze der verwendeten Racks holen:
            var racks = device.GetArticlesUnplugged<Rack>(deviceGraph);
            foreach (var rack in racks)
            {
                // modsInRack is a deferred query, so the CPU count and the ToList below each walk
                // the slots again.
                var modsInRack = rack.GetAllSlots(deviceGraph).SelectMany(slot => slot.GetArticlesAll(deviceGraph));
                var slotNbrs = modsInRack.Count(IsCpu);

                //wenn keine cpu vorkommt, Rack überspringen:
                if (slotNbrs == 0) continue;
                
                var modules = modsInRack.ToList();
                foreach (var moduleGroup in modules.GroupBy(article => article.Mlfb))
                {
                    var groupValueMaxCount = ProductService.GetArticlePropertyValue(moduleGroup.Key, "MaxCountPerCpu");
                    if (groupValueMaxCount == null || groupValueMaxCount.IsNull) continue;
                    
                    var groupNbrs = moduleGroup.Count();
                    
                    // Example: two CPUs with MaxCountPerCpu 4 allow 8 articles of one Mlfb; a
                    // ninth gives 9 > 8 and a violation. CPU articles are grouped and limited like
                    // any other article.
                    if (groupNbrs > groupValueMaxCount.AsInt() * slotNbrs)
                    {
                        ConstraintViolations.Add(new RuleConstraintViolation
                        {
                            Object = device,
                            Rule = this,
                            InvolvedObjects = new object[] { moduleGroup.First(), groupValueMaxCount.AsInt() }
                        });
                        FactLocator.Retract(device);
                        FactLocator.Retract(deviceGraph);
                        return;
                    }
                }
            }
        }

        private bool IsCpu(Article article)
        {
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, "Cpu");
        }
        
        /// <inheritdoc />
        public override bool When()
        {
            return base.When() && IterateDevices(d => "S7_400" == d.DeviceTypeId);
        }

        #endregion
    }
}
