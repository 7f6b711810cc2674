using System;

namespace Cyravex.Business.SelectionTool.Services.Commercial
{
    /// <summary>
    /// Progress of commercial work (e.g. price requests): <see cref="CurrentCount"/> of
    /// <see cref="TotalCount"/> items done.
    /// </summary>
    public class CommercialChangedEventArgs : EventArgs
    {
        public CommercialChangedEventArgs(int currentCount, int totalCount)
        {
            CurrentCount = currentCount;
            TotalCount = totalCount;
        }

        public int CurrentCount { get; }

        public int TotalCount { get; }
    }
}
