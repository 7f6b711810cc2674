/*
 * Orders assignment entries so that a line module sorts ahead of everything else, and axis entries
 * follow by combi slot in a fixed priority order.
 */
using System;
using System.Collections.Generic;
using Shared.CE.DomainModel.Assignment;
using Shared.CE.DomainServices.Assignment;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.CE.UI.Backend.Models;

internal sealed class CombiItemComparer : IComparer<ControlUnitAssignmentInfo>
{
    // Defined priority list for slots.
    private readonly CombiSlotType[] _slotPriorityList = [CombiSlotType.Spindle, CombiSlotType.Feed1, CombiSlotType.Feed2, CombiSlotType.Feed3, CombiSlotType.Expansion1, CombiSlotType.Expansion2];

    public int Compare(ControlUnitAssignmentInfo? x, ControlUnitAssignmentInfo? y)
    {
        // Line module always first.
        if (x is LineModuleAssignmentInfo)
        {
            return -1;
        }

        if (y is LineModuleAssignmentInfo)
        {
            return 1;
        }

        // Non-axis entries fall back to UNKNOWN. UNKNOWN is not in the priority list, so IndexOf
        // gives -1.
        var slotX = (x as ControlUnitAxisAssignmentInfo)?.CombiSlotType ?? CombiSlotType.UNKNOWN;
        var slotY = (y as ControlUnitAxisAssignmentInfo)?.CombiSlotType ?? CombiSlotType.UNKNOWN;

        // Get priority index of the slot by priority list of slots.
        int indexX = Array.IndexOf(_slotPriorityList, slotX);
        int indexY = Array.IndexOf(_slotPriorityList, slotY);

        // Example: Spindle (0) against Feed2 (2) gives 0.CompareTo(2) = -1, so Spindle comes
        // first. An unlisted slot (-1) sorts before both.
        return indexX.CompareTo(indexY);
    }
}
