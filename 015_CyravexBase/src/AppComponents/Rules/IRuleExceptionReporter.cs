using System;

namespace Cyravex.Base.AppComponents.Rules;

/// <summary>
/// Used for reporting exceptions within a rule evaluation. Asynchronous operations within a rule can't use <see cref="IMessageCollector"/>.
/// </summary>
public interface IRuleExceptionReporter
{
    void Report();

    event EventHandler RuleExceptionCreated;
}
