/*
 * Prepares the rack of each selected SentronPac device. The first unplugged rack is forced to rack
 * type Central. If it has no slots yet, it gets one slot per slot type listed for its Mlfb, device
 * type and rack type, in SlotPositionInRack order. The device sub-graph is then replaced in the
 * project graph, and Then records this rule's passed fact.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.SentronPac.Auto
{
    public class SetRackInfoAutoRule : BaseDeviceAutoRule
    {
        public SetRackInfoAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var project = FactLocator.ResolveGlobal<ISolutionGraph>();
            var device = GetDevice(deviceGraph);

            // Only the first rack is handled; a device without a rack still goes through the
            // replace below.
            var rack = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault();
            if (null != rack)
            {
                if (rack.RackType != "Central")
                {
                    rack.RackType = "Central";
                }

                // Skipping racks that already have slots keeps a rerun from adding the same slots
                // again.
                if (!rack.GetSlots(deviceGraph).Any())
                {
                    SetSlots(project, device, rack);
                }
            }

            RuleHelper.ReplaceDeviceSubGraph(
                deviceGraph, device, this, project, FactLocator);
        }

        /// <summary>
        /// The deviceGraph parameter receives the project graph from OnDeviceSelected.
        /// </summary>
        private void SetSlots(ISolutionGraph deviceGraph, Device device, Rack rack)
        {
            var slotTypes = ProductService.GetSlotTypes(rack.Mlfb, device.DeviceTypeId, rack.RackType).ToList();
            if (!slotTypes.Any())
            {
                return;
            }

            foreach (var slotType in slotTypes.OrderBy(item => item.SlotPositionInRack))
            {
                var slot = SolutionFactory.CreateSlot(slotType);
                rack.Add(slot, deviceGraph);
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "SentronPac" == d.DeviceTypeId);
        }

        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new Rule.Fact.RulePassedFact<SetRackInfoAutoRule>(), this);
        }
    }
}
