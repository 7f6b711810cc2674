/*
 * Value objects that carry what a Sidoor rule found during device selection into its Then step.
 * Through BaseObject, each holds the device and the device graph it was read from, plus one
 * payload. The payload is one of: slot usability flags, module-to-accessory assignments, articles
 * to change, a start slot for resetting successors, or a current schematic rack with a new
 * schematic id.
 */
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sidoor.Core.Rules.ValueObjects
{
    abstract class BaseObject
    {
        /// <summary>
        /// The device graph is kept alongside the device because the rules read slots and modules
        /// from it in Then while they write to the shared solution graph.
        /// </summary>
        protected BaseObject(Device device, ISolutionGraph deviceGraph)
        {
            Device = device;
            DeviceGraph = deviceGraph;
        }

        public Device Device { get; }
        public ISolutionGraph DeviceGraph { get; }
    }

    class ComponentSlotsUsabilities : BaseObject
    {
        public ComponentSlotsUsabilities(Dictionary<Slot, bool> componentSlotsUsabilities, Device device, ISolutionGraph deviceGraph) 
            : base(device, deviceGraph)
        {
            // The dictionary reference is kept, not copied.
            Usabilities = componentSlotsUsabilities;
        }

        public Dictionary<Slot,bool> Usabilities { get; }
    }

    class MandatoryAccessories : BaseObject
    {
        public MandatoryAccessories(Dictionary<Module, string> assignments, Device device, ISolutionGraph deviceGraph)
            : base(device, deviceGraph)
        {
            Assignments = assignments;
        }

        public Dictionary<Module, string> Assignments { get; }
    }

    class PseudoArticleOrderChange : BaseObject
    {
        public PseudoArticleOrderChange(IEnumerable<Article> articlesToChange, Device device, ISolutionGraph deviceGraph)
            : base(device, deviceGraph)
        {
            // The sequence is stored as given; if a lazy query is passed, it is re-evaluated each
            // time ArticlesToChange is enumerated.
            ArticlesToChange = articlesToChange;
        }

        public IEnumerable<Article> ArticlesToChange { get; }
    }

    class ResetSuccessorComponentSlot : BaseObject
    {
        public ResetSuccessorComponentSlot(Slot startComponentSlot, Device device, ISolutionGraph deviceGraph)
            : base(device, deviceGraph)
        {
            StartComponentSlot = startComponentSlot;
        }

        public Slot StartComponentSlot { get; }
    }

    class SchematicObject : BaseObject
    {
        public SchematicObject(Rack currentSchematic, string newSchematicId, Device device, ISolutionGraph deviceGraph)
            : base(device, deviceGraph)
        {
            CurrentSchematic = currentSchematic;
            NewSchematicId = newSchematicId;
        }

        public Rack CurrentSchematic { get; }

        public string NewSchematicId { get; }
    }
}
