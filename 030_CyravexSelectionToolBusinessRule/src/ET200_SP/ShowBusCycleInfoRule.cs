/*
 * Adds an info violation with a manual URL text id to an ET200_SP device that has at least one
 * module in its racks belonging to the CPU or OpenController article group. The private helper
 * runs the group test over the plugged modules. OnDeviceSelected adds one violation per device
 * when that test passes.
 */
using ArticleGroupNames = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.Rules;
using Cyravex.Rule;
using System.Linq;
using Cyravex.Business.ValueObjects;
using NetworkInterface = Cyravex.Business.SelectionTool.Model.Network.NetworkInterface;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class ShowBusCycleInfoRule : BaseDeviceRuleEt200Sp, IAcknowledgeableRule
    {
        public ShowBusCycleInfoRule()
        {
            RuleType = RuleTypes.Info;
        }


        private bool DeviceContainsPluggedCpuOrOpenController(Device device, ISolutionGraph deviceGraph)
        {
            // Any stops at the first matching module; a device with no plugged modules yields
            // false and gets no violation.
            return device.GetArticlesPluggedInRacks<Module>(deviceGraph).Any(
                pluggedModule => ProductService.IsMemberOfArticleGroup(pluggedModule.Mlfb, ArticleGroupNames.CPU) ||
                                 ProductService.IsMemberOfArticleGroup(pluggedModule.Mlfb, ArticleGroupNames.OpenController));
        }


        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (DeviceContainsPluggedCpuOrOpenController(device, deviceGraph))
            {
                // The text id is marked with TextTypes.Url and passed as it is as the single
                // InvolvedObject.
                var url = new TextId("SIOS.ET200SP.Manual.Url", TextTypes.Url);   

                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { url }
                });
            }
        }

        public override bool When()
        {
            // Base conditions are checked before the device filter.
            if (!base.When()) return false;

            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
