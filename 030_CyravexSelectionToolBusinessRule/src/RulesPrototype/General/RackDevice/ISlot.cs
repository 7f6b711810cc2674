using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

public interface ISlot
{
    Cyravex.Business.SelectionTool.Model.Slot SolutionSlot { get; }

    /// <summary>
    ///     The 1-indexed slot position in the corresponding rack.
    /// </summary>
    int SlotPositionInRack { get; }

    /// <summary>
    ///     All the modules plugged in this slot.
    /// </summary>
    IEnumerable<IModule> Modules { get; }

    /// <summary>
    /// Returns the added module, so the caller need not search Modules afterwards.
    /// </summary>
    IModule AddModule(string mlfb);

    string? Kind { get; set; }

    string? Name { get; }
}
