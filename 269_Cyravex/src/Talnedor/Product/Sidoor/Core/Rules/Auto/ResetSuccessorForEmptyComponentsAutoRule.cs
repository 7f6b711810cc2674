/*
 * Clears the components plugged after the first empty component slot in the first rack of a Sidoor
 * device. OnDeviceSelected finds that empty slot and records it, with the device and its graph, in
 * a ResetSuccessorComponentSlot constraint. Then walks the successor chain from that slot, removes
 * each plugged article found there from the shared solution graph and replaces the device
 * subgraph. A device with no rack or no empty slot produces no constraint.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Talnedor.Product.Sidoor.Core.Rules.ValueObjects;

namespace Cyravex.Talnedor.Product.Sidoor.Core.Rules.Auto
{
    public class ResetSuccessorForEmptyComponentsAutoRule : BaseDeviceAutoRule
    {
        public ResetSuccessorForEmptyComponentsAutoRule()
        {
            RuleType = "Auto";
        }

        /// <summary>
        /// Follows GetSuccessorSlot from the given slot until it returns null, and returns only the
        /// successors that hold a plugged article; the start slot itself is never included.
        /// Example: a start slot A that is empty, then B plugged, C empty and D plugged, gives [B,
        /// D].
        /// </summary>
        private IEnumerable<Slot> GetNonEmptySuccreesorComponentSlots(Slot componentSlot, ISolutionGraph solutionGraph)
        {
            var result = new List<Slot>();
            Slot successorSlot;
            for(; null != componentSlot; componentSlot = successorSlot)
            {
                successorSlot = componentSlot.GetSuccessorSlot(solutionGraph);
                if (null != successorSlot)
                {
                    var component = successorSlot.PluggedArticle(solutionGraph);
                    if(null != component)
                    {
                        result.Add(successorSlot);
                    }
                }
            }

            return result;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            var rack = deviceGraph.GetRacks(device).FirstOrDefault();
            if(null == rack)
            {
                return;
            }

            var componentSlots = rack.GetSlots(deviceGraph, false);
            foreach(var componentSlot in componentSlots)
            {
                var firstComponent = componentSlot.PluggedArticle(deviceGraph);
                if(null == firstComponent)
                {
                    var whenResult = new ResetSuccessorComponentSlot(componentSlot, device, deviceGraph);
                    WhenResults.Add(new RuleConstraint(whenResult, this));
                    // The break keeps only the first empty slot, so each device yields at most one
                    // constraint; everything after that slot is handled through the successor
                    // chain in Then.
                    break;
                }
            }
        }

        private void ResetComponentSlots(IEnumerable<Slot> componentSlots, ISolutionGraph solutionGraph)
        {
            foreach(var componentSlot in componentSlots)
            {
                var firstComponent = componentSlot.PluggedArticle(solutionGraph);
                // The slots were collected from the device graph, but each plugged article is
                // looked up and removed in solutionGraph.
                solutionGraph.Remove(firstComponent);
            }
        }

        public override void Then()
        {
            base.Then();

            foreach (var action in GetWhenResultObjects<ResetSuccessorComponentSlot>())
            {
                if(null != action.StartComponentSlot)
                {
                    var componentSlots = GetNonEmptySuccreesorComponentSlots(action.StartComponentSlot, action.DeviceGraph).ToList();
                    // The subgraph is replaced only when something was removed; an empty slot with
                    // no filled successors leaves the device untouched.
                    if (componentSlots.Any())
                    {
                        ResetComponentSlots(componentSlots, SolutionGraph);
                        RuleHelper.ReplaceDeviceSubGraph(action.DeviceGraph, action.Device, this, SolutionGraph, FactLocator);
                    }
                }
            }

            MarkAsDone<ResetSuccessorForEmptyComponentsAutoRule>();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return this.IterateDevices(d => "Sidoor" == d.DeviceTypeId);
        }
    }
}
