/*
 * Contract for a service exposing one change tracking manager, typed by TransactionContext and
 * object sequences.
 */
using Cyravex.Collections.Generic;
using Cyravex.Transaction;
using System.Collections.Generic;

namespace Cyravex.ComponentModel
{
    public interface IChangeTrackingService
    {
        ChangeTrackingManager<TransactionContext, IEnumerable<object>> Manager { get; }
    }
}
