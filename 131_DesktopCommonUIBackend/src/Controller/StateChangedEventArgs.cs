/*
 * Event data carrying one SearchServiceState, fixed at construction and read through State.
 */
using System;

namespace Desktop.Common.UI.Backend.Controller
{
    public class StateChangedEventArgs : EventArgs
    {
        public SearchServiceState State { get; }

        public StateChangedEventArgs(SearchServiceState state)
        {
            State = state;
        }
    }
}
