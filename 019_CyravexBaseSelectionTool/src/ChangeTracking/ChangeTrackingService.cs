/*
 * Builds one change-tracking manager whose transaction records changes with a graph recording
 * strategy. It exposes that manager so observers can attach to it and subjects can register with
 * it.
 */
using System.Collections.Generic;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Transaction;

namespace Cyravex.Base.SelectionTool.ChangeTracking
{
  public class ChangeTrackingService : IChangeTrackingService
  {
    public ChangeTrackingService()
    {
      Manager = new ChangeTrackingManager<TransactionContext, IEnumerable<object>>
      {
        Transaction = new Transaction<TransactionContext, IEnumerable<object>>
        {
          RecordingStrategy = new GraphRecordingStrategy()
        }
      };
    }

    /// <summary>
    /// Only assigned in the constructor, so every caller, such as AbstractEventHandler, shares the
    /// same manager.
    /// </summary>
    public ChangeTrackingManager<TransactionContext, IEnumerable<object>> Manager { get; }
  }
}
