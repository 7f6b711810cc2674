/*
 * Event data carrying one affected axis identifier, stored as passed, with no null check or
 * validation.
 */
using System;

namespace Desktop.DCLink.Infrastructure.Adapter.EventHandling
{
    public class PowerAxisSelectionChangedEventArgs : EventArgs
    {
        public string AffectedAxisId { get; }

        public PowerAxisSelectionChangedEventArgs(string affectedAxisId)
        {
            AffectedAxisId = affectedAxisId;
        }
    }
}
