/*
 * Clears the order flag on the ordered module of a drive or motor whose IsDtCompleted property
 * reads false. OnDeviceSelected only queues a [device graph, device, module] triple for each
 * matching device. Then sets each module's IsOrder to false, replaces the device subgraph in the
 * global solution graph, and marks the rule done even when nothing matched.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Collections;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.DriveTechnology.Auto
{
    public class SetOrderPropertyByDeviceAutoRule
        : BaseDeviceAutoRule
    {
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if (null == deviceGraph)
            {
                return;
            }

            var device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            var isDtCompleted = device.GetProperty("IsDtCompleted");

            if (isDtCompleted == null)
            {
                return;
            }

            // The value goes through ToString, so a bool and a string such as "False" are both
            // accepted. An unparsable value or true ends the check; only a value that parses as
            // false goes on.
            if (!bool.TryParse(isDtCompleted.ToString(), out var bIsDtCompleted) || bIsDtCompleted)
            {
                return;
            }

            // Only the first module from the order-only article list is considered; a device with
            // none, or whose first module is not ordered, queues nothing.
            var motorModule = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph).FirstOrDefault();

            if (null == motorModule || !motorModule.IsOrder)
            {
                return;
            }

            WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device, motorModule }, this));

            return;
        }

        public override void Then()
        {
            base.Then();

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            var whenResults = GetWhenResultObjects<object[]>();

            foreach (var whenResult in whenResults)
            {
                // The results this rule queues have exactly three elements; entries of any other
                // length are ignored.
                if (whenResult.Length == 3)
                {
                    var deviceGraph = whenResult[0] as ISolutionGraph;
                    var device = whenResult[1] as Device;
                    var material = whenResult[2] as Module;

                    if (null != material)
                    {
                        // The flag is changed on the module object itself, and the subgraph
                        // replacement that follows is skipped when the cast gave no module.
                        material.IsOrder = false;

                        //Replace Graph for RuleHelper
                        RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
                    }
                }
            }

            // Done is marked after the loop however many results there were, and
            // AllAutoRulesCompletedRule waits on this.
            this.MarkAsDone<SetOrderPropertyByDeviceAutoRule>();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "Drives" == d.DeviceTypeId ||
                                            "Motors" == d.DeviceTypeId);
        }
    }
}
