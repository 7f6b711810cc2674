/*
 * Converts combi assignment slots to and from their persistence form, and returns null for null
 * input in both directions. The persisted form keeps no axis id.
 */
using Shared.Common.DomainModel.Commons;

namespace Desktop.Converter.PlugIn.Types.LineModule;

internal static class CombiAssignmentSlotMapExtensions
{
    internal static CombiAssignmentSlotPersistence? Map(this CombiAssignmentSlot? slot)
    {
        if (slot is null)
        {
            return null;
        }
        return new CombiAssignmentSlotPersistence(slot.Type, slot.SeriesId, slot.SelectedPulseFrequency);
    }

    /// <summary>
    /// The caller supplies the axis id, because it is not stored in the persisted slot.
    /// </summary>
    internal static CombiAssignmentSlot? Map(this CombiAssignmentSlotPersistence? slot, string axisId)
    {
        if (slot is null)
        {
            return null;
        }

        return new CombiAssignmentSlot
        {
            Type = slot.Type,
            SeriesId = slot.SeriesId,
            SelectedPulseFrequency = slot.SelectedPulseFrequency,
            SelectedAxisId = axisId
        };
    }
}
