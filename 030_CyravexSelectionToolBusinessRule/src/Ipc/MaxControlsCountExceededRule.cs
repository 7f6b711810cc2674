/*
 * Reports an Error when a rack of an extension-unit device holds more than eight control elements,
 * not counting emergency stop switches. OnDeviceSelected stores each device graph. Then checks
 * every unplugged rack outside the Profinet article group and adds one violation per offending
 * rack, carrying the count.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Ipc.Helpers;


namespace Cyravex.SelectionTool.Business.Rules.Ipc
{
    public class MaxControlsCountExceededRule : PureBaseDeviceRule
    {
        private const int MaxControlElementsCount = 8;

        public MaxControlsCountExceededRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }


        public override void Then()
        {
            foreach (var graph in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(graph);


                // Racks in the Profinet article group are skipped entirely, whatever they hold.
                foreach (var rack in device.GetArticlesUnplugged<Rack>(graph)
                    .Where(rack => !ProductService.IsMemberOfArticleGroup(rack.Mlfb, "Profinet")))
                {
                    var allModules = rack.GetPluggedModules(graph).Where(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "ControlElement")).ToList();

                    var allStopModules =
                        allModules.Where(
                                element => ProductService.IsMemberOfArticleGroup(element.Mlfb, "EmergencyStopSwitch"))
                            .ToList();

                    // Except removes the emergency stop switches and also collapses repeated
                    // entries. For example, ten control elements with two stop switches give 8,
                    // which passes, while eleven with two give 9 and a violation carrying 9.
                    var controlCount = allModules.Except(allStopModules).ToList().Count;

                    if (controlCount > MaxControlElementsCount)
                    {
                        ConstraintViolations.Add(new RuleConstraintViolation
                        {
                            Object = device,
                            Rule = this,
                            InvolvedObjects = new object[] { controlCount }
                        });
                    }
                }
            }
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => ExtensionUnitHelper.GetDeviceTypeWithExtensionUnits().Contains(d.DeviceTypeId));
        }
    }
}
