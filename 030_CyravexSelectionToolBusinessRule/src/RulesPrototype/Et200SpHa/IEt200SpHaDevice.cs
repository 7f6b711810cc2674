/*
 * An ET200SP HA device as seen by rules. It exposes a primary and a redundant interface module,
 * both settable, plus its load groups in order and its terminal blocks. It also shares the
 * plugged-module and base-device members with ET200SP, and ReorderSlots takes the slot it starts
 * from.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;

internal interface IEt200SpHaDevice : IWithPluggedModulesDevice, IBusinessObject, IEt200SpBaseDevice
{
    IEt200SpHaInterfaceModule InterfaceModule { get; set; }
    IEt200SpHaInterfaceModule RedundantInterfaceModule { get; set; }

    IReadOnlyList<IEt200SpHaLoadGroup> LoadGroups { get; }

    /// <summary>
    /// This is a string, not the CarrierModuleMode enum from the Auto helper namespace.
    /// </summary>
    string CarrierModuleMode { get; }

    IEnumerable<IEt200SpHaTerminalBlock> TerminalBlocks { get; }

    void ReorderSlots(ISlot startSlot);
}
