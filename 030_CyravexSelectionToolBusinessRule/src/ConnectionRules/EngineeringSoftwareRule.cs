/*
 * For each device whose type id is "S7_1500", checks whether any of its articles belongs to the
 * "EnergySuiteArticles" article group and, if so, whether the device has a direct incoming
 * "EngineeringSoftware" connection. A device with such articles but no such connection gets a
 * constraint violation; every other S7_1500 device gets a conformity. When lets Then run only
 * after AllAutoRulesCompletedRule is marked done. Correct handles a reported violation by building
 * a software device description for the violating device and handing it to the globally resolved
 * ISoftwareForHardwareUpdater.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Specific.DeviceCreation;
using Cyravex.Collections;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralFinal;
using Cyravex.SelectionTool.Business.Rules.S71500.Auto;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ConnectionRules
{
    public class EngineeringSoftwareRule : BaseRule, IRuleConstraintViolationCorrection
    {
        #region Constructors

        public EngineeringSoftwareRule()
        {
            // Every conformity and violation this rule produces carries the "Info" rule type.
            RuleType = "Info";
        }

        #endregion

        #region Methods

        #region Public

        public override void Then()
        {
            base.Then();

            // Check for all S7 1500 devices
            foreach (Device device in SolutionGraph.GetIdentifiables<Device>())
            {
                // The comparison is an exact string match, so other devices produce neither a
                // conformity nor a violation.
                if(device.DeviceTypeId != "S7_1500")
                    continue;

                // Get articles of the device
                var articles = SolutionGraph.GetArticles(device);
                // All EngineeringSofwareArticles
                var engineeringSoftwareArticleMlfbs = ProductService.GetArticleGroupMembers(string.Empty, Cyravex.Business.EditionsFilterMode.Use, "EnergySuiteArticles").ToList();
                // All IntersectingArticles
                var intersection = articles.Where(article => engineeringSoftwareArticleMlfbs.Contains(article.Mlfb));
                // Only direct incoming connections whose ConnectionType is exactly
                // "EngineeringSoftware" count here.
                var engineeringSoftwareConnections = ConnectionHelper
                        .GetDirectIncomingConnections(SolutionGraph, device, c => c.ConnectionType == "EngineeringSoftware");

                // A device with no group article conforms whether or not it has a connection, and
                // a device with a group article conforms once at least one such connection exists.
                if (intersection.Any() && !engineeringSoftwareConnections.Any())
                {
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this
                    });
                }
                else
                {
                    Conformities.Add(new RuleConformity
                    {
                        Object = device,
                        Rule = this
                    });
                }
            }
            // This marks this rule as done, so rules waiting on it are released by this run.
            MarkAsDone<EngineeringSoftwareRule>();
        }

        /// <summary>
        /// Returns true only when base.When passes and AllAutoRulesCompletedRule has been marked
        /// done, so Then sees the graph after those auto rules have run.
        /// </summary>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Make sure that the S71500 auto rules have been completed
            if (!IsDone<AllAutoRulesCompletedRule>())
            {
                return false;
            }


            return true;
        }

        /// <summary>
        /// Casts violation.Object to Device, which holds for the violations Then creates. The
        /// description ties the device's project and the device to the "STEP7V18" literal and the
        /// "EngineeringSoftware" connection type. The method reports success without checking what
        /// the updater did.
        /// </summary>
        public bool Correct(RuleConstraintViolation violation)
        {
            var softwareForHardwareUpdater = FactLocator.ResolveGlobal<ISoftwareForHardwareUpdater>();
            Device device = (Device)violation.Object;

            SoftwareDeviceMetaInfos softwareDevice = new SoftwareDeviceMetaInfos(SolutionGraph.GetProject(device), device, "STEP7V18", null, default(SoftwareDeviceMetaInfos.Actions), "EngineeringSoftware", null);

            softwareForHardwareUpdater.Update(softwareDevice.Yield());

            return true;
        }
        #endregion

        #endregion
    }
}
