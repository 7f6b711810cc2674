/*
 * Reports an Info-level finding for each ET200_SP device that has a fail-safe ASi communication
 * module but no ASi master. OnDeviceSelected does not check anything itself; it only records the
 * device graph as a When result. Then later walks those results, gathers every article plugged in
 * the device's racks and runs both group tests against the product service.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;


namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    ///     If a device contains an ASi-Failsafe CM module, also an ASi-Master must be plugged
    /// </summary>
    public class AsiFcmWithoutAsiMasterRule : BaseDeviceRuleEt200Sp, IAcknowledgeableRule
    {
        public AsiFcmWithoutAsiMasterRule()
        {
            RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            base.OnDeviceSelected(deviceGraph);
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        public override void Then()
        {
            foreach (ISolutionGraph deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                Device device = GetDevice(deviceGraph);
                List<Article> modules = device.GetArticlesAllPluggedInRacks<Article>(deviceGraph).ToList();

                // Both tests run on the same list, and a device with no plugged articles passes
                // because HasFcmModules is then false.
                if (HasFcmModules(modules) && !HasAsiMasterModule(modules))
                {
                    RuleConstraintViolation rcv = new RuleConstraintViolation {Object = device, Rule = this};
                    ConstraintViolations.Add(rcv);
                }
            }
        }

        private bool HasAsiMasterModule(List<Article> modules)
        {
            // True once any plugged article belongs to the AsiMaster group; an empty list yields
            // false.
            return modules.Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "AsiMaster")).Any();
        }

        private bool HasFcmModules(List<Article> modules)
        {
            // A module counts only when all three conditions hold: it is in the
            // CommunicationModule group, its IsFailsafe property reads true, and it is in the
            // AsiModule group.
            return modules.Where(module =>
                ProductService.IsMemberOfArticleGroup(module.Mlfb, "CommunicationModule") &&
                ProductService.GetArticlePropertyValue(module.Mlfb, "IsFailsafe").AsBool() &&
                ProductService.IsMemberOfArticleGroup(module.Mlfb, "AsiModule")).Any();
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
