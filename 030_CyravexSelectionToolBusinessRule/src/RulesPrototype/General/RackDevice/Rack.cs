/*
 * Wraps a solution-graph rack so that rules can read and change it through IRack. Slots and their
 * plugged modules are rebuilt from the graph through the solution adapter on every read.
 * Identifier data and the rack type are read from and written to the underlying rack, and the
 * slot-suitability check goes to a slot validator. NullRack is used where there is no rack: it
 * returns empty or null values and ignores writes.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Collections;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Helper;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice
{
    public interface IRack : IEquatable<IRack>, IEquipmentIdentifierItem
    {
        IEnumerable<ISlot> Slots { get; }

        /// <summary>
        /// By default every slot is accepted; Rack overrides this by handing the check to its
        /// validator.
        /// </summary>
        bool IsSuitableSlotFor(ISlot slot, params string[] articleGroups) => true;

        string Mlfb { get; }

        string RackType { get; set; }

        Cyravex.Business.SelectionTool.Model.Rack SolutionRack { get; }

        ISlot AddSlot(string name, int position);
    }

    /// <summary>
    /// Placeholder rack. It has no slots and returns empty strings and null references. Its
    /// RackType setter changes nothing, and SetEquipmentIdentifierLabel changes nothing and reports
    /// false.
    /// </summary>
    internal class NullRack : IRack
    {
        public IEnumerable<ISlot> Slots => Enumerable.Empty<ISlot>();
        public bool HasAutoCorrectedEquipmentIdentifier => false;

        public string Mlfb => string.Empty;

        public EquipmentIdentifier EquipmentIdentifier => null!;

        public bool SetEquipmentIdentifierLabel(EquipmentIdentifier equipmentIdentifier) => false;

        public string RackType
        {
            get => string.Empty;
            set { }
        }

        public Cyravex.Business.SelectionTool.Model.Rack SolutionRack => null!;

        public ISlot AddSlot(string name, int position) => null!;

        public override int GetHashCode() => ObjectExtension.GetObjectHashCode(this);

        public override bool Equals(object obj) => (obj as IRack) is { } other && Equals(other);

        /// <summary>
        /// This is a reference comparison, so a NullRack equals only the same instance.
        /// </summary>
        public bool Equals(IRack other) => other != null && this == other;
    }

    internal class Rack : IRack
    {
        private readonly ISolutionGraph _solutionGraph;
        private readonly ISolutionAdapter _solutionAdapter;
        private readonly ISlotValidator _slotValidator;

        public Rack(Cyravex.Business.SelectionTool.Model.Rack rack, ISolutionGraph solutionGraph, ISolutionAdapter solutionAdapter,
            ISlotValidator slotValidator)
        {
            SolutionRack = rack;
            _solutionGraph = solutionGraph;
            _solutionAdapter = solutionAdapter;
            _slotValidator = slotValidator;
        }

        /// <summary>
        /// Evaluated lazily on each enumeration. The outgoing slots are queried from the graph
        /// again and new ISlot wrappers are built, so graph changes show up on the next read, but
        /// wrappers from different reads are different objects.
        /// </summary>
        public IEnumerable<ISlot> Slots => SolutionRack.GetSlotsOutgoing(_solutionGraph)
            .Select(x => _solutionAdapter.CreateSlot(x, PluggedModules(x)));

        /// <summary>
        /// Returns an empty sequence when the slot has no plugged module; otherwise it returns the
        /// module adapted through the solution adapter and wrapped by Yield.
        /// </summary>
        private IEnumerable<IModule> PluggedModules(Cyravex.Business.SelectionTool.Model.Slot slot)
        {
            var module = slot.PluggedModule(_solutionGraph);
            if (module == null)
            {
                return Enumerable.Empty<IModule>();
            }

            return _solutionAdapter.CreateModule(module!).Yield();
        }

        public EquipmentIdentifier EquipmentIdentifier =>
            EquipmentIdentifierHelper.EquipmentIdentifierFor(SolutionRack, _solutionGraph);

        public bool SetEquipmentIdentifierLabel(EquipmentIdentifier equipmentIdentifier) =>
            SolutionRack.SetProperty("EquipmentLabel", equipmentIdentifier.Label);

        public bool HasAutoCorrectedEquipmentIdentifier
        {
            get
            {
                // The flag may be stored as a bool or as text. Text goes through bool.Parse, which
                // accepts "True" or "False" in any case and throws FormatException on any other
                // text. A missing value or any other type reads as false.
                var value = SolutionRack[nameof(HasAutoCorrectedEquipmentIdentifier)];
                switch (value)
                {
                    case bool b:
                        return b;
                    case string b:
                        return bool.Parse(b);
                    default:
                        return false;
                }
            }
        }

        public string Mlfb => SolutionRack.Mlfb;

        public string RackType
        {
            get => SolutionRack.RackType!;
            set => SolutionRack.RackType = value;
        }

        public Cyravex.Business.SelectionTool.Model.Rack SolutionRack { get; }

        /// <summary>
        /// Hashes the wrapped rack, which matches Equals comparing the wrapped racks.
        /// </summary>
        public override int GetHashCode() => SolutionRack.GetHashCode();

        public override bool Equals(object? obj) => (obj as IRack) is { } other && Equals(other);

        public bool Equals(IRack? other)
        {
            if (other == null)
            {
                return false;
            }

            if (this == other)
            {
                return true;
            }

            // Two wrappers are equal when they have the same concrete type and wrap equal solution
            // racks, so separate wrappers made for the same rack compare equal.
            return other as Rack is { } rack && GetType() == other.GetType() &&
                   SolutionRack.Equals(rack.SolutionRack);
        }

        public bool IsSuitableSlotFor(ISlot slot, params string[] articleGroups) =>
            _slotValidator.IsSuitableSlotFor(slot, articleGroups);

        public ISlot AddSlot(string name, int position)
        {
            // The slot is created in the graph under this rack at the given position, and the
            // returned wrapper starts with no modules.
            var slot = _solutionGraph.CreateSlot(SolutionRack, name, position);
            return _solutionAdapter.CreateSlot(slot, Enumerable.Empty<IModule>());
        }
    }
}
