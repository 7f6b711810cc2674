/*
 * Holds axis ids in three lists: slots to create, to update and to remove. Ids are only ever
 * appended here and are never deduplicated or removed.
 */
namespace Desktop.Converter.PlugIn.Types.LineModule;

internal class SlotChangeSet
{
    public List<string> CreateSlotAxisIds { get; }
    public List<string> UpdateSlotAxisIds { get; }
    public List<string> RemoveSlotAxisIds { get; }

    internal SlotChangeSet()
    {
        CreateSlotAxisIds = [];
        UpdateSlotAxisIds = [];
        RemoveSlotAxisIds = [];
    }

    /// <summary>
    /// Appends all given ids in their order and keeps duplicates.
    /// </summary>
    internal void AddRangeToCreate(IEnumerable<string> axisIds) => CreateSlotAxisIds.AddRange(axisIds);

    internal void AddToUpdate(string axisId) => UpdateSlotAxisIds.Add(axisId);

    internal void AddToRemove(string axisId) => RemoveSlotAxisIds.Add(axisId);
}
