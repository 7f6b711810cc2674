namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

public interface IPluggedModule : IEquatable<IPluggedModule>, IModule
{
    /// <summary>
    ///     The 1-indexed slot position in the corresponding rack.
    /// </summary>
    int SlotPositionInRack { get; }

    string SlotName { get; }

    /// <summary>
    /// Both positions are 1-indexed. A module at slot 3 that spans two slots gives 4.
    /// </summary>
    int LastSlotPositionInRackUsedByModule { get; }
}
