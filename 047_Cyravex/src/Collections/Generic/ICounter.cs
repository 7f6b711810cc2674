/*
 * Declares a counter over a value type that steps with Inc, returns to its start with Reset, and
 * raises OverFlow.
 */
using System;
using System.Collections.Generic;

namespace Cyravex.Collections.Generic
{
    public interface ICounter<T> where T : struct
    {
        event Action OverFlow;

        T Current { get; }

        T From { get; }

        T To { get; }

        Counter.Modes Mode { get; set; }

        IEnumerable<T> Sequence { get; }

        void Inc();

        void Reset();
    }
}
