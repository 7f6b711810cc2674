/*
 * Warns when an S7-400 device has at least one rack module of article group Im4613 but no module
 * of group Im4603. Both counts come from a single list of modules plugged in racks. The result is
 * at most one violation for the device, however many Im4613 modules exist.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_400
{
    public class Im4613WithoutIm4603Rule : BaseDeviceRuleS7400
    {
        public Im4613WithoutIm4603Rule()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);

            // The list is built once so both group counts below share the same snapshot of plugged
            // modules.
            var moduleList = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();
            
            int countIm4613 = moduleList.Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Im4613"));
            int countIm4603 = moduleList.Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Im4603"));

            if (countIm4613 > 0 && countIm4603 == 0)
            {
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
            }
        }
        
        public override bool When()
        {
            return base.When() && IterateDevices(d => "S7_400" == d.DeviceTypeId);
        }
    }
}
