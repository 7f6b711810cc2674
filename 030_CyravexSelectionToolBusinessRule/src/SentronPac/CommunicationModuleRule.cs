/*
 * Error rule for SentronPac devices. For each device it counts the modules plugged into its racks
 * that belong to the communication-module article group. It reports a violation on the device when
 * more than one such module is found.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Collections;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.SentronPac
{
    public class CommunicationModuleRule : BaseDeviceRule
    {
        #region Constructors

        public CommunicationModuleRule()
        {
            RuleType = RuleTypes.Error;
        }

        #endregion

        #region Public Fields

        /// <summary>
        /// Article group searched in OnDeviceSelected; Yield wraps it into a one-item sequence.
        /// </summary>
        public const string CommunicationMouduleGroupName = "SentronPacCommunicationModule";

        #endregion

        #region Override Methods

        protected override void OnDeviceSelected(Cyravex.Business.SelectionTool.Model.ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            var modules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(device, CommunicationMouduleGroupName.Yield(), deviceGraph, ProductService).ToList();

            if (modules.Count > 1)
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this
                });
            }

            // The device fact is retracted whether or not a violation was recorded.
            FactLocator.Retract(device);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => DeviceTypes.PowerDistribution.SentronPac == d.DeviceTypeId);
        }

        #endregion
    }
}
