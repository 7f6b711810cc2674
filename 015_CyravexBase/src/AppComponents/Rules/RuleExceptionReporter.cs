using System;

namespace Cyravex.Base.AppComponents.Rules;

/// <summary>
/// A classic pattern to avoid (WCF mainly) exceptions in async operations, that can't be ignored or handled within the operation.
/// </summary>
public class RuleExceptionReporter: IRuleExceptionReporter
{
    /// <summary>
    /// Lets asynchronous rule code signal an exception to subscribers; no details travel with the
    /// event.
    /// </summary>
    public event EventHandler? RuleExceptionCreated;

    public void Report()
    {
        RuleExceptionCreated?.Invoke(this, EventArgs.Empty);
    }
}
