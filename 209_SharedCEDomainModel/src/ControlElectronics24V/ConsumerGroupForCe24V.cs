/*
 * Totals the 24 V load of one group of control electronics: control units, terminal modules, SMCs
 * and DRIVE-CLiQ hubs, plus an extra flat consumption. Devices that hold SMEs add their own load
 * to their SMEs' load through GetCummulatedSubConsumption. The copy constructor clones each list,
 * and Clone reuses it through the record `with` expression. Equality compares ids exactly, the
 * consumption with the significance comparer, and every list element by element, in order.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;

namespace Shared.CE.DomainModel.ControlElectronics24V;

public sealed record ConsumerGroupForCe24V : ICloneable<ConsumerGroupForCe24V>
{
    public string Id { get; init; } = string.Empty;

    public SZDouble AdditionalConsumption { get; init; }

    public IList<ControlUnit24V> ControlUnits { get; init; } = new List<ControlUnit24V>();

    public IList<TerminalModule24V> TerminalModules { get; init; } = new List<TerminalModule24V>();

    public IList<Smx24V> Smcs { get; init; } = new List<Smx24V>();

    public IList<DriveCliqHub24V> DriveCliqHubs { get; init; } = new List<DriveCliqHub24V>();

    /// <summary>
    /// Recomputed on every read, and empty lists add 0. Example: AdditionalConsumption 1.0, one
    /// control unit with its own 2.0 and two SMEs of 0.5 each, and one SMC of 0.3 give 1.0 + 3.0 +
    /// 0.3 = 4.3.
    /// </summary>
    public double CummulatedConsumption
    {
        get
        {
            double additionalConsumption = AdditionalConsumption.Value;
            double controlUnitsConsumption = ControlUnits.Sum((ControlUnit24V cu) => cu.OwnConsumption + cu.GetCummulatedSubConsumption());
            double terminalModulesConsumption = TerminalModules.Sum((TerminalModule24V tm) => tm.OwnConsumption + tm.GetCummulatedSubConsumption());
            // SMCs are Smx24V leaves with no SME list, so only their own load counts.
            double smcsConsumption = Smcs.Sum((Smx24V smc) => smc.OwnConsumption);
            double hubsConsumption = DriveCliqHubs.Sum((DriveCliqHub24V hub) => hub.OwnConsumption + hub.GetCummulatedSubConsumption());
            return additionalConsumption + controlUnitsConsumption + terminalModulesConsumption + smcsConsumption + hubsConsumption;
        }
    }

    public ConsumerGroupForCe24V()
    {
    }

    /// <summary>
    /// A null source gives an empty Id, a default SZDouble and new empty lists, so the collections
    /// start non-null.
    /// </summary>
    public ConsumerGroupForCe24V(ConsumerGroupForCe24V other)
    {
        Id = other?.Id ?? string.Empty;
        AdditionalConsumption = other?.AdditionalConsumption ?? default(SZDouble);
        ControlUnits = other?.ControlUnits.CloneList() ?? new List<ControlUnit24V>();
        TerminalModules = other?.TerminalModules.CloneList() ?? new List<TerminalModule24V>();
        Smcs = other?.Smcs.CloneList() ?? new List<Smx24V>();
        DriveCliqHubs = other?.DriveCliqHubs.CloneList() ?? new List<DriveCliqHub24V>();
    }

    ConsumerGroupForCe24V ICloneable<ConsumerGroupForCe24V>.Clone()
    {
        // With a user-declared copy constructor, `with` calls it, so the clone gets lists copied
        // through CloneList rather than shared with this instance.
        return this with { };
    }

    /// <summary>
    /// Floating-point consumption uses Compare.Double.IsEqual instead of ==, and the lists must
    /// match in order through SequenceEqualSafe.
    /// </summary>
    public bool Equals(ConsumerGroupForCe24V? other)
    {
        return other is not null
            && Id == other.Id
            && Compare.Double.IsEqual(AdditionalConsumption, other.AdditionalConsumption)
            && ObjectExtensions.SequenceEqualSafe(ControlUnits, other.ControlUnits)
            && ObjectExtensions.SequenceEqualSafe(TerminalModules, other.TerminalModules)
            && ObjectExtensions.SequenceEqualSafe(Smcs, other.Smcs)
            && ObjectExtensions.SequenceEqualSafe(DriveCliqHubs, other.DriveCliqHubs);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(
            Id,
            AdditionalConsumption,
            ObjectExtensions.GetEnumerableHashCode(ControlUnits),
            ObjectExtensions.GetEnumerableHashCode(TerminalModules),
            ObjectExtensions.GetEnumerableHashCode(Smcs),
            ObjectExtensions.GetEnumerableHashCode(DriveCliqHubs));
    }
}
