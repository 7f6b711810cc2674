/*
 * Auto rule that makes each Sidoor device use the rack with Mlfb "TST_0000032-SIDOOR".
 * OnDeviceSelected records a result only when the device's first rack is missing or has another
 * Mlfb. Then collects the modules plugged into the old rack as subgraphs and removes that rack. It
 * then creates the new rack with its slots and plugs each module back into a slot that matches its
 * slot assignment. Finally it writes the device subgraph back.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.DriveTechnology.Sidoor;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Talnedor.Product.Sidoor.Core.Rules.ValueObjects;

namespace Cyravex.Talnedor.Product.Sidoor.Core.Rules.Auto
{
    public class SetSchematicOneAutoRule : BaseDeviceAutoRule
    {
        #region Constructor

        public SetSchematicOneAutoRule()
        {
            RuleType = "Auto";
        }

        #endregion

        #region Methods

        private Rack AddSchematic(string schematicId, Device device, ISolutionGraph solutionGraph)
        {
            // Create schematic with slots
            var schematic = Helper.CreateRack(schematicId, device, solutionGraph);
            // The slots must exist before ReplugComponents runs, because it matches modules
            // against them.
            Helper.CreateSlots(schematic, solutionGraph, ProductService);

            return schematic;
        }

        private Dictionary<Module, ISolutionGraph> GetComponents(Rack schematic, ISolutionGraph solutionGraph)
        {
            // Each plugged module maps to the subgraph reached through its outgoing edges, so what
            // hangs off the module is carried along with it.
            return schematic.GetPluggedModules(solutionGraph).ToDictionary(module => module,
                solutionGraph.CreateSubGraphFromOutgoingEdges);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            var schematic = deviceGraph.GetRacks(device).FirstOrDefault();
            if (null != schematic && schematic.Mlfb == "TST_0000032-SIDOOR")
            {
                // No need to inject a different rack
                return;
            }

            var whenResultObject = new SchematicObject(schematic, "TST_0000032-SIDOOR", device, deviceGraph);
            WhenResults.Add(new RuleConstraint(whenResultObject, this));
        }

        private void RemoveSchematic(Rack schematic, ISolutionGraph solutionGraph)
        {
            solutionGraph.Remove(schematic);
        }

        private void ReplugComponents(IDictionary<Module, ISolutionGraph> components, Rack schematic, Device device,
            ISolutionGraph solutionGraph)
        {
            // Pairs each slot of the new rack with its slot type for the device's product type, so
            // modules can be matched by SlotId.
            var currentSlots = schematic.GetOrderedSlots(solutionGraph)
                .ToDictionary(slot => slot, slot => ProductService.GetSlotType(device.ProductType, slot));

            foreach (var component in components)
            {
                // Tries the module's slot assignments in order and takes the first one that
                // matches a slot of the new rack. A miss yields a default pair whose null Key
                // means no match.
                var parentSlot = ProductService.GetSlotAssignment(component.Key.Mlfb)
                    .Select(slot => currentSlots.FirstOrDefault(item => item.Value.SlotId == slot.SlotId))
                    .FirstOrDefault(slot => null != slot.Key).Key;

                // A module with no matching slot is attached directly to the device instead of
                // being dropped.
                var edgeType = null == parentSlot ? new IdentifiableAssociation {Source = device} : parentSlot;
                SolutionGraph.AddSubGraph(component.Value, edgeType);
            }
        }

        public override void Then()
        {
            base.Then();

            foreach (var whenResultObject in GetWhenResultObjects<SchematicObject>())
            {
                // The break stops processing of all remaining result objects, not just this one.
                if (string.IsNullOrEmpty(whenResultObject.NewSchematicId))
                {
                    break;
                }

                var components = new Dictionary<Module, ISolutionGraph>();
                // Modules are collected before the old rack is removed from the solution graph, so
                // they can be replugged into the new one.
                if (null != whenResultObject.CurrentSchematic)
                {
                    components = GetComponents(whenResultObject.CurrentSchematic, whenResultObject.DeviceGraph);
                    RemoveSchematic(whenResultObject.CurrentSchematic, SolutionGraph);
                }

                var schematic = AddSchematic(whenResultObject.NewSchematicId, whenResultObject.Device, SolutionGraph);
                // With no old rack, or an old rack with nothing plugged, the new rack is left
                // empty.
                if (components.Any())
                {
                    ReplugComponents(components, schematic, whenResultObject.Device, SolutionGraph);
                }

                RuleHelper.ReplaceDeviceSubGraph(whenResultObject.DeviceGraph, whenResultObject.Device,
                    this, SolutionGraph, FactLocator);
            }

            MarkAsDone<SetSchematicOneAutoRule>();
        }

        public override bool When()
        {
            return base.When() &&
                   IterateDevices(d => "Sidoor" == d.DeviceTypeId);
        }

        #endregion
    }
}
