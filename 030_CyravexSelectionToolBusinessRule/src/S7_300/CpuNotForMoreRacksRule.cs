/*
 * Raises an error when an S7_300 device has more unplugged racks than its CPU supports. The limit
 * is the CPU article's MaxRackCount property, or 4 when that is null. Devices with no Cpu module
 * in a rack, or with at most one rack, are skipped. A violation retracts the device and its graph
 * as facts.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    public class CpuNotForMoreRacksRule : BaseDeviceRuleS7300
    {
        public CpuNotForMoreRacksRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            // Racks are counted through GetArticlesUnplugged, separately from the modules plugged
            // in them.
            int rackCount = device.GetArticlesUnplugged<Rack>(deviceGraph).Count();
            var articlesInRack = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();
            if (!articlesInRack.Any(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Cpu")))
            {
                return;
            }
            if (rackCount <= 1)
            {
                return;
            }

            Module cpuMod = articlesInRack.FirstOrDefault(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu"));

            if (null == cpuMod) return;

            // E.g. with no MaxRackCount the limit is 4, so 5 racks violate while 4 pass.
            var maximumRacks = ProductService.GetArticlePropertyValue(cpuMod.Mlfb, "MaxRackCount").DefaultIfNull(4.As(Unit.Number));

            if (maximumRacks.AsInt() < rackCount)

            {

            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
            }
        }
        
        public override bool When()
        {
            if (base.When())
            {
                return IterateDevices(d => "S7_300" == d.DeviceTypeId);
            }
            return false;
        }
    }
}
