/*
 * Flags Comfort Panel starter kit devices whose article availability check fails and attaches the
 * device name to each violation. When waits for the starter kits' AllAutoRulesCompletedRule and
 * then filters devices by type id. OnDeviceSelected examines one device graph, and Then marks the
 * rule done.
 */
using System.Diagnostics;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ComfortPanel_StarterKits.Auto;
using Cyravex.SelectionTool.Business.Rules.StarterKits;

namespace Cyravex.SelectionTool.Business.Rules.ComfortPanel_StarterKits
{
    public class ProductAvailabilityInfoRule : BaseProductAvailabilityInfoRule
    {
        #region Protected Instance Methods

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // The global solution graph is only checked for presence. Without one, no violation is
            // recorded for any device.
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            if (solutionGraph == null)
                return;

            var device = GetDevice(deviceGraph);
            if (null == device)
                return;

            // A false result from the availability lookup adds a violation that passes the device
            // name as its single involved object.
            if (!GetDeviceArticleProductAvailability(device))
            {
                ConstraintViolations.Add(new RuleConstraintViolation()
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { device.Name }
                });
            }
        }
        #endregion

        #region Public Instance Methods

        public override void Then()
        {
            base.Then();

            MarkAsDone<ProductAvailabilityInfoRule>();
        }

        [DebuggerNonUserCode]
        public override bool When()
        {
            if (!base.When())
                return false;

            // Ordering gate: until the starter-kit auto phase has marked itself done, this rule
            // matches no device at all.
            if (!IsDone<AllAutoRulesCompletedRule>())
                return false;

            return IterateDevices(d => "ComfortPanel_StarterKits" == d.DeviceTypeId);
        }
        #endregion
    }
}
