/*
 * Event data carrying a single search service state, fixed at construction and read-only
 * afterwards.
 */
using System;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.Common.UI.Backend.Controller
{
    public class ControllerStrategyEventArgs : EventArgs
    {
        public SearchServiceState SearchServiceState { get; }

        public ControllerStrategyEventArgs(SearchServiceState searchServiceState)
        {
            SearchServiceState = searchServiceState;
        }
    }
}
