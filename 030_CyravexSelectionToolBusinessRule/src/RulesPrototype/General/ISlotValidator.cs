using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

/// <summary>
/// articleGroups is params, so one call checks several groups. A match on any one of them makes the
/// slot suitable.
/// </summary>
public interface ISlotValidator
{
    /// <summary>
    ///     Returns whether any of the slot's allowed modules are of article group <paramref name="articleGroups" />.
    /// </summary>
    /// <param name="slot">The slot to check.</param>
    /// <param name="articleGroups">The article groups whose membership to check for.</param>
    /// <returns>
    ///     True if the slot has at least one allowed module that is a member of article group
    ///     <paramref name="articleGroups" />, false otherwise.
    /// </returns>
    bool IsSuitableSlotFor(ISlot slot, params string[] articleGroups);
}
