namespace Cyravex.Collections.Generic
{
    /// <summary>
    /// Holds what the counters share: how a counter behaves when it passes its upper bound.
    /// </summary>
    public static class Counter
    {
        public enum Modes
        {
            /// <summary>Passing To starts again at From and raises OverFlow.</summary>
            Cycle,

            /// <summary>Passing To raises OverFlow and keeps Current at To.</summary>
            Stop,
        }
    }
}
