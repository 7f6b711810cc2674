/*
 * Flags an ET200_SP device that has the interface module with part number 6ES7155-6AR00-0AN0
 * plugged together with any article of the TechnologyModuleServoDrive group. The violation lists
 * that module as the involved object, and the device and its graph are then retracted. Unlike the
 * BA-Send rules, When() neither waits for the auto rules nor marks itself done.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class BasicInterfaceModuleWithServoDrivesRule : BaseDeviceRuleEt200Sp
    {
        public BasicInterfaceModuleWithServoDrivesRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // Only the first module with that part number is reported.
            var ims = device.GetArticlesAllPluggedInRacks<Module>(deviceGraph).FirstOrDefault(module => module.Mlfb == "6ES7155-6AR00-0AN0");

            var tmcAvailable = device.GetArticlesAllPluggedInRacks<Article>(deviceGraph).Any(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "TechnologyModuleServoDrive"));

            if (ims != null && tmcAvailable)
            {
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this, InvolvedObjects = new object[] { ims } });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }

        public override bool When()
        {
            if (base.When() is false) return false;

            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
