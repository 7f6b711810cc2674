/*
 * Warns about every CMS1000 device. Each matching device gets a violation that names the device as
 * both parent and object, and the rule is acknowledgeable through IAcknowledgeableRule. After
 * reporting, the device and its graph are retracted from the fact store.
 */
using System.Diagnostics;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ConditionMonitoringSystems
{
    public class ProductDiscontinuedRule : BaseDeviceRule, IAcknowledgeableRule
    {
        #region Public Constructors

        [DebuggerNonUserCode]
        public ProductDiscontinuedRule()
        {
            RuleType = "Warning";
        }
        #endregion

        #region Protected Instance Methods

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
                return;

            // No further check is made here; matching the device type in When is enough to trigger
            // the warning.
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Parent = device,
                Object = device,
                Rule = this
            });

            // Both the device and its graph are retracted, in that order, once the violation is
            // added.
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
        #endregion

        #region Public Instance Methods

        [DebuggerNonUserCode]
        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => "CMS1000" == d.DeviceTypeId);
        }
        #endregion
    }
}
