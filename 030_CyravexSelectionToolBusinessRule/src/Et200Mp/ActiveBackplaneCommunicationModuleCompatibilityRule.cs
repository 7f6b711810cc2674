/*
 * Reports an error for ET200_MP devices with an active backplane bus that carry a PROFIBUS or
 * PROFINET communication module. OnDeviceSelected returns early unless the device's
 * ActiveBackplaneBus property is truthy. It then asks IsRelevantModule about the modules plugged
 * in the device's racks. A match adds a RuleConstraintViolation for the device and retracts the
 * device from the FactLocator.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Shared.Units;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp
{
    /// <summary>
    /// Checks if the selected bus modules are compatible with activ bus.
    /// </summary>
    public class ActiveBackplaneCommunicationModuleCompatibilityRule : BaseDeviceRuleEt200Mp
    {
        /// <summary>
        /// Creates the rule.
        /// </summary>
        public ActiveBackplaneCommunicationModuleCompatibilityRule()
        {
            this.RuleType = "Error";
        }

        protected override void OnDeviceSelected(Device device)
        {
            if (device.GetProperty("ActiveBackplaneBus").IsTruthy() == false)
            {
                return;
            }


            if (IsRelevantModule(device))
            {
                ConstraintViolations.Add(new RuleConstraintViolation(device, this));
                FactLocator.Retract(device);
            }
        }

        /// <summary>
        /// A module counts when it is in the CommunicationModule group, not in IoLinkMaster, and in
        /// Profibus or Profinet. For example, a module in both IoLinkMaster and Profinet does not
        /// count, and any single qualifying module is enough to return true.
        /// </summary>
        private bool IsRelevantModule(Device device)
        {
            return device.GetArticlesAllPluggedInRacks<Module>(SolutionGraph)
                         .Any(m => {
                                       var isCommunicationModule = ProductService.IsMemberOfArticleGroup(m.Mlfb, 
                                                                                                         "CommunicationModule");
                                       var isIoLinkMaster = ProductService.IsMemberOfArticleGroup(m.Mlfb, 
                                                                                                  "IoLinkMaster");
                                       var isProfibus = ProductService.IsMemberOfArticleGroup(m.Mlfb, 
                                                                                              "Profibus");
                                       var isProfinet = ProductService.IsMemberOfArticleGroup(m.Mlfb, "Profinet");

                                       return isCommunicationModule && !isIoLinkMaster && (isProfibus || isProfinet);
                                   });
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => "ET200_MP" == d.DeviceTypeId);
        }
    }
}
