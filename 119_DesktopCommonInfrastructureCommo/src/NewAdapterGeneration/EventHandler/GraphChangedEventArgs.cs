/*
 * Event data naming the reason for a graph change. Derived classes may reset it through the
 * protected setter.
 */
using System;

namespace Desktop.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler
{
    public class GraphChangedEventArgs : EventArgs
    {
        public GraphChangeReason ChangeReason { get; protected set; }

        public GraphChangedEventArgs(GraphChangeReason changeReason)
        {
            ChangeReason = changeReason;
        }
    }
}
