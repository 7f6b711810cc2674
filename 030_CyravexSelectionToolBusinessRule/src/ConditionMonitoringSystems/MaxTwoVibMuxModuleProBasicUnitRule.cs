/*
 * Raises an error when a CMS2000 device carries more than two accessories in the
 * "Cms2000VibMuxModule" article group. OnDeviceSelected counts the ordered accessories of one
 * device graph and records a violation when the limit is exceeded. It then retracts the device and
 * its graph from the fact store.
 */
using System.Diagnostics;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.Controller.S71500;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ConditionMonitoringSystems
{
    public class MaxTwoVibMuxModuleProBasicUnitRule : BaseDeviceRule
    {
        #region Public Constructors

        [DebuggerNonUserCode]
        public MaxTwoVibMuxModuleProBasicUnitRule()
        {
            RuleType = "Error";
        }
        #endregion

        #region Protected Instance Methods

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
                return;

            // The list is materialized once because it is walked twice: once to count and once to
            // pick the reported module.
            var accessories = device.GetArticlesAllWithOrderOnly<Accessory>(deviceGraph).ToList();
            // Up to two group members are allowed. With 2 the method returns; with 3 it goes on to
            // report.
            if(accessories.Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cms2000VibMuxModule")) <= 2)
                return;

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Parent = device,
                Object = accessories.First(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cms2000VibMuxModule")),
                Rule = this
            });

            // The device and its graph are retracted only after the violation is recorded.
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
        #endregion

        #region Public Instance Methods

        [DebuggerNonUserCode]
        public override bool When()
        {
            if(!base.When())
                return false;

            return IterateDevices(d => "CMS2000" == d.DeviceTypeId);
        }
        #endregion
    }
}
