/*
 * Event data naming the ids whose rule state changed; the sequence is kept as passed, not copied.
 */
using System;
using System.Collections.Generic;

namespace Cyravex.Base.AppComponents.Rules;

public class RuleStateChangedEventArgs : EventArgs
{
    public RuleStateChangedEventArgs(IEnumerable<string> ids)
    {
        AffectedIds = ids;
    }

    public IEnumerable<string> AffectedIds { get; }
}
