/*
 * Auto rule that gives each IoLink device a rack when it has none. OnDeviceSelected queues every
 * selected device graph. Then creates a rack on the global solution graph from the first rack MLFB
 * listed for the device type, and replaces the device sub-graph. After the loop, Then inserts a
 * RackExistsFact and marks the rule done, which ChangeSlotCountByFirstModuleAutoRule waits for.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.IoLink.Auto
{
    public class NotExistsRackAutoRule : BaseDeviceAutoRule
    {
        public NotExistsRackAutoRule()
        {
            RuleType = "Auto";
        }

        private void CreateNewRack(ISolutionGraph solutionGraph, Device device)
        {
            var rackMlfb = Mlfbs.GetRacksForDeviceType(device.DeviceTypeId, ProductService).FirstOrDefault();
            var rack = solutionGraph.CreateRack(device, rackMlfb);
            rack.ProposedOrderQuantity = 0;
            rack.IsOrder = false;
            rack.AddProperty("RackLength", "Auto");
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // Every selected graph is queued here; the check for an existing rack happens in Then.
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        public override void Then()
        {
            base.Then();
            var objects = GetWhenResultObjects<ISolutionGraph>();
            foreach (var obj in objects)
            {
                var device = GetDevice(obj);
                var rack = obj.GetRacks(device).FirstOrDefault();
                if (null != rack)
                {
                    // Devices that already have a rack are skipped, yet the fact is still inserted
                    // and the rule is still marked done.
                    continue;
                }

                CreateNewRack(SolutionGraph, device);
                RuleHelper.ReplaceDeviceSubGraph(obj, device, this, SolutionGraph, FactLocator);
            }

            FactLocator.Insert(new RackExistsFact(), this);

            MarkAsDone<NotExistsRackAutoRule>();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "IoLink" == d.DeviceTypeId);
        }

    }
}
