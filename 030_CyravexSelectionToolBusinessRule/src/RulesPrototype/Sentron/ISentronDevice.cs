/*
 * Models a device as a read-only list of racks, each carrying an Mlfb string and a sequence of
 * slots, with each slot holding its own modules.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Sentron;

internal interface ISentronDevice : IBusinessObject
{
    IReadOnlyList<ISentronRack> Racks { get; }
    string DeviceId { get; }
}

internal interface ISentronRack
{
    IEnumerable<ISentronSlot> Slots { get; }
    string Mlfb { get; }
}

/// <summary>
/// Because positions restart in every rack, a slot is identified only by its rack together with
/// SlotPositionInRack.
/// </summary>
internal interface ISentronSlot
{
    Slot Slot { get; }

    /// <summary>
    ///     Position relativ to the rack, not cumulated over all racks.
    /// </summary>
    int SlotPositionInRack { get; }
    IEnumerable<IModule> Modules { get; }
}
