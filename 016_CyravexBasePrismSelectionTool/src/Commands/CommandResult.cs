/*
 * Carries the flags, facts and transaction context that a command hands back.
 */
using System.Collections.Generic;
using System.Diagnostics;

using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands;

[DebuggerDisplay("UnhandleErrors={UnhandleErrors}; DisableRuleEngine={DisableRuleEngine}")]
public class CommandResult
{
    private IEnumerable<object> _facts;

    public bool DisableRuleEngine { get; set; }

    public IEnumerable<object> Facts
    {
        // While the field is unset, each read returns a new empty list, so anything added to it is
        // lost. Assigning null stores an empty list instead.
        get => _facts ?? new List<object>();
        set => _facts = value ?? new List<object>();
    }

    public bool Rollback { get; set; }

    public TransactionContext TransactionContext { get; set; }

    public bool UnhandleErrors { get; set; }
}
